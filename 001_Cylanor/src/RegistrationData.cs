using System;
using Utilities.OnlineRegistration;

namespace Cylanor
{
	/// <summary>
	/// The customer's registration data the program keeps for OnlineRegistrator; MainForm gives an
	/// unregistered copy the placeholder serial number.
	/// </summary>
	public class RegistrationData : IOnlineRegistrationData
	{
		public string Seriennummer { get; set; }
		public string MachineCode => OnlineRegistrationUtils.GetDriveSerialNumber(@"C:\");
		public string Firma { get; set; }
		public string Vorname { get; set; }
		public string Name1 { get; set; }
		public string Name2 { get; set; }
		public string Strasse { get; set; }
		public string Nation { get; set; }
		public string Bundesland { get; set; }
		public string PLZ { get; set; }
		public string Ort { get; set; }
		public string Telefon { get; set; }
		public string Email { get; set; }
		public string ValidationCode { get; set; }
		public string LastInstall { get; set; }
		public DateTime? LastInstallDate { get; set; }
		public bool AllowSendingOfUpdateNotifications { get; set; }
		public bool AllowSendingOfNewsletters { get; set; }
	}
}
