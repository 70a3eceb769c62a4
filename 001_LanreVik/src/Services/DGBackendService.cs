using Controls.UserDialogs.Maui;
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
    private const string Account = "issue 5, the backend stand-in";
    private const string SpotJobs = "issue 7, the spot jobs";
    private const string ShopJobs = "issue 8, the shop jobs";
    private const string DiveLogJobs = "issue 9, the dive log jobs";
    private const string TideJobs = "issue 10, the tide jobs";
    private const string ProfileJobs = "issue 11, the profile and settings jobs";
    private const string MapJobs = "issue 12, the map page";

    public string BearerToken { get; set; }
    public string RefreshToken { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public int UserId { get; set; }
    public bool IsPremium { get; set; }

    // A call not yet made fails as a server call would: its task faults, it does not throw.
    private static Task Pending(string issue) =>
        Task.FromException(new NotImplementedException($"This backend call comes with {issue}."));

    private static Task<T> Pending<T>(string issue) =>
        Task.FromException<T>(new NotImplementedException($"This backend call comes with {issue}."));

    public Task<LoginResponse> Login(string username, string password) => Pending<LoginResponse>(Account);
    public Task Logout() => Pending(Account);
    public Task AfterLogin() => Pending(Account);
    public Task<LoginResponse> Register(string username, string password) => Pending<LoginResponse>(Account);
    public Task CompleteAccount(string firstName, string lastName, string description, List<string> certifications) => Pending(Account);
    public Task<bool> IsPasswordValid(string password) => Pending<bool>(Account);
    public Task UpdatePassword(string password) => Pending(Account);
    public Task<bool> ForgotPassword(string email) => Pending<bool>(Account);
    public Task<bool> TerminateAccount() => Pending<bool>(Account);
    public Task<AccountProfileResponse> GetMyProfile(CancellationToken ct, bool forceNewInstance = false) => Pending<AccountProfileResponse>(Account);
    public Task<ProfileResponse> GetProfile(string reference, CancellationToken ct) => Pending<ProfileResponse>(Account);
    public Task UploadProfilePhoto(byte[] imageBytes, string fileName) => Pending(Account);

    /// <summary>
    /// Shows the loading indicator; FinishLoading hides it.
    /// </summary>
    public void StartLoading() => UserDialogs.Instance.ShowLoading();

    public void FinishLoading() => UserDialogs.Instance.HideHud();

    public Task<List<string>> GetFavoriteSpots(CancellationToken ct) => Pending<List<string>>(SpotJobs);
    public Task<List<string>> GetFavoriteShops(CancellationToken ct) => Pending<List<string>>(ShopJobs);

    public Task<List<PremiumCode>> GetPremiumCodes(CancellationToken ct) => Pending<List<PremiumCode>>(ProfileJobs);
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
