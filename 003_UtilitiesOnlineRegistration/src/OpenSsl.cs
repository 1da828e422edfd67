/*
 * Wraps Bouncy Castle RSA with PKCS#1 padding for keys supplied as PEM text in a byte array. Each
 * byte[] method reads the key with PemReader, sets the direction and key, and processes the input
 * as one block, so the input must fit a single RSA block. The string overloads add hex conversion
 * through HexStringUtils and the system default encoding, pairing private-key encryption with
 * public-key decryption.
 */
using System;
using System.IO;
using Utilities.Strings;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;

namespace Utilities.OnlineRegistration
{
  public static class OpenSsl
  {
    /// <summary>
    /// Text is encoded with Encoding.Default, encrypted with the private key and returned as
    /// uppercase hex. OpenSslPublicDecrypt(byte[], string) reverses this with the same encoding.
    /// </summary>
    public static string OpenSslPrivateEncrypt(byte[] key, string input)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }
      if (input == null)
      {
        throw new ArgumentNullException("input");
      }

      byte[] bytes = System.Text.Encoding.Default.GetBytes(input);

      return HexStringUtils.BinaryToHex(OpenSslPrivateEncrypt(key, bytes));
    }

    /// <summary>
    /// An odd-length hex string parses to an empty input. The result is cut at the first null
    /// character unless removeTrailingNulls is false.
    /// </summary>
    public static string OpenSslPublicDecrypt(byte[] key, string hexInput, bool removeTrailingNulls = true)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }
      if (hexInput == null)
      {
        throw new ArgumentNullException("hexInput");
      }

      byte[] input = HexStringUtils.HexStringToBinary(hexInput);
      byte[] bytes = OpenSslPublicDecrypt(key, input);
      var result = System.Text.Encoding.Default.GetString(bytes, 0, bytes.Length);

      if (removeTrailingNulls)
      {
        var index = result.IndexOf('\0');

        if (index != -1)
        {
          result = result.Substring(0, index);
        }
      }

      return result;
    }

    /// <summary>
    /// KEY must hold a PEM public key, since the object read is cast to AsymmetricKeyParameter.
    /// </summary>
    public static byte[] OpenSslPublicEncrypt(byte[] KEY, byte[] input)
    {
      if (KEY == null)
      {
        throw new ArgumentNullException("KEY");
      }
      if (input == null)
      {
        throw new ArgumentNullException("input");
      }

      using (var sr = new StreamReader(new MemoryStream(KEY)))
      {
        PemReader pemReader = new PemReader(sr);
        AsymmetricKeyParameter publicKey = (AsymmetricKeyParameter)pemReader.ReadObject();
        Pkcs1Encoding rsa = new Pkcs1Encoding(new RsaEngine());

        rsa.Init(true, publicKey);

        return rsa.ProcessBlock(input, 0, input.Length);
      }
    }

    /// <summary>
    /// KEY must hold a PEM key pair, since it is cast to AsymmetricCipherKeyPair, and only the
    /// Private half is used.
    /// </summary>
    public static byte[] OpenSslPrivateEncrypt(byte[] KEY, byte[] input)
    {
      if (KEY == null)
      {
        throw new ArgumentNullException("KEY");
      }
      if (input == null)
      {
        throw new ArgumentNullException("input");
      }

      using (var sr = new StreamReader(new MemoryStream(KEY)))
      {
        PemReader pemReader = new PemReader(sr);
        AsymmetricCipherKeyPair kPair = (AsymmetricCipherKeyPair)pemReader.ReadObject();
        Pkcs1Encoding rsa = new Pkcs1Encoding(new RsaEngine());

        // Private encryption is done using private key.
        rsa.Init(true, kPair.Private);

        return rsa.ProcessBlock(input, 0, input.Length);
      }
    }

    /// <summary>
    /// Init runs while the key stream is open; ProcessBlock afterwards needs only the initialised
    /// cipher.
    /// </summary>
    public static byte[] OpenSslPrivateDecrypt(byte[] KEY, byte[] input)
    {
      if (KEY == null)
      {
        throw new ArgumentNullException("KEY");
      }
      if (input == null)
      {
        throw new ArgumentNullException("input");
      }

      Pkcs1Encoding rsa = new Pkcs1Encoding(new RsaEngine());

      using (var sr = new StreamReader(new MemoryStream(KEY)))
      {
        PemReader pemReader = new PemReader(sr);
        AsymmetricCipherKeyPair kp = (AsymmetricCipherKeyPair)pemReader.ReadObject();

        rsa.Init(false, kp.Private);
      }

      return rsa.ProcessBlock(input, 0, input.Length);
    }

    /// <summary>
    /// Decrypts a block made by OpenSslPrivateEncrypt using the matching public key; a padding
    /// mismatch makes ProcessBlock throw.
    /// </summary>
    public static byte[] OpenSslPublicDecrypt(byte[] KEY, byte[] input)
    {
      if (KEY == null)
      {
        throw new ArgumentNullException("KEY");
      }
      if (input == null)
      {
        throw new ArgumentNullException("input");
      }

      Pkcs1Encoding rsa = new Pkcs1Encoding(new RsaEngine());

      using (var sr = new StreamReader(new MemoryStream(KEY)))
      {
        PemReader pemReader = new PemReader(sr);
        AsymmetricKeyParameter publicKey = (AsymmetricKeyParameter)pemReader.ReadObject();

        // Public decryption is done using public key.
        rsa.Init(false, publicKey);
      }

      return rsa.ProcessBlock(input, 0, input.Length);
    }
  }
}
