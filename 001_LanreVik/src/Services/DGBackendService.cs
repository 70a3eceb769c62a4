using Controls.UserDialogs.Maui;
using LanreVik.Resx;
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using DiveLog = LanreVik.Models.DiveLog;
using SearchResult = LanreVik.Models.SearchResult;
using Shop = LanreVik.Models.Shop;
using Spot = LanreVik.Models.Spot;

namespace LanreVik.Services;

/// <summary>
/// The app's backend. Session state is kept on the one registered instance. The calls to the
/// server come with the issues that bring each job in; until then such a member's task fails
/// with NotImplementedException naming that issue.
/// </summary>
public class DGBackendService : IBackendService
{
    private const string SpotJobs = "issue 7, the spot jobs";
    private const string ShopJobs = "issue 8, the shop jobs";
    private const string DiveLogJobs = "issue 9, the dive log jobs";
    private const string TideJobs = "issue 10, the tide jobs";
    private const string ProfileJobs = "issue 11, the profile and settings jobs";
    private const string MapJobs = "issue 12, the map page";

    public string BearerToken { get; set; }
    public string RefreshToken { get; set; }

    // The signed-in user is kept in the preferences, where App.DoStart finds it on the next start.
    public string UserName
    {
        get => Preferences.Get("username", null);
        set => Preferences.Set("username", value);
    }

    public string Password
    {
        get => Preferences.Get("password", null);
        set => Preferences.Set("password", value);
    }

    public int UserId
    {
        get => Preferences.Get("user_id", 0);
        set => Preferences.Set("user_id", value);
    }

    public bool IsPremium
    {
        get => Preferences.Get("is_premium", false);
        set => Preferences.Set("is_premium", value);
    }

    private AccountProfileResponse myProfile;
    private List<string> favoriteSpots = new List<string>();

    /// <summary>
    /// A client for the backend that carries the session's bearer token.
    /// </summary>
    private JsonServiceClient Client => new JsonServiceClient(App.BackendUrl) { BearerToken = BearerToken };

    // A call not yet made fails as a server call would: its task faults, it does not throw.
    private static Task Pending(string issue) =>
        Task.FromException(new NotImplementedException($"This backend call comes with {issue}."));

    private static Task<T> Pending<T>(string issue) =>
        Task.FromException<T>(new NotImplementedException($"This backend call comes with {issue}."));

    /// <summary>
    /// Signs in and keeps the session's token and the credentials; a refused sign-in throws.
    /// </summary>
    public async Task<LoginResponse> Login(string username, string password)
    {
        var response = await Client.PostAsync(new LoginRequest { UserName = username, Password = password });
        BearerToken = response.BearerToken;
        RefreshToken = response.RefreshToken;
        UserName = username;
        Password = password;
        return response;
    }

    /// <summary>
    /// Ends the session on the server, when there is one, and forgets the signed-in user.
    /// </summary>
    public async Task Logout()
    {
        if (!BearerToken.IsNullOrEmpty())
        {
            try
            {
                await Client.PostAsync(new Authenticate { provider = "logout" });
            }
            catch (WebServiceException)
            {
                // A session the server already ended needs no ending.
            }
        }

        BearerToken = null;
        RefreshToken = null;
        Preferences.Remove("username");
        Preferences.Remove("password");
        Preferences.Remove("user_id");
        Preferences.Remove("is_premium");
        myProfile = null;
        favoriteSpots = new List<string>();
    }

    /// <summary>
    /// Loads what the signed-in user's screens read: the saved spots.
    /// </summary>
    public async Task AfterLogin()
    {
        favoriteSpots = await GetFavoriteSpots(CancellationToken.None);
    }

    /// <summary>
    /// Creates the account. A refusal comes back in the response's ResponseStatus, as the sign-up
    /// page reads it; the names are asked for afterwards, so the address stands in for them until
    /// CompleteAccount.
    /// </summary>
    public async Task<LoginResponse> Register(string username, string password)
    {
        var name = username.Split('@')[0];
        var language = AppResources.Culture?.TwoLetterISOLanguageName;
        try
        {
            var response = await Client.PostAsync(new AccountRegister
            {
                Email = username,
                Password = password,
                FirstName = name,
                LastName = name,
                DisplayName = name,
                Language = NewCustomerAccount.AllowedLanguages.Contains(language) ? language : "nl",
            });
            return new LoginResponse { UserName = username, ResponseStatus = response.ResponseStatus };
        }
        catch (WebServiceException ex)
        {
            return new LoginResponse { ResponseStatus = ex.ResponseStatus };
        }
    }

