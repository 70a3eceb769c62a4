/*
 * Drives a two-step form for recording a dive, switched by the ShowPage1 flag. Spot and shop are
 * chosen on modal pages that hand their pick back through a TaskCompletionSource, and each pick
 * rewrites the matching entry's text and color. NextCommand leaves the first step only once a spot
 * and a log message are present. SaveCommand then requires a rating and packs the entered values
 * and chosen photos into a DiveLogAdd. It sends that to the backend service, closes the modal and
 * broadcasts ShowSpotLogs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ServiceStack;
using Microsoft.Maui.Controls;
using LanreVik.Services;
using LanreVik.Models;
using LanreVik.Utility;
using Controls.UserDialogs.Maui;
using LanreVik.Resx;
using Microsoft.Maui.Graphics;
using System.Linq;

namespace LanreVik.ViewModels
{
    public class AddDiveLogViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved from DependencyService on every access rather than held in a field.
        /// </summary>
        IBackendService Backend => DependencyService.Get<IBackendService>();

        /// <summary>
        /// Stays null until a spot is passed to Initialize or picked in the spot modal; SaveCommand
        /// reads its Reference.
        /// </summary>
        SearchResult selectedSpot;
        public SearchResult SelectedSpot
        {
            get { return selectedSpot; }
            set
            {
                SetProperty(ref selectedSpot, value);
            }
        }

        /// <summary>
        /// Optional: a null shop is sent as a null ShopReference.
        /// </summary>
        SearchResult selectedShop;
        public SearchResult SelectedShop
        {
            get { return selectedShop; }
            set
            {
                SetProperty(ref selectedShop, value);
            }
        }

        /// <summary>
        /// Shows the placeholder until a spot is picked, then the spot's Text.
        /// </summary>
        string spotEntryText = AppResources.SpotName;
        public string SpotEntryText
        {
            get { return spotEntryText; }
            set
            {
                SetProperty(ref spotEntryText, value);
            }
        }

        /// <summary>
        /// Placeholder color taken from the app's IconColor resource; it switches to black once a
        /// spot is chosen.
        /// </summary>
        Color spotEntryTextColor = (Color)Application.Current.Resources["IconColor"];
        public Color SpotEntryTextColor
        {
            get { return spotEntryTextColor; }
            set
            {
                SetProperty(ref spotEntryTextColor, value);
            }
        }

        string shopEntryText = AppResources.ShopName;
        public string ShopEntryText
        {
            get { return shopEntryText; }
            set
            {
                SetProperty(ref shopEntryText, value);
            }
        }
        Color shopEntryTextColor = (Color)Application.Current.Resources["IconColor"];
        public Color ShopEntryTextColor
        {
            get { return shopEntryTextColor; }
            set
            {
                SetProperty(ref shopEntryTextColor, value);
            }
        }

        /// <summary>
        /// Defaults to the current local time when the view model is created.
        /// </summary>
        DateTime diveDate = DateTime.Now;
        public DateTime DiveDate
        {
            get { return diveDate; }
            set
            {
                SetProperty(ref diveDate, value);
            }
        }  

        string diveBuddy;
        public string DiveBuddy
        {
            get { return diveBuddy; }
            set
            {
                SetProperty(ref diveBuddy, value);
            }
        }        

        string logMessage;
        public string LogMessage
        {
            get { return logMessage; }
            set
            {
                SetProperty(ref logMessage, value);
            }
        }

        /// <summary>
        /// Visibility, water temperature and temperature depth are doubles for binding but are
        /// truncated to int on save, so 3.9 is sent as 3.
        /// </summary>
        double visibility = 3;
        public double Visibility
        {
            get { return visibility; }
            set
            {
                SetProperty(ref visibility, value);
            }
        }

        double waterTemperature = 18;
        public double WaterTemperature
        {
            get { return waterTemperature; }
            set
            {
                SetProperty(ref waterTemperature, value);
            }
        }

        double temperatureDepth = 10;
        public double TemperatureDepth
        {
            get { return temperatureDepth; }
            set
            {
                SetProperty(ref temperatureDepth, value);
            }
        }

        int rating;
        public int Rating
        {
            get { return rating; }
            set
            {
                SetProperty(ref rating, value);
            }
        }

        /// <summary>
        /// True shows the first step; NextCommand sets it false and PreviousCommand sets it back.
        /// </summary>
        bool showPage1 = true;
        public bool ShowPage1
        {
            get { return showPage1; }
            set
            {
                SetProperty(ref showPage1, value);
            }
        }

        /// <summary>
        /// Holds the photo list; SaveCommand reads its Photos when building the dive log.
        /// </summary>
        UploadPhotosViewModel uploadPhotosViewModel = new UploadPhotosViewModel();
        public UploadPhotosViewModel UploadPhotosViewModel
        {
            get { return uploadPhotosViewModel; }
            set
            {
                SetProperty(ref uploadPhotosViewModel, value);
            }
        }

        /// <summary>
        /// Accepts a SearchResult to prefill the spot; any other parameter leaves the placeholder
        /// text and color as they are.
        /// </summary>
        public override async Task Initialize(object parameter)
        {
            if (parameter is SearchResult spot)
            {
                SelectedSpot = spot;
                SpotEntryText = SelectedSpot?.Text ?? AppResources.SpotName;
                SpotEntryTextColor = SelectedSpot == null ? (Color)Application.Current.Resources["IconColor"] : Colors.Black;
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Opens the spot picker modal and waits on the TaskCompletionSource, which the modal
        /// completes with its choice; a null result puts back the placeholder text and IconColor.
        /// </summary>
        public ICommand SearchSpotCommand => new Command(async () =>
        {
            // IsBusy stays true while the picker is open, and the command's CanExecute predicate
            // checks it.
            IsBusy = true;

            var tcs = new TaskCompletionSource<SearchResult>();
            await App.NavigationService.ShowModal(nameof(Views.SelectSpotPage), tcs);

            SelectedSpot = await tcs.Task;

            SpotEntryText = SelectedSpot?.Text ?? AppResources.SpotName;
            SpotEntryTextColor = SelectedSpot == null ? (Color)Application.Current.Resources["IconColor"] : Colors.Black;

            IsBusy = false;
        }, 
        () => !IsBusy);

        /// <summary>
        /// Same picker handshake as SearchSpotCommand, updating the shop entry instead.
        /// </summary>
        public ICommand SearchShopCommand => new Command(async () =>
        {
            var tcs = new TaskCompletionSource<SearchResult>();
            await App.NavigationService.ShowModal(nameof(Views.SelectShopPage), tcs);

            SelectedShop = await tcs.Task;

            ShopEntryText = SelectedShop?.Text ?? AppResources.ShopName;
            ShopEntryTextColor = SelectedShop == null ? (Color)Application.Current.Resources["IconColor"] : Colors.Black;
        },
        () => !IsBusy);


        public ICommand PreviousCommand => new Command(() =>
        {
            ShowPage1 = true;
        });


        /// <summary>
        /// Checks run in order, so a missing spot is reported before a missing log message and one
        /// tap shows at most one toast; a whitespace-only message counts as missing.
        /// </summary>
        public ICommand NextCommand => new Command(() =>
        {
            if (SelectedSpot == null)
            {
                UserDialogs.Instance.ShowToast(new ToastConfig
                {
                    Message = AppResources.SpotRequired,
                    Position = ToastPosition.Top,
                    BackgroundColor = Colors.DarkSalmon
                }); ;                

                return;
            }

            if (string.IsNullOrWhiteSpace(LogMessage))
            {
                UserDialogs.Instance.ShowToast(new ToastConfig
                {
                    Message = AppResources.LogMessageRequired,
                    Position = ToastPosition.Top,
                    BackgroundColor = Colors.DarkSalmon
                }); ;
                

                return;
            }

            ShowPage1 = false;
        });


        public ICommand SaveCommand => new Command(async () =>
        {
            try
            {

                // Rating starts at 0, so at least one star must be chosen; this early return still
                // passes through finally, which calls HideHud.
                if (Rating <= 0)
                {
                    UserDialogs.Instance.ShowToast(new ToastConfig
                    {
                        Message = AppResources.RatingRequired,
                        Position = ToastPosition.Top,
                        BackgroundColor = Color.FromArgb("#FF8333")
                    }); ;

                    return;
                }

                UserDialogs.Instance.ShowLoading();

                // Entries flagged IsLastItem are left out of the photos sent with the log.
                var mediaFiles = UploadPhotosViewModel.Photos.Where(a => !a.IsLastItem).ToList();

                // SpotReference reads selectedSpot directly; NextCommand requires a spot before
                // the first step can be left.
                var newDiveLog = new DiveLogAdd
                {
                    DateDive = DiveDate,
                    DepthForTemp = (int)TemperatureDepth,
                    MetersVisible = (int)Visibility,
                    SpotReference = selectedSpot.Reference,
                    ShopReference = selectedShop?.Reference,
                    WaterTemperature = (int)WaterTemperature,
                    Remarks = LogMessage,
                    Stars = Rating,                    
                    Photos = mediaFiles
                };

                // The modal closes and ShowSpotLogs is sent only after this call succeeds; an
                // exception skips both and shows the error toast instead.
                await Backend.AddDiveLog(newDiveLog);
                

                await App.NavigationService.PopModal();
                MessagingCenter.Send(this, "ShowSpotLogs");
            }
            catch
            {
                UserDialogs.Instance.ShowToast(new ToastConfig
                {
                    Message = AppResources.ErrorAddingDivelog,
                    Position = ToastPosition.Top,
                    BackgroundColor = Color.FromArgb("#FF8333")
                });
            }
            finally
            {
                UserDialogs.Instance.HideHud();
            }
        }, 
            () => !IsBusy);

        /// <summary>
        /// Closes the add-dive-log modal and hides the inherited BackCommand, which would call
        /// GoBack instead.
        /// </summary>
        public ICommand BackCommand => new Command(async () =>
        {
            await App.NavigationService.PopModal();
        }, 
            () => !IsBusy);
    }
}
