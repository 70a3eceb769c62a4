/*
 * Declares the repository contracts that the service layer codes against for accounts, dive logs,
 * spots, shops, geo data, premium codes, translations, tides and weather. Most of them extend
 * IDtoRepository with three type arguments. For dive logs, shops, shop images and spots these are
 * a base type followed by its ForInsert and ForUpdate types; elsewhere one type fills all three
 * slots. The contracts for app versions, partners, tides and weather stand alone. Nearly every
 * member returns a Task to await; the Upload methods are the exception and return void.
 */
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EmbedAccount = LanreVik.Db.EmbedAccount;
using GeoContinent = LanreVik.Db.GeoContinent;
using GeoCountry = LanreVik.Db.GeoCountry;
using GeoTerritory = LanreVik.Db.GeoTerritory;
namespace LanreVik.ServiceModel.Interfaces;
public interface IAccountRepository : IDtoRepository<Account, Account, Account>
{
  Task<Account> GetByUserIdAsync(int userId);
  Task<Account> GetByCustomerIdAsync(int customerId);
  Task<Account> GetByReferenceAsync(string reference);

  // Get favorites for a user
  Task<List<int>> GetFavoriteSpotIds(int userId, bool? activeOnly);
  Task<List<int>> GetFavoriteShopIds(int userId, bool? activeOnly);

  // Add a favorite for a user
  Task AddFavoriteSpot(int userId, int spotId);
  Task RemoveFavoriteSpot(int userId, int spotId);
  Task AddFavoriteShop(int userId, int shopId);
  Task RemoveFavoriteShop(int userId, int shopId);
  Task RemoveAllData(int userId);
}

public interface IAppRepository
{
  Task<List<AppVersion>> GetVersions();
}
public interface IDiveLogPhotoRepository : IDtoRepository<DiveLogPhoto, DiveLogPhoto, DiveLogPhoto>
{
  Task<List<DiveLogPhoto>> GetByDiveLogReference(string diveLogReference);
  Task<List<DiveLogPhoto>> GetBySpotReference(string spotReference);
  /// <summary>
  /// UploadPhoto is synchronous and gives nothing back, while AddPhoto is awaited and yields a
  /// DiveLogPhoto, so a caller that needs the resulting record must use AddPhoto.
  /// </summary>
  void UploadPhoto(string diveLogReference, string filename, MemoryStream imageStream);
  Task<DiveLogPhoto> AddPhoto(string diveLogReference, string fileName, MemoryStream imageStream);
  Task UpdateImagesAsync(int diveLogId, List<DiveLogPhotoForUpdate> images);
  Task<List<DiveLogPhoto>> GetBySpotId(int spotId);
}

public interface IDiveLogRepository : IDtoRepository<DiveLog, DiveLogForInsert, DiveLogForUpdate>
{
  Task<DiveLog> GetByReferenceAsync(string reference);
  Task<DiveLogReferences> GetReferenceByIdAsync(int id);
  /// <summary>
  /// GetLatestAsync takes a count and GetListAsync takes skip and take for paging. Both can be
  /// narrowed to one spot through the optional spotReference, which defaults to null.
  /// </summary>
  Task<List<DiveLogInfo>> GetLatestAsync(string culture, int count, bool logByDiveDate, string spotReference = null);
  Task<List<DiveLogInfo>> GetListAsync(string culture, int skip, int take, bool logByDiveDate, string spotReference = null);
  Task<DiveLogInfo> GetInfoByReferenceAsync(string culture, string reference);
  /// <summary>
  /// Unlike the list methods above, this one is paged through a RequestList of DiveLog and returns
  /// a ResponseList rather than a plain List.
  /// </summary>
  Task<ResponseList<DiveLogInfo>> GetByCreator(string culture, int creatorId, string searchValue, RequestList<DiveLog> requestList);
  Task<int> GetCountByCreator(int creatorId);
  Task<DiveLogFeedback> AddFeedbackAsync(string reference, int creatorId, string text);
  Task<List<DiveLogInfo>> GetCompleteSelectionAsync(SearchRequest request);
}

