using System;
using System.Text;

namespace Utilities.Strings;

/// <summary>
///     ein paar brauchbare Funktionen mit der Hilfe derer es sehr fein geht
///     von HexStrings zu Binär oder umgekehrt zu konvertieren
///     siehe auch <a href="https://codereview.stackexchange.com/q/248637/146984">Original Codereview</a>
/// </summary>
public static class HexStringUtils
{
    /// <summary>
    ///     erzeugt aus einem hexadezimalen String ein Byte Array mit den Binär Daten
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    public static byte[] HexStringToBinary(string hex)
    {
        // Null, empty and odd length input all give an empty array, never an exception.
        if (string.IsNullOrEmpty(hex))
        {
            return Array.Empty<byte>();
        }

        // Only spaces and the platform's line break are removed; tabs or a lone "\n" remain and
        // break the pairing.
        hex = hex.Replace(" ", "").Replace(Environment.NewLine, "");
        if (hex.Length % 2 != 0)
        {
            return Array.Empty<byte>();
        }

        var arr = new byte[hex.Length / 2];
        for (var i = 0; i < arr.Length; i++)
        {
            var highChar = hex[i * 2];
            var lowChar = hex[(i * 2) + 1];

            // High nibble first, e.g. "4F" gives 4*16+15 = 79.
            arr[i] = (byte)((HexCharToByte(highChar) * 16) + HexCharToByte(lowChar));
        }

        return arr;
    }

    /// <summary>
    ///     konvertiert Hex im ASCII Format (ab 0) in ein Byte (als Ganzzahlen 0..15)
    /// </summary>
    /// <param name="ch"></param>
    /// <returns></returns>
    public static byte HexCharToByte(char ch)
    {
        // '0'..'9' map to 0..9.
        if (ch is > (char)47 and < (char)58)
        {
            return (byte)(ch - 48);
        }

        //65 = A
        //70 = F
        if (ch is > (char)64 and < (char)71)
        {
            return (byte)(ch - 65 + 10);
        }

        //97 = a
        //102 = f
        if (ch is > (char)96 and < (char)103)
        {
            return (byte)(ch - 97 + 10);
        }

        // Any other character counts as 0 instead of an error, so "G1" gives 0x01.
        return 0;
    }

    /// <summary>
    ///     konvertiert Binärdaten im ASCII Schild
    /// </summary>
    /// <param name="bin"></param>
    /// <returns></returns>
    public static string BinaryToHex(byte[] bin)
    {
        if (bin == null)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        foreach (var b in bin)
        {
            // Upper nibble then lower, e.g. 0xA7 gives "A7"; the output is always uppercase with
            // two characters per byte.
            var highNibble = b >> 4;
            var lowNibble = b & 15;

            sb.Append("0123456789ABCDEF"[highNibble]);
            sb.Append("0123456789ABCDEF"[lowNibble]);
        }

        return sb.ToString();
    }
}
