using CommunityToolkit.Maui.Behaviors;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class SelectShopPage : ContentPage
{
    public SelectShopPage()
    {
        InitializeComponent();
    }

    void OnEntryLoaded(object sender, EventArgs e)
	{
        // Without a SelectShopViewModel as BindingContext, no search behavior is attached, but the
        // entry still receives focus below.
        var viewModel = BindingContext as SelectShopViewModel;
        if(viewModel != null)
        {
		    var behavior = new UserStoppedTypingBehavior();
		    // The search command fires once typing pauses for 300 ms, and only when the text has
		    // at least 2 characters.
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
        viewModel.ReturnSelection();
    }
}