public interface IEmbedAccountRepository : IDtoRepository<EmbedAccount, EmbedAccount, EmbedAccount>
{
  Task<List<EmbedAccount>> GetAllEmbedAccounts();
}

public interface IGeoContinentRepository : IDtoRepository<GeoContinent, GeoContinent, GeoContinent>
{
  Task<List<GeoContinentInfo>> GetAllContinentInfos();
}

public interface IGeoCountryRepository : IDtoRepository<GeoCountry, GeoCountry, GeoCountry>
{
  Task<List<GeoCountryInfo>> GetAllCountryInfos();
}

public interface IGeoTerritoryRepository : IDtoRepository<GeoTerritory, GeoTerritory, GeoTerritory>
{
  Task<List<GeoTerritoryInfo>> GetAllTerritoryInfos();
}

public interface IPartnerRepository
{
  /// <summary>
  /// The token defaults to an empty CancellationToken, so callers that never cancel may omit it.
  /// </summary>
  Task<Partner> GetNextPartner(CancellationToken ct = default);
}

public interface IPremiumCodeRegistrationRepository : IDtoRepository<PremiumCodeRegistration, PremiumCodeRegistration, PremiumCodeRegistration>
{
  Task<List<PremiumCodeRegistration>> GetByPremiumCodeIds(List<int> premiumCodeIds);
  Task<PremiumCodeRegistration> RegisterDevice(int userId, string code, string deviceId);
}

public interface IPremiumCodeRepository : IDtoRepository<PremiumCode, PremiumCode, PremiumCode>
{
  Task<List<PremiumCode>> GetByUserId(int userId);
  Task<List<PremiumCode>> UpdateUserIdByEmail(string email, int userId);
  Task<PremiumCode> GetByCode(string code);
}

public interface IShopImageRepository : IDtoRepository<ShopImage, ShopImageForInsert, ShopImageForUpdate>
{
  Task<List<ShopImage>> GetByIdShopAsync(int idShop);
  Task<ShopImage> AddImageAsync(int idShop, string imageName, int idImageType);
  Task UpdateSequenceNumbers(List<ShopImageForUpdateSequenceNumber> list);
}

public interface IShopRepository : IDtoRepository<Shop, ShopForInsert, ShopForUpdate>
{
  Task<List<Shop>> GetByKindIdAsync(int kindId);
  Task<Shop> GetByReferenceAsync(string reference);
  /// <summary>
  /// Shops are found around a centre point within maxDistance and then paged with skip and take;
  /// the distance unit is set by the implementation.
  /// </summary>
  Task<ResponseList<ShopWithDistance>> GetShopsNear(double latitude, double longitude, int maxDistance, int skip, int take);
}

public interface ISpotChangeRepository : IDtoRepository<SpotChange, SpotChange, SpotChange>
{
  Task<ResponseList<SpotChange>> GetSpecialSelectionAsync(SpotChangeListRequest request, int userId);
}

public interface ISpotImageRepository : IDtoRepository<SpotImage, SpotImage, SpotImage>
{
  Task<List<SpotImageSmall>> GetBySpotReference(string reference);
  Task<List<SpotImageSmall>> GetBySpot(Spot spot);
  void UploadImage(string spotReference, string filename, MemoryStream imageStream);
  Task<SpotImage> AddImage(string reference, string fileName, MemoryStream imageStream);
  Task UpdateImagesAsync(int spotId, List<string> images);
}

public interface ISpotMapRepository : IDtoRepository<SpotMap, SpotMap, SpotMap>
{
  Task<List<SpotMap>> GetBySpotReference(string reference);
  void UploadMap(string spotReference, string filename, MemoryStream imageStream);
  Task<SpotMap> AddMap(string reference, string fileName, MemoryStream imageStream);
  Task UpdateImagesAsync(int spotId, List<SpotMapSmall> images);
  Task<Dictionary<string, List<SpotMapSmall>>> GetAllSpotsWithMaps();
}

