/*
 * Drives the account flows end to end through the shared Backend fixture. Each test starts from a
 * new address made by Backend.NewEmail or SignUp and registers it. It then signs in, either by
 * posting a LoginRequest or through SignIn, and calls the service with a client from
 * backend.Client that carries the bearer token. Refused runs a call that must fail and returns its
 * WebServiceException, so the test can check the status code and error code.
 */
using LanreVik.ServiceModel;
using RALLAVIA.Admin.ServiceModel.DTO;
using RALLAVIA.Common.ServiceModel;
using ServiceStack;
using AccountRegister = LanreVik.ServiceModel.AccountRegister;
using AccountForgotPassword = LanreVik.ServiceModel.AccountForgotPassword;
using AccountTerminateRequest = LanreVik.ServiceModel.AccountTerminateRequest;

namespace LanreVik.Tests;

/// <summary>
/// The account jobs of the app, sent as 004's requests over HTTP to the backend, which answers
/// them through 006's account service and user store and the back office behind them.
/// </summary>
public class AccountTests : IClassFixture<Backend>
{
    /// <summary>
    /// Every test account registers with this password. The wrong-password checks use
    /// "Zeeland2025", which differs from it only in the last digit.
    /// </summary>
    private const string Password = "Zeeland2024";
    private readonly Backend backend;

    public AccountTests(Backend backend)
    {
        this.backend = backend;
    }

    /// <summary>
    /// Fails the test unless the call throws a WebServiceException. It then hands that exception
    /// back, so the caller can assert its StatusCode and ErrorCode.
    /// </summary>
    private WebServiceException Refused(Action call)
    {
        return Assert.Throws<WebServiceException>(call);
    }

    /// <summary>
    /// Signs in and drops the token. It returns normally when the login is accepted and throws when
    /// it is refused, which is all the password checks need.
    /// </summary>
    private void Login(string email, string password)
    {
        backend.Client().Post(new LoginRequest { UserName = email, Password = password });
    }

    [Fact]
    public void Register_makes_an_account_and_refuses_an_address_already_taken()
    {
        var email = Backend.NewEmail();

        // The registration response carries no ResponseStatus on success, and its UserAuth echoes
        // the address as given.
        var registered = backend.Register(email, Password);

        Assert.Null(registered.ResponseStatus);
        Assert.Equal(email, registered.UserAuth.Email);
        // SignUpViewModel shows "Email address already exists" on exactly this error code.
        var taken = Refused(() => backend.Register(email.ToUpperInvariant(), "Other2024"));
        Assert.Equal(400, taken.StatusCode);
        Assert.Equal("ArgumentException", taken.ErrorCode);
    }

    [Fact]
    public void Login_gives_a_token_for_the_account_until_logout_and_refuses_a_wrong_password()
    {
        var email = Backend.NewEmail();
        backend.Register(email, Password);

        // Logging in with the upper-cased address succeeds, and the response reports the address
        // as registered. So login matching ignores case, and the stored form is kept.
        var login = backend.Client().Post(new LoginRequest { UserName = email.ToUpperInvariant(), Password = Password });
        var client = backend.Client(login.BearerToken);

        Assert.Equal(email, login.UserName);
        Assert.Equal(email, client.Get(new AccountProfileRequest()).Email);
        // Posting the logout provider ends this token's session. The same client is then refused
        // with 401 on the next profile read.
        client.Post(new Authenticate { provider = "logout" });
        Assert.Equal(401, Refused(() => client.Get(new AccountProfileRequest())).StatusCode);
        // A password that differs only in its last digit is refused with 401 rather than another
        // code.
        Assert.Equal(401, Refused(() => Login(email, "Zeeland2025")).StatusCode);
    }

    [Fact]
    public void My_profile_is_the_signed_in_customer_in_the_shape_004_gives()
    {
        var email = Backend.NewEmail();
        backend.Register(email, Password);

        var profile = backend.SignIn(email).Get(new AccountProfileRequest());

        // A registration that gives only address and password still comes back with the names
        // "New" and "Diver". The account starts in the ToBeConfirmed customer state.
        Assert.Equal((email, "New", "Diver"), (profile.Email, profile.FirstName, profile.LastName));
        Assert.True(profile.Id > 0 && profile.CustomerId > 0);
        Assert.Equal((int)CustomerStates.ToBeConfirmed, profile.IdCustomerState);
        // MemberSince, taken in UTC, must lie between five minutes ago and now, so it is the time
        // of this registration.
        Assert.InRange(DateTime.UtcNow - profile.MemberSince.ToUniversalTime(), TimeSpan.Zero, TimeSpan.FromMinutes(5));
        Assert.Empty(profile.Certifications);
        // The same request without a token gets 401, so the profile depends on a session.
        Assert.Equal(401, Refused(() => backend.Client().Get(new AccountProfileRequest())).StatusCode);
    }

    [Fact]
    public void Complete_account_sets_the_names_the_diver_profile_and_the_photo()
    {
        var client = backend.SignIn(backend.SignUp());
        var photo = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 42 };
        var reference = Guid.NewGuid().ToString("N");

