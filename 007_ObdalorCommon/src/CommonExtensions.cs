using System.Text;

namespace Obdalor.Common
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Makes a URL segment of a title: lower case letters and digits, other runs of characters
        /// become one '-'. "Fiets te koop!" gives "fiets-te-koop"; null gives an empty string.
        /// </summary>
        public static string ToUrlName(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            foreach (var c in text.Normalize(NormalizationForm.FormD))
            {
                if (char.IsLetterOrDigit(c) && c < 128)
                {
                    sb.Append(char.ToLowerInvariant(c));
                }
                else if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark
                    && sb.Length > 0 && sb[sb.Length - 1] != '-')
                {
                    sb.Append('-');
                }
            }

            return sb.ToString().TrimEnd('-');
        }
    }
}
