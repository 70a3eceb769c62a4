/*
 * Lets the user search dive spots and return one to the screen that opened the picker. Initialize
 * stores the caller's TaskCompletionSource. SearchCommand replaces SearchResults with up to ten
 * active matches from the general backend search. ReturnSelection completes the stored source with
 * SelectedItem, so the awaiting caller receives it.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Views;

namespace LanreVik.ViewModels;

public class SelectSpotViewModel : BaseViewModel
{
    public ObservableRangeCollection<SearchResult> SearchResults { get; set; } = new();
    /// <summary>
    /// Null until Initialize receives a matching source, and ReturnSelection does nothing until
    /// then. Calling ReturnSelection a second time on one source throws, since its result can be
    /// set only once.
    /// </summary>
    private TaskCompletionSource<SearchResult> taskCompletionSource;
    private string searchText;
    private bool showSearchResults;
    private SearchResult selectedItem;

    public string SearchText
    {
        get => searchText;
        set => SetProperty(ref searchText, value);
    }

    public bool ShowSearchResults
    {
        get => showSearchResults;
        set => SetProperty(ref showSearchResults, value);
    }

    public SearchResult SelectedItem
    {
        get => selectedItem;
        set => SetProperty(ref selectedItem, value);
    }

    public override async Task Initialize(object parameter)
    {
        if (parameter is TaskCompletionSource<SearchResult> p)
        {
            taskCompletionSource = p;
        }
        
        await Task.CompletedTask;
    }
    
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    public ICommand SearchCommand => new Command(async () =>
    {
        IsBusy = true;
        try
        {
            SearchResults.Clear();
            // Empty text clears the list without a request. A null SearchText throws inside the
            // try and likewise leaves the list empty.
            if (SearchText.Length > 0)
            {
                // The general search is narrowed by excluding user profiles, dive logs, regions,
                // countries and shops, so only the remaining result kinds reach the picker.
                SearchResults.AddRange(await backend.Search(new SearchRequest
                {
                    Term = SearchText,
                    Count = 10,
                    ActiveOnly = true,
                    ExcludeUserProfile = true,
                    ExcludeDiveLog = true,
                    ExcludeRegion = true,
                    ExcludeCountry = true,
                    ExcludeShop = true,
                }), NotifyCollectionChangedAction.Add);
            }
        }
        catch (Exception ex)
        {
        }

        // Reached after a caught failure too, so the command becomes executable again.
        IsBusy = false;
    }, () => !IsBusy);

    public void ReturnSelection()
    {
        taskCompletionSource?.SetResult(SelectedItem);
    }
}
