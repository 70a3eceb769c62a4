/*
 * Declares the app's asynchronous backend contract: account login, registration and profile,
 * favorites, premium codes, dive logs, spots, discovery items, weather and tides, search, shops,
 * location, translations, map images, versions and partners. Session values (tokens, credentials,
 * user id, premium flag) are read-write properties on the interface itself, so any caller holding
 * the service can read or replace them. The using aliases make the unqualified Spot, DiveLog,
 * SearchResult and Shop mean the LanreVik.Models types even though LanreVik.ServiceModel.DTO is
 * also imported. Members that need the DTO type name it in full.
 */
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using Spot = LanreVik.Models.Spot;
using DiveLog = LanreVik.Models.DiveLog;
using SearchResult = LanreVik.Models.SearchResult;
using Shop = LanreVik.Models.Shop;

namespace LanreVik.Services;

public interface IBackendService
{
    string BearerToken { get; set; }
    string RefreshToken { get; set; }
    string UserName { get; set; }
    string Password { get; set; } 
    int UserId { get; set; }
    bool IsPremium { get; set; }

    Task<LoginResponse> Login(string username, string password);
    Task Logout();
    Task AfterLogin();
    Task<LoginResponse> Register(string username, string password);
    Task CompleteAccount(string firstName, string lastName, string description, List<string> certifications);

    Task<bool> IsPasswordValid(string password);
    Task UpdatePassword(string password);
    Task<bool> ForgotPassword(string email);
    Task<bool> TerminateAccount();

    /// <summary>
    /// forceNewInstance is optional and false when omitted; the token comes first here, unlike
    /// GetProfile, where it comes last.
    /// </summary>
    Task<AccountProfileResponse> GetMyProfile(CancellationToken ct, bool forceNewInstance = false);

    void StartLoading();
    void FinishLoading();

    Task UploadProfilePhoto(byte[] imageBytes, string fileName);

    Task<List<string>> GetFavoriteSpots(CancellationToken ct);
    Task<List<string>> GetFavoriteShops(CancellationToken ct);

    Task<List<PremiumCode>> GetPremiumCodes(CancellationToken ct);
    /// <summary>
    /// AddDevice also takes a code string and returns this same response type.
    /// </summary>
    Task<AddPremiumCodeResponse> AddPremiumCode(string code);
    Task DeleteRegistration(int id);
    Task<AddPremiumCodeResponse> AddDevice(string code);

    Task<ProfileResponse> GetProfile(string reference, CancellationToken ct);

    /// <summary>
    /// Parameter order differs from GetUserLogs: here skip and take come before culture, there
    /// culture comes first, so positional calls must follow each signature.
    /// </summary>
    Task<List<DiveLog>> GetLatestLogs(int skip, int take, string culture, string spotReference = null);
    Task<List<DiveLog>> GetUserLogs(int idUser, string culture, int skip, int take, string spotName = null, DateTime? date = null);
    Task AddDiveLog(DiveLogAdd diveLog);
    Task AddDiveLogFeedback(string reference, string feedback);

    Task<List<Spot>> GetSpotsNear(double latitude, double longitude, int maxDistance, int skip, int take, string excludeSpotReference);
    Task<bool> HasSavedSpots();
    Task<List<Spot>> GetSavedSpots(int take);

    Task<Spot> GetSpot(string spotReference);
    Task<List<Spot>> GetSpots(List<string> spotReferences);

    /// <summary>
    /// The spots of a discovery item; with a position the nearest first.
    /// </summary>
    Task<List<Spot>> GetDiscoverySpots(string reference, double? latitude, double? longitude, int skip, int take);

    /// <summary>
    /// A discovery item by its reference alone: its title (a region's name).
    /// </summary>
    Task<DiscoveryDetails> GetDiscoveryItem(string reference);
    Task<List<SpotImage>> GetSpotImages(string reference);

    /// <summary>
    /// Returns the DTO Spot, not the Models Spot that GetSpot returns through the alias.
    /// </summary>
    Task<ServiceModel.DTO.Spot> GetSpotDetails(string reference);
    Task<CurrentCondition> GetWeatherCondition(double lat, double ln);
    Task<List<Tide>> GetTides(string reference, DateTime date);
    Task<List<Tide>> GetTidesByMonth(int month, int year);
    Task<string> GetTagText(int spotId);

    Task<List<SearchResult>> Search(SearchRequest request);
    /// <summary>
    /// Takes two corner points plus optional known corners; parameter names mix casing (Latitude1,
    /// KnownLatitude1), and named arguments must match them exactly.
    /// </summary>
    Task<List<GeoItem>> SearchGeoItems(double Latitude1, double longitude1, double latitude2, double longitude2, bool includeSpots, bool includeShops, double? KnownLatitude1, double? KnownLongitude1, double? KnownLatitude2, double? KnownLongitude2);
    
    Task ToggleFavoriteSpotSavedState(string reference);
    Task<List<Spot>> GetSpotsWithTideInfo();

    // Spot Info circumstances
    Task<LanreVik.ServiceModel.DTO.SpotInfo> GetSpotCircumstances(string reference);

    Task<List<Shop>> GetShopsNear(double latitude, double longitude, int maxDistance, int skip, int take);
    Task<List<SearchResult>> SearchShops(SearchRequest request);
    Task<Shop> GetShop(string name);

    /// <summary>
    /// Returns a tuple whose elements are named country and territory; territoryId may be null.
    /// </summary>
    Task<(GeoCountryInfo country, GeoTerritoryInfo territory)> GetLocation(double latitude, double longitude, string countryCode, int? territoryId);

    Task<TranslationItemsResponse> GetTranslationItems();

    Task<byte[]> GetMapBytes(double latitude, double longitude);

    Task<List<ServiceModel.DTO.AppVersion>> GetVersions();

    Task<List<Partner>> GetPartners();
}
