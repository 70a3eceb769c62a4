// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's tide tables (ITideRepository).
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// Tides computed for the asked day, not stored: at a seeded tide spot the water level is its
    /// mean level plus its two main tides (M2, the moon's, and S2, the sun's, each A cos(speed t -
    /// phase), t in hours since 2000-01-01 UTC), and its high and low tides are where the level
    /// turns. Times are the spot's local time.
    /// </summary>
    public partial class LanreVikStore
    {
        private const double M2Speed = 28.9841042;
        private const double S2Speed = 30.0;
        private const double SynodicMonth = 29.530588853;
        private static readonly DateTime TideEpoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime NewMoon = new DateTime(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc);
        private static readonly string[] MoonPhases = { "New moon", "Waxing crescent", "First quarter", "Waxing gibbous", "Full moon", "Waning gibbous", "Last quarter", "Waning crescent" };

        /// <summary>
        /// The high and low tides at the spot on the day, in order; null when the spot has no tides.
        /// </summary>
        public List<Tide> ValidTides(string spotReference, DateTime day)
        {
            var spot = Seed.SpotTides.FirstOrDefault(t => t.SpotReference == spotReference);
            if (spot == null)
            {
                return null;
            }

            var zone = TimeZoneInfo.FindSystemTimeZoneById(spot.TimeZone);
            var from = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(day.Date, DateTimeKind.Unspecified), zone);
            var tides = new List<Tide>();
            // The level turns where its rise changes sign: looked for minute by minute.
            for (var utc = from; utc < from.AddDays(1); utc = utc.AddMinutes(1))
            {
                var rise = Rise(spot, utc);
                if (rise == 0 || (rise > 0) == (Rise(spot, utc.AddMinutes(1)) > 0))
                {
                    continue;
                }

                var isHighTide = rise > 0;
                var age = ((utc - NewMoon).TotalDays % SynodicMonth + SynodicMonth) % SynodicMonth;
                tides.Add(new Tide
                {
                    DiveDate = TimeZoneInfo.ConvertTimeFromUtc(utc.AddMinutes(isHighTide ? spot.HighTideCorrection : spot.LowTideCorrection), zone),
                    IsHighTide = isHighTide,
                    CMTovNAP = (int)Math.Round(Level(spot, utc)),
                    MoonPhase = MoonPhases[(int)Math.Round(age / SynodicMonth * 8) % 8],
                    HighTideCorrection = spot.HighTideCorrection,
                    LowTideCorrection = spot.LowTideCorrection,
                    DiveAtHighTide = spot.DiveAtHighTide,
                    DiveAtLowTide = spot.DiveAtLowTide,
                    ExtraInfo = string.IsNullOrEmpty(spot.ExtraInfo) ? "-" : spot.ExtraInfo,
                });
            }

            return tides;
        }

        /// <summary>
        /// The water level in cm against NAP.
        /// </summary>
        private static double Level(SpotTide spot, DateTime utc)
        {
            var hours = (utc - TideEpoch).TotalHours;
            return spot.MeanLevel + spot.M2Amplitude * Math.Cos(Radians(M2Speed * hours - spot.M2Phase)) + spot.S2Amplitude * Math.Cos(Radians(S2Speed * hours - spot.S2Phase));
        }

        /// <summary>
        /// How fast the water rises (falling below zero).
        /// </summary>
        private static double Rise(SpotTide spot, DateTime utc)
        {
            var hours = (utc - TideEpoch).TotalHours;
            return -spot.M2Amplitude * M2Speed * Math.Sin(Radians(M2Speed * hours - spot.M2Phase)) - spot.S2Amplitude * S2Speed * Math.Sin(Radians(S2Speed * hours - spot.S2Phase));
        }

        private static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
