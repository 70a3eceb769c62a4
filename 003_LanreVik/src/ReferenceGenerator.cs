using System.Security.Cryptography;

namespace LanreVik
{
    /// <summary>
    /// Makes the short public references of spots and dive logs: random letters and digits.
    /// </summary>
    public static class ReferenceGenerator
    {
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        public static string Generate(int length)
        {
            return RandomNumberGenerator.GetString(Characters, length);
        }
    }
}
