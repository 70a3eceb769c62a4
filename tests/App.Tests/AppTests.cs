using System.Reflection;
using Controls.UserDialogs.Maui;
using LanreVik.Phone;
using LanreVik.Utility;
using LanreVik.Views;
using Microsoft.Maui;
using Microsoft.Maui.Dispatching;
using Microsoft.Extensions.DependencyInjection;

namespace LanreVik.Tests;

public class AppTests : IDisposable
{
    private readonly string phoneData = Path.Combine(Path.GetTempPath(), "lanrevik-app-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Handset handset;
    private readonly UiThread ui;

    public AppTests()
    {
        // The phone's device setup, without starting the app: the test builds it itself.
        handset = new Handset(phoneData, "1.0");
        handset.Install();
        ui = handset.Ui;
    }

    public void Dispose()
    {
        handset.Dispose();
        Directory.Delete(phoneData, true);
    }

    // Nobody is signed in, so the backend refuses the account's own calls.
    private static bool Expected(Exception e) => e is ServiceStack.WebServiceException { StatusCode: 401 };

    // PageNames that App never configures: opening them is refused.
    private static readonly string[] Unregistered = { PageNames.NotificationsPage, PageNames.MapFilterPage };

    [Fact]
    public async Task App_from_MauiProgram_opens_every_page_it_registers()
    {
        var keys = typeof(PageNames).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(x => (string)x.GetValue(null))
            .Except(Unregistered)
            .ToList();

        var backend = await LanreVik.Backend.BackendHost.StartAsync("http://127.0.0.1:0");
        App.BackendUrl = App.CdnUrl = LanreVik.Backend.BackendHost.Url(backend);

        await ui.Run(async () =>
        {
            var mauiApp = MauiProgram.CreateMauiApp();
            var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
            Assert.IsType<PreStartPage>(app.MainPage);
            // The constructor's language and version tracking worked: it shows no error alert.
            Assert.Empty(UserDialogs.Open);

            // Signed in: the tabs, whose current tab is where pages are pushed.
            app.MainPage = new MainPage();

            foreach (var key in keys)
            {
                try
                {
                    await App.NavigationService.NavigateTo(key);
                }
                catch (Exception e) when (Expected(e))
                {
                    // The page is open; what it loads needs a signed-in user.
                }
                Assert.Equal(key == PageNames.DiveLogDetailsPage ? "DiveLogDetailsPage" : key, App.NavigationService.MainPage.Navigation.NavigationStack.Last().GetType().Name);
                await App.NavigationService.GoBack();
            }

            foreach (var key in Unregistered)
            {
                await Assert.ThrowsAsync<ArgumentException>(() => App.NavigationService.NavigateTo(key));
            }
        });

        // What the pages load in the background may only fail for the calls that need a
        // signed-in user; anything else is a fault.
        ui.WaitIdle(TimeSpan.FromSeconds(10));
        await backend.DisposeAsync();
        Assert.All(ui.Unhandled, e => Assert.True(Expected(e), e.ToString()));
    }
}
