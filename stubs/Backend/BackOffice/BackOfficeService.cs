// Part of the backend stand-in (stubs/Backend, see README): stands in for the RALLAVIA back office's customer services.
using System.Security.Cryptography;
using RALLAVIA.Admin.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using static LanreVik.Backend.BackOffice.BackOfficeStore;

namespace LanreVik.Backend.BackOffice
{
    /// <summary>
    /// The back-office stand-in: answers the 005 requests that 006's repositories send, from the
    /// customers in the BackOfficeStore. The host runs 005's validators first
    /// (CustomerAuthCreateValidator, CustomerAuthUpdatePersonalDataValidator,
    /// CustomerPasswordResetValidator).
    /// </summary>
    public class BackOfficeService : Service
    {
        public BackOfficeStore Store { get; set; }

        /// <summary>
        /// A new customer, to be confirmed by e-mail; an address that a customer still uses is an
        /// ArgumentException.
        /// </summary>
        public CustomerAuthCreateResponse Post(CustomerAuthCreate request)
        {
            var record = Store.Locked(customers =>
            {
                if (customers.Any(c => Active(c) && string.Equals(c.Customer.Email, request.Email, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException("A customer with this e-mail address already exists.");
                }

                var now = DateTime.UtcNow;
                var created = new CustomerRecord
                {
                    Customer = new Customer
                    {
                        Id = customers.Count + 1,
                        UserName = request.Email.ToLower(),
                        Email = request.Email,
                        FirstName = request.FirstName,
                        LastName = request.LastName,
                        DisplayName = request.DisplayName,
                        FullName = (request.FirstName + " " + request.LastName).Trim(),
                        Company = request.Company,
                        PostalCode = request.PostalCode,
                        HouseNumber = request.HouseNumber == 0 ? null : request.HouseNumber,
                        HouseNumberAddition = request.HouseNumberAddition,
                        CountryCode = request.Country,
                        PhoneNumber = request.PhoneNumber,
                        ShowPhoneNumber = request.ShowPhoneNumber,
                        Language = request.Language,
                        IdCustomerState = (int)CustomerStates.ToBeConfirmed,
                        CreatedDate = now,
                        ModifiedDate = now,
                    },
                    ConfirmationKey = LanreVik.ReferenceGenerator.Generate(32),
                };
                SetPassword(created, request.Password);
                customers.Add(created);
                return created;
            });
            Mail(record.Customer.Email, "confirm your e-mail address with key " + record.ConfirmationKey);

            return new CustomerAuthCreateResponse { CustomerUserAuth = ToUserAuth(record) };
        }

        /// <summary>
        /// The account when the password (or a pending reset key or code) fits; no account
        /// otherwise, also for an account that was ended or rejected.
        /// </summary>
        public CustomerTryAuthenticateResponse Post(CustomerTryAuthenticate request)
        {
            var record = Find(r => Active(r) && string.Equals(r.Customer.UserName, request.UserName, StringComparison.OrdinalIgnoreCase));
            var signedIn = record != null && (PasswordMatches(record, request.Password) || ResetKeyMatches(record, request.Password));

            return new CustomerTryAuthenticateResponse { CustomerUserAuth = signedIn ? ToUserAuth(record) : null };
        }

        public GetCustomerAuthByIdResponse Get(GetCustomerAuthById request)
        {
            var record = Find(r => r.Customer.Id == request.Id);
            return new GetCustomerAuthByIdResponse { CustomerUserAuth = record == null ? null : ToUserAuth(record) };
        }

        public GetCustomerAuthByUserNameResponse Get(GetCustomerAuthByUserName request)
        {
            var record = Find(r => Active(r) && string.Equals(r.Customer.UserName, request.UserName, StringComparison.OrdinalIgnoreCase)
                || Active(r) && string.Equals(r.Customer.Email, request.UserName, StringComparison.OrdinalIgnoreCase));
            return new GetCustomerAuthByUserNameResponse { CustomerUserAuth = record == null ? null : ToUserAuth(record) };
        }

        public GetCustomerResponse Get(GetCustomer request)
        {
            var record = request.Id != null
                ? Find(r => r.Customer.Id == request.Id)
                : Find(r => Active(r) && string.Equals(r.Customer.Email, request.Email, StringComparison.OrdinalIgnoreCase));
            return new GetCustomerResponse { Customer = Existing(record).Customer };
        }

        /// <summary>
        /// A new password; a pending reset key or code is used up.
        /// </summary>
        public CustomerAuthUpdatePasswordResponse Post(CustomerAuthUpdatePassword request)
        {
            var record = Existing(Find(r => r.Customer.Id.ToString() == request.UserAuthId));
            Store.Locked(_ =>
            {
                SetPassword(record, request.NewPassword);
                record.Customer.PasswordResetKey = null;
                record.Customer.PasswordResetExpiry = null;
                record.Customer.ModifiedDate = DateTime.UtcNow;
                return record;
            });

            return new CustomerAuthUpdatePasswordResponse();
        }

        /// <summary>
        /// Takes every personal field of the request, as the customer edited them.
        /// </summary>
        public CustomerAuthUpdatePersonalDataResponse Post(CustomerAuthUpdatePersonalData request)
        {
            var record = Existing(Find(r => r.Customer.Id == request.Id));
            Store.Locked(_ =>
            {
                record.Customer.PopulateWith(request);
                record.Customer.FullName = (request.FirstName + " " + request.LastName).Trim();
                record.Customer.ModifiedDate = DateTime.UtcNow;
                return record;
            });

            return new CustomerAuthUpdatePersonalDataResponse { CustomerUserAuth = ToUserAuth(record) };
        }

        /// <summary>
        /// Ends the account: ended by the customer, or for an address never confirmed.
        /// </summary>
        public CustomerAuthTerminateResponse Post(CustomerAuthTerminate request)
        {
            var record = Existing(Find(r => r.Customer.Id.ToString() == request.UserAuthId));
            Store.Locked(_ =>
            {
                record.Customer.IdCustomerState = request.TerminationReason == TerminationReason.EmailNotConfirmed
                    ? (int)CustomerStates.InactiveNotConfirmed
                    : (int)CustomerStates.InactiveTerminated;
                record.Customer.ModifiedDate = DateTime.UtcNow;
                return record;
            });

            return new CustomerAuthTerminateResponse { IsTerminated = true };
        }

        /// <summary>
        /// Makes a reset key and mails it: with ResetMethod "Code" a six-digit code the customer
        /// signs in with (the app takes a password shorter than 7 characters for a code), else the
        /// key of a reset link.
        /// </summary>
        public CustomerPasswordResetResponse Post(CustomerPasswordReset request)
        {
            var record = Existing(Find(r => Active(r) && string.Equals(r.Customer.Email, request.Email, StringComparison.OrdinalIgnoreCase)));
            var key = request.ResetMethod == "Code"
                ? RandomNumberGenerator.GetString("0123456789", 6)
                : LanreVik.ReferenceGenerator.Generate(32);
            Store.Locked(_ =>
            {
                record.Customer.PasswordResetKey = key;
                record.Customer.PasswordResetExpiry = DateTime.UtcNow.Add(ResetKeyLifetime);
                return record;
            });
            Mail(record.Customer.Email, (request.ResetMethod == "Code" ? "password reset code " : "password reset key ") + key);

            return new CustomerPasswordResetResponse();
        }

        public GetCustomerByPasswordResetKeyResponse Get(GetCustomerByPasswordResetKey request)
        {
            var record = Existing(Find(r => Active(r) && ResetKeyMatches(r, request.PasswordResetKey)));
            return new GetCustomerByPasswordResetKeyResponse { Customer = record.Customer };
        }

        public CustomerConfirmEmailAddressResponse Post(CustomerConfirmEmailAddress request)
        {
            var record = Existing(Find(r => r.ConfirmationKey != null && r.ConfirmationKey == request.ConfirmationKey));
            Store.Locked(_ =>
            {
                record.ConfirmationKey = null;
                record.Customer.IdCustomerState = (int)CustomerStates.Confirmed;
                record.Customer.ModifiedDate = DateTime.UtcNow;
                return record;
            });

            return new CustomerConfirmEmailAddressResponse { Customer = record.Customer };
        }

        /// <summary>
        /// The last change to the customer's advertisements and messages: none are kept here.
        /// </summary>
        public GetCustomerLastUpdateResponse Get(GetCustomerLastUpdate request)
        {
            Existing(Find(r => r.Customer.Id == request.Id));
            return new GetCustomerLastUpdateResponse { LastUpdated = null };
        }

        /// <summary>
        /// The address at the postal code and house number (country NL when none is given).
        /// </summary>
        public GetAddressResponse Get(GetAddress request)
        {
            var postalCode = (request.PostalCode ?? "").Replace(" ", "").ToUpperInvariant();
            var range = Store.Addresses.FirstOrDefault(a =>
                string.Equals(a.CountryCode, request.CountryCode ?? "NL", StringComparison.OrdinalIgnoreCase)
                && a.PostalCode == postalCode
                && request.HouseNumber >= a.HouseNumberFrom && request.HouseNumber <= a.HouseNumberTo)
                ?? throw HttpError.NotFound("No address at " + postalCode + " " + request.HouseNumber + ".");

            return new GetAddressResponse { Address = range.ToAddress(request.HouseNumber.Value) };
        }

        private CustomerRecord Find(Func<CustomerRecord, bool> match)
        {
            return Store.Locked(customers => customers.FirstOrDefault(match));
        }

        private static CustomerRecord Existing(CustomerRecord record)
        {
            return record ?? throw HttpError.NotFound("No such customer.");
        }

        /// <summary>
        /// An account not ended or rejected: it can sign in and holds on to its e-mail address.
        /// </summary>
        private static bool Active(CustomerRecord record)
        {
            var state = (CustomerStates)record.Customer.IdCustomerState;
            return state == CustomerStates.ToBeConfirmed || state == CustomerStates.Confirmed || state == CustomerStates.Invited;
        }

        /// <summary>
        /// The customer as a sign-in account; the password hash stays in the back office.
        /// </summary>
        private static CustomerUserAuth ToUserAuth(CustomerRecord record)
        {
            var userAuth = record.Customer.ConvertTo<CustomerUserAuth>();
            userAuth.PrimaryEmail = record.Customer.Email;
            userAuth.Country = record.Customer.CountryCode;
            userAuth.PasswordHash = null;
            return userAuth;
        }
    }
}