// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's account services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using CustomerStates = RALLAVIA.Admin.ServiceModel.DTO.CustomerStates;
using RALLAVIA.Common;
using RALLAVIA.Common.Interfaces;
using RALLAVIA.Common.Services;
using ServiceStack;
using Rallavia = RALLAVIA.Common.ServiceModel;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The account routes that 004 adds to 006's: sign-in, the account's own profile in 004's flat
    /// shape, personal data, diver profile, photo, premium codes, favourites and public profiles.
    /// Where 004 and 006 share a route (/account/profile, /account/terminate) this service answers
    /// 004's request through 006's AcccountService; the rest of 006's routes are 006's own.
    /// </summary>
    public class AccountService : BaseService
    {
        public ICustomerAuthRepository customerAuthRepository { get; set; }

        public LanreVikStore Store { get; set; }

        /// <summary>
        /// Signs in through 006's user store: a new session, filled from the account and by
        /// UserSession.OnAuthenticated, whose id is the bearer token.
        /// </summary>
        public async Task<LoginResponse> Post(LoginRequest request)
        {
            if (request.UserName.IsNullOrEmpty() || request.Password.IsNullOrEmpty()
                || !customerAuthRepository.TryAuthenticate(request.UserName, request.Password, out var userAuth))
            {
                throw HttpError.Unauthorized("Invalid UserName or Password");
            }

            var session = (UserSession)HostContext.SessionFactory();
            session.Id = ServiceStack.SessionExtensions.CreateRandomSessionId();
            session.OnCreated(Request);
            session.UserAuthId = userAuth.Id.ToString();
            customerAuthRepository.LoadUserAuth(session, null);
            session.IsAuthenticated = true;
            session.OnAuthenticated(this, session, null, null);
            await Request.SaveSessionAsync(session);

            var account = Store.AccountFor(userAuth.Id, session.DisplayName, session.AccountCreatedDate);
            return new LoginResponse
            {
                BearerToken = session.Id,
                UserName = session.UserAuthName,
                DisplayName = session.DisplayName,
                ProfileUrl = account.AvatarUrl,
                Roles = session.Roles,
            };
        }

        /// <summary>
        /// 006's profile of the signed-in customer with the LanreVik account's fields.
        /// </summary>
        [Authenticate]
        public AccountProfileResponse Get(AccountProfileRequest request)
        {
            using var accounts = ResolveService<AcccountService>();
            var profile = accounts.Get(new Rallavia.AccountProfile()).Profile;
            var account = MyAccount();

            return new AccountProfileResponse
            {
                Id = account.Id,
                CustomerId = account.CustomerId,
                Email = profile.Email,
                Roles = profile.Roles,
                MemberSince = account.MemberSince,
                DisplayName = profile.DisplayName,
                Culture = profile.Culture ?? profile.Language,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                IdCustomerState = profile.IdCustomerState,
                ProfileUrl = account.AvatarUrl,
                Certifications = account.Certifications,
                Description = account.Description,
                DivesLogged = Store.DiveLogCount(account),
            };
        }

        /// <summary>
        /// The names, through 006's AccountUpdate with the customer's other personal data as stored.
        /// </summary>
        [Authenticate]
        public async Task<AccountUpdateResponse> Post(UpdatePersonalDataRequest request)
        {
            var update = customerAuthRepository.GetCustomer(Session.UserAuthId).ConvertTo<Rallavia.AccountUpdate>();
            update.FirstName = request.FirstName;
            update.LastName = request.LastName;
            update.DisplayName = request.DisplayName;

            using var accounts = ResolveService<AcccountService>();
            var updated = await accounts.Post(update);
            Store.UpdateProfile(MyAccount(), updated.Profile.DisplayName, null, null);
            return new AccountUpdateResponse { Profile = updated.Profile };
        }

        [Authenticate]
        public UpdateProfileResponse Post(UpdateProfileRequest request)
        {
            Store.UpdateProfile(MyAccount(), null, request.Certifications ?? new List<string>(), request.Description);
            return new UpdateProfileResponse();
        }

        /// <summary>
        /// Makes a photo this customer uploaded to the CDN (/g/upload/profile-photo) the picture.
        /// </summary>
        [Authenticate]
        public AccountProfileResponse Post(UpdateProfilePhotoRequest request)
        {
            var photo = Store.FindPhoto(request.Reference ?? "") ?? throw HttpError.NotFound("No photo was uploaded as " + request.Reference + ".");
            if (photo.CustomerId != IdCustomer)
            {
                throw new UnauthorizedAccessException("The photo " + request.Reference + " was uploaded by someone else.");
            }

            Store.SetAvatar(MyAccount(), request.Reference);
            return Get(new AccountProfileRequest());
        }

        [Authenticate]
        public AccountPremiumCodesResponse Get(AccountPremiumCodesRequest request)
        {
            return new AccountPremiumCodesResponse { Items = Store.PremiumCodes(MyAccount().UserId, Session.Email) };
        }

        [Authenticate]
        public List<string> Get(AccountFavoriteSpotsRequest request)
        {
            return Store.FavoriteSpots(MyAccount(), request.ActiveOnly == true);
        }

        [Authenticate]
        public string Post(AccountFavoriteSpotChangeRequest request)
        {
            return Store.ChangeFavoriteSpot(MyAccount(), request.Reference, true) ? request.Reference : throw HttpError.NotFound("No spot " + request.Reference + ".");
        }

        [Authenticate]
        public string Delete(AccountFavoriteSpotChangeRequest request)
        {
            return Store.ChangeFavoriteSpot(MyAccount(), request.Reference, false) ? request.Reference : throw HttpError.NotFound("No spot " + request.Reference + ".");
        }

        [Authenticate]
        public List<string> Get(AccountFavoriteShopsRequest request)
        {
            return Store.FavoriteShops(MyAccount(), request.ActiveOnly == true);
        }

        /// <summary>
        /// Another diver's public profile, by the account's reference (a seeded diver has an
        /// account but no customer: the account's name then).
        /// </summary>
        public ProfileResponse Get(ProfileRequest request)
        {
            var account = Store.FindAccount(request.Reference) ?? throw HttpError.NotFound("No profile " + request.Reference + ".");
            var customer = account.CustomerId == null ? null : customerAuthRepository.GetCustomer(account.CustomerId.ToString());

            return new ProfileResponse
            {
                MemberSince = account.MemberSince,
                DisplayName = customer?.DisplayName ?? account.Name,
                Culture = customer?.Culture ?? customer?.Language,
                FirstName = customer?.FirstName,
                LastName = customer?.LastName,
                IdCustomerState = customer?.IdCustomerState ?? 0,
                ProfileUrl = account.AvatarUrl,
                Certifications = account.Certifications,
                Description = account.Description,
                DivesLogged = Store.DiveLogCount(account),
            };
        }

        /// <summary>
        /// Ends the account through 006's AcccountService (which also signs the session out);
        /// IsTerminated tells whether the back office now holds it as ended.
        /// </summary>
        [Authenticate]
        public async Task<AccountTerminateResponse> Post(AccountTerminateRequest request)
        {
            var userAuthId = Session.UserAuthId;
            using (var accounts = ResolveService<AcccountService>())
            {
                await accounts.Post(new Rallavia.AccountTerminateRequest());
            }

            var customer = customerAuthRepository.GetCustomer(userAuthId);
            return new AccountTerminateResponse { IsTerminated = customer.IdCustomerState == (int)CustomerStates.InactiveTerminated };
        }

        private Account MyAccount()
        {
            return Store.AccountFor(IdCustomer.Value, Session.DisplayName, Session.AccountCreatedDate);
        }
    }
}