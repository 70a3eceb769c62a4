/*
 * Supplies what the view models share: a busy flag published through the inherited SetProperty
 * notification, and a virtual Initialize hook for navigation parameters. It also has commands that
 * raise the flag around app-wide navigation calls.
 */
using Microsoft.Maui.Controls;
using Controls.UserDialogs.Maui;
using ServiceStack;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using LanreVik.Services;
using LanreVik.Models;

namespace LanreVik.ViewModels
{
    public class BaseViewModel : PropertyChangeAware
    {
        bool isBusy;
        /// <summary>
        /// Falls back to a MockDataStore when no IDataStore&lt;Item&gt; is registered.
        /// </summary>
        public IDataStore<Item> DataStore => DependencyService.Get<IDataStore<Item>>() ?? new MockDataStore();
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                SetProperty(ref isBusy, value);
            }
        }

        public INavigation Navigation { get; }

        /// <summary>
        /// Subclasses override this to receive the object passed on navigation; the default does
        /// nothing.
        /// </summary>
        public virtual Task Initialize(object parameter)
        {
            return Task.CompletedTask;
        }

        protected IUserDialogs Dialogs => DesignMode.IsDesignModeEnabled ? null : UserDialogs.Instance;
        
        public ICommand BackCommand => new Command(async () =>
        {
            IsBusy = true;

            await App.NavigationService.GoBack();
            
            IsBusy = false;
        },
        () => !IsBusy);

        public ICommand PopModalCommand => new Command(async () =>
        {
            IsBusy = true;

            await App.NavigationService.PopModal();
            
            IsBusy = false;
        },
        () => !IsBusy);
    }
}
