namespace Utilities.IO.Logging
{
	/// <summary>Handles the logging events <see cref="MemoryAppenderWithEvents"/> passes on.</summary>
	public delegate void Log4NetEventHandler(object sender, Log4NetEventArgs args);
}
