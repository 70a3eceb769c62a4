/*
 * BackCommand closes the map filter by popping the top modal page.
 */
using System;
using System.Windows.Input;
using LanreVik.Db;
using LanreVik.Services;
using Microsoft.Maui.Controls;

namespace LanreVik.ViewModels;

public class MapFilterViewModel : BaseViewModel
{
    private IBackendService Backend => DependencyService.Get<IBackendService>();

    public ICommand BackCommand
    {
        get
        {
            return new Command(async () =>
            {
                await App.NavigationService.PopModal();
            });
        }
    }
}
