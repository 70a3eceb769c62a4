/*
 * Personal and billing details of one customer, including company, names, address parts, phone,
 * country id, language, profile media filenames, profile text and VAT data.
 */
using ServiceStack;

namespace LanreVik.ServiceModel.DTO
{
    public class CustomerAuthPersonalData
    {
        public int Id { get; set; }
        public string Company { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// HouseNumber is an int, so any suffix must go in HouseNumberAddition, and an unset number
        /// reads as 0.
        /// </summary>
        public int HouseNumber { get; set; }
        public string Street { get; set; }
        public string PhoneNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        /// <summary>
        /// The country is referenced by integer IdCountry, not by a code string.
        /// </summary>
        public int IdCountry { get; set; }
        public string Language { get; set; }
        public string ProfilePictureFilename { get; set; }
        public string CoverPhotoFilename { get; set; }
        public string ProfileText { get; set; }
        public string VatNumber { get; set; }
        public bool VatExemption { get; set; }
    }
}
