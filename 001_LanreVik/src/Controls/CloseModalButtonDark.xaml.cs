/*
 * Code-behind for a XAML content view; its constructor loads the markup through
 * InitializeComponent.
 */
namespace LanreVik.Controls;

public partial class CloseModalButtonDark : ContentView
{
    public CloseModalButtonDark()
    {
        InitializeComponent();
    }
}
