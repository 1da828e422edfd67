using System;
using Utilities.Optional;

namespace Utilities.Email
{
    /// <summary>
    /// Lazily created singleton that reads the email section of the shared settings, with the
    /// built-in defaults used when a key is absent.
    /// </summary>
    public sealed class Parameters
    {
        private const string SectionEmail = "email";

        private static readonly Lazy<Parameters> mInstance = new Lazy<Parameters>(() => new Parameters());
        public static Parameters Instance => mInstance.Value;

        private Utilities.Settings.ISettings Settings => Utilities.Settings.Parameters.Instance.Settings;

        private Parameters()
        {
        }

        private string GetString(string key, string defaultValue = "")
        {
            Settings.GetString(SectionEmail, key, out string value, defaultValue);
            return value;
        }

        private bool GetBoolean(string key, bool defaultValue = false)
        {
            Settings.GetBoolean(SectionEmail, key, out bool value, defaultValue);
            return value;
        }

        public string SmtpHost => GetString(@"SmtpHost", "localhost");

        public int SmtpPort
        {
            get
            {
                Settings.GetInteger(SectionEmail, @"SmtpPort", out int value, 25);
                return value;
            }
        }

        public string SmtpUser => GetString(@"SmtpUser");
        public string SmtpPassword => GetString(@"SmtpPassword");

        /// <summary>
        /// A missing or blank domain is None, so the credentials are made without a domain.
        /// </summary>
        public Option<string> SmtpDomain => GetString(@"SmtpDomain").When(d => !String.IsNullOrWhiteSpace(d));

        /// <summary>
        /// Sender used when a mail names none.
        /// </summary>
        public string SmtpFrom => GetString(@"SmtpFrom");

        public bool SmtpEnableSsl => GetBoolean(@"SmtpEnableSsl");
        public bool SmtpEnableSTARTTLS => GetBoolean(@"SmtpEnableSTARTTLS");
        public bool SmtpSkipAuthentication => GetBoolean(@"SmtpSkipAuthentication");
        public bool SmtpHostIsExchangeServer => GetBoolean(@"SmtpHostIsExchangeServer");
        public bool UseMailKit => GetBoolean(@"UseMailKit");
        public bool ShowCancelWindow => GetBoolean(@"ShowCancelWindow");
        public bool AddMessageId => GetBoolean(@"AddMessageId");

        /// <summary>
        /// The part after @ in generated Message-Id headers; the SMTP host when not set.
        /// </summary>
        public string MessageIdHost => GetString(@"MessageIdHost", SmtpHost);

        /// <summary>
        /// Value of the Content-Transfer-Encoding header System.Net.Mail messages get; blank adds none.
        /// </summary>
        public string ContentTransferEncoding => GetString(@"ContentTransferEncoding");
    }
}
