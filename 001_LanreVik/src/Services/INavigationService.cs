/*
 * Moves between pages by string key, which Configure pairs with a page type, and pushes or pops
 * modals.
 */
namespace LanreVik.Services;

public interface INavigationService
{
    Task GoBack();

    Task NavigateTo(string pageKey, object? parameter = null);
    Task ShowModal(string pageKey, object? parameter = null);
    Task PopModal();
    Page MainPage {get; set;}

    void Configure(string key, Type pageType);
}
