/*
 * Applies RSA with PKCS#1 v1.5 padding through BouncyCastle to byte arrays. Each operation has
 * four overloads that feed into one another: a PEM string or PEM bytes become a reader, PemReader
 * parses the reader into a key, and the key overload runs a single RSA block. Public-key
 * operations expect the PEM to hold one key parameter, and private-key operations expect a full
 * key pair. Data encrypted with the private key is reversed by DecryptWithPublicKey, and data
 * encrypted with the public key by DecryptWithPrivateKey.
 */
using System;
using System.IO;
using System.IO.Compression;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;

namespace Utilities.Encryption
{
    public static class Rsa
    {
        /// <summary>
        /// The reader lives only for this call. The using declaration disposes it after the nested
        /// overload has parsed the key.
        /// </summary>
        public static byte[] EncryptWithPublicKey(this byte[] bytesToEncrypt, string key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StringReader(key);
            return bytesToEncrypt.EncryptWithPublicKey(keyReader);
        }

        public static byte[] EncryptWithPublicKey(this byte[] bytesToEncrypt, byte[] key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            // StreamReader decodes the bytes as text, so they must be PEM text, not binary key
            // data. Disposing the reader also disposes the memory stream.
            using var keyReader = new StreamReader(new MemoryStream(key));
            return bytesToEncrypt.EncryptWithPublicKey(keyReader);
        }

        public static byte[] EncryptWithPublicKey(this byte[] bytesToEncrypt, TextReader key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            var pemReader = new PemReader(key);
            // The cast throws InvalidCastException if the PEM holds another object type, such as a
            // key pair. If the reader yields null, the next overload throws ArgumentNullException
            // instead.
            var keyParam = (AsymmetricKeyParameter)pemReader.ReadObject();
            return bytesToEncrypt.EncryptWithPublicKey(keyParam);
        }

        public static byte[] EncryptWithPublicKey(this byte[] bytesToEncrypt, AsymmetricKeyParameter key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));

            // ProcessBlock handles one RSA block only. The input must fit in the modulus less the
            // 11-byte PKCS#1 padding overhead, e.g. at most 245 bytes with a 2048-bit key. Longer
            // input throws and is not split.
            var encryptEngine = new Pkcs1Encoding(new RsaEngine());
            encryptEngine.Init(true, key);
            return encryptEngine.ProcessBlock(bytesToEncrypt, 0, bytesToEncrypt.Length);
        }

        public static byte[] EncryptWithPrivateKey(this byte[] bytesToEncrypt, string privateKey)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (privateKey == null) throw new ArgumentNullException(nameof(privateKey));
            using var keyReader = new StringReader(privateKey);
            return bytesToEncrypt.EncryptWithPrivateKey(keyReader);
        }

        public static byte[] EncryptWithPrivateKey(this byte[] bytesToEncrypt, byte[] key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StreamReader(new MemoryStream(key));
            return bytesToEncrypt.EncryptWithPrivateKey(keyReader);
        }

        public static byte[] EncryptWithPrivateKey(this byte[] bytesToEncrypt, TextReader key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            var pemReader = new PemReader(key);
            // A private-key PEM must parse to a key pair, whose Private half is used below. A PEM
            // that holds only a public key fails this cast.
            var keyParam = (AsymmetricCipherKeyPair)pemReader.ReadObject();
            return bytesToEncrypt.EncryptWithPrivateKey(keyParam);
        }

        public static byte[] EncryptWithPrivateKey(this byte[] bytesToEncrypt, AsymmetricCipherKeyPair key)
        {
            if (bytesToEncrypt == null) throw new ArgumentNullException(nameof(bytesToEncrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));

            var encryptEngine = new Pkcs1Encoding(new RsaEngine());
            // Encrypting with the private key is the signing direction of PKCS#1, and only the
            // matching public key reverses it, through DecryptWithPublicKey.
            encryptEngine.Init(true, key.Private);
            return encryptEngine.ProcessBlock(bytesToEncrypt, 0, bytesToEncrypt.Length);
        }

        /// <summary>
        /// Unlike the other groups, these four are plain static methods, not extension methods, so
        /// they are called as Rsa.DecryptWithPublicKey(data, key).
        /// </summary>
        public static byte[] DecryptWithPublicKey(byte[] bytesToDecrypt, string key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StringReader(key);
            return DecryptWithPublicKey(bytesToDecrypt, keyReader);
        }

        public static byte[] DecryptWithPublicKey(byte[] bytesToDecrypt, byte[] key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StreamReader(new MemoryStream(key));
            return DecryptWithPublicKey(bytesToDecrypt, keyReader);
        }

        public static byte[] DecryptWithPublicKey(byte[] bytesToDecrypt, TextReader key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            var pemReader = new PemReader(key);
            var keyParam = (AsymmetricKeyParameter)pemReader.ReadObject();
            return DecryptWithPublicKey(bytesToDecrypt, keyParam);
        }

        public static byte[] DecryptWithPublicKey(byte[] bytesToDecrypt, AsymmetricKeyParameter key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));

            var encryptEngine = new Pkcs1Encoding(new RsaEngine());
            // This is initialised for decryption with a public key. The padding check throws if
            // the data was not produced with the matching private key.
            encryptEngine.Init(false, key);
            return encryptEngine.ProcessBlock(bytesToDecrypt, 0, bytesToDecrypt.Length);
        }

        public static byte[] DecryptWithPrivateKey(this byte[] bytesToDecrypt, string key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StringReader(key);
            return bytesToDecrypt.DecryptWithPrivateKey(keyReader);
        }

        public static byte[] DecryptWithPrivateKey(this byte[] bytesToDecrypt, byte[] key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            using var keyReader = new StreamReader(new MemoryStream(key));
            return bytesToDecrypt.DecryptWithPrivateKey(keyReader);
        }

        public static byte[] DecryptWithPrivateKey(this byte[] bytesToDecrypt, TextReader key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));
            var pemReader = new PemReader(key);
            var keyParam = (AsymmetricCipherKeyPair)pemReader.ReadObject();
            return bytesToDecrypt.DecryptWithPrivateKey(keyParam);
        }

        public static byte[] DecryptWithPrivateKey(this byte[] bytesToDecrypt, AsymmetricCipherKeyPair key)
        {
            if (bytesToDecrypt == null) throw new ArgumentNullException(nameof(bytesToDecrypt));
            if (key == null) throw new ArgumentNullException(nameof(key));

            var encryptEngine = new Pkcs1Encoding(new RsaEngine());
            // Decryption uses the pair's Private half. The input must be a single ciphertext block
            // as produced by EncryptWithPublicKey, and a padding mismatch throws.
            encryptEngine.Init(false, key.Private);
            return encryptEngine.ProcessBlock(bytesToDecrypt, 0, bytesToDecrypt.Length);
        }
    }
}
