// Stand-in for ServiceStack's auth types (ServiceStack.Interfaces and ServiceStack.dll, not served
// by NuGet here): the session, tokens, details and user-auth store that 005 and 006 implement or
// call, the authenticate service (sign-out; signing in is the backend's own /account/login) and
// the helpers that fill sessions and details.
using System.Reflection;
using ServiceStack.Web;

namespace ServiceStack
{
    public interface IMeta
    {
        Dictionary<string, string> Meta { get; set; }
    }

    /// <summary>
    /// With provider "logout", signs the request's session out.
    /// </summary>
    [Route("/auth/{provider}", "POST")]
    public class Authenticate : IReturn<AuthenticateResponse>
    {
        public string provider { get; set; }
    }

    public class AuthenticateService : Service
    {
        public Task<object> PostAsync(Authenticate request)
        {
            if (request.provider != "logout")
            {
                throw new NotSupportedException("Only \"logout\" is handled here; signing in goes through the host's own login.");
            }

            Request.RemoveSession();
            return Task.FromResult<object>(new AuthenticateResponse());
        }
    }

    public class AuthUserSession : Auth.IAuthSession
    {
        public string Id { get; set; }

        public string UserAuthId { get; set; }

        public string UserAuthName { get; set; }

        public bool IsAuthenticated { get; set; }

        public List<string> Roles { get; set; }

        public List<string> Permissions { get; set; }

        public string PostalCode { get; set; }

        public string Language { get; set; }

        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string ProfileUrl { get; set; }

        /// <summary>
        /// Called by the host when it makes a new session; the base does nothing.
        /// </summary>
        public virtual void OnCreated(IRequest httpReq) { }

        /// <summary>
        /// Called by the host after a sign-in; the base does nothing.
        /// </summary>
        public virtual void OnAuthenticated(IServiceBase authService, Auth.IAuthSession session, Auth.IAuthTokens tokens, Dictionary<string, string> authInfo) { }
    }
}

namespace ServiceStack.Auth
{
    public interface IAuthSession
    {
        string Id { get; set; }

        string UserAuthId { get; set; }

        string UserAuthName { get; set; }

        bool IsAuthenticated { get; set; }

        List<string> Roles { get; set; }

        List<string> Permissions { get; set; }
    }

    /// <summary>
    /// The profile fields that a user account, its sign-in details and a provider's tokens share.
    /// </summary>
    public interface IUserAuthDetailsExtended
    {
        string UserName { get; set; }
        string DisplayName { get; set; }
        string FullName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Company { get; set; }
        string Email { get; set; }
        string PhoneNumber { get; set; }
        DateTime? BirthDate { get; set; }
        string BirthDateRaw { get; set; }
        string Address { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Country { get; set; }
        string Culture { get; set; }
        string Gender { get; set; }
        string Language { get; set; }
        string MailAddress { get; set; }
        string Nickname { get; set; }
        string PostalCode { get; set; }
        string TimeZone { get; set; }
    }

    /// <summary>
    /// What a sign-in provider hands over: who the user is at that provider.
    /// </summary>
    public interface IAuthTokens : IUserAuthDetailsExtended
    {
        string Provider { get; set; }

        string UserId { get; set; }
    }

    /// <summary>
    /// One provider's sign-in details, kept for a user account (UserAuthId).
    /// </summary>
    public interface IUserAuthDetails : IAuthTokens
    {
        int Id { get; set; }

        int UserAuthId { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime ModifiedDate { get; set; }
    }

