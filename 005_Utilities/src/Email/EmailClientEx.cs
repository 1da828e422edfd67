/*
 * Builds a MimeKit message from address lists, subject, body, attachment paths and an optional map
 * of inline images, then sends it through a MailKit SmtpClient. The constructor reads the
 * STARTTLS, SSL and authentication settings from Parameters once. CreateMessage fills in empty
 * arguments, falls back to the configured sender, derives a plain and an HTML body, turns
 * {img:name} placeholders into cid image tags and nests the parts into alternative, related and
 * mixed containers. Send connects, checks encryption under Auto, authenticates unless told not to,
 * and sends either directly or through a modal dialog chosen by ShowCancelWindow, returning false
 * on each handled failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using log4net;

using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;

using MimeKit;
using MimeKit.IO;

using Utilities.Collections;
using Utilities.IO.Logging;
using Utilities.Optional;
using Utilities.Strings;


namespace Utilities.Email
{
  /// <summary>
  ///   attach inline images to send
  /// </summary>
  public sealed class EmailClientEx : EmailClientBase
  {

    /// <summary>
    ///   issue the STARTTLS command and explicitly switch to an encrypted channel before authenticating and logging in
    /// </summary>
    public bool SmtpEnableSTARTTLS { get; set; }

    /// <summary>
    ///   how to connect to host
    /// </summary>
    public SecureSocketOptions SecureSocketOptions { get; set; }

    /// <summary>
    ///   if true, skips authentication. Needed for local smtp servers
    /// </summary>
    public bool SkipAuthentication { get; set; }

    /// <summary>
    ///   creates and initializes a new instance of <see cref="EmailClientEx" />
    /// </summary>
    public EmailClientEx()
    {
      // ReSharper disable once VirtualMemberCallInConstructor
      SmtpEnableSTARTTLS = Parameters.Instance.SmtpEnableSTARTTLS;
      SkipAuthentication = Parameters.Instance.SmtpSkipAuthentication;
      // STARTTLS wins over SSL: STARTTLS set gives StartTls whatever SSL says, SSL alone gives
      // Auto, neither gives None; setting the properties later overrides these defaults.
      SecureSocketOptions = SmtpEnableSTARTTLS
        ? SecureSocketOptions.StartTls
        // ReSharper disable once LocalizableElement
        : Parameters.Instance.SmtpEnableSsl
          ? SecureSocketOptions.Auto
          : SecureSocketOptions.None;
    }

    /// <summary>Sends the email with specified parameters.</summary>
    /// <returns>True if email has been sent.</returns>
    /// <param name="to">Recipients.</param>
    /// <param name="cc">CC recipients.</param>
    /// <param name="bcc">BCC recipients.</param>
    /// <param name="from">Sender.</param>
    /// <param name="replyTo">Reply to.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="body">Body.</param>
    /// <param name="attachments">Attachment paths.</param>
    /// <param name="inlineImageFiles">
    ///   Id/file path-Pairs of inline media files. Leave <see langword="null" />, if inline media
    ///   files are not desired.
    /// </param>
    /// <param name="logError">Action to log, when an error occurs.</param>
    /// <param name="subjectEncoding">Encoding for the subject</param>
    /// <param name="bodyEncoding">Encoding for the body</param>
    public override bool Send(
      IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string from, string replyTo,
      string subject, string body, IEnumerable<string> attachments, IDictionary<string, string>? inlineImageFiles = null,
      Action<string, Exception>? logError = null, Encoding? subjectEncoding = null,
      Encoding? bodyEncoding = null)
    {
      // CreateMessage returns null when no sender can be found; the message is disposed when Send
      // returns.
      using var m = CreateMessage(to, cc, bcc, from, replyTo, subject, body, attachments, inlineImageFiles, logError, subjectEncoding,
        bodyEncoding);
      if(m is null)
      {
        return false;
      }

      using(var smtp = new SmtpClient())
      {
        smtp.Connect(SmtpHost, SmtpPort, SecureSocketOptions);
        // Under Auto MailKit may settle on an unencrypted connection, so the send is refused in
        // that case; StartTls and None are not checked here.
        if(SecureSocketOptions == SecureSocketOptions.Auto && !smtp.IsSecure)
        {
          WriteErrorLog("connection to smtp host is not encrypted", m, null);
          smtp.Disconnect(true);
          return false;
        }
        // The credential carries the domain only when SmtpDomain holds one, otherwise just user
        // and password.
        var nc = SmtpDomain.MapAndReduce(d => new NetworkCredential(SmtpUser, SmtpPassword, d),
          () => new NetworkCredential(SmtpUser, SmtpPassword));
        if(!SkipAuthentication)
        {
          if(SmtpHostIsExchangeServer)
          {
            smtp.Authenticate(nc);
          }
          else
          {
            smtp.Authenticate(nc);
          }
        }

        // ShowCancelWindow picks the dialog path (true) or the direct blocking send (false).
        return Send(smtp, m, ShowCancelWindow, logError);
      }
    }

    /// <summary>
    /// Only the exception types listed in the filter become a false result; any other exception
    /// propagates to the caller. Errors go to logError when given, otherwise to the class log.
    /// </summary>
    private bool SendSync(SmtpClient smtp, MimeMessage message, Action<string, Exception>? logError = null)
    {
      if(smtp is null)
      {
        throw new ArgumentNullException(nameof(smtp));
      }

      if(message is null)
      {
        throw new ArgumentNullException(nameof(message));
      }

      WriteLog("sending email", message, null);
      try
      {
        smtp.Send(message);
        WriteLog("email sent", message, null);
        return true;
      }
      catch(Exception e) when(e is InvalidOperationException or ObjectDisposedException or ServiceNotConnectedException
                                or ServiceNotAuthenticatedException or OperationCanceledException or IOException or CommandException or ProtocolException)
      {
        var logMsg = $@"error sending email: {e.Message}";
        if(logError is not null)
        {
          logError(logMsg, e);
        }
        else
        {
          WriteErrorLog(logMsg, message, e);
        }

        return false;
      }
    }

    /// <summary>
    /// Blocks on a modal FormEmailSendAsync dialog handed the connected client, this instance, the
    /// message and logError; the result is true only when the dialog closes with OK.
    /// </summary>
    private bool SendAsync(SmtpClient smtp, MimeMessage message, Action<string, Exception>? logError = null)
    {
      using(var w = new FormEmailSendAsync(smtp, this, message, logError))
      {
        return w.ShowDialog() == DialogResult.OK;
      }
    }

    private bool Send(SmtpClient smtp, MimeMessage message, bool async, Action<string, Exception>? logError)
    {
      if(async)
      {
        return SendAsync(smtp, message, logError);
      }

      return SendSync(smtp, message, logError);
    }

    private static void WriteLog(string logText, MimeMessage? message, Exception? e) =>
      WriteLog(logText, LogSeverity.Info, message, e);

    private static void WriteErrorLog(string logText, MimeMessage? message, Exception? e) =>
      WriteLog(logText, LogSeverity.Error, message, e);

    /// <summary>
    /// Adds From, To and Subject lines when a message is given; a severity other than Info, Warning
    /// or Error writes nothing.
    /// </summary>
    private static void WriteLog(string logText, LogSeverity sv, MimeMessage? message, Exception? e)
    {
      var sb = new StringBuilder();
      sb.AppendLine(logText);
      if(message is not null)
      {
        sb.AppendLine("\tFrom: " + message.From);
        sb.AppendLine("\tTo: " + message.To);
        sb.AppendLine("\tSubject: " + message.Subject);
      }

      switch(sv)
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

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

    /// <summary>
    /// Blank entries are skipped; MailboxAddress.Parse throws on an address it cannot parse, so one
    /// malformed recipient aborts building the message.
    /// </summary>
    private static void SetAddresses(InternetAddressList destination, IEnumerable<string> source)
    {
      foreach(var to in source.Where(s => !String.IsNullOrWhiteSpace(s)))
      {
        destination.Add(MailboxAddress.Parse(to));
      }
    }

    private static string ExtractPlainTextFromHtml(string htmlText)
    {
      if(htmlText is null)
      {
        return string.Empty;
      }

      // Tags become spaces rather than nothing so that "a</p><p>b" yields "a  b", not "ab"; the
      // extra whitespace is compacted afterwards.
      string extractedText = Regex.Replace(htmlText, @"<[^>]+?>", " ");
      // Decoding after tag removal means entities such as &lt; become text and are not taken for
      // tags.
      extractedText = WebUtility.HtmlDecode(extractedText).Trim();
      return extractedText.CompactInnerWhitespace(extractedText);
    }

    private MimeMessage? CreateMessage(
      IEnumerable<string> to, IEnumerable<string> cc, IEnumerable<string> bcc, string from, string replyTo,
      string subject, string body, IEnumerable<string> attachments, IDictionary<string, string>? inlineImageFiles = null, Action<string, Exception>? logError = null, Encoding? subjectEncoding = null,
      Encoding? bodyEncoding = null)
    {
      // Null arguments are replaced by empty values so the rest of the method needs no null
      // checks.
      to ??= Array.Empty<string>();
      cc ??= Array.Empty<string>();
      bcc ??= Array.Empty<string>();
      from ??= string.Empty;
      subject ??= string.Empty;
      body ??= string.Empty;
      replyTo ??= string.Empty;
      attachments ??= Array.Empty<string>();
      bodyEncoding ??= Encoding.UTF8;

      // A blank sender falls back to the configured SmtpFrom; if that is blank too, the method
      // logs and returns null below.
      if(String.IsNullOrWhiteSpace(from))
      {
        from = Parameters.Instance.SmtpFrom;
      }

      var m = new MimeMessage();

      SetAddresses(m.To, to);
      SetAddresses(m.Cc, cc);
      SetAddresses(m.Bcc, bcc);

      m.ReplyTo.Clear();
      // Reply-To is only set when it differs from the sender, compared as exact, case-sensitive
      // text.
      if(!String.IsNullOrWhiteSpace(replyTo) && replyTo != from)
      {
        m.ReplyTo.Add(MailboxAddress.Parse(replyTo));
      }

      if(String.IsNullOrWhiteSpace(from))
      {
        if(logError is not null)
        {
          logError("unable to find \"From:\" for email", null);
        }
        else
        {
          WriteErrorLog("unable to find \"From:\" for email", null, null);
        }

        return null;
      }

      m.From.Add(MailboxAddress.Parse(from));
      if(AddMessageId)
      {
        // Each message gets a GUID-based id in the form <guid@MessageIdHost>.
        m.Headers.Add("Message-Id", $"<{Guid.NewGuid().ToString()}@{MessageIdHost}>");
      }

      m.Subject = subject;

      // CreateBodies may rewrite body into HTML, so placeholder replacement below works on the
      // HTML text.
      CreateBodies(ref body, out var plainBody, out var htmlBody, bodyEncoding);

      var inlineImages = new List<MimePart>();
      var attachmentParts = new List<MimePart>();
      if(inlineImageFiles is not null && inlineImageFiles.Count > 0)
      {
        // SetEmbeddedImages rewrites body in place, so the HTML part is reset with the new text;
        // the plain part keeps the text it got in CreateBodies.
        inlineImages.AddRange(SetEmbeddedImages(inlineImageFiles, ref body));
        htmlBody.SetText(bodyEncoding, body);
      }

      attachmentParts.AddRange(CreateAttachmentParts(attachments));

      // Three layouts: no images or attachments gives alternative(plain, html); attachments only
      // gives mixed(alternative, attachments...); any image gives mixed(alternative(plain,
      // related(html, images...)), attachments...), even with no attachments.
      if(inlineImages.Count == 0 && attachmentParts.Count == 0)
      {
        m.Body = new MultipartAlternative { plainBody, htmlBody };
      }
      else if(inlineImages.Count == 0)
      { 
        var multipart = new Multipart("mixed");
        var alternative = new MultipartAlternative { plainBody, htmlBody };
        multipart.Add(alternative);
        foreach(var x in attachmentParts)
        {
          multipart.Add(x);
        }
        m.Body = multipart;
      }
      else
      {
        var related = new MultipartRelated { htmlBody };
        foreach(var x in inlineImages)
        {
          related.Add(x);
        }

        var alternative = new MultipartAlternative { plainBody, related };
        var multipart = new Multipart("mixed");
        multipart.Add(alternative);
        foreach(var x in attachmentParts)
        {
          multipart.Add(x);
        }
        m.Body = multipart;
      }

      // The debug entry contains the full final body.
      log.DebugFormat(CultureInfo.InvariantCulture,
        "message generated, to = {0}, cc = {1}, bcc = {2}, from = {3}, replyTo = {4}, subject = {5}, body = {6}",
        to.JoinAsString(", "), cc.JoinAsString(", "), bcc.JoinAsString(", "), from, replyTo, subject, body);

      return m;
    }

    private static void CreateBodies(ref string body, out TextPart plainBody, out TextPart htmlBody, Encoding bodyEncoding)
    {
      plainBody = new TextPart("plain");
      htmlBody = new TextPart("html");
      // A trimmed body starting with "<html" (any case) counts as HTML. Otherwise, e.g. "Hi\nBye"
      // gives plain "Hi\nBye" and HTML "<html><body>Hi\n<br>Bye</body></html>".
      if(!body.Trim().StartsWith("<html", StringComparison.OrdinalIgnoreCase))
      {
        plainBody.SetText(bodyEncoding, body);
        body = body.Replace("\n", "\n<br>");
        body = $"<html><body>{body}</body></html>";
        htmlBody.SetText(bodyEncoding, body);
      }
      else
      {
        htmlBody.SetText(bodyEncoding, body);
        plainBody.SetText(bodyEncoding, ExtractPlainTextFromHtml(body));
      }
    }

    /// <summary>
    /// Each non-blank path is opened with File.OpenRead, so a missing or unreadable file throws out
    /// of CreateMessage; only the file name, not the directory, is shown to recipients.
    /// </summary>
    private static IEnumerable<MimePart> CreateAttachmentParts(IEnumerable<string> attachments)
    {
      var ret = new List<MimePart>();
      if(attachments is not null)
      {
        foreach(var a in attachments)
        {
          if(!string.IsNullOrWhiteSpace(a))
          {
            var attachment = new MimePart
            {
              Content = new MimeContent(File.OpenRead(a), ContentEncoding.Default),
              ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
              ContentTransferEncoding = ContentEncoding.Base64,
              FileName = Path.GetFileName(a),
              IsAttachment = true
            };

            ret.Add(attachment);
          }
        }
      }

      return ret;
    }

    private static IEnumerable<MimePart> SetEmbeddedImages(IDictionary<string, string> images, ref string body)
    {
      if(images is null)
      {
        throw new ArgumentNullException(nameof(images));
      }

      // {0} takes the content id, {1} any extra attributes copied from the placeholder.
      const string tag = $"<img src=\"cid:{{0}}\"{{1}}>";
      var idsEmbedded = new Dictionary<string, MimePart>();
      // For "{img:logo width=100}" group 1 is "logo" and group 2 "width=100", giving <img
      // src="cid:<id>" width=100>.
      var regInlineImages = new Regex("{img:(\\w+)(?:\\s([^}]+))?}");

      Match match;
      // Each pass matches from the start again; Replace removes every occurrence of the exact
      // placeholder text, so repeated placeholders are handled in one pass.
      while((match = regInlineImages.Match(body)).Success)
      {
        var tagFound = match.Value;
        var imageName = match.Groups[1].Value;
        log.Debug("looking for inline image with name" + imageName);

        string tagSettingsFound = match.Groups.Count > 1 && match.Groups[1].Success
          ? " " + match.Groups[2].Value
          : string.Empty;

        MimePart inlineResource;
        // A name seen before reuses its part, so an image referenced several times is embedded
        // once with one content id.
        if(!idsEmbedded.TryGetValue(imageName, out inlineResource))
        {
          var found = images.TryGetValue(imageName, out var fileName);
          if(found && File.Exists(fileName))
          {
            // The whole file is read into memory before building the part.
            var memoryStream = new MemoryStream(File.ReadAllBytes(fileName));
            // The MIME subtype comes from the extension, e.g. "Logo.PNG" gives image/png.
            inlineResource = new MimePart("image", Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant())
            {
                Content = new MimeContent(memoryStream, ContentEncoding.Default),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                IsAttachment = false,
                ContentId = Guid.NewGuid().ToString()
            };

            idsEmbedded.Add(imageName, inlineResource);
          }
          else if(!found)
          {
            log.Debug($"für {imageName} kein passendes InlineImage gefunden");
          }
          else
          {
            log.Debug($"file '{fileName ?? string.Empty}' für InlineImage {imageName} existiert nicht");
          }
        }
        else
        {
          log.Debug("already had LinkedResource for " + imageName);
        }

        // For an unknown name or missing file the cid is empty, but the placeholder is still
        // replaced, so the loop moves on.
        var tagInlineImageResource = String.Format(CultureInfo.InvariantCulture, tag, inlineResource?.ContentId ?? string.Empty, tagSettingsFound);
        body = body.Replace(tagFound, tagInlineImageResource);
      }

      // Only images whose files were found are returned.
      return idsEmbedded.Select(i => i.Value);
    }
  }
}
