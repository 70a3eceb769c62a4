// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's shops, countries and territories.
using LanreVik.ServiceModel.DTO;
using MatchType = LanreVik.ServiceModel.DTO.MatchType;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.Backend.Data
{
    public partial class LanreVikStore
    {
        public List<GeoCountryInfo> Countries => Seed.Countries;

        public List<GeoTerritoryInfo> Territories => Seed.Territories;

        /// <summary>
        /// Active shops within maxDistance kilometers of the point, nearest first, one page of them;
        /// TotalCount counts them all.
        /// </summary>
        public ResponseList<ShopWithDistance> ShopsNear(double latitude, double longitude, int maxDistance, int skip, int take)
        {
            var near = Shops.Where(s => s.Active)
                .Select(s => (shop: s, distance: s.DistanceFrom(latitude, longitude)))
                .Where(x => x.distance <= maxDistance)
                .OrderBy(x => x.distance)
                .ToList();

            return new ResponseList<ShopWithDistance>
            {
                TotalCount = near.Count,
                Items = near.Skip(skip).Take(take).Select(x =>
                {
                    var shop = WithImageUrls(x.shop).ConvertTo<ShopWithDistance>();
                    shop.Distance = x.distance;
                    return shop;
                }).ToList(),
            };
        }

        /// <summary>
        /// The shop with the reference or, failing that, with the name (in any case); null when none.
        /// </summary>
        public Shop FindShop(string referenceOrName)
        {
            var shop = Shops.FirstOrDefault(s => s.Reference == referenceOrName)
                ?? Shops.FirstOrDefault(s => string.Equals(s.Name, referenceOrName, StringComparison.OrdinalIgnoreCase));
            return shop == null ? null : WithImageUrls(shop);
        }

        /// <summary>
        /// Shops whose name holds the term (a name starting with it scores highest), then those
        /// whose city holds it; at most count of them when count is given.
        /// </summary>
        public List<SearchResult> SearchShops(string term, int count, bool activeOnly, bool selectableOnly)
        {
            term ??= "";
            var hits = Shops.Where(s => (!activeOnly || s.Active) && (!selectableOnly || s.Selectable))
                .Select(s => (shop: s, score: s.Name.StartsWith(term, StringComparison.OrdinalIgnoreCase) ? 3
                    : s.Name.Contains(term, StringComparison.OrdinalIgnoreCase) ? 2
                    : s.City?.Contains(term, StringComparison.OrdinalIgnoreCase) == true ? 1 : 0))
                .Where(x => x.score > 0)
                .OrderByDescending(x => x.score)
                .ThenBy(x => x.shop.Name)
                .Select(x => new SearchResult
                {
                    Kind = SearchResultKind.Shop,
                    MatchType = x.score > 1 ? MatchType.Name : MatchType.Description,
                    Title = x.shop.Name,
                    Score = x.score,
                    Location = new GeoLocation { Latitude = x.shop.Lat, Longitude = x.shop.Lng },
                    ISO2 = x.shop.CountryCode,
                    Reference = x.shop.Reference,
                    TerritoryId = x.shop.TerritoryId,
                    Description = x.shop.City,
                    ImageUrl = WithImageUrls(x.shop).Images?.FirstOrDefault(i => i.IdImageType == 1)?.Urls.ThumbnailLarge,
                });

            return (count > 0 ? hits.Take(count) : hits).ToList();
        }

        /// <summary>
        /// The shop, its images given their addresses on the CDN (this backend).
        /// </summary>
        private Shop WithImageUrls(Shop shop)
        {
            lock (gate)
            {
                foreach (var image in shop.Images ?? new List<ShopImage>())
                {
                    image.ShopReference = shop.Reference;
                    image.Urls ??= CdnImageUrls.Create(CdnUrl.TrimEnd('/'), "shop-image", shop.Reference, image.ImageName);
                }
            }

            return shop;
        }
    }
}