    public async Task CompleteAccount(string firstName, string lastName, string description, List<string> certifications)
    {
        await Client.PostAsync(new UpdatePersonalDataRequest { FirstName = firstName, LastName = lastName, DisplayName = $"{firstName} {lastName}" });
        await Client.PostAsync(new UpdateProfileRequest { Certifications = certifications, Description = description });
        myProfile = null;
    }

    /// <summary>
    /// Whether the signed-in user's password is this one: a sign-in that keeps the session.
    /// </summary>
    public async Task<bool> IsPasswordValid(string password)
    {
        try
        {
            await new JsonServiceClient(App.BackendUrl).PostAsync(new LoginRequest { UserName = UserName, Password = password });
            return true;
        }
        catch (WebServiceException)
        {
            return false;
        }
    }

    public async Task UpdatePassword(string password)
    {
        await Client.PostAsync(new UpdatePasswordRequest { NewPassword = password });
        Password = password;
    }

    /// <summary>
    /// Asks for a reset code by e-mail; true when the server took the request.
    /// </summary>
    public async Task<bool> ForgotPassword(string email)
    {
        try
        {
            await Client.PostAsync(new AccountForgotPassword { Email = email, ResetMethod = "Code" });
            return true;
        }
        catch (WebServiceException)
        {
            return false;
        }
    }

    public async Task<bool> TerminateAccount()
    {
        var response = await Client.PostAsync(new AccountTerminateRequest());
        return response.IsTerminated;
    }

    /// <summary>
    /// The signed-in user's profile, kept until forceNewInstance or a change asks for it anew.
    /// </summary>
    public async Task<AccountProfileResponse> GetMyProfile(CancellationToken ct, bool forceNewInstance = false)
    {
        if (myProfile == null || forceNewInstance)
        {
            myProfile = await Client.GetAsync(new AccountProfileRequest()).WaitAsync(ct);
            UserId = myProfile.Id;
        }

        return myProfile;
    }

    /// <summary>
    /// Another diver's public profile, or null when the reference is unknown.
    /// </summary>
    public async Task<ProfileResponse> GetProfile(string reference, CancellationToken ct)
    {
        try
        {
            return await Client.GetAsync(new ProfileRequest { Reference = reference }).WaitAsync(ct);
        }
        catch (WebServiceException ex) when (ex.StatusCode == 404)
        {
            return null;
        }
    }

    /// <summary>
    /// Uploads the photo to the CDN and makes it the profile photo; without bytes nothing changes.
    /// </summary>
    public async Task UploadProfilePhoto(byte[] imageBytes, string fileName)
    {
        if (imageBytes == null || imageBytes.Length == 0)
        {
            return;
        }

        var reference = ReferenceGenerator.Generate(11);
        var cdn = new JsonServiceClient(App.CdnUrl) { BearerToken = BearerToken };
        await cdn.PostFileWithRequestAsync<bool>(new MemoryStream(imageBytes), fileName, new CdnProfilePhotoUpload { Reference = reference, Name = fileName });
        myProfile = await Client.PostAsync(new UpdateProfilePhotoRequest { Reference = reference });
    }

    /// <summary>
    /// Shows the loading indicator; FinishLoading hides it.
    /// </summary>
    public void StartLoading() => UserDialogs.Instance.ShowLoading();

    public void FinishLoading() => UserDialogs.Instance.HideHud();

    public Task<List<string>> GetFavoriteSpots(CancellationToken ct) => Client.GetAsync(new AccountFavoriteSpotsRequest()).WaitAsync(ct);
    public Task<List<string>> GetFavoriteShops(CancellationToken ct) => Client.GetAsync(new AccountFavoriteShopsRequest()).WaitAsync(ct);

    public async Task<List<PremiumCode>> GetPremiumCodes(CancellationToken ct)
    {
        var response = await Client.GetAsync(new AccountPremiumCodesRequest()).WaitAsync(ct);
        return response.Items ?? new List<PremiumCode>();
    }

