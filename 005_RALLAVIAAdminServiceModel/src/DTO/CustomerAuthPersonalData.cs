/*
 * Subset of customer fields covering personal details, address, phone, language, VAT and profile
 * media. It leaves out login, state, company-scope and password fields.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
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
        /// Non-nullable int, so a missing house number reads as 0, whereas Customer uses int?.
        /// </summary>
        public int HouseNumber { get; set; }

        public string Street { get; set; }

        public string PhoneNumber { get; set; }
        public string HouseNumberAddition { get; set; }

        public int IdCountry { get; set; }

        public string Language { get; set; }

        public string ProfilePictureFilename { get; set; }

        public string CoverPhotoFilename { get; set; }

        public string ProfileText { get; set; }

        public string VatNumber { get; set; }

        public bool VatExemption { get; set; }
    }
}
