/*
 * Customer profile record with contact, address, locale and account fields, plus three computed
 * name strings built from the name parts and an optional Title. Title and the computed properties
 * carry [Ignore], so ServiceStack OrmLite leaves them out of persistence. Title is only used when
 * it has been set on the instance. Each computed property starts from the last name and adds the
 * other parts in front of it only when they are present.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using System;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Customer : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int? IdCustomerCategory { get; set; }

        public int IdCustomerState { get; set; }

        public int IdAntiSpamState { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Initials { get; set; }

        public string NamePrefix { get; set; }

        public string Company { get; set; }

        public string PostalCode { get; set; }

        /// <summary>
        /// Nullable here, unlike the int HouseNumber in the auth and personal-data shapes.
        /// </summary>
        public int? HouseNumber { get; set; }

        public string HouseNumberAddition { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public int IdCountry { get; set; }

        public string CountryCode { get; set; }

        public string State { get; set; }

        public DateTime CreatedDate { get; set; }

        public string Culture { get; set; }

        public string DisplayName { get; set; }

        public string PhoneNumber { get; set; }

        public int IdTitle { get; set; }

        public string Language { get; set; }

        public DateTime ModifiedDate { get; set; }

        public string RefIdStr { get; set; }

        public string TimeZone { get; set; }

        public string Remarks { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public DateTime? BirthDate { get; set; }

        public string FullName { get; set; }

        public string FullNameAlternative { get; set; }

        public bool ShowPhoneNumber { get; set; }

        public string ProfileUrl { get; set; }

        public int? IdCompanyOrigin { get; set; }

        public string PasswordResetKey { get; set; }

        public DateTime? PasswordResetExpiry { get; set; }

        public int IdLanguage { get; set; }

        public string ProfilePictureFilename { get; set; }

        public string CoverPhotoFilename { get; set; }

        public string ProfileText { get; set; }

        public string VatNumber { get; set; }

        public bool VatExemption { get; set; }

        public string PasswordHash { get; set; }

        [Ignore]
        public Title Title { get; set; }

        [Ignore]
        public string SalutationName
        {
            get
            {
                // Example: with NamePrefix P, LastName L and a Title, the result is LetterStart +
                // " P L". With no prefix and no Title the result is LastName alone, which may be
                // null.
                var fullalutation = LastName;
                if (!string.IsNullOrEmpty(NamePrefix)) {
                    fullalutation = NamePrefix + " " + LastName;
                }
                if (Title != null) {
                    fullalutation = Title.LetterStart + " " + fullalutation;
                }
                return fullalutation;
            }
        }

        [Ignore]
        public string AttentionName
        {
            get 
            {
                // Example: FirstName F, NamePrefix P and LastName L give "F P L". With no first
                // name but Initials I, the result is "I P L". A Title puts its ShortAttention in
                // front of either form.
                var fullName = LastName;
                if (!string.IsNullOrEmpty(NamePrefix)) {
                    fullName = NamePrefix + " " + LastName;
                }

                // IsNullOrEmpty here is the ServiceStack string extension, so a null FirstName
                // falls through to the Initials check instead of throwing.
                if (!FirstName.IsNullOrEmpty())
                {
                    fullName = FirstName + " " + fullName;
                }
                else if (!Initials.IsNullOrEmpty())
                {
                    fullName = Initials + " " + fullName;
                }

                if (Title != null)
                {
                    fullName = Title.ShortAttention + " " + fullName;
                }

                return fullName;
            }
        }

        [Ignore]
        public string FullNameWithTitle
        {
            get
            {
                // Uses the stored FullName as it stands. When Title is null, FullName is returned
                // unchanged, possibly null.
                if (Title != null)
                {
                    var fullNameWithTitle = Title.ShortAttention + " " + FullName;
                    return fullNameWithTitle;
                }
                return FullName;
            }
        }
    }
}
