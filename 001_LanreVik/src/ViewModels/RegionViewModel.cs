using LanreVik.Models;
using LanreVik.Services;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;

namespace LanreVik.ViewModels
{
    /// <summary>
    /// A region: a discovery item tied to a territory, opened by its reference. Shows the region's
    /// name and the spots that lie in it, as the discovery page shows a discovery's spots.
    /// </summary>
    public class RegionViewModel : DiscoverySpotsViewModel
    {
        public override async Task Initialize(object parameter)
        {
            if (parameter is string reference)
            {
                var region = await DependencyService.Get<IBackendService>().GetDiscoveryItem(reference);
                await base.Initialize(new DiscoveryItem { Kind = DiscoveryItemKind.Region, Reference = reference, Title = region.Title });
            }
        }
    }
}
