using LanreVik.Resx;
using LanreVik.Utility;

namespace LanreVik.ViewModels
{
    /// <summary>
    /// One high or low tide as shown in the tide lists: the moment, which tide, the water level
    /// and the extra information ("-" when there is none).
    /// </summary>
    public class Tide
    {
        public Tide(ServiceModel.DTO.Tide tide)
        {
            DiveDate = tide.DiveDate;
            IsHighTide = tide.IsHighTide;
            WaterLevel = tide.CMTovNAP;
            MoonPhase = tide.MoonPhase;
            Info = tide.ExtraInfo;
        }

        public DateTime DiveDate { get; }
        public bool IsHighTide { get; }
        /// <summary>
        /// Centimetres against the NAP reference level.
        /// </summary>
        public int WaterLevel { get; }
        public string MoonPhase { get; }
        public string Info { get; }

        public string TideText => TextProvider.TideText(IsHighTide);
        public string DateText => DiveDate.ToString("ddd d MMMM", AppResources.Culture);
        public string TimeText => DiveDate.ToString("HH:mm", AppResources.Culture);
        public string WaterLevelText => $"{WaterLevel} cm NAP";
    }
}
