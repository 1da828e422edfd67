/*
 * Encrypts and decrypts byte arrays with AES in CBC mode with block padding through BouncyCastle,
 * and makes random keys and IVs with the system cryptographic random generator. Every Encrypt
 * overload ends in the key-and-IV overload; the others first create random material or split a
 * combined buffer. A combined buffer is the key followed by a 16-byte IV, so MergeKeyAndIV and
 * SplitKeyAndIV must agree on that layout. Decrypt needs the same key and IV that Encrypt used.
 */
using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Paddings;

namespace Utilities.Encryption
{
    public static class Aes
    {
        /// <summary>
        /// The key length is in bytes. AES accepts 16, 24 or 32, and any other length passes here
        /// but fails when a cipher is initialised with it. The IV is always 16 bytes, the AES block
        /// size.
        /// </summary>
        public static void CreateRandomKeyAndIV(out byte[] key, out byte[] iv, int keyLength = 16)
        {
            using (var rnd = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                key = new byte[keyLength];
                rnd.GetBytes(key);

                iv = new byte[16];
                rnd.GetBytes(iv);
            }
        }

        public static void CreateRandomKeyAndIV(out byte[] key_and_iv, int keyLenght = 16)
        {
            CreateRandomKeyAndIV(out var key, out var iv, keyLenght);
            MergeKeyAndIV(key, iv, out key_and_iv);
        }

        /// <summary>
        /// Treats the last 16 bytes as the IV and everything before them as the key, e.g. 48 bytes
        /// give a 32-byte key. Input shorter than 16 bytes throws when the key array is sized.
        /// </summary>
        public static void SplitKeyAndIV(byte[] key_and_iv, out byte[] key, out byte[] iv)
        {
            key = new byte[key_and_iv.Length - 16];
            Array.Copy(key_and_iv, 0, key, 0, key.Length);

            iv = new byte[16];
            Array.Copy(key_and_iv, key.Length, iv, 0, iv.Length);
        }

        public static void MergeKeyAndIV(byte[] key, byte[] iv, out byte[] key_and_iv)
        {
            key_and_iv = new byte[key.Length + iv.Length];
            Array.Copy(key, 0, key_and_iv, 0, key.Length);
            Array.Copy(iv, 0, key_and_iv, key.Length, iv.Length);
        }

        public static byte[] Encrypt(this byte[] input, out byte[] key_and_iv, int keyLenght = 16)
        {
            byte[] result = input.Encrypt(out var key, out var iv, keyLenght);
            MergeKeyAndIV(key, iv, out key_and_iv);
            return result;
        }

        public static byte[] Encrypt(this byte[] input, out byte[] key, out byte[] iv, int keyLength = 16)
        {
            CreateRandomKeyAndIV(out key, out iv, keyLength);

            return input.Encrypt(key, iv);
        }

        public static byte[] Encrypt(this byte[] input, byte[] key_and_iv)
        {
            SplitKeyAndIV(key_and_iv, out byte[] key, out byte[] iv);
            return input.Encrypt(key, iv);
        }

        public static byte[] Encrypt(this byte[] input, byte[] key, byte[] iv)
        {
            // Setting up the encryption engine
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()));

            var keyParam = new ParametersWithIV(new KeyParameter(key), iv);
            cipher.Init(true, keyParam);

            // With padding, the output is rounded up to whole 16-byte blocks, e.g. 20 input bytes
            // give 32. DoFinal writes the last padded block, so without it the tail of the
            // ciphertext would be missing.
            var output = new byte[cipher.GetOutputSize(input.Length)];
            var numBytes = cipher.ProcessBytes(input, output, 0);

            cipher.DoFinal(output, numBytes);

            return output;
        }

        public static byte[] Decrypt(this byte[] input, byte[] key, byte[] iv)
        {
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()));

            var keyParam = new ParametersWithIV(new KeyParameter(key), iv);
            cipher.Init(false, keyParam);

            // GetOutputSize is only an upper bound here, since the padding is stripped in DoFinal.
            var output = new byte[cipher.GetOutputSize(input.Length)];

            var numBytes = cipher.ProcessBytes(input, output, 0);
            var numBytes2 = cipher.DoFinal(output, numBytes);

            Console.WriteLine(numBytes);
            Console.WriteLine(numBytes2);

            // Trims the result to the bytes actually written, e.g. 32 ciphertext bytes from a
            // 20-byte plaintext give numBytes + numBytes2 = 20, so a 20-byte copy is returned.
            if (numBytes + numBytes2 < output.Length)
            {
                var result = new byte[numBytes + numBytes2];
                Array.Copy(output, result, result.Length);
                return result;
            }
            else
            {
                return output;
            }
        }
    }
}
