// Part of the backend stand-in (stubs/Backend, see README): stands in for the weather service the LanreVik server asks (IWeatherRepository).
using System.Globalization;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The current weather at a position, worked out from the position and the hour alone (no
    /// weather service is reachable here), in the weather service's reply shape: the temperature
    /// from the latitude, the season (stronger away from the equator) and the time of day; the weather kind, the wind and a few
    /// degrees either way drawn from the position (to a tenth of a degree) and the date, so one
    /// place has one weather per day; the Beaufort force from the wind speed.
    /// </summary>
    public partial class LanreVikStore
    {
        // Codes of the weather service (each has an AppResources.Weather{code} text), sunny to
        // rainy; below freezing the precipitation codes are those of snow.
        private static readonly int[] WeatherCodes = { 113, 113, 116, 116, 119, 122, 143, 176, 266, 296, 302, 353 };
        private static readonly int[] SnowCodes = { 179, 323, 326, 332, 338 };
        private static readonly string[] Points16 = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
        // The highest km/h of Beaufort force 0, 1, 2, ...; above the last it is 12.
        private static readonly int[] BeaufortKmph = { 1, 5, 11, 19, 28, 38, 49, 61, 74, 88, 102, 117 };

        public WeatherInfo Weather(double latitude, double longitude, DateTime utc)
        {
            var random = new Random(Draw(latitude, longitude, utc.Date));
            var season = Math.Sin(2 * Math.PI * (utc.DayOfYear - 110) / 365.0) * (latitude >= 0 ? 1 : -1);
            var localHour = utc.Hour + longitude / 15;
            var temperature = (int)Math.Round(27 - 0.35 * Math.Abs(latitude) + 8 * Math.Min(1, Math.Abs(latitude) / 45) * season + 3 * Math.Sin(2 * Math.PI * (localHour - 9) / 24) + random.Next(-3, 4));
            var code = WeatherCodes[random.Next(WeatherCodes.Length)];
            if (temperature <= 0 && code >= 176)
            {
                code = SnowCodes[random.Next(SnowCodes.Length)];
            }

            var windDegree = random.Next(360);
            var windKmph = random.Next(2, 45);
            var beaufort = Array.FindIndex(BeaufortKmph, k => windKmph <= k);

            return new WeatherInfo
            {
                Data = new WeatherInfoData
                {
                    Request = new List<Request> { new Request { Type = "LatLon", Query = string.Format(CultureInfo.InvariantCulture, "Lat {0:0.00} and Lon {1:0.00}", latitude, longitude) } },
                    Current_Condition = new List<CurrentCondition>
                    {
                        new CurrentCondition
                        {
                            Observation_Time = utc.ToString("hh:mm tt", CultureInfo.InvariantCulture),
                            Temp_C = temperature,
                            Temp_F = (int)Math.Round(temperature * 9 / 5.0 + 32),
                            WeatherCode = code,
                            WindSpeedKmph = windKmph,
                            WindSpeedMiles = (int)Math.Round(windKmph / 1.609),
                            WindDirDegree = windDegree,
                            WindDir16Point = Points16[(int)Math.Round(windDegree / 22.5) % 16],
                            PrecipMM = code >= 176 ? Math.Round(random.NextDouble() * 4, 1) : 0,
                            Humidity = random.Next(55, 95),
                            Visibility = code == 143 ? 2 : 10,
                            Pressure = random.Next(995, 1030),
                            CloudCover = code == 113 ? 0 : code == 116 ? 40 : random.Next(70, 101),
                            FeelsLikeC = temperature - (windKmph > 20 ? 3 : 0),
                            FeelsLikeF = (int)Math.Round((temperature - (windKmph > 20 ? 3 : 0)) * 9 / 5.0 + 32),
                            Beaufort = beaufort < 0 ? 12 : beaufort,
                            AnimationImageUrl = "images/weather/" + code + ".gif",
                        },
                    },
                    Weather = new List<Weather>(),
                },
            };
        }

        /// <summary>
        /// A number fixed by the position to a tenth of a degree and the day (string hash codes
        /// change per run, so not those).
        /// </summary>
        private static int Draw(double latitude, double longitude, DateTime day)
        {
            unchecked
            {
                var draw = (int)Math.Round(latitude * 10) * 73856093 ^ (int)Math.Round(longitude * 10) * 19349663 ^ (int)(day.Ticks / TimeSpan.TicksPerDay) * 83492791;
                return draw & int.MaxValue;
            }
        }
    }
}