        var updated = client.Post(new UpdatePersonalDataRequest { FirstName = "Jan", LastName = "de Vries", DisplayName = "Jan de Vries" });
        client.Post(new UpdateProfileRequest { Certifications = new List<string> { "PADI Open Water", "CMAS 2*" }, Description = "Cold water diver" });
        // The photo is uploaded as a file under a fresh reference. UpdateProfilePhotoRequest then
        // attaches it by that same reference, so both calls must use one value.
        Assert.True(client.PostFileWithRequest<bool>(new MemoryStream(photo), "me.png", new CdnProfilePhotoUpload { Reference = reference, Name = "me.png" }));
        var withPhoto = client.Post(new UpdateProfilePhotoRequest { Reference = reference });
        var profile = client.Get(new AccountProfileRequest());

        Assert.Equal("de Vries", updated.Profile.LastName);
        Assert.Equal(("Jan", "de Vries", "Jan de Vries"), (profile.FirstName, profile.LastName, profile.DisplayName));
        Assert.Equal(new[] { "PADI Open Water", "CMAS 2*" }, profile.Certifications);
        Assert.Equal("Cold water diver", profile.Description);
        Assert.Equal(withPhoto.ProfileUrl, profile.ProfileUrl);
        // A client with no token fetches the profile URL and gets back exactly the uploaded bytes.
        Assert.Equal(photo, new JsonServiceClient().Get<byte[]>(profile.ProfileUrl));
        // 005's validator refuses an empty last name before the back office changes anything.
        Assert.Equal("lastNameRequired", Refused(() => client.Post(new UpdatePersonalDataRequest { FirstName = "Jan", LastName = "", DisplayName = "Jan" })).ErrorCode);
        // Reading the profile again shows that the refused update left the earlier last name in
        // place.
        Assert.Equal("de Vries", client.Get(new AccountProfileRequest()).LastName);
    }

    [Fact]
    public void Update_password_changes_the_password_the_account_signs_in_with()
    {
        var email = backend.SignUp();
        var client = backend.SignIn(email);

        // The change needs only the session: no old password and no reset key.
        client.Post(new UpdatePasswordRequest { NewPassword = "Grevelingen1" });

        Login(email, "Grevelingen1");
        // After the change the old password is refused with 401.
        Assert.Equal(401, Refused(() => Login(email, Password)).StatusCode);
        // Without a session 006 wants a reset key.
        Assert.Equal("ArgumentException", Refused(() => backend.Client().Post(new UpdatePasswordRequest { NewPassword = "Grevelingen2" })).ErrorCode);
    }

    [Fact]
    public void Forgot_password_mails_a_code_that_signs_in_until_a_new_password_is_set()
    {
        var email = Backend.NewEmail();
        backend.Register(email, Password);

        backend.Client().Post(new AccountForgotPassword { Email = email, ResetMethod = "Code" });
        var code = Backend.ResetKey(email);
        // The mailed code is accepted as the password at login. The session this gives is used to
        // set the new password.
        var login = backend.Client().Post(new LoginRequest { UserName = email, Password = code });
        backend.Client(login.BearerToken).Post(new UpdatePasswordRequest { NewPassword = "Oosterschelde3" });

        // The app takes a password shorter than 7 characters for a reset code.
        Assert.InRange(code.Length, 1, 6);
        Login(email, "Oosterschelde3");
        // Once a new password is set, the code no longer signs in. An unknown address is answered
        // with 404.
        Assert.Equal(401, Refused(() => Login(email, code)).StatusCode);
        Assert.Equal(404, Refused(() => backend.Client().Post(new AccountForgotPassword { Email = Backend.NewEmail(), ResetMethod = "Code" })).StatusCode);
    }

    [Fact]
    public void Terminate_ends_the_account_and_its_session()
    {
        var email = backend.SignUp();
        var client = backend.SignIn(email);

        // The response confirms the termination. Afterwards both the old token and a fresh login
        // with the original password are refused with 401.
        Assert.True(client.Post(new AccountTerminateRequest()).IsTerminated);

        Assert.Equal(401, Refused(() => client.Get(new AccountProfileRequest())).StatusCode);
        Assert.Equal(401, Refused(() => Login(email, Password)).StatusCode);
    }

    [Fact]
    public void Postal_code_lookup_answers_a_known_address_and_null_without_a_house_number()
    {
        var client = backend.Client();

        // The lookup accepts a postal code written in lower case with a space, and fills in
        // street, house number and city.
        var address = client.Get<Address>(new ValidatePostalcodeRequest { CountryCode = "NL", PostalCode = "1016 gv", HouseNumber = "265" });

        Assert.Equal(("Prinsengracht", 265, "Amsterdam"), (address.Street, address.HouseNumber, address.City));
        // Without a house number, and with a number that has no address at that postal code, the
        // lookup answers null rather than an error.
        Assert.Null(client.Get<Address>(new ValidatePostalcodeRequest { CountryCode = "NL", PostalCode = "1016GV" }));
        Assert.Null(client.Get<Address>(new ValidatePostalcodeRequest { CountryCode = "NL", PostalCode = "1016GV", HouseNumber = "269" }));
    }
}
