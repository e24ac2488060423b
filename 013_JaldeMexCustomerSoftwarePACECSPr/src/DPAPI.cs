using System;
using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    /// Encrypts and decrypts strings with the Windows Data Protection API (DPAPI).
    /// The cipher text is Base64. DPAPI exists on Windows only: elsewhere the calls throw
    /// PlatformNotSupportedException.
    /// </summary>
    internal static class DPAPI
    {
        /// <summary>
        /// The key DPAPI protects the data with.
        /// </summary>
        public enum KeyType
        {
            /// <summary>The current user's key.</summary>
            UserKey = 1,

            /// <summary>The local machine's key.</summary>
            MachineKey
        }

        /// <summary>
        /// Encrypts a string with the given key and entropy; returns Base64 text.
        /// </summary>
        public static string Encrypt(KeyType keyType, string plainText, string entropy)
        {
            DataProtectionScope scope = keyType == KeyType.MachineKey ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
            byte[] cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText ?? string.Empty), GetEntropy(entropy), scope);
            return Convert.ToBase64String(cipher);
        }

        /// <summary>
        /// Decrypts Base64 text made by <see cref="Encrypt"/> with the same entropy.
        /// DPAPI's data description is not kept, so <paramref name="description"/> is empty.
        /// </summary>
        public static string Decrypt(string cipherText, string entropy, out string description)
        {
            description = string.Empty;
            byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), GetEntropy(entropy), DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plain);
        }

        private static byte[] GetEntropy(string entropy)
        {
            return string.IsNullOrEmpty(entropy) ? null : Encoding.UTF8.GetBytes(entropy);
        }
    }
}
