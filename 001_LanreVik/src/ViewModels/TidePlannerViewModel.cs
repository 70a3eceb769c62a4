/*
 * Looks up tide times for a chosen dive spot and date. Setting SelectedSpot or DiveDate calls
 * CheckResults, which executes SearchCommand once both are set. As a result, picking a spot,
 * passing one in Initialize, or stepping days all reload Tides. The "ShowTidePlanner" database
 * setting, stored as a bool string, feeds ShowTidePlannerOnMainPage and decides whether the
 * add-shortcut button is offered. Both the toggle and AddShortcutCommand write that setting. The
 * remaining commands open the spot picker, info pages and the water levels page, each disabled
 * through IsBusy while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Utility;
using Microsoft.Maui.Controls;
using ServiceStack;

namespace LanreVik.ViewModels
{
    public class TidePlannerViewModel : BaseViewModel
    {
        private IBackendService backend => DependencyService.Get<IBackendService>();
        public ObservableRangeCollection<Tide> Tides { get; set; } = new ObservableRangeCollection<Tide>();

        Spot selectedSpot;
        /// <summary>
        /// Starts at today's date with the time stripped, so a search can run as soon as a spot is
        /// chosen.
        /// </summary>
        private DateTime? diveDate = DateTime.Now.Date;
        private bool showTidePlannerOnMainPage;
        private bool showAddShortcutButton;
        private string extraTideInfo;

        public Spot SelectedSpot
        {
            get => selectedSpot;
            set
            {
                SetProperty(ref selectedSpot, value);
                // Runs after SetProperty whether or not the value changed, so reassigning the same
                // spot repeats the search.
                CheckResults();
            }
        }
        public DateTime? DiveDate
        {
            get => diveDate;
            set
            {
                SetProperty(ref diveDate, value);
                CheckResults();
            }
        }

        public bool ShowTidePlannerOnMainPage
        {
            get => showTidePlannerOnMainPage;
            set
            {
                // Skips the database write when the value is unchanged. Task.Run starts the save
                // without awaiting it, so the setter returns before the setting is stored.
                if (showTidePlannerOnMainPage != value)
                {
                    SetProperty(ref showTidePlannerOnMainPage, value);
                    Task.Run(async () =>
                    {
                        await App.Database.SetSettingValue("ShowTidePlanner", showTidePlannerOnMainPage.ToString());
                    });
                }
            }
        }

        private void CheckResults()
        {
            // Both values are required because SearchCommand reads SelectedSpot.Reference.
            if (DiveDate != null && SelectedSpot != null)
            {
                SearchCommand.Execute(null);
            }
        }

        public bool ShowAddShortcutButton
        {
            get => showAddShortcutButton;
            set => SetProperty(ref showAddShortcutButton, value);
        }

        public string ExtraTideInfo
        {
            get => extraTideInfo;
            set => SetProperty(ref extraTideInfo, value);
        }

        public override async Task Initialize(object parameter)
        {
            // Opening with a Spot selects it, which starts a search. The shortcut button is
            // offered only when the stored setting is false; a missing setting defaults to "True".
            if (parameter is Spot spot)
            {
                SelectedSpot = spot;
                var show = await App.Database.GetSettingValue("ShowTidePlanner", true.ToString());
                ShowAddShortcutButton = !bool.Parse(show);
            }
            // Read again for every parameter; bool.Parse accepts only "True"/"False" text,
            // ignoring case.
            var s = await App.Database.GetSettingValue("ShowTidePlanner", true.ToString());
            ShowTidePlannerOnMainPage = bool.Parse(s);
        }

        public ICommand SearchSpotCommand
        {
            get
            {
                return new Command(async () =>
               {
                   IsBusy = true;
                   try
                   {
                       // The picker page receives the completion source, and the command waits on
                       // task.Task until a spot is set. A faulted or cancelled task lands in the
                       // catch and clears the selection.
                       TaskCompletionSource<Spot> task = new TaskCompletionSource<Spot>();
                       await App.NavigationService.ShowModal("SelectTidePlannerSpotPage", task);
                       SelectedSpot = await task.Task;
                   }
                   catch
                   {
                       SelectedSpot = null;
                   }

                   IsBusy = false;
               }, () => !IsBusy);
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                return new Command(async () =>
               {
                   IsBusy = true;
                   try
                   {
                   // A null DiveDate falls back to today. If the call throws, the catch leaves the
                   // previous Tides untouched; a null result just clears them.
                   var tides = await backend.GetTides(SelectedSpot.Reference, DiveDate ?? DateTime.Today);
                   Tides.Clear();
                   if (tides != null)
                   {
                       Tides.AddRange(tides.ConvertAll(a => new Tide(a)), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                       // "-" is skipped as a placeholder, so the first real info text wins; with
                       // none, the value becomes null.
                       ExtraTideInfo = Tides.FirstOrDefault(a => a.Info != null && a.Info != "-")?.Info;
                   }
                   // Raised in addition to the collection's own notifications so bindings on the
                   // Tides property refresh.
                   OnPropertyChanged(nameof(Tides));
                   // Any completed search hides the shortcut button.
                   ShowAddShortcutButton = false;
                   }
                   catch
                   {
                   }
                   finally
                   {
                       IsBusy = false;
                   }
               }, () => !IsBusy);
            }
        }

        public ICommand AddShortcutCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;
                    // Persists the setting directly; the in-memory ShowTidePlannerOnMainPage value
                    // is not updated here.
                    await App.Database.SetSettingValue("ShowTidePlanner", true.ToString());
                    ShowAddShortcutButton = false;
                    IsBusy = false;
                }, () => !IsBusy);
            }
        }

        public ICommand ShowAboutCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;

                    // Shows a modal info page with one untitled section holding the tide planner
                    // text.
                    await App.NavigationService.ShowModal("InfoPage", new InfoPageParameters
                    {
                        Title = AppResources.TidePlannerInfoHeader,
                        IsModal = true,
                        Sections = new List<InfoPageParameters.Section>()
                        {
                            new InfoPageParameters.Section ()
                            {
                                Title = null,
                                Text = AppResources.TidePlannerInfoText
                            }
                        }
                    });

                    IsBusy = false;
                }, () => !IsBusy);
            }
        }


        public ICommand ShowDisclaimerCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;

                    await App.NavigationService.ShowModal("InfoPage", new InfoPageParameters
                    {
                        Title = AppResources.TidePlannerDisclaimerHeader,
                        IsModal = true,
                        Sections = new List<InfoPageParameters.Section>()
                        {
                            new InfoPageParameters.Section ()
                            {
                                Title = null,
                                Text = AppResources.TidePlannerDisclaimerText
                            }
                        }
                    });

                    IsBusy = false;
                }, () => !IsBusy);
            }
        }

        public ICommand ShowWaterLevelsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;
                    await App.NavigationService.NavigateTo("WaterLevelsPage");
                    IsBusy = false;
                }, () => !IsBusy);
            }
        }

        public ICommand PreviousDateCommand
        {
            get
            {
                return new Command(() =>
               {
                   IsBusy = true;
                   // Requires DiveDate to have a value; assigning it goes through the setter,
                   // which searches the previous day.
                   DiveDate = DiveDate.Value.AddDays(-1);
                   IsBusy = false;
               }, () => !IsBusy);
            }
        }

        public ICommand NextDateCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsBusy = true;
                    // Same as the previous-day step, moving one day forward and searching again.
                    DiveDate = DiveDate.Value.AddDays(1);
                    IsBusy = false;
                }, () => !IsBusy);
            }
        }
    }
}
