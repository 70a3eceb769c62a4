/*
 * Page that focuses its search box when shown and, when bound to a SelectTidePlannerSpotViewModel,
 * runs that view model's SearchCommand after typing pauses; on leaving it calls ReturnSelection.
 */
using CommunityToolkit.Maui.Behaviors;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class SelectTidePlannerSpotPage : ContentPage
{
    public SelectTidePlannerSpotPage()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        searchEntry.Focus();

        if (BindingContext is SelectTidePlannerSpotViewModel viewModel)
        {
            // SearchCommand fires only after typing stops for 300 ms and the text has at least 2
            // characters.
            var searchBehavior = new UserStoppedTypingBehavior
            {
                StoppedTypingTimeThreshold = 300,
                MinimumLengthThreshold = 2,
                Command = viewModel.SearchCommand
            };

            searchEntry.Behaviors.Add(searchBehavior);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        viewModel.ReturnSelection();
    }
}
