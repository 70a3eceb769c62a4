/*
 * Declares the ServiceStack contracts for account endpoints: each request class is bound to an
 * HTTP route by its Route attribute and names its reply type through IReturn, so typed clients
 * know what to deserialize. Both listing requests page with Skip and Take, and their replies carry
 * a total count beside the returned page.
 */
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    [Route("/account/createdspots", "GET")]
    public class AccountCreatedSpotsRequest : IReturn<AccountCreatedSpotsResponse>
    {
        public string Culture { get; set; }
        /// <summary>
        /// Skip and Take set the page window; for example, Skip 20 with Take 10 asks for the third
        /// page of ten.
        /// </summary>
        public int Skip { get; set; }
        public int Take { get; set; }
    }

    public class AccountCreatedSpotsResponse
    {
        public int TotalCount { get; set; }
        public List<SpotLookup> Items { get; set; }
    }

    [Route("/account/spotchanges", "GET")]
    public class AccountSpotChangesRequest : IReturn<AccountSpotChangesResponse>
    {
        public string Culture { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
    }

    public class AccountSpotChangesResponse
    {
        /// <summary>
        /// Declared as long, unlike the int count of created spots.
        /// </summary>
        public long TotalCount { get; set; }
        public List<SpotChange> Items { get; set; }
    }

    [Route("/account/forgotpassword", "POST")]
    public class ForgotPasswordRequest : IReturn<ResponseBase>
    {
        public string Email { get; set; }
        public string ResetMethod { get; set; }
    }

    [Route("/account/updatepassword", "POST")]
    public class UpdatePasswordRequest : IReturn<LoginResponse>
    {
        public string NewPassword { get; set; }
    }

    public class CustomAuthenticatedResponse : AuthenticateResponse
    {
        public string ProfileUrl { get; set; }
        public List<string> Roles { get; set; }
    }

    [Route("/account/session", "GET,POST", Summary = "Get session info using a bearer token")]
    public class AccountSession : IReturn<AccountSessionResponse> { }

    public class AccountSessionResponse : AuthenticateResponse { }
}
