// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's map data.
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    public partial class LanreVikStore
    {
        /// <summary>
        /// The active spots and shops (as asked) inside the box of the two corners, leaving out
        /// those inside the known box when all its corners are given.
        /// </summary>
        public List<GeoItem> GeoItemsInBox(double latitude1, double longitude1, double latitude2, double longitude2, bool spots, bool shops,
            double? knownLatitude1, double? knownLongitude1, double? knownLatitude2, double? knownLongitude2)
        {
            bool Inside(double lat, double lng, double lat1, double lng1, double lat2, double lng2) =>
                lat >= Math.Min(lat1, lat2) && lat <= Math.Max(lat1, lat2) && lng >= Math.Min(lng1, lng2) && lng <= Math.Max(lng1, lng2);
            bool Wanted(double lat, double lng) => Inside(lat, lng, latitude1, longitude1, latitude2, longitude2)
                && !(knownLatitude1.HasValue && knownLongitude1.HasValue && knownLatitude2.HasValue && knownLongitude2.HasValue
                    && Inside(lat, lng, knownLatitude1.Value, knownLongitude1.Value, knownLatitude2.Value, knownLongitude2.Value));

            return Spots.Where(s => spots && s.Active && Wanted(s.Lat, s.Lng))
                .Select(s => new GeoItem { Kind = GeoItemKind.Spot, Reference = s.Reference, Name = s.Name, Latitude = s.Lat, Longitude = s.Lng, IsPremium = s.Premium })
                .Concat(Shops.Where(s => shops && s.Active && Wanted(s.Lat, s.Lng))
                    .Select(s => new GeoItem { Kind = GeoItemKind.Shop, Reference = s.Reference, Name = s.Name, Latitude = s.Lat, Longitude = s.Lng }))
                .ToList();
        }

        /// <summary>
        /// The lookup texts (the seed's Translation rows) by kind, in every language; with the ids of
        /// the spots that have each one when asked.
        /// </summary>
        public TranslationItemsResponse TranslationItems(bool includeSpots)
        {
            List<TranslationItem> Items(string itemType) => Seed.Translations.Where(t => t.ItemType == itemType)
                .Select(t => new TranslationItem
                {
                    Id = t.Id,
                    Text = new TranslationText { NL = t.NL, EN = t.EN, FR = t.FR, DE = t.DE },
                    SpotIds = includeSpots ? Seed.SpotTranslations.Where(l => l.TranslationId == t.Id).Select(l => l.EntityId).ToList() : null,
                })
                .ToList();

            return new TranslationItemsResponse
            {
                Access = Items("access"),
                Bottom = Items("bottom"),
                Certification = Items("certification"),
                Current = Items("current"),
                Facilities = Items("facilities"),
                Kind = Items("kind"),
                Life = Items("life"),
                Parking = Items("parking"),
                OtherRecreation = Items("other_recreation"),
                Suitability = Items("suitability"),
                Tags = Items("tags"),
                Water = Items("water"),
            };
        }
    }
}
