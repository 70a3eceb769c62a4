/*
 * Holds a models SpotInfo for binding. Initialize replaces it only when given that type; otherwise
 * the empty default instance stays.
 */
using LanreVik.Models;
using LanreVik.Utility;

namespace LanreVik.ViewModels
{
    public class SpotInfoViewModel : BaseViewModel
    {
        SpotInfo spotInfo = new SpotInfo();

        public SpotInfo SpotInfo
        {
            get => spotInfo;
            set => SetProperty(ref spotInfo, value);
        }

        public override async Task Initialize(object parameter)
        {
            if (parameter is SpotInfo info)
            {
                SpotInfo = info;
            }

            await Task.CompletedTask;
        }
    }
}
