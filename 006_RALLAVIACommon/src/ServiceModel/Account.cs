/*
 * Declares the request and response contracts for registering and updating a customer account,
 * each request bound to a POST route and tied to its response type through IReturn.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using ServiceStack.Auth;

namespace RALLAVIA.Common.ServiceModel
{
    [Route("/account/register", "POST")]
    public class AccountRegister : NewCustomerAccount, IReturn<AccountRegisterResponse>
    {

    }

    /// <summary>
    /// Through IHasResponseStatus, error details can travel back in ResponseStatus.
    /// </summary>
    public class AccountRegisterResponse : IHasResponseStatus
    {
        public IUserAuth UserAuth { get; set; }

        public string Redirect { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/update", "POST")]
    public class AccountUpdate : CustomerAuthPersonalData, IReturn<AccountUpdateResponse>
    {

    }

}
