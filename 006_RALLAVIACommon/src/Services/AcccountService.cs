/*
 * Handles the customer account endpoints: registration, password reset requests, profile reads,
 * password changes, email confirmation, personal data updates, last-update lookup and account
 * termination. Storage work goes to the injected customerAuthRepository, and the caller's identity
 * comes from the Session property that BaseService supplies. A personal data update writes to the
 * repository first, then copies the same fields into the session and saves it. It finally rebuilds
 * the profile through the profile Get handler, so the response reflects both sources.
 */
using RALLAVIA.Common.Interfaces;
using System;
using ServiceStack;
using ServiceStack.Auth;
using RALLAVIA.Common.ServiceModel;
using RALLAVIA.Common.DTO;
using RALLAVIA.Common.Exceptions;
using System.Threading.Tasks;

namespace RALLAVIA.Common.Services
{
    public class AcccountService : BaseService
    {

        /// <summary>
        /// Filled by the container through property injection; every handler below depends on it.
        /// </summary>
        public ICustomerAuthRepository customerAuthRepository { get; set; }

        public AccountRegisterResponse Post(AccountRegister request)
        {
            // The caller's address is stored on the request before the request is used as the new
            // account data.
            request.CreationIPAddress = this.Request.RemoteIp;

            AccountRegisterResponse accountRegisterResponse = new AccountRegisterResponse()
            {
                UserAuth = customerAuthRepository.CreateUserAuth(request)
            };

            return accountRegisterResponse;
        }

        public AccountForgotPasswordResponse Post(AccountForgotPassword request)
        {
            // The response is always empty; the caller sees a failure only if the repository
            // throws.
            customerAuthRepository.SendPasswordResetEmail(request.Email, request.ResetMethod);

            return new AccountForgotPasswordResponse();
        }

        [Authenticate]
        public AccountProfileResponse Get(AccountProfile request)
        {
            // The profile starts from matching session properties. A few fields are then set
            // explicitly, and the stored customer is copied over last, so its values replace any
            // of the same name.
            RALLAVIA.Common.DTO.Profile profile = Session.ConvertTo<RALLAVIA.Common.DTO.Profile>();
            // UserAuthId is text; int.Parse throws if it is not numeric.
            profile.Id = int.Parse(Session.UserAuthId);
            profile.CreatedDate = Session.AccountCreatedDate;
            profile.ProfileUrl = Session.GetProfileUrl();
            profile.Roles = Session.Roles;

            var customer = customerAuthRepository.GetCustomer(Session.UserAuthId);
            profile.PopulateWith(customer);
            // HasPassword is true only when the stored hash is non-empty, for example false for an
            // account created without a password.
            profile.HasPassword = !customer.PasswordHash.IsNullOrEmpty();

            return new AccountProfileResponse()
            {
                Profile = profile
            };
        }

        public AccountUpdatePasswordResponse Post(AccountUpdatePassword request)
        {
            // A signed-in user changes their own password directly; otherwise a reset key must
            // identify the account.
            if (this.SessionAs<AuthUserSession>().IsAuthenticated)
            {
                customerAuthRepository.UpdatePassword(Session.UserAuthId, request.NewPassword);
                return new AccountUpdatePasswordResponse();
            }
            else
            {
                if (request.Key.IsNullOrEmpty())
                {
                    throw new ArgumentException("Key should be provided when not autenticated");
                }

                IUserAuth userAuth;
                // The key is checked as a credential under the PasswordReset scheme, and on
                // success the matched account's Id selects whose password changes.
                if (customerAuthRepository.TryAuthenticate("PasswordReset", request.Key, out userAuth))
                {
                    customerAuthRepository.UpdatePassword(userAuth.Id.ToString(), request.NewPassword);
                    return new AccountUpdatePasswordResponse();
                }
                else
                    throw new PasswordResetKeyNotFoundException();
            }
        }

        public async Task<AccountConfirmEmailResponse> Post(AccountConfirmEmail request)
        {
            if (request.Key.IsNullOrEmpty())
            {
                throw new ArgumentException("Key should be provided");
            }

            await customerAuthRepository.ConfirmEmail(request.Key);

            return new AccountConfirmEmailResponse();
        }

        /// <summary>
        /// Updates the personal data (add or alter)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [Authenticate]
        public async Task<AccountUpdateResponse> Post(AccountUpdate request)
        {

            // The repository is updated before the session. The session Id is kept and restored so
            // that copying the request cannot change which session is saved.
            customerAuthRepository.UpdatePersonalData(Session.UserAuthId, request);
            var id = Session.Id;
            Session.PopulateWith(request);
            Session.Id = id;
            await base.Request.SaveSessionAsync(Session).ConfigureAwait(false);


            // Get reloads the customer, and the request is applied again afterwards so the
            // response shows the submitted values.
            Common.DTO.Profile profile = this.Get(new AccountProfile()).Profile;
            profile.PopulateWith(request);
            return new AccountUpdateResponse() { Profile = profile };
        }

        [Authenticate]
        public AccountLastUpdateResponse Get(AccountLastUpdateRequest request)
        {
            // Because of [Authenticate], the session is signed in here and IdCustomer has a value.
            var response = new AccountLastUpdateResponse() { LastUpdated = customerAuthRepository.GetLastUpdate(IdCustomer.Value) };
            return response;
        }

        [Authenticate]
        public async Task<AccountTerminateResponse> Post(AccountTerminateRequest request)
        {
            AccountTerminateResponse response = new AccountTerminateResponse();
            response.Redirect = "/tot-ziens";
            
            // The account is terminated before the logout, which runs AuthenticateService with the
            // logout provider; its result is not used, and only the fixed redirect is returned.
            customerAuthRepository.TerminateAccount(Session.UserAuthId);
            //log off the user
            using (var service = ResolveService<AuthenticateService>())
            {
                var authResponse = await service.PostAsync(new Authenticate { provider = "logout" });

                return response;

            }
        }
    }

}
