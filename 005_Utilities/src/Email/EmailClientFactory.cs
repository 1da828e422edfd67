/*
 * Returns the MailKit-based EmailClientEx when STARTTLS or MailKit is configured, otherwise
 * EmailClient.
 */
using Newtonsoft.Json;

namespace Utilities.Email
{
  public static class EmailClientFactory
  {
    public static EmailClientBase Create()
    {
      if(Parameters.Instance.SmtpEnableSTARTTLS || Parameters.Instance.UseMailKit)
      {
        return new EmailClientEx();
      }

      return new EmailClient();
    }

  }

}
