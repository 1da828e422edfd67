namespace Utilities.Settings {
	/// <summary>How a command line option is written: "-name value" (Simple) or "--name=value" (Extended); Auto decides by the name's dashes.</summary>
	public enum CommandlineFormat {
		Auto,
		Simple,
		Extended
	}
}
