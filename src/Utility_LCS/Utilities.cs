using System;
using System.Security.Cryptography;
using System.Text;

namespace Utility_LCS
{
    public class Utilities
    {
        /// <summary>The stored form of a password: the Base64 of its SHA-256 hash.</summary>
        public static string EncryptPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
        }
    }
}
