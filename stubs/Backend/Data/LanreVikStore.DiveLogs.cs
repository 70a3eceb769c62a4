// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's dive logs, their photos and feedback, and the partners.
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The dive logs in memory while the backend runs: the seeded ones and those the app adds,
    /// with the photos uploaded to the CDN for them and the feedback given on them. A log's
    /// CreatorId is its diver's account id.
    /// </summary>
    public partial class LanreVikStore
    {
        private readonly List<DiveLogFeedback> diveLogFeedback = new List<DiveLogFeedback>();
        private readonly Dictionary<string, Photo> diveLogPhotos = new Dictionary<string, Photo>();

        public List<DiveLog> DiveLogs { get; }

        public List<Partner> Partners { get; }

        public List<DiveLogFeedback> Feedback
        {
            get
            {
                lock (gate)
                {
                    return diveLogFeedback.ToList();
                }
            }
        }

        /// <summary>
        /// One page of the latest logs (of one spot when a reference is given), newest first by
        /// the time they were logged, or by the dive's date when asked.
        /// </summary>
        public List<DiveLogInfo> LatestDiveLogs(int skip, int take, bool byDiveDate, string spotReference)
        {
            lock (gate)
            {
                var logs = DiveLogs.Where(l => spotReference == null || l.SpotReference == spotReference);
                var ordered = byDiveDate
                    ? logs.OrderByDescending(l => l.DateDive).ThenByDescending(l => l.Id)
                    : logs.OrderByDescending(l => l.Datetime).ThenByDescending(l => l.Id);
                return ordered.Skip(skip).Take(take).Select(ToInfo).ToList();
            }
        }

        /// <summary>
        /// One page of the account's own logs, newest dive first: those whose spot name holds the
        /// search value (any letter case) and, with a date, those dived on that day.
        /// </summary>
        public ResponseList<DiveLogInfo> DiveLogsOf(Account account, string searchValue, DateTime? date, int skip, int take)
        {
            lock (gate)
            {
                var logs = DiveLogs
                    .Where(l => l.CreatorId == account.Id)
                    .Where(l => string.IsNullOrEmpty(searchValue) || (SpotOf(l)?.Name ?? "").Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    .Where(l => date == null || Day(l.DateDive) == Day(date.Value))
                    .OrderByDescending(l => l.DateDive).ThenByDescending(l => l.Id)
                    .ToList();
                return new ResponseList<DiveLogInfo>
                {
                    TotalCount = logs.Count,
                    Items = logs.Skip(skip).Take(take > 0 ? take : logs.Count).Select(ToInfo).ToList(),
                };
            }
        }

        /// <summary>
        /// Stores a new log of the account on a known spot (and shop, when one is named).
        /// </summary>
        public DiveLog AddDiveLog(Account account, DiveLogForInsertRequest request)
        {
            lock (gate)
            {
                var spot = Spots.FirstOrDefault(s => s.Reference == request.SpotReference)
                    ?? throw new KeyNotFoundException("No spot " + request.SpotReference + ".");
                var shop = request.ShopReference == null ? null : Shops.FirstOrDefault(s => s.Reference == request.ShopReference)
                    ?? throw new KeyNotFoundException("No shop " + request.ShopReference + ".");
                var reference = string.IsNullOrEmpty(request.Reference) ? ReferenceGenerator.Generate(11) : request.Reference;
                if (DiveLogs.Any(l => l.Reference == reference))
                {
                    throw new ArgumentException("A dive log " + reference + " exists already.");
                }

                var log = new DiveLog
                {
                    Id = DiveLogs.Select(l => l.Id).DefaultIfEmpty().Max() + 1,
                    Reference = reference,
                    SpotReference = spot.Reference,
                    SpotName = spot.Name,
                    SpotNickNames = spot.NickNames,
                    Name = request.Name,
                    Remarks = request.Remarks,
                    Stars = request.Stars,
                    Datetime = DateTime.UtcNow,
                    MetersVisible = request.MetersVisible,
                    NrDivers = request.NrDivers,
                    ParkingPlace = request.ParkingPlace,
                    Kind = (int)DiveLogKind.User,
                    WaterTemperature = request.WaterTemperature,
                    DepthForTemp = request.DepthForTemp,
                    DateDive = request.DateDive,
                    ShopReference = shop?.Reference,
                    ShopName = shop?.Name,
                    Language = request.Language,
                    CreatorId = account.Id,
                    Photos = new List<DiveLogPhoto>(),
                };
                DiveLogs.Add(log);
                return log;
            }
        }

        /// <summary>
        /// Keeps a photo for the account's own log under a new CDN reference, read back at the
        /// CDN's divelog-photo routes.
        /// </summary>
        public DiveLogPhoto AddDiveLogPhoto(Account account, string diveLogReference, string name, byte[] bytes)
        {
            lock (gate)
            {
                var log = DiveLogs.FirstOrDefault(l => l.Reference == diveLogReference)
                    ?? throw new KeyNotFoundException("No dive log " + diveLogReference + ".");
                if (log.CreatorId != account.Id)
                {
                    throw new UnauthorizedAccessException("The dive log " + diveLogReference + " is someone else's.");
                }

                var reference = ReferenceGenerator.Generate(11);
                diveLogPhotos[reference] = new Photo(name, bytes, account.CustomerId ?? 0);
                log.Photos ??= new List<DiveLogPhoto>();
                var photo = new DiveLogPhoto
                {
                    Id = diveLogPhotos.Count,
                    CdnImageReference = reference,
                    Urls = CdnImageUrls.Create(CdnUrl.TrimEnd('/'), "divelog-photo", reference, Uri.EscapeDataString(name)),
                };
                log.Photos.Add(photo);
                return photo;
            }
        }

        public Photo FindDiveLogPhoto(string reference)
        {
            lock (gate)
            {
                return diveLogPhotos.GetValueOrDefault(reference);
            }
        }

        /// <summary>
        /// Keeps the account's feedback on a log.
        /// </summary>
        public DiveLogFeedback AddFeedback(Account account, string diveLogReference, string text)
        {
            lock (gate)
            {
                if (!DiveLogs.Any(l => l.Reference == diveLogReference))
                {
                    throw new KeyNotFoundException("No dive log " + diveLogReference + ".");
                }

                var feedback = new DiveLogFeedback
                {
                    Id = diveLogFeedback.Count + 1,
                    Reference = ReferenceGenerator.Generate(11),
                    Created = DateTime.UtcNow,
                    DiveLogReference = diveLogReference,
                    Text = text,
                    Creator = ProfileOf(account),
                };
                diveLogFeedback.Add(feedback);
                return feedback;
            }
        }

        public int DiveLogCount(Account account)
        {
            lock (gate)
            {
                return DiveLogs.Count(l => l.CreatorId == account.Id);
            }
        }

        public List<Partner> ActivePartners()
        {
            return Partners.Where(p => p.Active).ToList();
        }

        /// <summary>
        /// A log as the app lists it: with its spot, shop, diver and photos.
        /// </summary>
        private DiveLogInfo ToInfo(DiveLog log)
        {
            var spot = SpotOf(log);
            return new DiveLogInfo
            {
                Id = log.Id,
                Spot = spot == null ? null : new SpotSmall
                {
                    Id = spot.Id,
                    Reference = spot.Reference,
                    Name = spot.Name,
                    Location = new GeoLocation { Latitude = spot.Lat, Longitude = spot.Lng },
                },
                Name = log.Name,
                Remarks = log.Remarks,
                Stars = log.Stars,
                Datetime = log.Datetime,
                MetersVisible = log.MetersVisible,
                NrDivers = log.NrDivers,
                Kind = (DiveLogKind)log.Kind,
                WaterTemperature = log.WaterTemperature,
                DepthForTemp = log.DepthForTemp,
                DateDive = log.DateDive,
                Shop = log.ShopReference == null ? null : new ShopSmall { Reference = log.ShopReference, Name = log.ShopName ?? Shops.FirstOrDefault(s => s.Reference == log.ShopReference)?.Name },
                ShopName = log.ShopName ?? Shops.FirstOrDefault(s => s.Reference == log.ShopReference)?.Name,
                Reference = log.Reference,
                Language = log.Language,
                CreatorId = log.CreatorId,
                Photos = log.Photos ?? new List<DiveLogPhoto>(),
                Creator = ProfileOf(accounts.FirstOrDefault(a => a.Id == log.CreatorId)),
                CountryCode = spot?.CountryCode,
                TerritoryId = spot?.TerritoryId,
            };
        }

        private Spot SpotOf(DiveLog log)
        {
            return Spots.FirstOrDefault(s => s.Reference == log.SpotReference);
        }

        /// <summary>
        /// The diver as a log names it; the avatar is named by the photo's CDN reference.
        /// </summary>
        private static ProfileSmall ProfileOf(Account account)
        {
            return account == null ? null : new ProfileSmall
            {
                Id = account.Id,
                Reference = account.Reference,
                Name = account.Name,
                AvatarReference = account.AvatarUrl == null ? null : Uri.UnescapeDataString(new Uri(account.AvatarUrl).Segments[^2].TrimEnd('/')),
            };
        }

        /// <summary>
        /// The calendar day of a time, in this machine's time zone (where the phone runs too).
        /// </summary>
        private static DateTime Day(DateTime time)
        {
            return (time.Kind == DateTimeKind.Utc ? time.ToLocalTime() : time).Date;
        }
    }
}
