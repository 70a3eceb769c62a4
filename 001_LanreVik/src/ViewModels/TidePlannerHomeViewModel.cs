/*
 * Backs the tide planner entry on a home screen with two commands. One navigates to the tide
 * planner page; the other broadcasts HideTidePlanner so a subscriber can remove the entry.
 */
using Microsoft.Maui.Controls;
using System;
using System.Windows.Input;

namespace LanreVik.ViewModels
{
    public class TidePlannerHomeViewModel : BaseViewModel
    {
        public ICommand ShowTidePlannerCommand
        {
            get
            {
                return new Command<object>(async (x) =>
                {
                    IsBusy = true;
                    await App.NavigationService.NavigateTo("TidePlannerPage");
                    IsBusy = false;
                }, (obj) => !IsBusy);
            }
        }

        public ICommand HideTidePlannerCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;
                    // Sent with this view model as sender; subscribers registered for this sender
                    // type and key receive it.
                    MessagingCenter.Send(this, Utility.MessageTypes.HideTidePlanner);
                    IsBusy = false;
                }, () => !IsBusy);
            }
        }
    }
}
