/*
 * Shows one month of tide data from the backend and lets the user step between months. The Month
 * setter updates the neighbouring month labels and executes SearchCommand. The constructor and
 * both step commands load data only through that setter. SearchCommand snapshots the month it
 * asked for and discards a response once Month has moved on. ScrolledCommand toggles a shadow flag
 * from the list's scroll offset.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls;

namespace LanreVik.ViewModels
{
    public class WaterLevelsViewModel : BaseViewModel
    {
        private IBackendService backend => DependencyService.Get<IBackendService>();
        public ObservableRangeCollection<Tide> Tides { get; set; } = new ObservableRangeCollection<Tide>();

        private DateTime month;
        private string nextMonth;
        private string previousMonth;
        private bool showShadow;

        public DateTime Month
        {
            get => month;
            set
            {
                SetProperty(ref month, value);
                // Labels use the current culture's month name and year.
                NextMonth = value.AddMonths(1).ToString("MMMM yyyy");
                PreviousMonth = value.AddMonths(-1).ToString("MMMM yyyy");
                SearchCommand.Execute(null);
            }
        }

        public string NextMonth
        {
            get => nextMonth;
            set => SetProperty(ref nextMonth, value);
        }

        public string PreviousMonth
        {
            get => previousMonth;
            set => SetProperty(ref previousMonth, value);
        }

        public bool ShowShadow
        {
            get => showShadow;
            set => SetProperty(ref showShadow, value);
        }

        public WaterLevelsViewModel()
        {
            Month = DateTime.Now;
        }

        public ICommand SearchCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Example: tapping next twice quickly starts two requests; when the first
                    // returns, its snapshot no longer equals Month, so its result is dropped. The
                    // comparison uses the full DateTime.
                    var requested = Month;
                    var t = await backend.GetTidesByMonth(requested.Month, requested.Year);
                    // A newer month was chosen while this request was running.
                    if (requested != Month)
                        return;
                    Tides.Clear();
                    if (t != null)
                    {
                        // Sorted by DiveDate ascending before wrapping in Tide.
                        Tides.AddRange(t.OrderBy(a => a.DiveDate).Select(a => new Tide(a)), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                    }
                });
            }
        }

        public ICommand PreviousMonthCommand
        {
            get
            {
                return new Command(() =>
                {
                    // AddMonths clamps the day, so stepping from a 31st into a 30-day month lands
                    // on the 30th. Only month and year are sent, so the query is unaffected.
                    Month = Month.AddMonths(-1);
                });
            }
        }

        public ICommand NextMonthCommand
        {
            get
            {
                return new Command(() =>
                {
                    Month = Month.AddMonths(1);
                });
            }
        }

        public ICommand ScrolledCommand
        {
            get
            {
                return new Command<ItemsViewScrolledEventArgs>((a) =>
                {
                    // The shadow appears only after scrolling away from the top.
                    ShowShadow = a.VerticalOffset > 0;
                });
            }
        }
	}
}
