/*
 * Shows a titled page of sections with an optional external link, filled from InfoPageParameters
 * in Initialize. The isModal flag captured there decides whether BackCommand and CloseCommand,
 * which behave identically, pop a modal page or go back in the navigation stack.
 */
namespace LanreVik.ViewModels;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Platform;
using LanreVik.Models;
using LanreVik.Uitiity;
using LanreVik.Views;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

public class InfoPageViewModel : BaseViewModel
{
    private bool isModal;
    private string title;
    private bool hasLink;
    private string linkText;
    private string linkTarget;

    public ObservableRangeCollection<InfoPageParameters.Section> Sections { get; set; } = new ();

    public string Title
    {
        get => this.title;
        set => this.SetProperty(ref this.title, value);
    }

    public bool CanGoBack => true;

    public bool HasLink
    {
        get => this.hasLink;
        set => this.SetProperty(ref this.hasLink, value);
    }

    public string LinkText
    {
        get => this.linkText;
        set => this.SetProperty(ref this.linkText, value);
    }

    public string LinkTarget
    {
        get => this.linkTarget;
        set => this.SetProperty(ref this.linkTarget, value);
    }

    /// <summary>
    /// HasLink is cleared first, so a link shows only when the current parameters carry one. Any
    /// other parameter type leaves the title and sections untouched. Sections are appended to the
    /// existing collection rather than replacing it.
    /// </summary>
    public override async Task Initialize(object parameter)
    {
        this.HasLink = false;

        if (parameter is InfoPageParameters parameters)
        {
            this.Title = parameters.Title;
            this.Sections.AddRange(parameters.Sections);
            this.isModal = parameters.IsModal;
            if (parameters.Link != null)
            {
                this.LinkText = parameters.Link.Text;
                this.LinkTarget = parameters.Link.Target;
                this.HasLink = true;
            }
        }

        // Nothing here awaits real work, so the method completes synchronously.
        await Task.CompletedTask;
    }

    public ICommand BackCommand
    {
        get
        {
            return new Command(async () =>
            {
                this.IsBusy = true;

                // The call must match how the page was shown: a modal page needs PopModal, and a
                // pushed page needs GoBack.
                if (this.isModal)
                {
                    await App.NavigationService.PopModal();
                }
                else
                {
                    await App.NavigationService.GoBack();
                }

                this.IsBusy = false;
            }, () => !this.IsBusy);
        }
    }

    public ICommand CloseCommand
    {
        get
        {
            return new Command(async () =>
            {
                this.IsBusy = true;

                if (this.isModal)
                {
                    await App.NavigationService.PopModal();
                }
                else
                {
                    await App.NavigationService.GoBack();
                }

                this.IsBusy = false;
            }, () => !this.IsBusy);
        }
    }

    public ICommand OpenLinkCommand
    {
        get
        {
            // IsBusy is cleared whether or not a browser could open LinkTarget, because the
            // exception is swallowed.
            return new Command<object>(async (x) =>
            {
                this.IsBusy = true;
                try
                {
                    await Browser.OpenAsync(this.LinkTarget);
                }
                catch (Exception exception)
                {
                    // No Browser
                }

                this.IsBusy = false;
            }, (obj) => !this.IsBusy);
        }
    }
}
