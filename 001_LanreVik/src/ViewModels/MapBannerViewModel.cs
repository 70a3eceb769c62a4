/*
 * Opens the map page from a banner, with IsBusy disabling the command until navigation completes.
 */
using System;
using System.Windows.Input;
using LanreVik.Db;
using LanreVik.Services;
using Microsoft.Maui.Controls;

namespace LanreVik.ViewModels;

public class MapBannerViewModel : BaseViewModel
{
    public ICommand ShowMapCommand
    {
        get
        {
            return new Command<object>(async (x) =>
            {
                this.IsBusy = true;
                await App.NavigationService.NavigateTo("MapPage");
                this.IsBusy = false;
            }, (obj) => !this.IsBusy);
        }
    }
}
