/*
 * Turns a Guid into a 22-character URL-friendly Base64 string and back again.
 */
using System;

namespace LanreVik.ServiceInterface.Extensions
{
    public static class GuidExtensions
    {
        public static string ToShortString(this Guid guid)
        {
            // The 16 bytes become 24 Base64 characters that always end in "==".
            var str = Convert.ToBase64String(guid.ToByteArray());
            str = str.Replace('+', '-').Replace('/', '_');
            // Dropping the two padding characters leaves 22 characters, with + and / already
            // swapped for - and _.
            return str.Substring(0, str.Length - 2);
        }

        public static Guid FromShortString(this string str)
        {
            // Reverses the swap and adds the padding back; input that is not exactly 22 valid
            // characters makes the decode or the Guid constructor throw.
            str = str.Replace('_', '/').Replace('-', '+');
            return new Guid(Convert.FromBase64String(str + "=="));
        }
    }
}
