// Stand-in for the Quirco framework (Quirco.Common): one-way hashing of passwords.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Quirco.Common.Infrastructure.Security
{
    public static class CryptoHelper
    {
        /// <summary>Base64 of the SHA-256 hash of the UTF-8 text.</summary>
        public static string GetHash(string value)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
        }
    }
}
