using System.Numerics;

namespace Obdalor.Common.Extensions
{
    /// <summary>
    /// Writes a Guid with the 62 characters 0-9, A-Z and a-z, so the text is safe in URLs and keys.
    /// </summary>
    public static class GuidExtensions
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        public static string ToBase62(this Guid guid)
        {
            var value = new BigInteger(guid.ToByteArray(), isUnsigned: true);
            if (value.IsZero)
            {
                return "0";
            }

            var chars = new Stack<char>();
            while (value > 0)
            {
                chars.Push(Alphabet[(int)(value % 62)]);
                value /= 62;
            }

            return new string(chars.ToArray());
        }
    }
}
