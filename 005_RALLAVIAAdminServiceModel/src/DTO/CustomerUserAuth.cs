/*
 * Customer record shaped for ServiceStack authentication. By implementing IUserAuth,
 * IUserAuthDetailsExtended and IMeta, it can be handled by ServiceStack's auth and user-auth
 * repository code while keeping the customer's company, state, category, address and profile
 * fields. Properties such as Roles, Permissions, Meta, Salt, DigestHa1Hash, Gender and Nickname
 * belong to those interfaces' contracts. Unlike Customer, it has no [Ignore] computed properties
 * and no Title object.
 */
using ServiceStack;
using ServiceStack.Auth;
using ServiceStack.Model;
using System;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerUserAuth : IHasId<int>, IUserAuth, IUserAuthDetailsExtended, IMeta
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
        /// Non-nullable int, so an absent house number reads as 0, unlike Customer's int?.
        /// </summary>
        public int HouseNumber { get; set; }

        public string HouseNumberAddition { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Free-text Country from the ServiceStack details interface, kept beside CountryCode and
        /// IdCountry.
        /// </summary>
        public string Country { get; set; }

        public string CountryCode { get; set; }

        public int IdCountry { get; set; }

        public string Culture { get; set; }

        public string DigestHa1Hash { get; set; }

        public string DisplayName { get; set; }

        public string PhoneNumber { get; set; }

        public int IdTitle { get; set; }

        public string Gender { get; set; }

        public int InvalidLoginAttempts { get; set; }

        public int IdLanguage { get; set; }

        public string Language { get; set; }

        public DateTime? LastLoginAttempt { get; set; }

        public DateTime? LockedDate { get; set; }

        public string MailAddress { get; set; }

        /// <summary>
        /// Null unless assigned, because no dictionary is created here.
        /// </summary>
        public Dictionary<String, String> Meta { get; set; }

        public DateTime ModifiedDate { get; set; }

        public string Nickname { get; set; }

        public string PasswordHash { get; set; }

        /// <summary>
        /// Like Roles, this stays null until assigned, since neither list is initialised here.
        /// </summary>
        public List<string> Permissions { get; set; }

        public string PrimaryEmail { get; set; }

        public int? RefId { get; set; }

        public string RefIdStr { get; set; }

        public List<string> Roles { get; set; }

        public string Salt { get; set; }

        public string State { get; set; }

        public string TimeZone { get; set; }

        public string Remarks { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Raw text kept beside the parsed BirthDate; both come from the details interface.
        /// </summary>
        public string BirthDateRaw { get; set; }

        public bool ShowPhoneNumber { get; set; }

        public DateTime CreatedDate { get; set; }

        public string FullName { get; set; }

        public string ProfileUrl { get; set; }

        public string ProfilePictureFilename { get; set; }

        public string ProfileText { get; set; }

        public string CoverPhotoFilename { get; set; }

    }
}
