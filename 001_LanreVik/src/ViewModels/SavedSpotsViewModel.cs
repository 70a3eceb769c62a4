/*
 * Keeps the saved-spot list current by loading it on construction, on RefreshCommand, and whenever
 * a SpotViewModel sends "SpotSaved", each time replacing the whole list.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls;
using ServiceStack;

namespace LanreVik.ViewModels;

public class SavedSpotsViewModel : BaseViewModel
{
	private bool showShadow;
	private IBackendService backend => DependencyService.Get<IBackendService>();

    public ObservableRangeCollection<Spot> Spots { get; }

    public bool ShowShadow
    {
	    get => showShadow;
	    set => SetProperty(ref showShadow, value, "ShowShadow");
    }

	public SavedSpotsViewModel()
	{
       Spots = new ObservableRangeCollection<Spot>();
       this.RefreshSpots();

       MessagingCenter.Subscribe<SpotViewModel>(this, "SpotSaved", _ => this.RefreshSpots());
	}

	public ICommand RefreshCommand
		=> new Command(
			() =>
			{
				this.RefreshSpots();
			},
			() => true);

    private void RefreshSpots()
    {
        // The task is not awaited. The continuation runs only when the task completes
        // successfully, so on failure Spots keeps its old items and IsBusy is not reset here.
        this.backend.GetSavedSpots(100)
	            .Success(spots =>
	            {
		            Spots.ReplaceRange(spots);
		            this.IsBusy = false;
	            }, true, TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    public ICommand NavigateToSpotCommand => new Command<Spot>(
			async (Spot spot) =>
			{
                this.IsBusy = true;
                await App.NavigationService.NavigateTo("SpotPage", spot);
                this.IsBusy = false;

            }, (Spot spot) => !this.IsBusy);

	public ICommand ScrolledCommand => new Command<Microsoft.Maui.Controls.ItemsViewScrolledEventArgs>(
		(a) =>
		{
			// The shadow shows once the list is scrolled down from the top.
			ShowShadow = a.VerticalOffset > 0;
		});
		

	public ICommand SeeAllCommand => new Command(() =>
	{
		// Sends a message instead of navigating; subscribers to "ShowFavoriteDiveSpots" decide
		// what to show.
		MessagingCenter.Send(this, "ShowFavoriteDiveSpots");
	});
}
