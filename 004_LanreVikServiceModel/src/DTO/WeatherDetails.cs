namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Sun and moon times of one day in the weather service's reply; nothing reads them yet.
    /// </summary>
    public class Astronomy
    {
    }

    /// <summary>
    /// Forecast for one hour of a day in the weather service's reply; nothing reads it yet.
    /// </summary>
    public class WeatherHourly
    {
    }
}
