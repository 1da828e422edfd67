using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.Security
{
    public enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512,
        MD5
    }

    /// <summary>
    /// The result is base64 of the hash bytes followed by the salt bytes. VerifyHash depends on
    /// this layout to recover the salt.
    /// </summary>
    public static class SimpleHash
    {
        // Holds hash size (in bits) for each hash algorithm.
        static readonly Lazy<Dictionary<HashAlgorithm, int>> mHashSizeInBits = new Lazy<Dictionary<HashAlgorithm, int>>(() =>
            new Dictionary<HashAlgorithm, int>()
            {
                { HashAlgorithm.MD5, 128 },
                { HashAlgorithm.SHA1, 160 },
                { HashAlgorithm.SHA256, 256 },
                { HashAlgorithm.SHA384, 384 },
                { HashAlgorithm.SHA512, 512 }
            });

        /// <summary>
        /// These sizes must match the classes GetHashAlgorithmClass creates, because VerifyHash
        /// splits the decoded value at size / 8 bytes.
        /// </summary>
        private static Dictionary<HashAlgorithm, int> HashSizeInBits
        {
            get
            {
                return mHashSizeInBits.Value;
            }
        }

        private static System.Security.Cryptography.HashAlgorithm GetHashAlgorithmClass(HashAlgorithm hashAlgorithm)
        {
            // Choose hash algorithm.
            System.Security.Cryptography.HashAlgorithm hash;

            switch (hashAlgorithm)
            {
                case HashAlgorithm.SHA1:
                    hash = new SHA1Managed();
                    break;
                case HashAlgorithm.SHA256:
                    hash = new SHA256Managed();
                    break;
                case HashAlgorithm.SHA384:
                    hash = new SHA384Managed();
                    break;
                case HashAlgorithm.SHA512:
                    hash = new SHA512Managed();
                    break;
                case HashAlgorithm.MD5:
                    hash = new MD5CryptoServiceProvider();
                    break;
                default:
                    hash = new MD5CryptoServiceProvider();
                    break;
            }
            return hash;
        }

        /// <summary>
        /// Compute hash value of the specified plain text value
        /// </summary>
        /// <param name="plainText">Plaintext value to be hashed. The function does not check whether this parameter is null.</param>
        /// <param name="hashAlgorithm">Hash algorithm which should be used. Any value other than the listed algorithms falls back to MD5.</param>
        /// <param name="saltBytes">Salt bytes. These bytes will be hashed wiht a string bytes.</param>
        public static string ComputeHash(string plainText, HashAlgorithm hashAlgorithm, byte[] saltBytes)
        {
            // If salt is not specified, generate it randomly
            if (saltBytes == null)
            {

                // Gerenate random number of salt bytes
                saltBytes = new byte[new Random().Next(4, 8)];

                // Next(4, 8) excludes its upper bound, so a generated salt is 4 to 7 bytes long.
                // GetNonZeroBytes leaves no zero byte in it.
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    // Fill salt bytes with cryprographically strong bytes.
                    rng.GetNonZeroBytes(saltBytes);
                }
            }

            // The hashed input is the UTF-8 text followed by the salt. For example, "ab" with a
            // 4-byte salt hashes 6 bytes. A null plainText throws here.
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // Create area for new salt bytes
            byte[] plainTextWithSaltBytes = new byte[plainTextBytes.Length + saltBytes.Length];

            // Copy plain text bytes into resulting array
            for (int i = 0; i < plainTextBytes.Length; i++)
            {
                plainTextWithSaltBytes[i] = plainTextBytes[i];
            }
            // Append salt bytes to the resulting array
            for (int i = 0; i < saltBytes.Length; i++)
            {
                plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];
            }

            byte[] hashBytes;
            // A new hash object is created and disposed on every call.
            using (System.Security.Cryptography.HashAlgorithm hash = GetHashAlgorithmClass(hashAlgorithm))
            {
                hashBytes = hash.ComputeHash(plainTextWithSaltBytes);
            }
            // Create result area
            byte[] hashWithSaltBytes = new byte[hashBytes.Length + saltBytes.Length];

            // Copy computed hash bytes into resulting array
            for (int i = 0; i < hashBytes.Length; i++)
            {
                hashWithSaltBytes[i] = hashBytes[i];
            }
            // Append salt bytes to the result
            for (int i = 0; i < saltBytes.Length; i++)
            {
                hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];
            }

            // Convert result into a base64-encoded string.
            return Convert.ToBase64String(hashWithSaltBytes);

        }

        /// <summary>
        /// Meldet true wenn der plainText den hashValue erstellen kann
        /// </summary>
        /// <param name="plainText">Klartext der gehashed werden soll</param>
        public static bool VerifyHash(string plainText, HashAlgorithm hashAlgorithm, string hashValue)
        {
            // Convert base64-encoded hash value into a byte array.
            byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

            // We must know size of hash (without salt).
            int hashSizeInBits = HashSizeInBits[hashAlgorithm];

            // Make sure that hashWithSaltBytes is at least as long as the hash itself
            if (hashWithSaltBytes.Length < hashSizeInBits / 8)
            {
                // Invalid data.
                return false;
            }

            // Allocate array to hold only salt bytes.
            byte[] saltBytes = new byte[hashWithSaltBytes.Length - hashSizeInBits / 8];

            // Copy salt bytes from the new byte array
            for (int i = 0; i < saltBytes.Length; i++)
            {
                // The salt starts right after the hash. For example, SHA1 is 20 bytes, so a
                // 27-byte value yields a 7-byte salt. A value exactly as long as the hash yields
                // an empty, non-null salt, so ComputeHash hashes without salt instead of
                // generating one.
                saltBytes[i] = hashWithSaltBytes[hashSizeInBits / 8 + i];
            }

            // Compute a new hash string.
            string expectedHashString = ComputeHash(plainText, hashAlgorithm, saltBytes);

            // If the computed hash matches the specified hash, the plain text value must be correct.
            return hashValue == expectedHashString;
        }
    }
}