    public class UserAuthDetails : IUserAuthDetails
    {
        public int Id { get; set; }
        public int UserAuthId { get; set; }
        public string Provider { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthDateRaw { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Culture { get; set; }
        public string Gender { get; set; }
        public string Language { get; set; }
        public string MailAddress { get; set; }
        public string Nickname { get; set; }
        public string PostalCode { get; set; }
        public string TimeZone { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    public class UserAuth : IUserAuth
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PrimaryEmail { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string Company { get; set; }
        public string PhoneNumber { get; set; }
        public string PostalCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Language { get; set; }
        public string PasswordHash { get; set; }
        public string Salt { get; set; }
        public List<string> Roles { get; set; }
        public List<string> Permissions { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }

    /// <summary>
    /// The store the sign-in providers read and write sessions and details through.
    /// </summary>
    public interface IAuthRepository
    {
        void LoadUserAuth(IAuthSession session, IAuthTokens tokens);

        void SaveUserAuth(IAuthSession authSession);

        List<IUserAuthDetails> GetUserAuthDetails(string userAuthId);

        IUserAuthDetails CreateOrMergeAuthSession(IAuthSession authSession, IAuthTokens tokens);

        IUserAuth GetUserAuth(IAuthSession authSession, IAuthTokens tokens);

        IUserAuth GetUserAuthByUserName(string userNameOrEmail);

        void SaveUserAuth(IUserAuth userAuth);

        bool TryAuthenticate(string userName, string password, out IUserAuth userAuth);

        bool TryAuthenticate(Dictionary<string, string> digestHeaders, string privateKey, int nonceTimeOut, string sequence, out IUserAuth userAuth);
    }

    /// <summary>
    /// Adds creating, changing and deleting user accounts to the auth store.
    /// </summary>
    public interface IUserAuthRepository : IAuthRepository
    {
        IUserAuth CreateUserAuth(IUserAuth newUser, string password);

        IUserAuth UpdateUserAuth(IUserAuth existingUser, IUserAuth newUser);

        IUserAuth UpdateUserAuth(IUserAuth existingUser, IUserAuth newUser, string password);

        IUserAuth GetUserAuth(string userAuthId);

        void DeleteUserAuth(string userAuthId);
    }

    public static class AuthExtensions
    {
        /// <summary>
        /// Fills the session from the stored account: its profile fields, roles and permissions,
        /// UserAuthId and UserAuthName (the user name, else the e-mail). The session keeps its own id.
        /// </summary>
        public static void PopulateSession(this IAuthSession session, IUserAuth userAuth, IAuthRepository authRepo)
        {
            var id = session.Id;
            session.PopulateWithNonDefaultValues(userAuth);
            session.Id = id;
            session.UserAuthId = userAuth.Id.ToString();
            session.UserAuthName = userAuth.UserName ?? userAuth.Email;
            session.Roles = userAuth.Roles ?? new List<string>();
            session.Permissions = userAuth.Permissions ?? new List<string>();
        }

        /// <summary>
        /// The picture URL the session carries (null when it has none).
        /// </summary>
        public static string GetProfileUrl(this IAuthSession session)
        {
            return (session as AuthUserSession)?.ProfileUrl;
        }

        /// <summary>
        /// Copies the token values into the details where the details have none; with
        /// overwriteReserved the provider and its user id are taken from the tokens even when set.
        /// </summary>
        public static void PopulateMissing(this IUserAuthDetails details, IAuthTokens tokens, bool overwriteReserved = false)
        {
            if (overwriteReserved)
            {
                details.Provider = tokens.Provider;
                details.UserId = tokens.UserId;
            }

            FillMissing(typeof(IAuthTokens), details, tokens);
            FillMissing(typeof(IUserAuthDetailsExtended), details, tokens);
        }

        /// <summary>
        /// Copies the other's profile fields into this one where this one has none.
        /// </summary>
        public static void PopulateMissingExtended(this IUserAuthDetailsExtended instance, IUserAuthDetailsExtended other)
        {
            FillMissing(typeof(IUserAuthDetailsExtended), instance, other);
        }

        private static void FillMissing(Type contract, object target, object source)
        {
            foreach (var property in contract.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var current = property.GetValue(target);
                var offered = property.GetValue(source);
                if ((current == null || current as string == "") && offered != null && offered as string != "")
                {
                    property.SetValue(target, offered);
                }
            }
        }
    }
}
