/*
 * Lists dive logs page by page, either one user's or the latest ones, optionally for one spot.
 * Initialize picks a fetch delegate taking skip and take; RefreshCommand reloads the first five
 * logs and FetchMoreCommand appends the next five, each non-empty page followed by one partner
 * item. Changing SelectedSpot or SelectedDate re-runs the refresh. IsBusy, also raised by the
 * navigation commands, keeps a refresh from starting while another command runs, and loadMoreBusy
 * guards paging on its own.
 */
using Controls.UserDialogs.Maui;
using LanreVik.DataTemplateSelectors;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.ServiceModel.Interfaces;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using ServiceStack;
using System.Windows.Input;

namespace LanreVik.ViewModels;

public class DiveLogsPageViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();
    private readonly IPartnerRepository partnerRepository = DependencyService.Get<IPartnerRepository>();
    private string title;
    public ImageSource Image
    {
        get => image;
        set => SetProperty(ref image, value);
    }
    public ObservableRangeCollection<IDiveLogListItem> DiveLogs { get; } = new ObservableRangeCollection<IDiveLogListItem>();
    public bool IsRefreshing { get; set; }
    public bool CanGoBack
    {
        get => canGoBack;
        set => SetProperty(ref canGoBack, value);
    }
    public int MapColumn
    {
        get => mapColumn;
        set => SetProperty(ref mapColumn, value);
    }
    public string Title
    {
        get => title;
        set => SetProperty(ref title, value);
    }

    public bool ShowName
    {
        get => showName;
        set => SetProperty(ref showName, value);
    }
    public string EmptyViewHeaderText { get => emptyViewHeaderText; set => SetProperty(ref emptyViewHeaderText, value); }
    public string EmptyViewDetailText { get => emptyViewDetailText; set => SetProperty(ref emptyViewDetailText, value); }

    private ImageSource image = "avatar_placeholder.png";
    private bool canGoBack = true;
    private int mapColumn = 1;
    private bool showName = true;
    private string emptyViewHeaderText = "";
    private string emptyViewDetailText = "";

    private DateTime? selectedDate;
    public DateTime? SelectedDate
    {
        get => selectedDate;
        set
        {
            SetProperty(ref selectedDate, value);
            RefreshCommand.Execute(null);
        }
    }

    private SearchResult? selectedSpot;
    public SearchResult? SelectedSpot
    {
        get => selectedSpot;
        set
        {
            SetProperty(ref selectedSpot, value);
            // Each assignment triggers a refresh. SearchSpotCommand sets this while IsBusy is
            // still true, so that refresh is skipped and the command refreshes once it is done.
            RefreshCommand.Execute(null);
        }
    }

    private string? spotName;
    private bool loadMoreBusy;
    /// <summary>
    /// Set by Initialize; while it is null, refresh and fetch-more load nothing.
    /// </summary>
    private Func<int, int, Task<List<DiveLog>>>? fetchDiveLogs;

    public string SpotName
    {
        get => spotName;
        set => SetProperty(ref spotName, value);
    }
    public DiveLogsPageViewModel()
    {
        // MessagingCenter matches subscribers by sender type as well as message name, so this
        // handler runs only when a SpotViewModel sends the message and the next one only for an
        // AddDiveLogViewModel. Here the sender's spot becomes the filter and SpotName takes its
        // name.
        MessagingCenter.Subscribe(this, "ShowSpotLogs", (SpotViewModel a) =>
        {
            SelectedSpot = new SearchResult {Text = a.Spot.Name, Reference = a.Spot.Reference};
            UpdateSpotName();
        });
        MessagingCenter.Subscribe(this, "ShowSpotLogs", (AddDiveLogViewModel _) =>
        {
            RefreshCommand.Execute(null);
        });
    }

    private void UpdateSpotName()
    {
        if (selectedSpot is not null)
        {
            SpotName = selectedSpot.Text;
        }
        else
        {
            SpotName = AppResources.SpotName;
        }
    }

    public override async Task Initialize(object parameter)
    {
        if (parameter is DiveLogPageParameters pageParameters)
        {
            // A user id gives the own-logs title and no back navigation, and this delegate reads
            // SelectedSpot's text and SelectedDate at each call, so filter changes apply on the
            // next refresh.
            if (pageParameters.UserId is not null)
            {
                Title = AppResources.YourDiveLogs;
                CanGoBack = false;
                fetchDiveLogs = (skip, take) => backend.GetUserLogs(pageParameters.UserId.Value, null, skip, take, SelectedSpot?.Text, SelectedDate);
            }
            else
            {
                if (pageParameters.SpotReference.IsNullOrEmpty())
                {
                    Title = AppResources.RecentDiveLogs;
                }
                else
                {
                    Title = pageParameters.SpotName;
                    ShowName = false;
                }
                // This delegate passes the page's fixed spot reference and does not read
                // SelectedSpot or SelectedDate.
                fetchDiveLogs = (skip, take) => backend.GetLatestLogs(skip, take, null, pageParameters.SpotReference);
            }
            RefreshCommand.Execute(null);
        }
        await Task.CompletedTask;
    }

    public ICommand RefreshCommand => new Command(async () =>
    {
        // Execute does not ask CanExecute, so a refresh asked for while one runs stops here.
        if (IsBusy) return;
        IsBusy = true;
        try
        {
            if (fetchDiveLogs is not null)
            {
                // The first page is fetched before Clear, so the current items stay in the list
                // until the new ones arrive.
                var logs = await fetchDiveLogs(0, 5);
                DiveLogs.Clear();
                foreach (var log in logs)
                {
                    var diveLogItem = log.ConvertTo<DiveLogItem>();
                    DiveLogs.Add(diveLogItem);
                }
                if(DiveLogs.Count > 0)
                {
                    // The partner item follows the logs only when some were found, so an empty
                    // result leaves the list empty for the texts set below.
                    await AddPartner();
                }
                if (DiveLogs.Count == 0)
                {
                    // With a spot or date filter active the texts say nothing matched; without one
                    // they invite writing a first log.
                    if (selectedDate is not null || selectedSpot is not null)
                    {
                        EmptyViewHeaderText = AppResources.NoDiveLogsFound;
                        EmptyViewDetailText = null;
                    }
                    else
                    {
                        EmptyViewHeaderText = AppResources.NoDiveLogsYet;
                        EmptyViewDetailText = AppResources.WriteYourFirstLog;
                    }
                   
                    
                }
            }

        }
        finally
        {
            // Reset in finally so a failed fetch still frees IsBusy for the next refresh.
            IsBusy = false;
            IsRefreshing = false;
        }
    }, () => !IsBusy);

    private async Task AddPartner()
    {
        // Each call fetches one partner and appends it, so every page added gets its own partner
        // item.
        var partner = await partnerRepository.GetNextPartner(CancellationToken.None);
        var partnerItem = partner.ConvertTo<PartnerItem>();
        DiveLogs.Add(partnerItem);
    }

    public ICommand FetchMoreCommand => new Command(async () =>
    {
        // Paging waits while a refresh or another page load runs; loadMoreBusy is separate from
        // IsBusy so paging does not disable the other commands.
        if (IsBusy || loadMoreBusy) return;
        loadMoreBusy = true;
        try
        {
            if (fetchDiveLogs is not null)
            {
                // Skip counts only the logs, not the advert items added after each page. After
                // the first page of 5 logs plus 1 advert, the next fetch skips 5.
                var logs = await fetchDiveLogs(DiveLogs.Count(x => x.Kind == DiveLogListItemKind.DiveLog), 5);
                // An empty page adds nothing, not even a partner item, so reaching the end stops
                // growing the list.
                if (logs.Count > 0)
                {
                    DiveLogs.AddRange(logs.ConvertAll(x => x.ConvertTo<DiveLogItem>()));
                    await AddPartner();
                }
            }
        }
        finally
        {
            loadMoreBusy = false;
        }
    }, () => !IsBusy && !loadMoreBusy);

    public ICommand SearchSpotCommand =>
        new Command(async () =>
        {
            IsBusy = true;
            // The select page gets this TaskCompletionSource as its parameter and the command
            // waits on its Task until that page sets a result; a null result clears the spot
            // filter.
            var task = new TaskCompletionSource<SearchResult?>();
            await App.NavigationService.ShowModal("SelectSpotPage", task);
            var result = await task.Task;
            SelectedSpot = result;
            UpdateSpotName();
            IsBusy = false;
            RefreshCommand.Execute(null);
        }, () => !IsBusy);

    public ICommand ClearSpotCommand =>
        new Command(() =>
        {
            SelectedSpot = null;
        });

    public ICommand ClearDateCommand =>
        new Command(() =>
        {
            SelectedDate = null;
        });

    public ICommand AddDiveLogCommand => new Command(async () =>
    {
        IsBusy = true;
        // Passes the current spot filter, which may be null, to the new-log page.
        await App.NavigationService.ShowModal("AddDiveLogPage", selectedSpot).ConfigureAwait(false);
        IsBusy = false;
    }, () => !IsBusy);

    public ICommand ShowPhotosCommand => new Command<List<Models.Image>?>(x =>
    {
    });

    public ICommand GoToSpotCommand => new Command<DiveLog>(async diveLog =>
    {
        IsBusy = true;
        // Log entries hold only the spot reference, so the spot is fetched before the spot page
        // opens.
        var spot = await backend.GetSpot(diveLog.SpotReference);
        await App.NavigationService.NavigateTo("SpotPage", spot).ConfigureAwait(false);
        IsBusy = false;
    }, log => !IsBusy);

    public ICommand ShowDetailsCommand => new Command<DiveLogItem>(async diveLog =>
    {
        IsBusy = true;
        await App.NavigationService.NavigateTo("DiveLogDetailPage", diveLog);
        IsBusy = false;
    }, log => !IsBusy);

    public ICommand ShowPartnerDetailsCommand => new Command<PartnerItem>(
        async partner =>
        {
            if (partner is null)
                return;

            IsBusy = true;
            // Without a website there is nothing to open, so IsBusy is reset and the command ends.
            if (partner.WebsiteUrl.IsNullOrEmpty())
            {
                IsBusy = false;
                return;
            }
            try
            {
                
                // Any exception from opening the browser is caught so the line after it still
                // resets IsBusy.
                await Browser.OpenAsync(partner.WebsiteUrl, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
            }
            IsBusy = false;
        }, partneritem => !IsBusy);

}
