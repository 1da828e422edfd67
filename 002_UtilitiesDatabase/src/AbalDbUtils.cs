using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using log4net;
using MySqlConnector;
using Utilities;

namespace Utilities.Database;

/// <summary>
/// Reads and writes fields of fixed-layout records held in byte arrays. Offsets and lengths are not
/// checked here, so a field that runs past the array end throws from the indexer or BitConverter.
/// </summary>
public static class AbalDbUtils
{
    // Under Mono Encoding.Default follows the locale (UTF-8, several bytes a character); a field holds one byte a character.
    private static readonly Encoding Ansi = Type.GetType("Mono.Runtime") != null ? Encoding.GetEncoding(1252) : Encoding.Default;

    #region Abal Byte Array Data Types

    /// <summary>
    /// Converts part of a byte array stored in Abal format to an int in Intel (little-endian) format.
    /// </summary>
    public static int GetAbalInteger(byte[] array, int offset)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // BitConverter uses the machine byte order, which on .NET Framework hosts is
        // little-endian, matching the stored layout.
        return BitConverter.ToInt32(array, offset);
    }

    /// <summary>
    /// Converts part of a byte array stored in Abal format to a signed byte.
    /// </summary>
    public static sbyte GetAbalByte(byte[] array, int offset)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // The cast reinterprets the bit pattern, so stored 0xFF reads as -1.
        return (sbyte)array[offset];
    }

    /// <summary>
    /// Converts part of a byte array stored in Abal format to a short in Intel (little-endian) format.
    /// </summary>
    public static short GetAbalShort(byte[] array, int offset)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        return BitConverter.ToInt16(array, offset);
    }

    /// <summary>
    /// Converts the specified signed byte to Abal format and stores it in the specified byte array.
    /// </summary>
    public static void SetAbalByte(byte[] array, int offset, sbyte value)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        array[offset] = (byte)value;
    }

    /// <summary>
    /// Converts the specified short to Abal format and stores it in the specified byte array.
    /// </summary>
    public static void SetAbalShort(byte[] array, int offset, short value)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // GetBytes gives exactly two bytes for a short, so this writes array[offset] and
        // array[offset + 1].
        byte[] shortBytes = BitConverter.GetBytes(value);
        for (int iByte = 0; iByte < shortBytes.Length; iByte++)
        {
            array[offset + iByte] = shortBytes[iByte];
        }
    }

    /// <summary>
    /// Converts the specified string to Abal format and stores it in the specified
    /// byte array. The string is padded with spaces if necessary.
    /// </summary>
    public static void SetAbalString(byte[] array, int offset, int length, string value)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        if (value == null)
            value = string.Empty;
        // Text is cut or space-padded to exactly length characters so the field is always fully
        // overwritten.
        if (value.Length > length)
            value = value.Substring(0, length);
        if (value.Length < length)
            value = value.PadRight(length, ' ');
        // Encoding.Default is the system ANSI code page on .NET Framework, one byte per character
        // for single-byte pages; reading and writing must use the same encoding.
        byte[] stringBytes = Ansi.GetBytes(value.ToCharArray());
        for (int iByte = 0; iByte < length; iByte++)
        {
            array[offset + iByte] = stringBytes[iByte];
        }
    }

    /// <summary>
    /// Converts part of a byte array stored in Abal format to a string.
    /// Trailing spaces are trimmed, but leading spaces are retained.
    /// </summary>
    public static string GetAbalString(byte[] array, int offset, int length)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // Only spaces are trimmed, so "  AB  " comes back as "  AB" and other padding bytes
        // survive.
        return new string(Ansi.GetChars(array, offset, length)).TrimEnd(' ');
    }

    /// <summary>
    /// Converts part of a byte array stored in Abal BCD format to a nullable decimal.
    /// </summary>
    public static decimal? GetAbalBCD(byte[] array, int offset, int length)
    {
        // The first half-byte is the sign: 12 is positive, 11 is negative, and 4 is negative with
        // every digit complemented to nine. Any other sign nibble means the field holds no value
        // and null is returned.
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // Expand the length bytes into length*2 half-bytes
        byte[] internalArray = new byte[length * 2];
        for (int iByte = 0; iByte < length; iByte++)
        {
            internalArray[iByte * 2] = (byte)((array[offset + iByte] & 0xF0) >> 4);
            internalArray[iByte * 2 + 1] = (byte)(array[offset + iByte] & 0xF);
        }
        decimal value = 0;
        decimal sign;
        bool complement = false;
        if (internalArray[0] == 12)
        {
            // Positive value
            sign = 1;
        }
        else if (internalArray[0] == 4 || internalArray[0] == 11)
        {
            // Negative value
            sign = -1;
            if (internalArray[0] == 4)
                complement = true;
        }
        else
        {
            // Null
            return null;
        }
        int scalePosition = -1;
        int power = 1;
        for (int iByte = 1; iByte < internalArray.Length; iByte++)
        {
            byte b = internalArray[iByte];

            // If a negative number, complement the ones
            if (complement)
                b ^= 0xf;

            // Half-byte 10 marks the decimal point; the digits after it are the fraction.
            if (b == 10)
            {
                scalePosition = iByte;
            }
            else if (scalePosition < 0)
            {
                value *= 10;
                value += b;
            }
            else
            {
                power *= 10;
                // Each fraction digit is weighted by a further power of ten. Example: C 1 2 A 5 0
                // gives 12 + 5/10 + 0/100 = 12.5.
                value += b / (decimal)power;
            }
        }
        value *= sign;
        return value;
    }

    /// <summary>
    /// Converts the specified decimal value to Abal BCD format and stores it at the specified offset in the byte array.
    /// The decimal value is expected to be rounded correctly already.
    /// </summary>
    public static void SetAbalBCD(byte[] array, int offset, int length, int scale, decimal value)
    {
        if (array == null)
            throw new ArgumentNullException(nameof(array));
        // Builds one half-byte per digit, then packs two digits into each target byte.
        byte[] bytes = CreateAbalBCD(value, length, scale, true);
        for (int iByte = 0; iByte < length; iByte++)
        {
            array[offset + iByte] = (byte)((bytes[iByte * 2] << 4) | bytes[iByte * 2 + 1]);
        }
    }

    private static byte GetBCDDigit(byte digit, bool useComplement)
    {
        // Inverting all bits and keeping the low nibble gives 15 minus the digit, so 0 becomes 0xF
        // and 12 becomes 3.
        if (useComplement)
            digit ^= 0xFF;
        digit &= 0xf;
        return digit;
    }

    /// <summary>
    /// Creates the BCD code for a decimal. The decimal value should have the correct scale and be rounded correctly,
    /// otherwise strange things may happen (such as having a 1 appearing in the middle of a sequence of zeroes).
    /// In Abal BCD codification, the number of digits in the entire number (including the integer and fractional parts)
    /// must be odd (because the sign is placed at the very beginning of the sequence). Zeroes are inserted at the beginning
    /// of the integer part of the number (after the sign) to ensure that the entire number has an odd number of digits.
    /// </summary>
    /// <param name="value">The decimal part of the number</param>
    /// <param name="length">The length in bytes of the numeric field</param>
    /// <param name="scale">The number of digits in the fractional part of the number</param>
    /// <param name="returnHalfBytes">Determines whether the returned array will be one byte per digit or
    /// packed with two digits per byte</param>
    public static byte[] CreateAbalBCD(decimal value, int length, int scale, bool returnHalfBytes)
    {
        decimal integerPart = decimal.Truncate(Math.Abs(value));
        decimal fractionPart = Math.Abs(value) - integerPart;

        bool complement = false;
        // Negative values are stored complemented only when they have a fraction. Integer
        // negatives keep plain digits under sign 11, and GetAbalBCD reads those back without
        // complementing.
        if (value < 0 && scale != 0)
        {
            // Negative values must be complemented to the nines
            complement = true;
        }
        byte[] internalArray = new byte[length * 2];
        int iByte;
        for (iByte = 0; iByte < length * 2; iByte++)
        {
            // Prefills every digit with zero, or with its complement 0xF, so positions left unset
            // still decode as zero.
            internalArray[iByte] = GetBCDDigit(0, complement);
        }
        if (value < 0)
        {
            // Sign 11 complemented becomes 4, which is the nibble GetAbalBCD treats as a
            // complemented negative.
            internalArray[0] = GetBCDDigit(11, complement);
        }
        else
        {
            internalArray[0] = GetBCDDigit(12, complement);
        }
        int fractionIndex;
        if (scale != 0)
        {
            // The point sits scale positions before the last half-byte. Example: length 3, scale 2
            // puts the point at index 3 and the fraction digits at 4 and 5.
            fractionIndex = length * 2 - 1;
            fractionIndex -= scale;
            internalArray[fractionIndex] = GetBCDDigit(10, complement);
            fractionIndex++;
            // Fraction digits beyond scale are dropped, not rounded, so the value must already be
            // rounded.
            while (fractionPart != 0 && fractionIndex < length * 2)
            {
                fractionPart *= 10;
                internalArray[fractionIndex] = GetBCDDigit((byte)decimal.Truncate(fractionPart), complement);
                fractionPart -= decimal.Truncate(fractionPart);
                fractionIndex++;
            }
        }
        int iDigit = length * 2 - 1;
        if (scale != 0)
            iDigit -= scale + 1;
        while (iDigit > 0 && integerPart != 0)
        {
            // This takes the lowest decimal digit, integerPart mod 10.
            byte remainder = (byte)(integerPart - decimal.Truncate(integerPart / 10) * 10);
            internalArray[iDigit] = GetBCDDigit(remainder, complement);
            integerPart /= 10;
            integerPart = decimal.Truncate(integerPart);
            iDigit--;
        }

        if (returnHalfBytes)
        {
            return internalArray;
        }

        byte[] bytes = new byte[length];
        for (int jByte = 0; jByte < length; jByte++)
        {
            bytes[jByte] = (byte)((internalArray[jByte * 2] << 4) | internalArray[jByte * 2 + 1]);
        }
        return bytes;
    }

    #endregion // Abal Byte Array Data Types
}
