using ServiceStack;
using ServiceStack.Auth;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{   // ------------ IUserAuthDetails ---------------------------

    /// <summary>
    /// Service voor het opvragen van alle authentication details van een CustomerUserAuth
    /// </summary>
    [Route("/customerauth/details/list", Verbs = "GET")]
    public class CustomerGetUserAuthDetailsList : IReturn<CustomerGetUserAuthDetailsListResponse>
    {
        public string UserAuthId { get; set; }
    }

    public class CustomerGetUserAuthDetailsListResponse : IHasResponseStatus
    {
        /// <summary>
        /// Items is typed as the IUserAuthDetails interface, so serializers need the concrete type
        /// to rebuild the elements on the client side.
        /// </summary>
        public List<IUserAuthDetails> Items { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor het opvragen van een specifieke IUserAuthDetails
    /// </summary>
    [Route("/customerauth/details/getsingle", Verbs = "GET")]
    public class CustomerGetUserAuthDetails : IReturn<CustomerGetUserAuthDetailsResponse>
    {
        /// <summary>
        /// A single details record is looked up by the pair Provider and UserId; neither value
        /// alone is used as the key in this contract.
        /// </summary>
        public string Provider { get; set; }
        public string UserId { get; set; }
    }

    public class CustomerGetUserAuthDetailsResponse : IHasResponseStatus
    {
        public IUserAuthDetails UserAuthDetails { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor het wijzigen van de authentication details
    /// </summary>
    [Route("/customerauth/details/save", Verbs = "POST", Summary = "Profieldetails bijwerken")]
    public class CustomerSaveUserAuthDetails : UserAuthDetails, IReturn<CustomerSaveUserAuthDetailsResponse>
    {
    }

    /// <summary>
    /// The save request inherits every UserAuthDetails field, so whatever that class gains also
    /// becomes part of this request.
    /// </summary>
    public class CustomerSaveUserAuthDetailsResponse : IHasResponseStatus
    {
        public IUserAuthDetails UserAuthDetails { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
