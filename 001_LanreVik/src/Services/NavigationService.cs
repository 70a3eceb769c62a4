using LanreVik.ViewModels;

namespace LanreVik.Services;

/// <summary>
/// Opens pages by the key they were configured under. A page is created with its parameterless
/// constructor and pushed on MainPage's navigation (MainPage is the page of the current tab);
/// then its view model is initialised with the parameter, so the page shows while it loads.
/// </summary>
public class NavigationService : INavigationService
{
    private readonly Dictionary<string, Type> pages = new Dictionary<string, Type>();

    public Page MainPage { get; set; }

    private INavigation Navigation => (MainPage ?? Application.Current?.MainPage)?.Navigation
        ?? throw new InvalidOperationException("There is no page to navigate from");

    public void Configure(string key, Type pageType)
    {
        lock (pages)
        {
            pages[key] = pageType;
        }
    }

    public async Task NavigateTo(string pageKey, object? parameter = null)
    {
        var page = CreatePage(pageKey);
        await Navigation.PushAsync(page);
        await InitializePage(page, parameter);
    }

    public async Task ShowModal(string pageKey, object? parameter = null)
    {
        var page = CreatePage(pageKey);
        await Navigation.PushModalAsync(page);
        await InitializePage(page, parameter);
    }

    public async Task PopModal()
    {
        await Navigation.PopModalAsync();
    }

    public async Task GoBack()
    {
        await Navigation.PopAsync();
    }

    private Page CreatePage(string pageKey)
    {
        Type pageType;
        lock (pages)
        {
            if (!pages.TryGetValue(pageKey, out pageType))
            {
                throw new ArgumentException($"No page is configured under the key '{pageKey}'", nameof(pageKey));
            }
        }

        return (Page)Activator.CreateInstance(pageType);
    }

    private static Task InitializePage(Page page, object parameter)
    {
        return page.BindingContext is BaseViewModel viewModel ? viewModel.Initialize(parameter) : Task.CompletedTask;
    }
}
