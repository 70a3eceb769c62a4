/*
 * Lets the user pick a spot that has tide information, filtering a list that is loaded once rather
 * than querying on each search. Initialize stores the caller's TaskCompletionSource, loads every
 * tide spot into a private list and runs SearchCommand once to show them. Later searches filter
 * that list in memory, and ReturnSelection completes the source with the chosen Spot.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Views;

namespace LanreVik.ViewModels;

public class SelectTidePlannerSpotViewModel : BaseViewModel
{
    public ObservableRangeCollection<Spot> SearchResults { get; set; } = new();
    private TaskCompletionSource<Spot> taskCompletionSource;
    private string searchText;
    private bool showSearchResults;
    private Spot selectedItem;
    /// <summary>
    /// Loaded by Initialize before its first search. SearchCommand relies on it already being
    /// filled.
    /// </summary>
    private List<Spot> spots;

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

    public Spot SelectedItem
    {
        get => selectedItem;
        set => SetProperty(ref selectedItem, value);
    }

    public override async Task Initialize(object parameter)
    {
        if (parameter is TaskCompletionSource<Spot> p)
        {
            taskCompletionSource = p;
        }

        spots = await backend.GetSpotsWithTideInfo();
        SearchCommand.Execute(null);
        await Task.CompletedTask;
    }

    private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    public ICommand SearchCommand => new Command(async () =>
    {
        // The work is queued on the main page's dispatcher, so the command returns before the list
        // changes. Nothing runs if there is no current application or main page.
        Application.Current?.MainPage?.Dispatcher.Dispatch(() =>
        {
            
            IsBusy = true;
            SearchResults.Clear();
            // Null or empty text shows every spot, because a null Length compared with 0 is false.
            // Otherwise matching is a case-insensitive substring test on Name: "reef" matches a
            // spot named "Blue Reef" because both sides are upper-cased before Contains.
            if (SearchText?.Length > 0)
            {
                var results = spots.Where(a => a.Name.ToUpper().Contains(SearchText.ToUpper())).ToList();
                SearchResults.AddRange(results, NotifyCollectionChangedAction.Add);
            }
            else
            {
                SearchResults.AddRange(spots, NotifyCollectionChangedAction.Add);
            }

            IsBusy = false;
        });
        await Task.CompletedTask;
    }, () => !IsBusy);

    public void ReturnSelection()
    {
        taskCompletionSource?.SetResult(SelectedItem);
    }
}
