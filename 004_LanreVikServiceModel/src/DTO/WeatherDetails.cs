using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Sun and moon times of one day, as the weather service sends them.
    /// </summary>
    public class Astronomy
    {
        public string Sunrise { get; set; }
        public string Sunset { get; set; }
        public string Moonrise { get; set; }
        public string Moonset { get; set; }
        public string Moon_Phase { get; set; }
        public int Moon_Illumination { get; set; }
    }

    /// <summary>
    /// Forecast for one hour of a day, as the weather service sends it.
    /// </summary>
    public class WeatherHourly
    {
        public string Time { get; set; }
        public int TempC { get; set; }
        public int WindspeedKmph { get; set; }
        public int WinddirDegree { get; set; }
        public string Winddir16Point { get; set; }
        public int WeatherCode { get; set; }
        public List<WeatherIconUrl> WeatherIconUrl { get; set; }
        public List<WeatherDesc> WeatherDesc { get; set; }
        public double PrecipMM { get; set; }
        public int Humidity { get; set; }
        public int Visibility { get; set; }
        public int Pressure { get; set; }
        public int CloudCover { get; set; }
        public int FeelsLikeC { get; set; }
        public int UVIndex { get; set; }
    }
}
