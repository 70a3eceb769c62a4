/*
 * Plain data holder for a customer profile: identity and state ids, name parts, postal address,
 * contact and locale settings, profile text and image filenames, roles and VAT status. It has no
 * logic; every member is an auto-property.
 */
using System;
using System.Collections.Generic;

namespace RALLAVIA.Common.DTO
{
    public class Profile
    {
        public int Id { get; set; }
        public int IdCustomerState { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        public string NamePrefix { get; set; }
        public string Company { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// The house number is an integer, kept apart from the string HouseNumberAddition.
        /// </summary>
        public int HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public int IdCountry { get; set; }
        public string Culture { get; set; }
        public string DisplayName { get; set; }
        public string PhoneNumber { get; set; }
        public string Language { get; set; }
        public string State { get; set; }
        public string TimeZone { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// BirthDate may be null, while CreatedDate always holds a value, which is default when
        /// unset.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string FullName { get; set; }
        public string ProfileUrl { get; set; }
        public string ProfilePictureFilename { get; set; }
        public string CoverPhotoFilename { get; set; }
        public string ProfileText { get; set; }
        /// <summary>
        /// Roles has no initializer, so it stays null until assigned.
        /// </summary>
        public List<string> Roles { get; set; }
        public string VatNumber { get; set; }
        public bool VatExemption { get; set; }
        public bool HasPassword { get; set; }
    }
}
