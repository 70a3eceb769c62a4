// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's spot, search and discovery repositories.
using System.Globalization;
using System.Reflection;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.Attributes;
using LanreVik.ServiceModel.DTO;
using MatchType = LanreVik.ServiceModel.DTO.MatchType;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The spots as the app reads them, made from the seed's spots and the rows beside them: a spot
    /// with its lookup ids and media, its composite info in a language, short forms for lists (near
    /// a position, by reference, of a discovery item), the search over spots, shops and divers, and
    /// the tag periods.
    /// </summary>
    public partial class LanreVikStore
    {
        public Spot FindSpot(string reference)
        {
            return Spots.FirstOrDefault(s => s.Reference == reference);
        }

        /// <summary>
        /// A copy of the spot with its lookup ids (each [TranslationItem] list holds the ids of the
        /// spot's texts of that ItemType) and its images, maps and photos, and the photos of its
        /// dive logs.
        /// </summary>
        public Spot SpotDetails(Spot stored)
        {
            var spot = stored.ConvertTo<Spot>();
            foreach (var property in typeof(Spot).GetProperties())
            {
                if (property.GetCustomAttribute<TranslationItemAttribute>() is { } item)
                {
                    property.SetValue(spot, SpotTexts(stored, item.ItemType).Select(t => t.Id).ToList());
                }
            }

            spot.Images = Images(stored);
            spot.Maps = Maps(stored);
            spot.Photos = Photos(stored);
            spot.LogPhotos = LogPhotos(stored);
            return spot;
        }

        /// <summary>
        /// Everything the spot page shows about the spot, with the texts in the culture (English
        /// where the culture has none).
        /// </summary>
        public CompositeSpotInfo CompositeInfo(Spot spot, string culture)
        {
            string Text(Translation t) => t.Get(culture) ?? t.EN;
            List<T> Texts<T>(string itemType, Func<Translation, T> make) => SpotTexts(spot, itemType).Select(make).ToList();
            var images = Images(spot);

            return new CompositeSpotInfo
            {
                Name = spot.Name,
                Kind = SpotKind.Spot,
                Location = new GeoLocation { Latitude = spot.Lat, Longitude = spot.Lng },
                Region = Place(spot),
                Country = CountryName(spot.CountryCode),
                Tide = spot.Tide,
                Rating = new RatingSmall { Count = spot.StarVotes, Total = spot.StarCount },
                Current = Texts("current", t => new Current { Id = t.Id, Description = Text(t) }),
                Visibility = new Visibility { Average = spot.AvgVisibility, Range = spot.Visibility },
                Description = spot.Description,
                MapImageUrl = spot.Mapimageurl,
                Address = spot.Address,
                Kinds = Texts("kind", t => new DiveKind { Id = t.Id, Description = Text(t) }),
                Parking = Texts("parking", t => new Parking { Id = t.Id, Description = Text(t) }),
                Suitabilities = Texts("suitability", t => new Suitability { Id = t.Id, Description = Text(t), Difficulty = t.Difficulty }),
                Facilities = Texts("facilities", t => new Facility { Id = t.Id, Description = Text(t) }),
                Depth = spot.Depth,
                Life = Texts("life", t => new Life { Id = t.Id, Description = Text(t) }),
                Accessdistance = spot.Accessdistance,
                Alert = spot.Alert,
                Remarks = spot.Remarks,
                Bottom = Texts("bottom", t => new Bottom { Id = t.Id, Description = Text(t) }),
                OtherRecreation = Texts("other_recreation", t => new Recreation { Id = t.Id, Description = Text(t) }),
                Water = Texts("water", t => new WaterKind { Id = t.Id, Description = Text(t) }),
                EmergencyNumber = spot.EmergencyNumber,
                ImageUrl = images.FirstOrDefault()?.Urls.Large,
                ThumbnailImageUrl = images.FirstOrDefault()?.Urls.Thumbnail,
                Access = Texts("access", t => new Access { Id = t.Id, Description = Text(t) }),
                NickNames = spot.NickNames,
                Permit = spot.Permit,
                Active = spot.Active,
                Premium = spot.Premium,
                Prohibited = spot.Prohibited,
                CountryCode = spot.CountryCode,
                Created = spot.Created,
                Images = images,
                Maps = Maps(spot),
                Photos = Photos(spot),
                DiveLogPhotos = LogPhotos(spot),
            };
        }

        /// <summary>
        /// The short form of the spot for lists; with a position also its distance from there in km.
        /// </summary>
        public T Lookup<T>(Spot spot, double? latitude = null, double? longitude = null) where T : SpotLookup, new()
        {
            var lookup = new T
            {
                Id = spot.Id,
                Reference = spot.Reference,
                Name = spot.Name,
                Kind = SpotKind.Spot,
                Location = new GeoLocation { Latitude = spot.Lat, Longitude = spot.Lng },
                Rating = spot.StarVotes == 0 ? 0 : (int)Math.Round((double)spot.StarCount / spot.StarVotes),
                ImageUrl = Images(spot).FirstOrDefault()?.Urls.Medium,
                Nicknames = spot.NickNames,
                Region = Place(spot),
                Country = CountryName(spot.CountryCode),
                DisplayName = spot.Name,
                Created = spot.Created,
                SpotChangeStateId = spot.SpotChangeStateId,
                TerritoryId = spot.TerritoryId,
                IsPremium = spot.Premium,
            };
            if (lookup is SpotLookupWithDistance withDistance && latitude != null && longitude != null)
            {
                withDistance.Distance = spot.DistanceFrom(latitude.Value, longitude.Value);
            }

            return lookup;
        }

        /// <summary>
        /// The spots with these references, in the order asked; unknown references are left out.
        /// </summary>
        public ResponseList<SpotLookup> SpotsByReferences(List<string> references, int skip)
        {
            var spots = references.Select(FindSpot).Where(s => s != null).ToList();
            return new ResponseList<SpotLookup> { TotalCount = spots.Count, Items = spots.Skip(skip).Select(s => Lookup<SpotLookup>(s)).ToList() };
        }

        /// <summary>
        /// The active spots within maxDistance km of the position (all without one), nearest first,
        /// leaving out the excluded reference.
        /// </summary>
        public ResponseList<SpotLookupWithDistance> SpotsNear(double latitude, double longitude, int? maxDistance, int skip, int take, string exclude)
        {
            var near = Spots.Where(s => s.Active && s.Reference != exclude)
                .Select(s => Lookup<SpotLookupWithDistance>(s, latitude, longitude))
                .Where(s => maxDistance == null || s.Distance <= maxDistance)
                .OrderBy(s => s.Distance)
                .ToList();
            return new ResponseList<SpotLookupWithDistance> { TotalCount = near.Count, Items = near.Skip(skip).Take(take).ToList() };
        }

        /// <summary>
        /// The active spots of the active discovery item (those that lie in its territory when it
        /// is tied to one), nearest first from the position, or by name without one; null when no
        /// such item exists.
        /// </summary>
        public ResponseList<SpotLookupWithDistance> DiscoverySpots(string reference, double? latitude, double? longitude, int skip, int take)
        {
            var item = Seed.DiscoveryItems.FirstOrDefault(i => i.Reference == reference && i.Active);
            if (item == null)
            {
                return null;
            }

            var territory = Territories.FirstOrDefault(t => t.Id == item.GeoTerritoryId);
            var spotIds = Seed.DiscoveryItemSpots.Where(l => l.DiscoveryItemId == item.Id).Select(l => l.SpotId).ToList();
            var spots = Spots.Where(s => s.Active && (territory != null ? LiesIn(s, territory) : spotIds.Contains(s.Id)))
                .Select(s => Lookup<SpotLookupWithDistance>(s, latitude, longitude));
            var ordered = (latitude != null && longitude != null ? spots.OrderBy(s => s.Distance) : spots.OrderBy(s => s.Name)).ToList();
            return new ResponseList<SpotLookupWithDistance> { TotalCount = ordered.Count, Items = ordered.Skip(skip).Take(take).ToList() };
        }

        /// <summary>
        /// The active discovery item's title (its name); null when no such item exists.
        /// </summary>
        public DiscoveryDetails DiscoveryItemDetails(string reference)
        {
            var item = Seed.DiscoveryItems.FirstOrDefault(i => i.Reference == reference && i.Active);
            return item == null ? null : new DiscoveryDetails { Reference = item.Reference, Title = item.Name };
        }

        /// <summary>
        /// The spots, shops and divers whose name holds the term (case and accents aside), a spot
        /// also by a nickname or its description, less the kinds the request excludes; best
        /// matches first (a name starting with the term, then holding it, then the rest), at most
        /// Count when it is given.
        /// </summary>
        public List<SearchResult> Search(SearchRequest request)
        {
            var term = request.Term?.Trim();
            if (string.IsNullOrEmpty(term))
            {
                throw new ArgumentException("A search needs a term.");
            }

            var results = new List<SearchResult>();
            if (!request.ExcludeSpot)
            {
                foreach (var spot in Spots.Where(s => s.Active || !request.ActiveOnly))
                {
                    var score = NameScore(spot.Name, term);
                    var matchType = MatchType.Name;
                    if (score == 0 && (spot.NickNames ?? new List<string>()).Any(n => Holds(n, term)))
                    {
                        score = 1.5;
                    }
                    else if (score == 0 && Holds(spot.Description, term))
                    {
                        score = 1;
                        matchType = MatchType.Description;
                    }

                    if (score > 0)
                    {
                        results.Add(new SearchResult
                        {
                            Kind = SearchResultKind.DiveSpot,
                            MatchType = matchType,
                            Title = spot.Name,
                            Score = score,
                            Location = new GeoLocation { Latitude = spot.Lat, Longitude = spot.Lng },
                            ISO2 = spot.CountryCode,
                            Reference = spot.Reference,
                            TerritoryId = spot.TerritoryId,
                            TerritoryIds = spot.TerritoryIds,
                            ImageUrl = Images(spot).FirstOrDefault()?.Urls.Thumbnail,
                            Description = string.Join(", ", new[] { Place(spot), CountryName(spot.CountryCode) }.Where(p => p.Length > 0)),
                        });
                    }
                }
            }

            if (!request.ExcludeShop)
            {
                results.AddRange(Shops
                    .Where(s => (s.Active || !request.ActiveOnly) && (s.Selectable || !request.SelectableOnly) && NameScore(s.Name, term) > 0)
                    .Select(s => new SearchResult
                    {
                        Kind = SearchResultKind.Shop,
                        MatchType = MatchType.Name,
                        Title = s.Name,
                        Score = NameScore(s.Name, term),
                        Location = new GeoLocation { Latitude = s.Lat, Longitude = s.Lng },
                        ISO2 = s.CountryCode,
                        Reference = s.Reference,
                        TerritoryId = s.TerritoryId,
                        TerritoryIds = s.TerritoryIds,
                        Description = s.City,
                    }));
            }

            if (!request.ExcludeUserProfile)
            {
                lock (gate)
                {
                    results.AddRange(accounts
                        .Where(a => NameScore(a.Name, term) > 0)
                        .Select(a => new SearchResult
                        {
                            Kind = SearchResultKind.UserProfile,
                            MatchType = MatchType.Name,
                            Title = a.Name,
                            Score = NameScore(a.Name, term),
                            Reference = a.Reference,
                            ImageUrl = a.AvatarUrl,
                            Description = string.Join(", ", a.Certifications ?? new List<string>()),
                        }));
                }
            }

            var best = results.OrderByDescending(r => r.Score).ThenBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase);
            return (request.Count > 0 ? best.Take(request.Count) : best).ToList();
        }

        /// <summary>
        /// The tag periods of all spots.
        /// </summary>
        public List<SpotTagPeriod> SpotTagPeriods()
        {
            return Seed.SpotTagPeriods;
        }

        public List<SpotImage> SpotImages(Spot spot)
        {
            return Seed.SpotImages.Where(i => i.SpotId == spot.Id)
                .Select(i => new SpotImage { Id = i.Id, SpotId = i.SpotId, Imageurl = i.Imageurl, CdnImageReference = i.CdnImageReference, Urls = SpotImage.CreateUrls(i.CdnImageReference, i.Imageurl, CdnRoot) })
                .ToList();
        }

        private List<SpotImageSmall> Images(Spot spot)
        {
            return SpotImages(spot).Select(i => new SpotImageSmall { Reference = i.CdnImageReference, Urls = i.Urls }).ToList();
        }

        private List<SpotMapSmall> Maps(Spot spot)
        {
            return Seed.SpotMaps.Where(m => m.SpotId == spot.Id)
                .Select(m => new SpotMapSmall { Reference = m.CdnImageReference, Kind = m.Kind, Urls = SpotMap.CreateUrls(m.CdnImageReference, m.Imageurl, CdnRoot) })
                .ToList();
        }

        private List<SpotPhotoSmall> Photos(Spot spot)
        {
            return Seed.SpotPhotos.Where(p => p.SpotId == spot.Id)
                .Select(p => new SpotPhotoSmall { Reference = p.CdnImageReference, Urls = SpotPhoto.CreateUrls(p.CdnImageReference, p.Imageurl, CdnRoot) })
                .ToList();
        }

        private List<DiveLogPhotoSmall> LogPhotos(Spot spot)
        {
            lock (gate)
            {
                return DiveLogs.Where(l => l.SpotReference == spot.Reference)
                    .SelectMany(l => l.Photos ?? new List<DiveLogPhoto>())
                    .Select(DiveLogPhotoSmall.FromDiveLog)
                    .ToList();
            }
        }

        private string CdnRoot => CdnUrl?.TrimEnd('/');

        /// <summary>
        /// Whether the spot lies in the territory: the spot's own territory, or without one, a spot
        /// of the territory's country inside the territory's bounds.
        /// </summary>
        private bool LiesIn(Spot spot, GeoTerritoryInfo territory)
        {
            var bounds = territory.Bounds;
            return spot.TerritoryId != null
                ? spot.TerritoryId == territory.Id
                : Countries.FirstOrDefault(c => c.Id == territory.IdCountry)?.ISO2 == spot.CountryCode
                    && spot.Lat <= bounds.TopLeft.Latitude && spot.Lat >= bounds.BottomRight.Latitude
                    && spot.Lng >= bounds.TopLeft.Longitude && spot.Lng <= bounds.BottomRight.Longitude;
        }

        /// <summary>
        /// The spot's texts of one ItemType, through its SpotTranslation rows.
        /// </summary>
        private List<Translation> SpotTexts(Spot spot, string itemType)
        {
            return Seed.SpotTranslations.Where(l => l.EntityId == spot.Id)
                .Join(Seed.Translations.Where(t => t.ItemType == itemType), l => l.TranslationId, t => t.Id, (l, t) => t)
                .ToList();
        }

        /// <summary>
        /// The place the spot's address ends with ("Zeelandbrug, Zierikzee" is in Zierikzee).
        /// </summary>
        private static string Place(Spot spot)
        {
            return (spot.Address ?? "").Split(',').Last().Trim();
        }

        private static string CountryName(string countryCode)
        {
            return string.IsNullOrEmpty(countryCode) ? "" : new RegionInfo(countryCode).EnglishName;
        }

        private static double NameScore(string name, string term)
        {
            return !Holds(name, term) ? 0 : Index(name, term) == 0 ? 3 : 2;
        }

        private static bool Holds(string text, string term)
        {
            return text != null && Index(text, term) >= 0;
        }

        private static int Index(string text, string term)
        {
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, term, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
        }
    }
}
