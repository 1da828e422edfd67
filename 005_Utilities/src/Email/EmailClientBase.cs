/*
 * Holds the SMTP connection and message settings shared by email clients, plus static helpers that
 * log a short summary of a message. The constructor reads each setting once from
 * Parameters.Instance, after which the public properties can be changed per instance before
 * sending. Derived classes implement Send and report progress and errors through WriteLog and
 * WriteErrorLog, which route to log4net by severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Mail;
using Utilities.IO.Logging;
using log4net;
using System.Reflection;

namespace Utilities.Email
{
    public abstract class EmailClientBase
    {
        /// <summary>
        /// Implementations return a success flag rather than throwing for expected send failures,
        /// and null arguments are optional.
        /// </summary>
        public abstract bool Send(IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string from, string replyTo, string subject, string body, IEnumerable<string> attachments
            , IDictionary<string, string> inlineImageFiles = null, Action<string, Exception> logError = null, System.Text.Encoding subjectEncoding = null, System.Text.Encoding bodyEncoding = null);


        public string SmtpUser { get; set; }
        public string SmtpPassword { get; set; }
        /// <summary>
        /// When it has a value, EmailClient builds the network credential with this domain.
        /// </summary>
        public Optional.Option<string> SmtpDomain { get; set; }

        public string SmtpHost { get; set; }
        public bool SmtpHostIsExchangeServer { get; set; }

        public bool SmtpEnableSsl { get; set; }
        public int SmtpPort { get; set; }
        /// <summary>
        /// In EmailClient this selects sending through a modal dialog instead of a direct send.
        /// </summary>
        public bool ShowCancelWindow { get; set; }
        public bool AddMessageId { get; set; }
        public string MessageIdHost { get; set; }

        /// <summary>
        /// Each setting is read from Parameters.Instance once here, at construction.
        /// </summary>
        public EmailClientBase()
        {
            SmtpHostIsExchangeServer = Parameters.Instance.SmtpHostIsExchangeServer;
            SmtpUser = Parameters.Instance.SmtpUser;
            SmtpPassword = Parameters.Instance.SmtpPassword;
            SmtpDomain = Parameters.Instance.SmtpDomain;
            SmtpHost = Parameters.Instance.SmtpHost;
            SmtpEnableSsl = Parameters.Instance.SmtpEnableSsl;
            SmtpPort = Parameters.Instance.SmtpPort;
            ShowCancelWindow = Parameters.Instance.ShowCancelWindow;
            AddMessageId = Parameters.Instance.AddMessageId;
            MessageIdHost = Parameters.Instance.MessageIdHost;
        }

        protected static void WriteLog(string logText, System.Net.Mail.MailMessage message, Exception e)
        {
            WriteLog(logText, LogSeverity.Info, message, e);
        }

        protected static void WriteErrorLog(string logText, System.Net.Mail.MailMessage message, Exception e)
        {
            WriteLog(logText, LogSeverity.Error, message, e);
        }

        /// <summary>
        /// The text is the given line followed by tab-indented From, To and Subject lines when a
        /// message is given; a null From prints as empty. Severities other than Info, Warning and
        /// Error produce no log entry.
        /// </summary>
        protected static void WriteLog(string logText, LogSeverity sv, System.Net.Mail.MailMessage message, Exception e)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(logText);
            if (message != null)
            {
                sb.AppendLine("\tFrom: " + message.From?.ToString());
                sb.AppendLine("\tTo: " + message.To.ToString());
                sb.AppendLine("\tSubject: " + message.Subject);
            }

            switch (sv)
            {
                case LogSeverity.Info:
                    log.Info(sb.ToString(), e);
                    break;

                case LogSeverity.Warning:
                    log.Warn(sb.ToString(), e);
                    break;

                case LogSeverity.Error:
                    log.Error(sb.ToString(), e);
                    break;
            }
        }
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
