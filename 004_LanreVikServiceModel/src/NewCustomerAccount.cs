/*
 * Registration data for a new customer account, used as the body of AccountRegister. Language
 * defaults to nl.
 */
using System.Collections.Generic;
using Obdalor.Common;

namespace LanreVik.ServiceModel
{
    public class NewCustomerAccount
    {
        /// <summary>
        /// Lists nl, de and en. It is separate from Constants.SupportedCultures, which holds only
        /// nl and en.
        /// </summary>
        public static readonly List<string> AllowedLanguages = new List<string> {"nl","de","en"};

        public string Company { get; set; }
        public string Email { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// A plain int, so 0 means no number was sent. Any suffix goes in HouseNumberAddition.
        /// </summary>
        public int HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public bool ShowPhoneNumber { get; set; }
        public bool SubscribeToNewsLetter { get; set; }
        public bool SubcribeToAds { get; set; }
        public string Language { get; set; } = "nl";

        public string CreationIPAddress { get; set; }
    }
}