public interface ISpotPhotoRepository : IDtoRepository<SpotPhoto, SpotPhoto, SpotPhoto>
{
  Task<List<SpotPhotoSmall>> GetBySpotReference(string reference);
  void UploadPhoto(string spotReference, string filename, MemoryStream imageStream);
  Task<SpotPhoto> AddPhoto(string reference, string fileName, MemoryStream imageStream);
  Task UpdateImagesAsync(int spotId, List<string> images);
}

public interface ISpotRepository : IDtoRepository<Spot, SpotForInsert, SpotForUpdate>
{
  /// <summary>
  /// Both flags are optional and default to false, so a plain call neither asks for the cache nor
  /// for deleted spots.
  /// </summary>
  Task<SpotInfo> GetSpotInfoByReference(string culture, string reference, bool useCache = false, bool fetchDeleted = false);
  Task<List<SpotInfo>> GetSpotInfoListByCreatorId(string culture, int creatorId);
  Task<List<SpotLookup>> GetSpotLookupListByCreatorId(string culture, int creatorId);
  /// <summary>
  /// The SpotChangeStateId gives the state the recorded change is stored in, and userId is the user
  /// it is recorded for.
  /// </summary>
  Task AddChangeAsync(SpotForUpdate spot, SpotChangeStateId spotChangeStateId, int userId);
  Task<Spot> GetByReference(string reference, int? spotChangeId = null);
  /// <summary>
  /// The four coordinates are two corners of the search box, given as first latitude and longitude,
  /// then second latitude and longitude.
  /// </summary>
  Task<List<SpotMini>> GetSpotsInBox(double Latitude1, double Longitude1, double Latitude2, double Longitude2);
  Task<Spot> GetByLatLng(double Latitude, double Longitude);
  Task<ResponseList<SpotLookup>> GetSpotsLookup(string spotNameFilter, int skip, int take);
  Task<ResponseList<SpotLookup>> GetSpotsLookupByReferences(List<string> references);
  /// <summary>
  /// This is the same centre, distance and paging pattern as GetShopsNear, with exclude as an extra
  /// string filter.
  /// </summary>
  Task<ResponseList<SpotLookupWithDistance>> GetSpotsNear(
          double latitude, double longitude, int maxDistance, int skip, int take, string exclude);
  Task<int> GetCountByCreator(int creatorId);
  Task<int> GetCountByEditor(int editorId);

  Task AfterInsert(Spot spot);

  Task MarkAsDeleted(int spotId);
}

public interface ISpotTranslationDataRepository : IDtoRepository<SpotTranslationData, SpotTranslationData, SpotTranslationData>
{
  /// <summary>
  /// db is an optional IDbConnection that defaults to null, so a caller can hand in a connection it
  /// already holds.
  /// </summary>
  Task<List<SpotTranslationData>> GetBySpotId(int spotId, IDbConnection db = default, bool useCache = false);
  Task UpdateSpotTranslationData(int spotId, List<SpotTranslationDataSmall> items);
}

public interface ITideRepository
{
  /// <summary>
  /// TideByDate and ValidTideByDate take the same day and spot reference and differ only in which
  /// tides they return.
  /// </summary>
  Task<List<Tide>> TideByDate(int year, int month, int day, string reference);
  Task<List<Tide>> ValidTideByDate(int year, int month, int day, string reference);
  /// <summary>
  /// month is nullable, so a null month asks for a list not narrowed to a single month.
  /// </summary>
  Task<List<Tide>> TideList(int year, int? month);
  Task<List<string>> SpotsWithTide();
}

public interface ITranslationRepository : IDtoRepository<Translation, Translation, Translation>
{
  /// <summary>
  /// Same optional connection and cache parameters as the spot translation data lookup, but
  /// returning Translation records for the spot.
  /// </summary>
  Task<List<Translation>> GetBySpotId(int spotId, IDbConnection db = default, bool useCache = false);
  Task<string> Translate(string langFromISO, string langToISO, string text);
}

public interface IWeatherRepository
{
  Task<WeatherInfo> WeatherByLatLng(double latitude, double longitude);
}
