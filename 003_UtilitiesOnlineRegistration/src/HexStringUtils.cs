/*
 * Converts between byte arrays and hexadecimal text: HexStringToBinary reads two characters per
 * byte through HexCharToByte, and BinaryToHex writes each byte as two uppercase digits.
 */
using System;
using System.Text;

namespace Utilities.OnlineRegistration
{
  public static class HexStringUtils
  {
    public static byte[] HexStringToBinary(string hex)
    {
      if (string.IsNullOrEmpty(hex))
      {
        return new byte[] { };
      }

      // Spaces and line breaks are removed first so that wrapped or grouped hex parses. An odd
      // length left after that gives an empty array.
      hex = hex.Replace(" ", "").Replace(Environment.NewLine, "");

      if (hex.Length % 2 != 0)
      {
        return new byte[] { };
      }

      byte[] bin = new byte[hex.Length / 2];

      for (var i = 0; i < bin.Length; i++)
      {
        var ch1 = hex[i * 2];
        var ch2 = hex[i * 2 + 1];

        // The high digit comes first: "3F" gives 3*16 + 15 = 63.
        bin[i] = (byte)(HexCharToByte(ch1) * 16 + HexCharToByte(ch2));
      }

      return bin;
    }

    /// <summary>
    /// Any character outside the handled digit and letter ranges gives 0, with no error signalled.
    /// </summary>
    public static byte HexCharToByte(char ch)
    {
      if ((ch >= '0') && (ch <= '9'))
      {
        return (byte)(ch - '0');
      }
      else if ((ch >= 'A') && (ch <= 'G'))
      {
        return (byte)(ch - 'A' + 10);
      }
      else if ((ch >= 'a') && (ch <= 'g'))
      {
        return (byte)(ch - 'a' + 10);
      }
      else
      {
        return 0;
      }
    }

    public static string BinaryToHex(byte[] bin)
    {
      if (bin == null)
      {
        return string.Empty;
      }
      #region Hex-Display-String

      StringBuilder builder = new StringBuilder();
      const string hex = "0123456789ABCDEF";

      var i = 0;

      for (i = 0; i < bin.Length; i++)
      {
        var hi = bin[i] >> 4;
        var lo = bin[i] & 0x0F;
        builder.Append(hex[hi]);
        builder.Append(hex[lo]);
      }

      return builder.ToString();

      #endregion
    }
  }
}
