/*
 * Content view whose code-behind only loads its XAML-defined layout.
 */
using LanreVik.ViewModels;
using LanreVik.Resx;
using Microsoft.Maui.Controls;
namespace LanreVik.Views
{
    public partial class MapBanner : ContentView
    {
        public MapBanner()
        {
            InitializeComponent();
        }
    }
}
