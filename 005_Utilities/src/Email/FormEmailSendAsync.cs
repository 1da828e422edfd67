using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;

namespace Utilities.Email
{
    /// <summary>
    /// Modal window that sends one message in the background and lets the user cancel it. It
    /// closes with OK when the message was sent, with Cancel when the user cancelled, and with
    /// Abort when sending failed (the error goes to logError, or to the log without one).
    /// </summary>
    public class FormEmailSendAsync : Form
    {
        private readonly Func<Task> mSend;
        private readonly Action mCancel;
        private readonly Action<string, Exception> mLogError;
        private readonly Label lblMessage;
        private readonly Button btnCancel;
        private bool mSending;
        private bool mCancelled;

        /// <summary>
        /// Sends through MailKit; the client must be connected and authenticated.
        /// </summary>
        public FormEmailSendAsync(MailKit.Net.Smtp.SmtpClient smtp, EmailClientBase client, MimeKit.MimeMessage message, Action<string, Exception> logError = null)
            : this(client, logError)
        {
            if (smtp == null) { throw new ArgumentNullException(nameof(smtp)); }
            if (message == null) { throw new ArgumentNullException(nameof(message)); }

            var cts = new CancellationTokenSource();
            mSend = () => smtp.SendAsync(message, cts.Token);
            mCancel = cts.Cancel;
        }

        /// <summary>
        /// Sends through System.Net.Mail.
        /// </summary>
        public FormEmailSendAsync(System.Net.Mail.SmtpClient smtp, EmailClientBase client, System.Net.Mail.MailMessage message, Action<string, Exception> logError = null)
            : this(client, logError)
        {
            if (smtp == null) { throw new ArgumentNullException(nameof(smtp)); }
            if (message == null) { throw new ArgumentNullException(nameof(message)); }

            mSend = () => smtp.SendMailAsync(message);
            mCancel = smtp.SendAsyncCancel;
        }

        private FormEmailSendAsync(EmailClientBase client, Action<string, Exception> logError)
        {
            mLogError = logError;

            lblMessage = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = $"E-Mail wird über {client?.SmtpHost} gesendet ...",
            };
            btnCancel = new Button
            {
                Text = "Abbrechen",
                Dock = DockStyle.Bottom,
            };
            btnCancel.Click += (s, e) => CancelSending();

            Text = "E-Mail senden";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 110);
            Controls.Add(lblMessage);
            Controls.Add(btnCancel);
        }

        private void CancelSending()
        {
            mCancelled = true;
            btnCancel.Enabled = false;
            lblMessage.Text = "Senden wird abgebrochen ...";
            mCancel();
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            mSending = true;
            DialogResult result;
            try
            {
                await mSend();
                result = mCancelled ? DialogResult.Cancel : DialogResult.OK;
            }
            catch (Exception ex) when (mCancelled)
            {
                log.Info("sending email cancelled", ex);
                result = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                var msg = "error sending email: " + ex.Message;
                if (mLogError != null)
                {
                    mLogError(msg, ex);
                }
                else
                {
                    log.Error(msg, ex);
                }
                result = DialogResult.Abort;
            }
            mSending = false;
            DialogResult = result;
        }

        /// <summary>
        /// Closing the window while sending cancels the send; the window closes once it stopped.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (mSending)
            {
                e.Cancel = true;
                if (!mCancelled)
                {
                    CancelSending();
                }
            }
            base.OnFormClosing(e);
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
