/*
 * DTOs for public profiles and for changing the account's personal data, profile text, photo,
 * premium codes and favourite shops and spots. ProfileResponse answers the public /profile route
 * and also serves as the base of AccountProfileResponse. For each kind of favourite, a GET DTO
 * returns a list of strings, and a separate DTO shares one route for POST and DELETE.
 */
using ServiceStack;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;
using System;

namespace LanreVik.ServiceModel
{
    [Route("/profile/{Reference}", "GET")]
    public class ProfileRequest : IReturn<ProfileResponse>
    {
        public string Reference { get; set; }
    }
    public class ProfileResponse
    {
        public DateTime MemberSince { get; set; }
        public string DisplayName { get; set; }
        public string Culture { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public int IdCustomerState { get; set; }
        public string ProfileUrl { get; set; }
        public List<string> Certifications { get; set; }
        public string Description { get; set; }
        public int DivesLogged { get; set; }
        public int SpotsAdded { get; set; }
        public int SpotsEdited { get; set; }
    }

    /// <summary>
    /// Returns the AccountUpdateResponse from the account DTOs, so the result carries a Profile and
    /// a ResponseStatus.
    /// </summary>
    [Route("/account/updatepersonaldata", "POST")]
    public class UpdatePersonalDataRequest : IReturn<AccountUpdateResponse>
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string DisplayName { get; set; }
    }


    [Route("/account/updateprofile", "POST")]
    public class UpdateProfileRequest : IReturn<UpdateProfileResponse>
    {
        public List<string> Certifications { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Has no members, so a successful call returns no data.
    /// </summary>
    public class UpdateProfileResponse
    {
    }

    /// <summary>
    /// Returns the full AccountProfileResponse, not an empty result.
    /// </summary>
    [Route("/account/photo", "POST", Summary = "Set profile photo")]
    public class UpdateProfilePhotoRequest : IReturn<AccountProfileResponse>
    {
        public string Reference { get; set; }
    }

    [Route("/account/premiumcodes", "GET")]
    public class AccountPremiumCodesRequest : IReturn<AccountPremiumCodesResponse>
    {
    }

    /// <summary>
    /// POST and DELETE share this DTO, so the service can only tell the two apart by the HTTP verb.
    /// Both return a string.
    /// </summary>
    [Route("/account/favorites/shops", "POST,DELETE")]
    public class AccountFavoriteShopChangeRequest : IReturn<string>
    {
        public string Reference { get; set; }
    }

    [Route("/account/favorites/spots", "GET")]
    public class AccountFavoriteSpotsRequest : IReturn<List<string>>
    {
        /// <summary>
        /// Nullable, so null, true and false are three distinct requests.
        /// </summary>
        public bool? ActiveOnly { get; set; }
    }

    [Route("/account/favorites/spots", "POST,DELETE")]
    public class AccountFavoriteSpotChangeRequest : IReturn<string>
    {
        public string Reference { get; set; }
    }
    public class AccountPremiumCodesResponse
    {
        /// <summary>
        /// Written as DTO.PremiumCode because this file does not import the DTO namespace; the name
        /// resolves within LanreVik.ServiceModel.
        /// </summary>
        public List<DTO.PremiumCode> Items { get; set; }
    }

    [Route("/account/favorites/shops", "GET")]
    public class AccountFavoriteShopsRequest : IReturn<List<String>>
    {
        public bool? ActiveOnly { get; set; }
    }
}
