/*
 * Backs a dive spot detail screen. Initialize takes a selected Spot and starts three backend
 * requests at once: details, circumstances and tides. It then builds on the UI dispatcher the
 * image lists, the child view models (recent logs, nearby spots, nearby shops, circumstances), a
 * difficulty label and color, and the map list. IsLoaded is false while loading and turns true
 * once most values are set; tides and maps are assigned after that. The commands read Spot,
 * Location and spotInfo, which Initialize fills, and several of them are disabled while IsBusy is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Platform;
using Controls.UserDialogs.Maui;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using ServiceStack;
using Color = Microsoft.Maui.Graphics.Color;
using Image = LanreVik.Models.Image;
using SpotMapKind = LanreVik.ServiceModel.DTO.SpotMapKind;

namespace LanreVik.ViewModels
{
    public class SpotViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts transparent so no difficulty color shows until Initialize finds a suitability
        /// with a defined difficulty.
        /// </summary>
        private Color difficultyColor = Colors.Transparent;
        private bool topBarTransparent = true;
        /// <summary>
        /// Scroll offset at which ScrolledCommand switches the top bar from transparent to opaque.
        /// </summary>
        private double topBarTransparentHeight = 200;

        private Spot spot;
        private RecentDiveLogViewModel recentDiveLogViewModel;
        private List<Image> images;
        private List<Image> photos;
        private List<Image> logPhotos;
        private string warning;
        private ObservableCollection<SpotMap> maps;
        private SpotCircumstancesViewModel spotCircumstancesViewModel;
        private bool showTides;
        private List<Tide> tides;
        private NearbySpotsViewModel nearbySpotsViewModel;
        private NearbyShopsViewModel nearbyShopsViewModel;
        private string description;
        private string difficulty;
        private Location location;
        private bool isPremium;
        private string tag;
        private bool isSaved;
        private string extraTideInfo;
        private bool isLocked;
        private bool hasDifficulty;
        private bool isLoaded;
        private bool showPremiumBanner;

        /// <summary>
        /// Resolved from DependencyService on every access rather than cached in a field.
        /// </summary>
        private IBackendService Backend => DependencyService.Get<IBackendService>();

        public Spot Spot
        {
            get => spot;
            set => SetProperty(ref spot, value);
        }

        public RecentDiveLogViewModel RecentDiveLogViewModel
        {
            get => recentDiveLogViewModel;
            set => SetProperty(ref recentDiveLogViewModel, value);
        }

        public List<Image> Images
        {
            get => images;
            set => SetProperty(ref images, value);
        }

        public List<Image> Photos
        {
            get => photos;
            set => SetProperty(ref photos, value);
        }

        public List<Image> LogPhotos
        {
            get => logPhotos;
            set => SetProperty(ref logPhotos, value);
        }

        public string Warning
        {
            get => warning;
            set => SetProperty(ref warning, value);
        }

        public ObservableCollection<SpotMap> Maps
        {
            get => maps;
            set => SetProperty(ref maps, value);
        }

        public SpotCircumstancesViewModel SpotCircumstancesViewModel
        {
            get => spotCircumstancesViewModel;
            set => SetProperty(ref spotCircumstancesViewModel, value);
        }

        public bool ShowTides
        {
            get => showTides;
            set => SetProperty(ref showTides, value);
        }

        public List<Tide> Tides
        {
            get => tides;
            set => SetProperty(ref tides, value);
        }

        public NearbySpotsViewModel NearbySpotsViewModel
        {
            get => nearbySpotsViewModel;
            set => SetProperty(ref nearbySpotsViewModel, value);
        }

        public NearbyShopsViewModel NearbyShopsViewModel
        {
            get => nearbyShopsViewModel;
            set => SetProperty(ref nearbyShopsViewModel, value);
        }

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        public string Difficulty
        {
            get => difficulty;
            set => SetProperty(ref difficulty, value);
        }

        public Color DifficultyColor
        {
            get => difficultyColor;
            set => SetProperty(ref difficultyColor, value);
        }

        public Location Location
        {
            get => location;
            set => SetProperty(ref location, value);
        }

        public bool IsPremium
        {
            get => isPremium;
            set => SetProperty(ref isPremium, value);
        }

        public string Tag
        {
            get => tag;
            set => SetProperty(ref tag, value);
        }

        public bool TopBarTransparent
        {
            get => topBarTransparent;
            set => SetProperty(ref topBarTransparent, value);
        }

        public double TopBarTransparentHeight
        {
            get => topBarTransparentHeight;
            set => SetProperty(ref topBarTransparentHeight, value);
        }

        public bool IsSaved
        {
            get => isSaved;
            set => SetProperty(ref isSaved, value);
        }

        public string ExtraTideInfo
        {
            get => extraTideInfo;
            set => SetProperty(ref extraTideInfo, value);
        }

        public bool IsLocked
        {
            get => isLocked;
            set => SetProperty(ref isLocked, value);
        }

        public bool HasDifficulty
        {
            get => hasDifficulty;
            set => SetProperty(ref hasDifficulty, value);
        }

        public bool IsLoaded
        {
            get => isLoaded;
            set => SetProperty(ref isLoaded, value);
        }

        public bool ShowPremiumBanner
        {
            get => showPremiumBanner;
            set => SetProperty(ref showPremiumBanner, value);
        }

        /// <summary>
        /// Only a Spot parameter triggers loading; for any other parameter only ShowPremiumBanner
        /// is updated.
        /// </summary>
        public override async Task Initialize(object parameter)
        {
            // Set before the parameter check, so the banner reflects the user's subscription even
            // when nothing else loads.
            ShowPremiumBanner = !Backend.IsPremium;

            if (parameter is Spot selectedSpot)
            {
                // Cleared first so bindings can show a loading state while the requests below run.
                IsLoaded = false;
                Spot = selectedSpot;
                // Seeded from the passed spot; SaveCommand later flips this local value.
                IsSaved = selectedSpot.IsSaved;

                Location = new Location(selectedSpot.Latitude, selectedSpot.Longitude);

                // All three tasks start before any await, so the requests run concurrently. If any
                // of them faults, Task.WhenAll throws and nothing below runs.
                var spottask = Backend.GetSpotDetails(selectedSpot.Reference);
                var spotCircumstancesTask = Backend.GetSpotCircumstances(selectedSpot.Reference);
                var tidesTask = Backend.GetTides(selectedSpot.Reference, DateTime.Now);

                // ConfigureAwait(false) lets the continuation resume off the UI thread. This is
                // why the property updates below are dispatched. The .Result reads that follow do
                // not block, because all three tasks have completed.
                await Task.WhenAll(spottask, spotCircumstancesTask, tidesTask).ConfigureAwait(false);

                var spotDetails = spottask.Result;

                // If Application.Current or MainPage is null, nothing is dispatched and IsLoaded
                // stays false. The async lambda is queued and not awaited, so Initialize returns
                // before the work below finishes.
                Microsoft.Maui.Controls.Application.Current?.MainPage?.Dispatcher.Dispatch(async () =>
                {
                    IsPremium = spotDetails.Premium;
                    // Locked only for a premium spot viewed by a non-premium user. A free spot is
                    // never locked.
                    IsLocked = IsPremium && !Backend.IsPremium;

                    // Looked up by the details Id, while the other calls use the spot Reference.
                    var nodes = await Backend.GetTagText(spotDetails.Id);
                    
                    Tag = nodes;

                    // Each image keeps the medium URL for display and the large URL for the detail
                    // view; the two lists below follow the same pattern.
                    Images = spotDetails.Images.Select(a => new Image
                    {
                        Url = a.Urls.Medium,
                        DetailUrl = a.Urls.Large,
                    }).ToList();

                    Photos = spotDetails.Photos.Select(a => new Image
                    {
                        Url = a.Urls.Medium,
                        DetailUrl = a.Urls.Large,
                    }).ToList();

                    LogPhotos = spotDetails.LogPhotos.Select(a => new Image
                    {
                        Url = a.Urls.Medium,
                        DetailUrl = a.Urls.Large,
                    }).ToList();

                    // Built here, but its data is loaded later by RefreshData, after the other
                    // children have initialized.
                    RecentDiveLogViewModel = new RecentDiveLogViewModel(selectedSpot.Reference, selectedSpot.Name);

                    NearbySpotsViewModel = new NearbySpotsViewModel();
                    NearbyShopsViewModel = new NearbyShopsViewModel();

                    // The three child initializations start before any await, so they run
                    // concurrently. The nearby spots view model also gets the spot reference,
                    // while the shops view model gets only the location.
                    var t1 = NearbySpotsViewModel.Initialize(new NearbySpotsPageParameters
                    {
                        Location = Location,
                        SpotReference = selectedSpot.Reference,
                    });
                    var t2 = NearbyShopsViewModel.Initialize(new NearbyShopsPageParameters
                    {
                        Location = Location,
                    });

                    var spotCircumstances = spotCircumstancesTask.Result;

                    SpotCircumstancesViewModel = new SpotCircumstancesViewModel();
                    var t3 = SpotCircumstancesViewModel.Initialize(spotCircumstances);

                    await Task.WhenAll(t1, t2, t3);

                    // Keeps at most the first 40 space-separated words and appends "...". For
                    // example, a 50-word text becomes 40 words plus "...", and a 40-word text
                    // stays unchanged. Consecutive spaces produce empty entries that count as
                    // words. The full text is kept in spotInfo.
                    Description = spotCircumstances.Description.Split(' ').Length > 40 ? spotCircumstances.Description.Split(' ').Take(40).Join(" ") + "..." : spotCircumstances.Description;
                    // spotInfo stays null until this point, so ShowInfoCommand passes null if it
                    // runs before loading reaches here.
                    spotInfo = new SpotInfo
                    {
                        Description = spotCircumstances.Description,
                        Particulars = spotCircumstances.Remarks,
                        Warning = spotCircumstances.Alert,
                    };

                    // The label comes from the first suitability, but the color comes from the
                    // first suitability whose difficulty is not Undefined. For example, if the
                    // first entry is Undefined and the second is Beginner, the label is the first
                    // entry's text and the color is green.
                    var diffString = spotCircumstances.Suitabilities.FirstOrDefault()?.Description;

                    if (!diffString.IsNullOrEmpty())
                    {
                        // Upper-cases only the first character and leaves the rest of the text
                        // unchanged.
                        diffString = char.ToUpperInvariant(diffString[0]) + diffString.Substring(1);
                        Difficulty = diffString.Trim();
                        // Casting to a nullable lets an empty filtered sequence yield null, which
                        // falls to the default arm and gives Transparent.
                        DifficultyColor = (SuitabilityDifficulty?)spotCircumstances.Suitabilities.Where(x => (SuitabilityDifficulty)x.Difficulty != SuitabilityDifficulty.Undefined).FirstOrDefault()?.Difficulty switch
                        {
                            SuitabilityDifficulty.Beginner => Color.FromHex("17b43c"),
                            SuitabilityDifficulty.Intermediate => Color.FromHex("038ece"),
                            SuitabilityDifficulty.Advanced => Color.FromHex("d2621e"),
                            SuitabilityDifficulty.Technical => Colors.Black,
                            _ => Colors.Transparent
                        };

                        // HasDifficulty depends only on the label text. The color can still be
                        // Transparent while this is true.
                        HasDifficulty = true;
                    }
                    else
                    {
                        HasDifficulty = false;
                    }
                    // Sorted by the numeric order of SpotMapKind. Map and Gis share one label. Any
                    // other kind throws inside the dispatched lambda, which stops everything after
                    // this line, including IsLoaded and Maps.
                    List<SpotMap> spotMaps = spotDetails.Maps.OrderBy(a => a.Kind).Select(a => new SpotMap
                    {
                        Url = a.Urls.Medium,
                        DetailUrl = a.Urls.Original,
                        Type = a.Kind switch
                        {
                            SpotMapKind.Map => "Divers Guide Map",
                            SpotMapKind.Gis => "Divers Guide Map",
                            SpotMapKind.Detail => "Detailed Map",
                            SpotMapKind.Wreck => "Wreck Map",
                            SpotMapKind.Area => "Local Map",
                            _ => throw new ArgumentOutOfRangeException(nameof(a.Kind)),
                        },
                    }).ToList();

                    // Formatted with the invariant culture so the URL always uses '.' as the
                    // decimal separator, whatever the device culture.
                    var latitude = Location.Latitude.ToString("G", CultureInfo.InvariantCulture);
                    var longitude = Location.Longitude.ToString("G", CultureInfo.InvariantCulture);

                    // A server-rendered static map with a pin is always appended last, after the
                    // sorted spot maps, using one size for the preview and a larger one for the
                    // detail view.
                    spotMaps.Add(new SpotMap
                    {
                        IsMapControl = false,
                        Url = $"{App.CdnUrl}images/map/{latitude}/{longitude}/760x380/16?drawpin=true",
                        DetailUrl = $"{App.CdnUrl}images/map/{latitude}/{longitude}/1000x1000/15?drawpin=true",
                    });

                    RecentDiveLogViewModel.RefreshData();

                    // Set before tides and maps are assigned, so those two can appear after the
                    // page is marked loaded.
                    IsLoaded = true;

                    var spotTides = tidesTask.Result;

                    // When no tides are returned, ShowTides, Tides and ExtraTideInfo keep their
                    // earlier values.
                    if (spotTides != null)
                    {
                        ShowTides = true;

                        Tides = spotTides.ConvertAll<Tide>(b => new Tide(b));

                        // Takes the first non-empty Info among the tides, or null if none has one.
                        ExtraTideInfo = Tides.FirstOrDefault(a => !a.Info.IsNullOrEmpty())?.Info;
                    }

                    await Task.Delay(1);

                    // Replaced with a new collection rather than changed in place, so bindings
                    // receive a single property change.
                    Maps = new ObservableCollection<SpotMap>(spotMaps);


                });
            }
        }

        /// <summary>
        /// IsSaved is flipped before the backend call, so the UI changes at once. The "SpotSaved"
        /// message is then sent with this view model as the sender. Each read of this property
        /// builds a new Command.
        /// </summary>
        public ICommand SaveCommand => new Command(async x =>
        {
            IsBusy = true;
            IsSaved = !IsSaved;
            await Backend.ToggleFavoriteSpotSavedState(Spot.Reference);
            MessagingCenter.Send(this, "SpotSaved");
            IsBusy = false;
        },
            obj => !IsBusy);


        /// <summary>
        /// Opens the platform map app at Location, labelled with the spot name. Any exception from
        /// the launch is swallowed.
        /// </summary>
        public ICommand StartNavigationCommand => new Command(async x =>
        {
            try
            {
                IsBusy = true;
                await Microsoft.Maui.ApplicationModel.Map.OpenAsync(Location, new MapLaunchOptions
                {
                    Name = Spot.Name,
                });
                IsBusy = false;
            }
            catch (Exception)
            {

            }
        },
            obj => !IsBusy);

        /// <summary>
        /// Formats to three decimals in the invariant culture, with group separators. For example,
        /// a latitude of -33.86785 becomes "-33.868". The same text goes to the clipboard and,
        /// prefixed with a localized label, to the toast.
        /// </summary>
        public ICommand CopyLocationCommand => new Command(async x =>
        {
            IsBusy = true;
            var latitude = spot.Latitude.ToString("#,0.000", CultureInfo.InvariantCulture);
            var longitude = spot.Longitude.ToString("#,0.000", CultureInfo.InvariantCulture);
            await Clipboard.SetTextAsync($"lat={latitude} lng={longitude}");
            global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(new ToastConfig
            {
                Message = AppResources.TextCopied + ": " + $"lat={latitude} lng={longitude}",
                Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom,
                BackgroundColor = Color.FromArgb("#FF8333"),
            });
            IsBusy = false;
        },
            obj => !IsBusy);

        /// <summary>
        /// Opens the add-dive-log modal with this spot as its SearchResult, so the log form starts
        /// with the spot filled in.
        /// </summary>
        public ICommand LogDiveCommand => new Command(async x =>
        {
            IsBusy = true;
            await App.NavigationService.ShowModal("AddDiveLogPage", new SearchResult
            {
                Reference = Spot.Reference,
                Text = Spot.Name,
            });
            IsBusy = false;
        },
        obj => !IsBusy);

        /// <summary>
        /// Has no busy guard; the "ShowSpotLogs" message carries this view model as its sender.
        /// </summary>
        public ICommand ShowLogsCommand => new Command(() =>
        {
            MessagingCenter.Send(this, "ShowSpotLogs");
        });

        /// <summary>
        /// Passes the whole Spot, not just its Reference, to the tide planner.
        /// </summary>
        public ICommand ShowTidePlannerCommand => new Command(async () =>
        {
            await App.NavigationService.NavigateTo("TidePlannerPage", Spot);
        });

        /// <summary>
        /// The top bar is transparent while the scroll offset is below TopBarTransparentHeight.
        /// With the default of 200, ScrollY 150 keeps it transparent and ScrollY 250 makes it
        /// opaque. The status bar color follows the same state.
        /// </summary>
        public Command<ScrolledEventArgs> ScrolledCommand =>
            new Command<ScrolledEventArgs>(
                (a) =>
                {
                    TopBarTransparent = a.ScrollY < TopBarTransparentHeight;
                    if (TopBarTransparent)
                     {
                         StatusBar.SetColor(Colors.Transparent);
                     }
                     else
                     {
                        StatusBar.SetColor(Colors.White);
                    }
                });

        /// <summary>
        /// Neither subscription command awaits its navigation call or checks IsBusy.
        /// </summary>
        public ICommand ShowSubscribePageCommand => new Command(() =>
        {
            App.NavigationService.ShowModal("SubscribePage");
        });

        public ICommand ShowSubscribeCodeCommand => new Command(() =>
        {
            App.NavigationService.NavigateTo("SubscriberCodesPage");
        });

        /// <summary>
        /// Filled near the end of Initialize from the spot circumstances. It holds the full
        /// description, the remarks and the alert.
        /// </summary>
        private SpotInfo spotInfo;

        /// <summary>
        /// Navigates with whatever spotInfo holds at the moment the command runs.
        /// </summary>
        public ICommand ShowInfoCommand => new Command(async () =>
        {
            IsBusy = true;
            await App.NavigationService.NavigateTo("SpotInfoPage", spotInfo);
            IsBusy = false;
        },
        () => !IsBusy);

        /// <summary>
        /// Opens the interstitial modal without passing the current spot.
        /// </summary>
        public ICommand EditSpotCommand => new Command(async () =>
        {
            IsBusy = true;
            await App.NavigationService.ShowModal("EditSpotInterstitialPage");
            IsBusy = false;
        },
        () => !IsBusy);
    }
}
