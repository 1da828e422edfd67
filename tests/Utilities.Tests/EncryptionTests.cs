/*
 * Checks the symmetric and asymmetric encryption helpers and the salted hash. AES-CBC is tested
 * through byte-array extension methods, once against a fixed vector and once with a freshly
 * generated key. RSA is tested in both key directions, with keys generated by BouncyCastle and
 * passed in as PEM text. SimpleHash digests are checked for each algorithm. Hex and Pem only
 * prepare input; the code under test is reached through the extension methods and the Aes, Rsa and
 * SimpleHash classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Utilities.Encryption;
using Utilities.Security;
using Xunit;

namespace Utilities.Tests
{
    public class EncryptionTests
    {
        /// <summary>
        /// Turns each pair of hex digits into one byte; because of the integer division, an odd
        /// trailing digit is dropped.
        /// </summary>
        private static byte[] Hex(string hex)
            => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        [Fact]
        public void AesEncryptsCbcWithPaddingAndDecryptsBack()
        {
            // NIST SP 800-38A, F.2.1 (CBC-AES128), first block; a whole block gets a block of padding
            byte[] key = Hex("2b7e151628aed2a6abf7158809cf4f3c"), iv = Hex("000102030405060708090a0b0c0d0e0f");
            byte[] plain = Hex("6bc1bee22e409f96e93d7e117393172a");
            byte[] cipher = plain.Encrypt(key, iv);
            Assert.Equal(32, cipher.Length);
            // Only the first block is compared with the known ciphertext, because the second block
            // comes from the padding.
            Assert.Equal(Hex("7649abac8119b246cee98e9b12e9197d"), cipher.Take(16).ToArray());
            Assert.Equal(plain, cipher.Decrypt(key, iv));

            // fresh 256-bit key and IV handed back as one array
            byte[] text = Encoding.UTF8.GetBytes("Öztürk, Mietvertrag");
            // The 32 asks for a 256-bit key; the method generates both the key and the IV and
            // returns them together in keyAndIv.
            byte[] secret = text.Encrypt(out byte[] keyAndIv, 32);
            // SplitKeyAndIV cuts the combined array back into key and IV, and the next line checks
            // that the key part is the 32 bytes asked for.
            Aes.SplitKeyAndIV(keyAndIv, out byte[] key2, out byte[] iv2);
            Assert.Equal(32, key2.Length);
            Assert.Equal(text, secret.Decrypt(key2, iv2));
        }

        [Fact]
        public void RsaDecryptsWithTheOtherKeyOfThePair()
        {
            var generator = new RsaKeyPairGenerator();
            // A fresh 1024-bit pair is generated on every run, so the test needs no stored keys.
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
            // The private PEM is written from the whole pair, the public PEM from the public key
            // alone.
            string privatePem = Pem(pair), publicPem = Pem(pair.Public);
            byte[] text = Encoding.UTF8.GetBytes("Öztürk");

            Assert.Equal(text, text.EncryptWithPublicKey(publicPem).DecryptWithPrivateKey(privatePem));
            // Encrypting with the private key and decrypting with the public key also round-trips.
            Assert.Equal(text, Rsa.DecryptWithPublicKey(text.EncryptWithPrivateKey(privatePem), publicPem));
            // Decrypting with the same public key that encrypted must fail with a CryptoException,
            // so the two keys can't stand in for each other.
            Assert.ThrowsAny<CryptoException>(() => Rsa.DecryptWithPublicKey(text.EncryptWithPublicKey(publicPem), publicPem));
        }

        /// <summary>
        /// Serializes any BouncyCastle key object as PEM text by writing it through PemWriter into
        /// a StringWriter.
        /// </summary>
        private static string Pem(object o)
        {
            var writer = new StringWriter();
            new PemWriter(writer).WriteObject(o);
            return writer.ToString();
        }

        [Theory]
        [InlineData(HashAlgorithm.MD5, "kAFQmDzST7DWlj99KOF/cg==")]
        [InlineData(HashAlgorithm.SHA1, "qZk+NkcGgWq6PiVxeFDCbJzQ2J0=")]
        [InlineData(HashAlgorithm.SHA256, "ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=")]
        [InlineData(HashAlgorithm.SHA384, "ywB1P0WjXou1oD1pmsZQBycsMqsO3tFjGotgWkP/W+2AhgcroefMI1i67KE0yCWn")]
        [InlineData(HashAlgorithm.SHA512, "3a81oZNherrMQXNJriBBMRLm+k6JqX6iCp7u5ktV05ohkpkqJ0/BqDa6PCOj/uu9RU1EI2Q86A4qmslPpUyknw==")]
        public void HashIsTheDigestAndVerifiesOnlyTheSameText(HashAlgorithm algorithm, string digestOfAbc)
        {
            // An empty salt array yields the unsalted digest of "abc", which must equal the
            // expected text for each algorithm.
            Assert.Equal(digestOfAbc, SimpleHash.ComputeHash("abc", algorithm, new byte[0]));

            string salted = SimpleHash.ComputeHash("geheim", algorithm, null);   // random salt, appended
            // VerifyHash gets only the stored string, so it recovers the appended salt from it; it
            // accepts the identical text and rejects one that differs only in case.
            Assert.True(SimpleHash.VerifyHash("geheim", algorithm, salted));
            Assert.False(SimpleHash.VerifyHash("Geheim", algorithm, salted));
        }
    }
}
