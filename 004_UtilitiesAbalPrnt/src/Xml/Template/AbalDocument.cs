/*
 * Root of a print template. It holds a Fonts list and a Pages list as child elements and loads
 * them from XML text or from a file. Both loaders read only the first AbalDocument element and
 * pass it to the inherited FromXml.
 */
using Utilities.Xml.XmlElements;
using System.Xml;

namespace Utilities.AbalPrnt.Xml.Template
{
	public class AbalDocument : ParentElement
	{
		#region Properties

		private Fonts mFonts = null;
		private Pages mPages = null;

		public Fonts Fonts
		{
			get { return this.mFonts; }
		}
		public Pages Pages
		{
			get { return this.mPages; }
		}

		#endregion

		#region Constructors

		public AbalDocument(IElement parent) : base(parent, "AbalDocument")
		{
			this.SetValue(ref this.mFonts, new Fonts(this));
			this.SetValue(ref this.mPages, new Pages(this));
		}
		public void FromXml(string xmlStream)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlStream);
			
			this.FromXml(doc.GetElementsByTagName("AbalDocument")[0]);
		}
		public void FromXmlFile(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filename);

			this.FromXml(doc.GetElementsByTagName("AbalDocument")[0]);
		}
		#endregion
	}
}
