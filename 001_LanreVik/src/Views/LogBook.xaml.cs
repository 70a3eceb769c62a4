/*
 * Code-behind for a page whose image button reopens the date picker, and which, on appearing,
 * initializes its view model with the backend's user id and then sets the navigation bar text to
 * white.
 */
using LanreVik.Models;
using LanreVik.Services;

namespace LanreVik.Views;

public partial class LogBook : ContentPage
{
    readonly IBackendService backend = DependencyService.Get<IBackendService>();
    public LogBook()
    {
        InitializeComponent();
    }

    private void ImageButton_Clicked(object sender, EventArgs e)
    {
        // An already focused picker is unfocused first, so the Focus call below moves focus onto
        // it again.
        if (datePicker.IsFocused)
        {
            datePicker.Unfocus();
        }

        datePicker.Focus();
    }

    protected async override void OnAppearing()
    {
        await diveLogsPageViewModel.Initialize(new DiveLogPageParameters
        {
            UserId = backend.UserId
        });

        base.OnAppearing();
        // The bar colour changes only when the app's main page is a NavigationPage.
        if (App.NavigationService.MainPage is Microsoft.Maui.Controls.NavigationPage navigationPage)
        {
            navigationPage.BarTextColor = Colors.White;
        }
    }
}
