/*
 * Serves ServiceStack's user-auth repository contract for customers by sending each operation as a
 * request object to a backend service through the client from the inherited GetBackendClient;
 * nothing is stored locally. String auth ids are parsed into integers before most calls.
 * TryAuthenticate doubles as a key-based login for password resets and email confirmation through
 * two reserved user names. CreateOrMergeAuthSession finds or creates the customer, saves it, then
 * links and saves the provider details under the saved customer's Id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RALLAVIA.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using ServiceStack.Auth;

namespace RALLAVIA.Common.Repositories
{
    public class CustomerAuthRepository : AdminRepository, ICustomerAuthRepository
    {
        /// <summary>
        /// Asks the backend to send a reset email; the reset method string is passed through
        /// unchanged and the response is not read.
        /// </summary>
        public void SendPasswordResetEmail(string email, string passwordResetMethod)
        {
            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Post(new CustomerPasswordReset()
            {
                Email = email,
                ResetMethod = passwordResetMethod
            });
        }

        public IUserAuth CreateUserAuth(NewCustomerAccount newUser)
        {
            var jsonBackendServiceClient = GetBackendClient();
            var requ = newUser.ConvertTo<CustomerAuthCreate>();
            // A null or empty password is replaced by a fixed placeholder, so the create request
            // always carries a non-empty password.
            if (requ.Password.IsNullOrEmpty())
            {
                requ.Password = "Will-email-password";
            }
            var response = (CustomerAuthCreateResponse)jsonBackendServiceClient.Post(requ);

            return (IUserAuth)response.CustomerUserAuth;
        }

        /// <summary>
        /// ServiceStack overload: copies the IUserAuth fields into a new-account request, adds the
        /// password, then delegates to the overload above.
        /// </summary>
        public IUserAuth CreateUserAuth(IUserAuth newUser, string password)
        {
            var customerUserAuth = newUser.ConvertTo<NewCustomerAccount>();
            customerUserAuth.Password = password;

            int houseNumber;
            // Address becomes the house number only when it parses whole as an integer: "12" gives
            // 12, while "12a" leaves HouseNumber as ConvertTo produced it.
            if (int.TryParse(newUser.Address, out houseNumber))
            {
                customerUserAuth.HouseNumber = houseNumber;
            }

            return CreateUserAuth(customerUserAuth);
        }

        public IUserAuth GetUserAuth(string userAuthId)
        {
            // A non-numeric id such as "abc" returns null without a backend call, which lets the
            // session lookup below fall through to its next key.
            if (!int.TryParse(userAuthId, out int id))
            {
                return null;
            }

            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Get(new GetCustomerAuthById
            {
                Id = id
            });

            return (IUserAuth)response.CustomerUserAuth;
        }

        public IUserAuth GetUserAuthByUserName(string userNameOrEmail)
        {
            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Get(new GetCustomerAuthByUserName
            {
                UserName = userNameOrEmail,
            });

            return (IUserAuth)response.CustomerUserAuth;
        }

        public List<IUserAuthDetails> GetUserAuthDetails(string userAuthId)
        {
            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Get(new CustomerGetUserAuthDetailsList
            {
                UserAuthId = userAuthId
            });

            return response.Items;
        }

        /// <summary>
        /// This and the other methods that throw NotSupportedException fail on every call, so any
        /// ServiceStack path reaching them gets that exception.
        /// </summary>
        public IUserAuth UpdateUserAuth(IUserAuth existingUser, IUserAuth newUser)
        {
            throw new NotSupportedException();
        }

        public IUserAuth UpdateUserAuth(IUserAuth existingUser, IUserAuth newUser, string password)
        {
            throw new NotSupportedException();
        }

        public void DeleteUserAuth(string userAuthId)
        {
            throw new NotSupportedException();
        }

        public virtual void LoadUserAuth(IAuthSession session, IAuthTokens tokens)
        {
            // Fails fast on a null session, then resolves the user through the three-step lookup
            // and copies it into the session.
            session.ThrowIfNull(nameof(session));
            var userAuth = GetUserAuth(session, tokens);
            LoadUserAuth(session, userAuth);
        }

        private void LoadUserAuth(IAuthSession session, IUserAuth userAuth)
        {
            session.PopulateSession(userAuth, this);
        }

        public void SaveUserAuth(IAuthSession authSession)
        {
            throw new NotSupportedException();
        }

        public IUserAuthDetails CreateOrMergeAuthSession(IAuthSession authSession, IAuthTokens tokens)
        {
            var jsonBackendServiceClient = GetBackendClient();

            // The cast requires the lookup to yield a CustomerUserAuth or null; when nothing
            // matches, a fresh record is filled from the backend's new-customer template.
            var userAuth = (CustomerUserAuth)GetUserAuth(authSession, tokens);
            if (userAuth == null)
            {
                userAuth = new CustomerUserAuth();
                userAuth.PopulateWith(jsonBackendServiceClient.Get(new GetNewCustomer()).Customer);
            }

            // Existing provider details are matched by provider and provider user id; otherwise a
            // new details record is started for that pair.
            var userDetails = GetCustomerUserDetails(tokens.Provider, tokens.UserId);
            if (userDetails == null)
            {
                userDetails = typeof(UserAuthDetails).CreateInstance<UserAuthDetails>();
                userDetails.Provider = tokens.Provider;
                userDetails.UserId = tokens.UserId;
            }

            // Token values are copied into the details, then the details fill gaps in the customer
            // record.
            userDetails.PopulateMissing(tokens, true);
            userAuth.PopulateMissingExtended(userDetails);
            userAuth.ModifiedDate = DateTime.UtcNow;
            // CreatedDate is set only while still default, so a new record gets both dates from
            // the same UTC instant and an existing one keeps its creation date.
            if (userAuth.CreatedDate == default(DateTime)) userAuth.CreatedDate = userAuth.ModifiedDate;

            // The customer is saved first and replaced by the backend's copy, so the Id assigned
            // on save is the one linked into the details next.
            userAuth = jsonBackendServiceClient.Post(userAuth.ConvertTo<SaveCustomerUserAuth>()).CustomerUserAuth;

            userDetails.UserAuthId = userAuth.Id;
            userDetails.ModifiedDate = userAuth.ModifiedDate;
            if (userDetails.CreatedDate == default(DateTime)) userDetails.CreatedDate = userAuth.ModifiedDate;

            userDetails = jsonBackendServiceClient.Post(userDetails.ConvertTo<CustomerSaveUserAuthDetails>()).UserAuthDetails;
            return userDetails;
        }

        public IUserAuth GetUserAuth(IAuthSession authSession, IAuthTokens tokens)
        {
            // Lookup order: session user auth id, then session user name, then the provider
            // mapping from the tokens; each later step runs only when the earlier ones found
            // nothing.
            if (!authSession.UserAuthId.IsNullOrEmpty())
            {
                var userAuth = GetUserAuth(authSession.UserAuthId);
                if (userAuth != null)
                    return userAuth;
            }

            if (!authSession.UserAuthName.IsNullOrEmpty())
            {
                var byUserName = GetUserAuthByUserName(authSession.UserAuthName);
                if (byUserName != null)
                    return byUserName;
            }

            if (tokens == null || tokens.Provider.IsNullOrEmpty() || tokens.UserId.IsNullOrEmpty())
                return null;

            var oAuthProvider = GetCustomerUserDetails(tokens.Provider, tokens.UserId);

            if (oAuthProvider != null)
            {
                // The integer UserAuthId is turned back into a string because GetUserAuth takes
                // the string form and parses it again.
                var oAuthUserAuth = GetUserAuth(oAuthProvider.UserAuthId.ToString());
                return oAuthUserAuth;
            }

            return null;
        }

        private IUserAuthDetails GetCustomerUserDetails(string provider, string userId)
        {
            var jsonBackendServiceClient = GetBackendClient();

            CustomerGetUserAuthDetailsResponse response = jsonBackendServiceClient.Get(new CustomerGetUserAuthDetails
            {
                Provider = provider,
                UserId = userId,
            });

            return response.UserAuthDetails;
        }

        public void SaveUserAuth(IUserAuth userAuth)
        {
            throw new NotSupportedException();
        }

        public bool TryAuthenticate(string userName, string password, out IUserAuth userAuth)
        {
            var jsonBackendServiceClient = GetBackendClient();

            // Reserved user names switch to key login: with "PasswordReset" or "EmailConfirm" the
            // password argument is treated as the key. The comparison is exact and case-sensitive.
            if (userName == "PasswordReset")
            {
                try
                {
                    var response = jsonBackendServiceClient.Get(new GetCustomerByPasswordResetKey()
                    {
                        PasswordResetKey = password
                    });

                    // A plain UserAuth is built from the returned customer; any backend exception
                    // becomes a false result with a null user.
                    userAuth = new UserAuth();
                    userAuth.PopulateWith(response.Customer);

                    return true;
                }
                catch (Exception)
                {
                    userAuth = null;
                    return false;
                }
            }
            else if (userName == "EmailConfirm")
            {
                try
                {
                    var response = jsonBackendServiceClient.Post(new CustomerConfirmEmailAddress()
                    {
                        ConfirmationKey = password
                    });

                    userAuth = new UserAuth();
                    userAuth.PopulateWith(response.Customer);

                    return true;
                }
                catch (Exception)
                {
                    userAuth = null;
                    return false;
                }
            }
            else
            {
                // Ordinary login lowercases the user name with the current culture; backend errors
                // here are not caught and reach the caller, and a null user means failure.
                var response = jsonBackendServiceClient.Post(new CustomerTryAuthenticate
                {
                    UserName = userName.ToLower(),
                    Password = password
                });

                userAuth = response.CustomerUserAuth;
                return userAuth != null;
            }
        }

        public bool TryAuthenticate(Dictionary<string, string> digestHeaders, string privateKey, int nonceTimeOut,
            string sequence, out IUserAuth userAuth)
        {
            throw new NotSupportedException();
        }

        public void UpdatePassword(string userAuthId, string newPassword)
        {
            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Post(new CustomerAuthUpdatePassword
            {
                UserAuthId = userAuthId,
                NewPassword = newPassword,
            });
        }

        public void UpdatePersonalData(string userAuthId, RALLAVIA.Admin.ServiceModel.DTO.CustomerAuthPersonalData customer)
        {
            // A non-numeric id leaves id at 0 and the request is still sent, carrying Id 0.
            int.TryParse(userAuthId, out int id);

            var requ = customer.ConvertTo<CustomerAuthUpdatePersonalData>();
            requ.Id = id;

            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Post(requ);
        }

        public RALLAVIA.Admin.ServiceModel.DTO.Customer GetCustomer(string userAuthId)
        {
            int.TryParse(userAuthId, out int id);

            var requ = new GetCustomer
            {
                Id = id,
            };

            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Get(requ);

            return response.Customer;
        }

        public DateTime? GetLastUpdate(int idCustomer)
        {
            var jsonBackendServiceClient = GetBackendClient();

            var response = jsonBackendServiceClient.Get(new GetCustomerLastUpdate()
            {
                Id = idCustomer,
            });
            return response.LastUpdated;
        }

        public void TerminateAccount(string userAuthId)
        {
            int.TryParse(userAuthId, out int idCustomer);

            var jsonBackendServiceClient = GetBackendClient();

            // The request carries the original string id, not the parsed integer.
            jsonBackendServiceClient.Post(new CustomerAuthTerminate()
            {
                UserAuthId = userAuthId
            });
        }

        public void SendConfirmEmail(string userAuthId)
        {
            var jsonBackendServiceClient = GetBackendClient();

            // int.Parse throws FormatException for a non-numeric id, unlike the TryParse calls
            // elsewhere. The async post is not awaited, so the method returns before the request
            // finishes and the caller never sees its outcome.
            jsonBackendServiceClient.PostAsync(new CustomerSendConfirmEmail()
            {
                IdCustomer = int.Parse(userAuthId)
            });
        }

        public async Task ConfirmEmail(string key)
        {
            var jsonBackendServiceClient = GetBackendClient();

            // Awaiting lets backend errors reach the caller's await; the response and its customer
            // are not used.
            var response = await jsonBackendServiceClient.PostAsync(new CustomerConfirmEmailAddress()
            {
                ConfirmationKey = key
            });
        }
    }
}
