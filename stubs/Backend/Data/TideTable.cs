// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's tide tables.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// Tides computed for the asked date, not stored: a station's water level is the sum of its
    /// harmonic constituents, its high and low tides are the turning points of that level, and a
    /// spot with tides has its station's tides shifted by the spot's corrections. Tide times are
    /// the station's local time.
    /// </summary>
    public class TideTable
    {
        // The turning points are looked for in steps of this many minutes, then to the minute.
        private const int Step = 10;
        private const double SynodicMonth = 29.530588853;
        private static readonly DateTime NewMoon = new DateTime(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc);
        private static readonly string[] MoonPhases = { "New moon", "Waxing crescent", "First quarter", "Waxing gibbous", "Full moon", "Waning gibbous", "Last quarter", "Waning crescent" };

        private readonly List<TideStation> stations;
        private readonly List<TideSpot> spots;

        public TideTable(List<TideStation> stations, List<TideSpot> spots)
        {
            this.stations = stations;
            this.spots = spots;
        }

        /// <summary>
        /// The references of the spots with tides.
        /// </summary>
        public List<string> SpotReferences()
        {
            return spots.Select(s => s.SpotReference).ToList();
        }

        /// <summary>
        /// The high and low tides on the date at the spot, in order; without a spot reference the
        /// first station's. Null when the spot has no tides.
        /// </summary>
        public List<Tide> ForDate(DateTime date, string spotReference = null)
        {
            var day = DateTime.SpecifyKind(date.Date, DateTimeKind.Unspecified);
            if (spotReference == null)
            {
                return Turns(stations[0], day, day.AddDays(1), null);
            }

            var spot = spots.FirstOrDefault(s => s.SpotReference == spotReference);
            return spot == null ? null : Turns(stations.First(s => s.Name == spot.Station), day, day.AddDays(1), spot);
        }

        /// <summary>
        /// The first station's high and low tides in the month, or in the whole year without one.
        /// </summary>
        public List<Tide> ForMonth(int year, int? month)
        {
            var from = new DateTime(year, month ?? 1, 1);
            return Turns(stations[0], from, month == null ? from.AddYears(1) : from.AddMonths(1), null);
        }

        /// <summary>
        /// The tides from (inclusive) to (exclusive), local times; at a spot shifted by its corrections.
        /// </summary>
        private static List<Tide> Turns(TideStation station, DateTime from, DateTime to, TideSpot spot)
        {
            var zone = TimeZoneInfo.FindSystemTimeZoneById(station.TimeZone);
            // A turn at the station up to a day before or after may fall inside the range at the spot.
            var start = (TimeZoneInfo.ConvertTimeToUtc(from.AddDays(-1), zone) - station.Epoch.ToUniversalTime()).TotalHours;
            var end = (TimeZoneInfo.ConvertTimeToUtc(to.AddDays(1), zone) - station.Epoch.ToUniversalTime()).TotalHours;
            var tides = new List<Tide>();
            var step = Step / 60.0;
            for (var t = start; t < end; t += step)
            {
                var rise = Rise(station, t);
                var next = Rise(station, t + step);
                if ((rise > 0) == (next > 0))
                {
                    continue;
                }

                // The rise changes sign between t and t + step: find the minute where it does.
                double low = t, high = t + step;
                while (high - low > 1 / 120.0)
                {
                    var middle = (low + high) / 2;
                    if ((Rise(station, middle) > 0) == (rise > 0))
                    {
                        low = middle;
                    }
                    else
                    {
                        high = middle;
                    }
                }

                var isHighTide = rise > 0;
                var utc = station.Epoch.ToUniversalTime().AddHours((low + high) / 2);
                utc = new DateTime((utc.Ticks + TimeSpan.TicksPerMinute / 2) / TimeSpan.TicksPerMinute * TimeSpan.TicksPerMinute, DateTimeKind.Utc);
                var at = utc.AddMinutes(spot == null ? 0 : isHighTide ? spot.HighTideCorrection : spot.LowTideCorrection);
                var local = DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(at, zone), DateTimeKind.Unspecified);
                if (local < from || local >= to)
                {
                    continue;
                }

                tides.Add(new Tide
                {
                    DiveDate = local,
                    IsHighTide = isHighTide,
                    CMTovNAP = (int)Math.Round(Level(station, (utc - station.Epoch.ToUniversalTime()).TotalHours)),
                    MoonPhase = MoonPhase(utc),
                    HighTideCorrection = spot?.HighTideCorrection ?? 0,
                    LowTideCorrection = spot?.LowTideCorrection ?? 0,
                    DiveAtHighTide = spot?.DiveAtHighTide ?? 0,
                    DiveAtLowTide = spot?.DiveAtLowTide ?? 0,
                    ExtraInfo = string.IsNullOrEmpty(spot?.ExtraInfo) ? "-" : spot.ExtraInfo,
                });
            }

            return tides;
        }

        /// <summary>
        /// The water level in cm against NAP, hours after the station's epoch.
        /// </summary>
        private static double Level(TideStation station, double hours)
        {
            return station.MeanLevel + station.Constituents.Sum(c => c.Amplitude * Math.Cos(Radians(c.Speed * hours - c.Phase)));
        }

        /// <summary>
        /// How fast the water rises (cm per hour; falling below zero).
        /// </summary>
        private static double Rise(TideStation station, double hours)
        {
            return station.Constituents.Sum(c => -c.Amplitude * Radians(c.Speed) * Math.Sin(Radians(c.Speed * hours - c.Phase)));
        }

        private static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        /// <summary>
        /// The moon's phase at the moment: the eighth of the synodic month it is nearest to.
        /// </summary>
        private static string MoonPhase(DateTime utc)
        {
            var age = ((utc - NewMoon).TotalDays % SynodicMonth + SynodicMonth) % SynodicMonth;
            return MoonPhases[(int)Math.Round(age / SynodicMonth * 8) % 8];
        }
    }
}
