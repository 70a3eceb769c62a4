/*
 * Spot-picking search page: once the entry loads, pauses in typing run the view model's search and
 * the entry takes focus; closing the page hands the selection back.
 */
using CommunityToolkit.Maui.Behaviors;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class SelectSpotPage : ContentPage
{
    public SelectSpotPage()
    {
        InitializeComponent();
    }

    void OnEntryLoaded(object sender, EventArgs e)
	{
        var viewModel = BindingContext as SelectSpotViewModel;
        if(viewModel != null)
        {
		    var behavior = new UserStoppedTypingBehavior();
		    // Search fires after 300 ms without typing, only with two or more characters.
		    behavior.StoppedTypingTimeThreshold = 300;
		    behavior.MinimumLengthThreshold = 2;
		    behavior.Command = viewModel.SearchCommand;
		    searchEntry.Behaviors.Add(behavior);
        }

		searchEntry.Focus();
	}

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Runs on every close, not only after a spot is tapped.
        viewModel.ReturnSelection();
    }
}
