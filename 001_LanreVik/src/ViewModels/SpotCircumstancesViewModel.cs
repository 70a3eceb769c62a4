/*
 * Turns a navigation parameter into bindable spot data. A service SpotInfo is flattened into a
 * display SpotDetails: list fields become ", "-joined descriptions passed through
 * CapitalizeFirstCharacter. Then current weather is fetched for the spot's coordinates and the
 * weather, wind, image URL and HasTide properties are filled. A SpotDetails parameter is stored as
 * it is. The conditions command hands the current SpotDetails on to the next page.
 */
using System.Windows.Input;
using ServiceStack;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.ServiceModel.DTO;
using LanreVik.Utility;
using SpotDetails = LanreVik.Models.SpotDetails;

namespace LanreVik.ViewModels
{
    public class SpotCircumstancesViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved once, when the view model is constructed.
        /// </summary>
        private readonly IBackendService backend = DependencyService.Get<IBackendService>();

        public SpotCircumstancesViewModel()
        {
        }

        private SpotDetails spotDetails;

        public SpotDetails SpotDetails
        {
            get => spotDetails;
            set => SetProperty(ref spotDetails, value);
        }

        private string weatherDescription;

        public string WeatherDescription
        {
            get => weatherDescription;
            set => SetProperty(ref weatherDescription, value);
        }

        private string wind;

        public string Wind
        {
            get => wind;
            set => SetProperty(ref wind, value);
        }

        private string weatherImageUrl;

        public string WeatherImageUrl
        {
            get => weatherImageUrl;
            set => SetProperty(ref weatherImageUrl, value);
        }

        private bool hasTide;

        public bool HasTide
        {
            get => hasTide;
            set => SetProperty(ref hasTide, value);
        }

        /// <summary>
        /// Parameters of any other type leave every property unchanged.
        /// </summary>
        public override async Task Initialize(object parameter)
        {
            switch (parameter)
            {
                // Fully qualified so the case matches the service DTO and not the Models type of
                // the same name.
                case LanreVik.ServiceModel.DTO.SpotInfo spotInfo:
                    // Example: parking descriptions "free" and "street" become "free, street"
                    // before CapitalizeFirstCharacter. Lists read with ?. yield a null field when
                    // the list is null.
                    SpotDetails = new SpotDetails
                    {
                        Current = spotInfo.Current?.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Description = spotInfo.Description,
                        Tide = spotInfo.Tide.CapitalizeFirstCharacter(),
                        Visibility = spotInfo.Visibility.Range,
                        AverageVisibility = spotInfo.Visibility.Average,
                        WalkingDistance = spotInfo.Accessdistance.CapitalizeFirstCharacter(),
                        Address = spotInfo.Address,
                        Nicknames = spotInfo.NickNames?.Join(", ").CapitalizeFirstCharacter(),
                        Parking = spotInfo.Parking?.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Suitability = spotInfo.Suitabilities?.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Permit = spotInfo.Permit.CapitalizeFirstCharacter(),
                        Access = spotInfo.Access?.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Facilities = spotInfo.Facilities.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Water = spotInfo.Water.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        DiveKind = spotInfo.Kinds.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Depth = spotInfo.Depth.CapitalizeFirstCharacter(),
                        Bottom = spotInfo.Bottom.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        Life = spotInfo.Life.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        OtherRecreation = spotInfo.OtherRecreation.Select(a => a.Description).Join(", ").CapitalizeFirstCharacter(),
                        EmergencyNumber = spotInfo.EmergencyNumber
                    };

                    // SpotDetails is assigned before this await, so the details can bind while the
                    // weather request is pending.
                    var weather = await backend.GetWeatherCondition(spotInfo.Location.Latitude, spotInfo.Location.Longitude);

                    if (weather is not null)
                    {
                        // Weather code and 16-point wind direction are turned into display text by
                        // TextProvider.
                        WeatherDescription = $"{TextProvider.GetWeatherDescription(weather.WeatherCode)}, {weather.Temp_C}°C";
                        Wind = $"{weather.Beaufort} - {TextProvider.GetWindDirection(weather.WindDir16Point)}";
                        // A relative AnimationImageUrl is resolved against App.BackendUrl; an
                        // absolute one is kept as given.
                        WeatherImageUrl = new Uri(new Uri(App.BackendUrl), weather.AnimationImageUrl).ToString();
                    }
                    else
                    {
                        // Resets all three values so a later call with no weather does not show
                        // values from an earlier spot.
                        WeatherDescription = AppResources.Unknown;
                        Wind = string.Empty;
                        WeatherImageUrl = null;
                    }

                    // Based on the capitalized tide text; a null or empty tide hides tide content.
                    HasTide = SpotDetails.Tide.IsNullOrEmpty() == false;

                    break;
                // No weather fetch on this path, so the weather, wind and tide properties keep
                // whatever an earlier call set.
                case SpotDetails details:
                    SpotDetails = details;
                    break;
            }
        }

        /// <summary>
        /// Has no can-execute check and passes the current SpotDetails, which may still be null
        /// before Initialize has run.
        /// </summary>
        public ICommand ShowConditionsPageCommand => new Command(async () =>
        {
            await App.NavigationService.NavigateTo("ConditionsPage", SpotDetails);
        });
    }
}
