/*
 * Builds a System.Net.Mail message from plain lists and strings and sends it over SMTP using the
 * connection settings inherited from the base class. Send fills in empty defaults for null
 * arguments, has CreateMessage build the message, then configures an SmtpClient and hands both to
 * the private Send, which picks a direct send or a modal dialog according to ShowCancelWindow.
 * CreateMessage resolves the sender, flags HTML bodies and rewrites "{img:name}" tokens into
 * inline images through SetEmbeddedImages. A missing sender or a caught send error becomes a false
 * result, and the message and client are disposed once sending returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using log4net;
using log4net.Config;
using System.Reflection;
using System.Net.Mail;
using Utilities.Optional;

namespace Utilities.Email
{
    public sealed class EmailClient : EmailClientBase
    {
        /// <summary>
        /// Returns null, after logging, when no sender can be resolved, so the caller must check
        /// the result. Null lists and strings count as empty, and an address that MailAddress
        /// cannot parse throws out of this method.
        /// </summary>
        private MailMessage CreateMessage(IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string from, string replyTo, string subject, string body, IEnumerable<string> attachments
            , IDictionary<string, string> inlineImageFiles = null, Action<string, Exception> logError = null, System.Text.Encoding subjectEncoding = null, System.Text.Encoding bodyEncoding = null)
        {
            if (to == null) { to = Array.Empty<string>(); }
            if (cc == null) { cc = Array.Empty<string>(); }
            if (bcc == null) { bcc = Array.Empty<string>(); }
            if (from == null) { from = string.Empty; }

            if (subject == null) { subject = string.Empty; }
            if (body == null) { body = string.Empty; }
            if (replyTo == null) { replyTo = string.Empty; }
            if (attachments == null) { attachments = Array.Empty<string>(); }

            // A blank sender falls back to the configured SmtpFrom; if that is blank too, the
            // check further down aborts.
            if (string.IsNullOrWhiteSpace(from))
            {
                from = Parameters.Instance.SmtpFrom;
            }
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            foreach (string recipient in to)
            {
                if (!string.IsNullOrWhiteSpace(recipient))
                {
                    message.To.Add(new MailAddress(recipient));
                }
            }

            message.ReplyToList.Clear();
            // The comparison uses the resolved sender and is case-sensitive, so a replyTo equal to
            // from leaves the Reply-To list empty.
            if (!string.IsNullOrWhiteSpace(replyTo) && replyTo != from)
            {
                message.ReplyToList.Add(new System.Net.Mail.MailAddress(replyTo));
            }

            // The half-built message is disposed here because the caller receives null and has
            // nothing to dispose.
            if (string.IsNullOrWhiteSpace(from))
            {
                if (logError != null)
                {
                    logError("unable to find \"From:\" for email", null);
                }
                else
                {
                    WriteErrorLog("unable to find \"From:\" for email", null, null);
                }
                message.Dispose();
                return null;
            } else
            {
                message.From = new MailAddress(from);
            }
            message.Subject = subject;

            // Only a body whose trimmed text starts with "<html" in any case counts as HTML: "
            // <HTML><body>x" does, "<body>x" alone does not.
            message.IsBodyHtml = body.Trim().StartsWith("<html", StringComparison.OrdinalIgnoreCase);
            message.Body = body;

            if (AddMessageId)
            {
                // A new Guid gives each call a unique Message-Id, with MessageIdHost after the
                // "@".
                message.Headers.Add("Message-Id", $"<{Guid.NewGuid().ToString()}@{MessageIdHost}>");
            }

            if (inlineImageFiles != null && inlineImageFiles.Count > 0)
            {
                // images embedded
                const string imgMsg = @"<img src=""cid:{0}"">";

                // A plain-text body is wrapped as HTML so the image tags can render; "a\nb"
                // becomes "<html><body>a\n<br>b</body></html>".
                if (!message.IsBodyHtml)
                {
                    body = body.Replace("\n", "\n<br>");
                    body = "<html><body>" + body + "</body></html>";

                    message.IsBodyHtml = true;
                }

                // there are embedded images, insert the html references into the body of the email and add the attachments
                var alternateView = SetEmbeddedImages(inlineImageFiles, ref body, msgTemplate: imgMsg);

                // The alternate view carries the linked image resources, and Body is also set to
                // the token-replaced HTML so both versions agree.
                message.AlternateViews.Add(alternateView);
                message.Body = body;
            }

            foreach (string recipient in cc)
            {
                if (!string.IsNullOrWhiteSpace(recipient))
                {
                    message.CC.Add(new MailAddress(recipient));
                }
            }

            foreach (string recipient in bcc)
            {
                if (!string.IsNullOrWhiteSpace(recipient))
                {
                    message.Bcc.Add(new MailAddress(recipient));
                }
            }

            if (attachments != null)
            {
                // Each non-blank entry is treated as a file path and attached under its own name.
                foreach (string attachment in attachments)
                {
                    if (!string.IsNullOrWhiteSpace(attachment))
                    {
                        message.Attachments.Add(new System.Net.Mail.Attachment(attachment));
                    }
                }
            }

            var contentEncoding = Parameters.Instance.ContentTransferEncoding;
            // The Content-Transfer-Encoding header is added only when the setting is non-blank.
            if (!string.IsNullOrWhiteSpace(contentEncoding))
            {
                message.Headers.Add("Content-Transfer-Encoding", contentEncoding);

            }

            // Both encodings default to UTF-8 when not given.
            if (bodyEncoding == null) { bodyEncoding = System.Text.Encoding.UTF8; }
            if (subjectEncoding == null) { subjectEncoding = System.Text.Encoding.UTF8; }

            message.BodyEncoding = bodyEncoding;
            message.SubjectEncoding = subjectEncoding;

            // The debug entry logs the full final body, including any image rewrite.
            log.DebugFormat(System.Globalization.CultureInfo.InvariantCulture,
                "message generated, to = {0}, cc = {1}, bcc = {2}, from = {3}, replyTo = {4}, subject = {5}, body = {6}",
                    Strings.StrUtils.JoinAsString(to, ", "), Strings.StrUtils.JoinAsString(cc, ", "), Strings.StrUtils.JoinAsString(bcc, ", "),
                    from, replyTo, subject, body);

            return message;
        }

        /// <summary>
        /// Keys are token names and values are image file paths. Only keys whose "{img:key}" token
        /// appears in the body are used; their files are read into memory and given a fresh Guid
        /// content id, and every occurrence of the token is replaced by msgTemplate formatted with
        /// that id. For key "logo" and path "logo.PNG", "{img:logo}" becomes an img tag pointing at
        /// "cid:&lt;guid&gt;" with media type "image/png". Keys whose token is absent cause no file
        /// to be read.
        /// </summary>
        private static System.Net.Mail.AlternateView SetEmbeddedImages(IDictionary<string, string> images
            , ref string body, string msgTemplate)
        {
            if (images == null) { throw new ArgumentNullException(nameof(images)); }

            var inlineImages = new List<System.Net.Mail.LinkedResource>();

            foreach (var item in images)
            {
                var targetName = item.Key;
                var imgPath = item.Value;

                var targetNameToken = $"{{img:{targetName}}}";
                if (body.Contains(targetNameToken))
                {
                    System.IO.MemoryStream imgData = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(imgPath));
                    var linkedImage = new System.Net.Mail.LinkedResource(imgData) { ContentId = Guid.NewGuid().ToString() };
                    linkedImage.ContentType.MediaType = $"image/{Path.GetExtension(imgPath).TrimStart('.').ToLowerInvariant()}";
                    body = body.Replace(targetNameToken, string.Format(System.Globalization.CultureInfo.InvariantCulture, msgTemplate, linkedImage.ContentId));

                    inlineImages.Add(linkedImage);
                }
            }

            // The view is built from the rewritten body, so it must come after all token
            // replacements.
            var alternateView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(body, null, System.Net.Mime.MediaTypeNames.Text.Html);
            inlineImages.ForEach(img => alternateView.LinkedResources.Add(img));
            return alternateView;
        }

        /// <summary>
        /// Returns true only when the direct send succeeds or the dialog closes with OK; a message
        /// that could not be built yields false without contacting the server.
        /// </summary>
        public override bool Send(IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string from, string replyTo, string subject, string body, IEnumerable<string> attachments
            , IDictionary<string, string> inlineImageFiles = null, Action<string, Exception> logError = null, System.Text.Encoding subjectEncoding = null, System.Text.Encoding bodyEncoding = null)
        {
            if (to == null) { to = Array.Empty<string>(); }
            if (cc == null) { cc = Array.Empty<string>(); }
            if (bcc == null) { bcc = Array.Empty<string>(); }
            if (from == null) { from = string.Empty; }

            if (subject == null) { subject = string.Empty; }
            if (body == null) { body = string.Empty; }
            if (replyTo == null) { replyTo = string.Empty; }
            if (attachments == null) { attachments = Array.Empty<string>(); }

            using (var message = CreateMessage(to, cc, bcc, from, replyTo, subject, body, attachments, inlineImageFiles: inlineImageFiles, logError: logError, subjectEncoding: subjectEncoding, bodyEncoding: bodyEncoding))
            {
                if (message == null)
                {
                    return false;
                }

                // International delivery format allows non-ASCII addresses.
                using (var smtp = new System.Net.Mail.SmtpClient(SmtpHost)
                {
                    DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network,
                    EnableSsl = SmtpEnableSsl,
                    Port = SmtpPort,
                    DeliveryFormat = System.Net.Mail.SmtpDeliveryFormat.International
                })
                {
                    // When the host is flagged as an Exchange server, the credentials of the
                    // running user are used instead of the configured user and password.
                    if (SmtpHostIsExchangeServer)
                    {
                        // use credentials of current logged-in user
                        smtp.UseDefaultCredentials = true;
                    }
                    else
                    {
                        smtp.UseDefaultCredentials = false;
                        // The first lambda builds a credential that includes the domain value, the
                        // second a credential with user and password only.
                        smtp.Credentials = SmtpDomain.MapAndReduce((d) => new System.Net.NetworkCredential(SmtpUser, SmtpPassword, d), () => new System.Net.NetworkCredential(SmtpUser, SmtpPassword));
                    }

                    // This runs inside both using blocks, so the client and message are disposed
                    // only after it returns; the dialog path relies on ShowDialog blocking until
                    // the form closes.
                    return Send(smtp, message, async: ShowCancelWindow, logError: logError);
                }
            }
        }

        /// <summary>
        /// Logs before and after sending. Only the listed SMTP-related exceptions are caught,
        /// reported through logError or else the error log, and turned into false; any other
        /// exception propagates.
        /// </summary>
        private bool SendSync(System.Net.Mail.SmtpClient smtp, System.Net.Mail.MailMessage message, Action<string, Exception> logError = null)
        {
            if (smtp == null) { throw new ArgumentNullException(nameof(smtp)); }
            if (message == null) { throw new ArgumentNullException(nameof(message)); }

            WriteLog("sending email", message, null);
            try
            {
                smtp.Send(message);
                WriteLog("email sent", message, null);
                return true;
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.Net.Mail.SmtpException ||
                                                    e is ObjectDisposedException || e is System.Net.Mail.SmtpFailedRecipientException ||
                                                    e is System.Net.Mail.SmtpFailedRecipientsException)
            {
                var msg = "error sending email: " + e.Message;
                if (logError != null)
                {
                    logError(msg, e);
                }
                else
                {
                    WriteErrorLog(msg, message, e);
                }
                return false;
            }
        }

        /// <summary>
        /// The modal dialog decides the outcome; only DialogResult.OK counts as success.
        /// </summary>
        private bool SendAsync(System.Net.Mail.SmtpClient smtp, System.Net.Mail.MailMessage message, Action<string, Exception> logError = null)
         {
            using (var form = new FormEmailSendAsync(smtp, this, message, logError: logError))
            {
                return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        private bool Send(System.Net.Mail.SmtpClient smtp, System.Net.Mail.MailMessage message, bool async, Action<string, Exception> logError)
        {
            if (async)
            {
                return SendAsync(smtp, message, logError);
            }
            else
            {
                return SendSync(smtp, message, logError);
            }
        }

        public EmailClient()
        {
        }
        /// <summary>
        /// One log4net logger for this class, separate from the base class's logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
