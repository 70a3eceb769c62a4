using Controls.UserDialogs.Maui;
using LanreVik.Resx;
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using LanreVik.Utility;
using DiveLog = LanreVik.Models.DiveLog;
using SearchResult = LanreVik.Models.SearchResult;
using Shop = LanreVik.Models.Shop;
using Spot = LanreVik.Models.Spot;

namespace LanreVik.Services;

/// <summary>
/// The app's backend. Session state is kept on the one registered instance; every call goes to
/// the server at App.BackendUrl (the CDN's at App.CdnUrl).
/// </summary>
public class DGBackendService : IBackendService
{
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
    private List<SpotTagPeriod> spotTags;

    /// <summary>
    /// A client for the backend that carries the session's bearer token.
    /// </summary>
    private JsonServiceClient Client => new JsonServiceClient(App.BackendUrl) { BearerToken = BearerToken };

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

    /// <summary>
    /// Registers this device under the code. A code the server refuses (unknown, not active,
    /// someone else's, no devices left) comes back as the message, which is shown.
    /// </summary>
    public async Task<AddPremiumCodeResponse> AddPremiumCode(string code)
    {
        try
        {
            await Client.PostAsync(new AccountPremiumCodeRegisterRequest { Code = code, DeviceTag = App.IdService.GetDeviceId() });
            return new AddPremiumCodeResponse();
        }
        catch (WebServiceException ex)
        {
            UserDialogs.Instance.ShowToast(new ToastConfig { Message = ex.Message, Position = ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") });
            return new AddPremiumCodeResponse { Message = ex.Message };
        }
    }

    public Task DeleteRegistration(int id) => Client.DeleteAsync(new AccountPremiumCodeRegistrationDeleteRequest { Id = id });
    public Task<AddPremiumCodeResponse> AddDevice(string code) => AddPremiumCode(code);

    public async Task<List<DiveLog>> GetLatestLogs(int skip, int take, string culture, string spotReference = null)
    {
        var logs = await Client.GetAsync(new DivelogListRequest { Skip = skip, Take = take, Culture = culture ?? AppResources.Culture?.Name, SpotReference = spotReference });
        return await ToDiveLogs(logs);
    }

    /// <summary>
    /// The signed-in diver's own logs (the server knows them by the session), narrowed to the
    /// spots whose name holds spotName and to the day of date when given.
    /// </summary>
    public async Task<List<DiveLog>> GetUserLogs(int idUser, string culture, int skip, int take, string spotName = null, DateTime? date = null)
    {
        var response = await Client.GetAsync(new AccountDiveLogsRequest { Skip = skip, Take = take, Culture = culture ?? AppResources.Culture?.Name, SearchValue = spotName, SearchDate = date });
        return await ToDiveLogs(response.Items ?? new List<DiveLogInfo>());
    }

    /// <summary>
    /// Adds the log in the app's language, then uploads each photo to the CDN under the log's
    /// reference.
    /// </summary>
    public async Task AddDiveLog(DiveLogAdd diveLog)
    {
        var added = await Client.PostAsync(new DiveLogAddRequest
        {
            SpotReference = diveLog.SpotReference,
            ShopReference = diveLog.ShopReference,
            Remarks = diveLog.Remarks,
            Stars = diveLog.Stars,
            MetersVisible = diveLog.MetersVisible,
            NrDivers = diveLog.NrDivers,
            ParkingPlace = diveLog.ParkingPlace,
            WaterTemperature = diveLog.WaterTemperature,
            DepthForTemp = diveLog.DepthForTemp,
            DateDive = diveLog.DateDive,
            Language = diveLog.Language ?? AppResources.Culture?.TwoLetterISOLanguageName,
        });

        var cdn = new JsonServiceClient(App.CdnUrl) { BearerToken = BearerToken };
        foreach (var photo in diveLog.Photos ?? new List<MediaFile>())
        {
            var fileName = Path.GetFileName(photo.Path);
            await cdn.PostFileWithRequestAsync<bool>(new MemoryStream(await File.ReadAllBytesAsync(photo.Path)), fileName, new CdnDiveLogPhotoUpload { Reference = added.Reference, Name = fileName });
        }
    }

    public Task AddDiveLogFeedback(string reference, string feedback) => Client.PostAsync(new DiveLogFeedbackRequest { Reference = reference, Text = feedback });

    /// <summary>
    /// The logs as the lists show them, each with its spot's country (and territory) as text.
    /// </summary>
    private async Task<List<DiveLog>> ToDiveLogs(List<DiveLogInfo> infos)
    {
        var logs = infos.ConvertAll(ToDiveLog);
        for (var i = 0; i < logs.Count; i++)
        {
            var (country, territory) = await GetLocation(logs[i].Location?.Latitude ?? 0, logs[i].Location?.Longitude ?? 0, infos[i].CountryCode, infos[i].TerritoryId);
            logs[i].LocationText = TextProvider.GetCountryAndTerritory(country, territory);
        }

        return logs;
    }

    /// <summary>
    /// A log as the lists show it: the spot's map from the CDN, the diver's avatar, the photos in
    /// list and detail sizes, visibility and temperature as text.
    /// </summary>
    private static DiveLog ToDiveLog(DiveLogInfo info)
    {
        var location = info.Spot?.Location;
        return new DiveLog
        {
            Reference = info.Reference,
            SpotName = info.Spot?.Name,
            SpotReference = info.Spot?.Reference,
            Location = location == null ? null : new Location(location.Latitude, location.Longitude),
            CreatorName = info.Creator?.Name,
            CreatorReference = info.Creator?.Reference,
            AvatarUrl = info.Creator?.AvatarReference == null ? null : $"{App.CdnUrl}g/profile-photo/{Uri.EscapeDataString(info.Creator.AvatarReference)}/avatar",
            Stars = info.Stars,
            Remarks = info.Remarks,
            Date = info.DateDive,
            Temperature = $"{info.WaterTemperature}°C",
            MetersVisible = $"{info.MetersVisible} m",
            Photos = (info.Photos ?? new List<DiveLogPhoto>()).ConvertAll(p => new Models.Image { Url = p.Urls?.Medium, DetailUrl = p.Urls?.Large }),
            MapUrl = location == null ? null : FormattableString.Invariant($"{App.CdnUrl}images/map/{location.Latitude}/{location.Longitude}/760x380/16?drawpin=true"),
        };
    }

    /// <summary>
    /// The active spots within maxDistance km, nearest first; a failed call faults the task.
    /// </summary>
    public async Task<List<Spot>> GetSpotsNear(double latitude, double longitude, int maxDistance, int skip, int take, string excludeSpotReference)
    {
        var response = await Client.GetAsync(new SpotNearRequest { Lat = latitude, Lng = longitude, MaxDistance = maxDistance, Skip = skip, Take = take, Exclude = excludeSpotReference });
        return response.Items.ConvertAll(x => ToSpot(x, x.Distance));
    }

    /// <summary>
    /// Whether the user has saved spots, as the server has them now (the saved list is kept).
    /// </summary>
    public async Task<bool> HasSavedSpots()
    {
        favoriteSpots = await GetFavoriteSpots(CancellationToken.None);
        return favoriteSpots.Any();
    }

    public async Task<List<Spot>> GetSavedSpots(int take)
    {
        favoriteSpots = await GetFavoriteSpots(CancellationToken.None);
        return await GetSpots(favoriteSpots.Take(take).ToList());
    }

    /// <summary>
    /// The spot with the reference, or null when there is none.
    /// </summary>
    public async Task<Spot> GetSpot(string spotReference) => (await GetSpots(new List<string> { spotReference })).FirstOrDefault();

    public async Task<List<Spot>> GetSpots(List<string> spotReferences)
    {
        var response = await Client.GetAsync(new SpotLookupByReferencesRequest { References = spotReferences });
        return response.Items.ConvertAll(x => ToSpot(x));
    }

    /// <summary>
    /// The spots of a discovery item, nearest first from the position when there is one.
    /// </summary>
    public async Task<List<Spot>> GetDiscoverySpots(string reference, double? latitude, double? longitude, int skip, int take)
    {
        var response = await Client.GetAsync(new DiscoveryItemSpotsRequest { Reference = reference, Lat = latitude, Lng = longitude, Skip = skip, Take = take });
        return response.Items.ConvertAll(x => ToSpot(x, latitude == null ? null : x.Distance));
    }

    public Task<DiscoveryDetails> GetDiscoveryItem(string reference) => Client.GetAsync(new DiscoveryItemDetailsRequest { Reference = reference });

    public Task<List<SpotImage>> GetSpotImages(string reference) => Client.GetAsync(new SpotImagesRequest { Reference = reference });
    public Task<ServiceModel.DTO.Spot> GetSpotDetails(string reference) => Client.GetAsync(new SpotByReferenceRequest { Reference = reference });

    /// <summary>
    /// The weather at the position now, or null when the service has none.
    /// </summary>
    public async Task<CurrentCondition> GetWeatherCondition(double lat, double ln)
    {
        var weather = await Client.GetAsync(new WeatherRequest { Latitude = lat, Longitude = ln });
        return weather?.Data?.Current_Condition?.FirstOrDefault();
    }

    /// <summary>
    /// The spot's tides on the date; null when the spot has no tides.
    /// </summary>
    public Task<List<Tide>> GetTides(string reference, DateTime date) => Client.GetAsync(new GetValidTideByDateRequest { Year = date.Year, Month = date.Month, Day = date.Day, SpotReference = reference });
    public Task<List<Tide>> GetTidesByMonth(int month, int year) => Client.GetAsync(new GetTideListRequest { Year = year, Month = month });

    /// <summary>
    /// The texts of the spot's current tags (the tag periods are read once), joined.
    /// </summary>
    public async Task<string> GetTagText(int spotId)
    {
        spotTags ??= await Client.GetAsync(new SpotTagsRequest());
        return spotTags.Where(x => x.SpotId == spotId)
            .Select(x => TextProvider.GetTagText(x.SpotTagId, x.DateStart, x.DateEnd))
            .Where(x => !x.IsNullOrEmpty())
            .Join(", ");
    }

    public async Task<List<SearchResult>> Search(SearchRequest request)
    {
        var results = await Client.GetAsync(request);
        return results.ConvertAll(ToSearchResult);
    }

    private static SearchResult ToSearchResult(ServiceModel.DTO.SearchResult x) => new SearchResult
    {
        Reference = x.Reference,
        Kind = (Models.SearchResultKind)x.Kind,
        MatchType = (Models.MatchType)x.MatchType,
        Text = x.Title,
        Description = x.Description,
        ImageUrl = x.ImageUrl,
        HasImageUrl = !x.ImageUrl.IsNullOrEmpty(),
    };
    public Task<List<GeoItem>> SearchGeoItems(double Latitude1, double longitude1, double latitude2, double longitude2, bool includeSpots, bool includeShops, double? KnownLatitude1, double? KnownLongitude1, double? KnownLatitude2, double? KnownLongitude2) => Client.GetAsync(new GeoItemsInBoxRequest { Latitude1 = Latitude1, Longitude1 = longitude1, Latitude2 = latitude2, Longitude2 = longitude2, IncludeSpots = includeSpots, IncludeShops = includeShops, KnownLatitude1 = KnownLatitude1, KnownLongitude1 = KnownLongitude1, KnownLatitude2 = KnownLatitude2, KnownLongitude2 = KnownLongitude2 });

    /// <summary>
    /// Saves the spot, or unsaves it when it is among the saved spots.
    /// </summary>
    public async Task ToggleFavoriteSpotSavedState(string reference)
    {
        var request = new AccountFavoriteSpotChangeRequest { Reference = reference };
        if (favoriteSpots.Contains(reference))
        {
            await Client.DeleteAsync(request);
            favoriteSpots.Remove(reference);
        }
        else
        {
            await Client.PostAsync(request);
            favoriteSpots.Add(reference);
        }
    }

    public async Task<List<Spot>> GetSpotsWithTideInfo() => await GetSpots(await Client.GetAsync(new GetSpotReferencesWithTideRequest()));

    /// <summary>
    /// All the spot page tells about the spot, in the app's language.
    /// </summary>
    public async Task<ServiceModel.DTO.SpotInfo> GetSpotCircumstances(string reference)
    {
        var info = await Client.GetAsync(new CompositeSpotByReferenceRequest { Reference = reference, Culture = AppResources.Culture?.TwoLetterISOLanguageName });
        return info.ConvertTo<ServiceModel.DTO.SpotInfo>();
    }

    /// <summary>
    /// The app's spot from the list form: the location as "region, country", the distance (km)
    /// as text when given, saved when among the saved spots.
    /// </summary>
    private Spot ToSpot(SpotLookup lookup, double? distance = null) => new Spot
    {
        Reference = lookup.Reference,
        Name = lookup.Name,
        Latitude = lookup.Location.Latitude,
        Longitude = lookup.Location.Longitude,
        Location = new[] { lookup.Region, lookup.Country }.Where(x => !x.IsNullOrEmpty()).Join(", "),
        Distance = distance == null ? null : TextProvider.GetDistanceText(distance.Value),
        Rating = lookup.Rating,
        ImageUrl = lookup.ImageUrl,
        LargeImageUrl = lookup.ImageUrl,
        IsPremium = lookup.IsPremium,
        IsSaved = favoriteSpots.Contains(lookup.Reference),
    };

    /// <summary>
    /// Active shops within maxDistance kilometers, nearest first, a page at a time.
    /// </summary>
    public async Task<List<Shop>> GetShopsNear(double latitude, double longitude, int maxDistance, int skip, int take)
    {
        var response = await Client.GetAsync(new ShopNearRequest { Lat = latitude, Lng = longitude, MaxDistance = maxDistance, Skip = skip, Take = take });
        return response.Items.ConvertAll(s => ToShop(s, Utility.TextProvider.GetDistanceText(s.Distance)));
    }

    /// <summary>
    /// Searches shops only, whatever kinds the request leaves in: the shop picker's list.
    /// </summary>
    public async Task<List<SearchResult>> SearchShops(SearchRequest request)
    {
        var results = await Client.GetAsync(new ShopSearchRequest { Term = request.Term, Count = request.Count, Culture = request.Culture, ActiveOnly = request.ActiveOnly, SelectableOnly = request.SelectableOnly });
        return results.ConvertAll(ToSearchResult);
    }

    /// <summary>
    /// The shop with this reference or, as the search page hands it, this name.
    /// </summary>
    public async Task<Shop> GetShop(string name) => ToShop(await Client.GetAsync(new ShopByReferenceRequest { Reference = name }), null);

    private List<GeoCountryInfo> countries;
    private List<GeoTerritoryInfo> territories;

    /// <summary>
    /// The country by its code (without one, the country whose bounds hold the point) and the
    /// territory by its id (without one, the country's territory that holds the point).
    /// Countries and territories are fetched once.
    /// </summary>
    public async Task<(GeoCountryInfo country, GeoTerritoryInfo territory)> GetLocation(double latitude, double longitude, string countryCode, int? territoryId)
    {
        countries ??= await Client.GetAsync(new GeoCountryInfosRequest());
        territories ??= await Client.GetAsync(new GeoTerritoryInfosRequest());
        var country = countryCode.IsNullOrEmpty()
            ? countries.FirstOrDefault(c => Holds(c.Bounds, latitude, longitude))
            : countries.FirstOrDefault(c => string.Equals(c.ISO2, countryCode, StringComparison.OrdinalIgnoreCase));
        var territory = territoryId != null
            ? territories.FirstOrDefault(t => t.Id == territoryId)
            : territories.Where(t => t.IdCountry == country?.Id && Holds(t.Bounds, latitude, longitude)).FirstOrDefault();
        return (country, territory);
    }

    private static bool Holds(GeoBounds bounds, double latitude, double longitude) =>
        bounds != null && latitude <= bounds.TopLeft.Latitude && latitude >= bounds.BottomRight.Latitude
        && longitude >= bounds.TopLeft.Longitude && longitude <= bounds.BottomRight.Longitude;

    private static Shop ToShop(ServiceModel.DTO.Shop shop, string distance) => new Shop
    {
        Reference = shop.Reference,
        Name = shop.Name,
        Location = shop.City,
        Distance = distance,
        Address = shop.Address,
        PhoneNumber = shop.Phone,
        Email = shop.Email,
        WebsiteUrl = shop.Websiteurl,
        City = shop.City,
        Zipcode = shop.Zipcode,
        Lat = shop.Lat,
        Lng = shop.Lng,
        CountryCode = shop.CountryCode,
        Kinds = (shop.Kinds ?? new List<ShopKind>()).ConvertAll(Utility.TextProvider.GetShopKindText),
        Images = (shop.Images ?? new List<ServiceModel.DTO.ShopImage>()).ConvertAll(i => new Models.ShopImage
        {
            Id = i.Id,
            IdImageType = i.IdImageType,
            ImageName = i.ImageName,
            SequenceNumber = i.SequenceNumber,
            Urls = i.Urls,
        }),
    };

    public Task<TranslationItemsResponse> GetTranslationItems() => Client.GetAsync(new TranslationItemsRequest { IncludeSpots = true });
    // The spot page's map picture: the CDN's static map around the position, with a pin on it.
    public Task<byte[]> GetMapBytes(double latitude, double longitude) => new JsonServiceClient(App.CdnUrl).GetAsync(new CdnStaticMap { Latitude = latitude, Longitude = longitude, Width = 760, Height = 380, Zoom = 16, DrawPin = true });
    public Task<List<ServiceModel.DTO.AppVersion>> GetVersions() => Client.GetAsync(new GetAppVersionListRequest());
    public Task<List<Partner>> GetPartners() => Client.GetAsync(new PartnerListRequest());
}
