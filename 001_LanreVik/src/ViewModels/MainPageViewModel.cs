/*
 * Keeps a selected index that starts at zero and is written through the base class's SetProperty,
 * and gets an IBackendService from the MAUI DependencyService when it is built.
 */
using System.Threading.Tasks;
using LanreVik.Services;
using Microsoft.Maui.Controls;
using ServiceStack;

namespace LanreVik.ViewModels
{
    public class MainPageViewModel : BaseViewModel
    {
        private int selectedIndex  = 0;
        /// <summary>
        /// Ignores its parameter and returns an already completed task, so awaiting it finishes at
        /// once.
        /// </summary>
        public override Task Initialize(object parameter)
        {

            
            return Task.CompletedTask;
        }
        
        public int SelectedIndex {
            get
            {
                return selectedIndex;
            }
            set
            {
                SetProperty(ref selectedIndex, value);
            }
        }
        
        readonly IBackendService backend;

        public MainPageViewModel()
        {
            // The backend is fetched once, at construction.
            backend = (DependencyService.Get<IBackendService>());
        }
    }
}
