/*
 * A content view whose XAML layout is compiled at build time and loaded when it is constructed.
 */
namespace LanreVik.Controls;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DiveSpotViewHorizontal : ContentView
{
    public DiveSpotViewHorizontal()
    {
        // Without this call, the view shows none of its XAML-declared content.
        InitializeComponent();
    }
}
