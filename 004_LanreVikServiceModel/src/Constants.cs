/*
 * Holds shared culture and role name constants for the service model.
 */
using System.Collections.Generic;

namespace LanreVik.ServiceModel
{
    public static class Constants
    {
        public const string DefaultCulture = "nl";

        /// <summary>
        /// The list starts with DefaultCulture, then en.
        /// </summary>
        public static List<string> SupportedCultures = new List<string>()
        {
            DefaultCulture, "en"
        };
        public static class Roles
        {
            public const string admin = "admin";
            public const string editor = "editor";
        }
    }
}