    public Task<AddPremiumCodeResponse> AddPremiumCode(string code) => Pending<AddPremiumCodeResponse>(ProfileJobs);
    public Task DeleteRegistration(int id) => Pending(ProfileJobs);
    public Task<AddPremiumCodeResponse> AddDevice(string code) => Pending<AddPremiumCodeResponse>(ProfileJobs);

    public Task<List<DiveLog>> GetLatestLogs(int skip, int take, string culture, string spotReference = null) => Pending<List<DiveLog>>(DiveLogJobs);
    public Task<List<DiveLog>> GetUserLogs(int idUser, string culture, int skip, int take, string spotName = null, DateTime? date = null) => Pending<List<DiveLog>>(DiveLogJobs);
    public Task AddDiveLog(DiveLogAdd diveLog) => Pending(DiveLogJobs);
    public Task AddDiveLogFeedback(string reference, string feedback) => Pending(DiveLogJobs);

    public Task<List<Spot>> GetSpotsNear(double latitude, double longitude, int maxDistance, int skip, int take, string excludeSpotReference) => Pending<List<Spot>>(SpotJobs);
    public Task<bool> HasSavedSpots() => Pending<bool>(SpotJobs);
    public Task<List<Spot>> GetSavedSpots(int take) => Pending<List<Spot>>(SpotJobs);
    public Task<Spot> GetSpot(string spotReference) => Pending<Spot>(SpotJobs);
    public Task<List<Spot>> GetSpots(List<string> spotReferences) => Pending<List<Spot>>(SpotJobs);
    public Task<List<SpotImage>> GetSpotImages(string reference) => Pending<List<SpotImage>>(SpotJobs);
    public Task<ServiceModel.DTO.Spot> GetSpotDetails(string reference) => Pending<ServiceModel.DTO.Spot>(SpotJobs);
    public Task<CurrentCondition> GetWeatherCondition(double lat, double ln) => Pending<CurrentCondition>(SpotJobs);
    public Task<List<Tide>> GetTides(string reference, DateTime date) => Pending<List<Tide>>(SpotJobs);
    public Task<List<Tide>> GetTidesByMonth(int month, int year) => Pending<List<Tide>>(TideJobs);
    public Task<string> GetTagText(int spotId) => Pending<string>(SpotJobs);

    public Task<List<SearchResult>> Search(SearchRequest request) => Pending<List<SearchResult>>(SpotJobs);
    public Task<List<GeoItem>> SearchGeoItems(double Latitude1, double longitude1, double latitude2, double longitude2, bool includeSpots, bool includeShops, double? KnownLatitude1, double? KnownLongitude1, double? KnownLatitude2, double? KnownLongitude2) => Pending<List<GeoItem>>(MapJobs);

    public Task ToggleFavoriteSpotSavedState(string reference) => Pending(SpotJobs);
    public Task<List<Spot>> GetSpotsWithTideInfo() => Pending<List<Spot>>(TideJobs);
    public Task<ServiceModel.DTO.SpotInfo> GetSpotCircumstances(string reference) => Pending<ServiceModel.DTO.SpotInfo>(SpotJobs);

    public Task<List<Shop>> GetShopsNear(double latitude, double longitude, int maxDistance, int skip, int take) => Pending<List<Shop>>(ShopJobs);
    public Task<List<SearchResult>> SearchShops(SearchRequest request) => Pending<List<SearchResult>>(ShopJobs);
    public Task<Shop> GetShop(string name) => Pending<Shop>(ShopJobs);
    public Task<(GeoCountryInfo country, GeoTerritoryInfo territory)> GetLocation(double latitude, double longitude, string countryCode, int? territoryId) => Pending<(GeoCountryInfo country, GeoTerritoryInfo territory)>(ShopJobs);

    public Task<TranslationItemsResponse> GetTranslationItems() => Pending<TranslationItemsResponse>(MapJobs);
    public Task<byte[]> GetMapBytes(double latitude, double longitude) => Pending<byte[]>(MapJobs);
    public Task<List<ServiceModel.DTO.AppVersion>> GetVersions() => Pending<List<ServiceModel.DTO.AppVersion>>(ProfileJobs);
    public Task<List<Partner>> GetPartners() => Pending<List<Partner>>(DiveLogJobs);
}
