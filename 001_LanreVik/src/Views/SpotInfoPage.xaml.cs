/*
 * Code-behind for a XAML page; construction only loads the page's markup.
 */
using LanreVik.Controls;
using LanreVik.Resx;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class SpotInfoPage
{
    public SpotInfoPage()
    {
        // Builds the XAML-declared elements; anything added later must come after this.
        InitializeComponent();
    }
}
