namespace Cylanor
{
	/// <summary>
	/// Direction of XmlSyncFields: load the controls from the XML part or save them into it.
	/// </summary>
	public enum XmlDirection
	{
		LoadFromXml,
		SaveToXml
	}
}
