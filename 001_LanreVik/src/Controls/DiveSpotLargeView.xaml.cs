/*
 * MAUI content view whose constructor builds its layout from the paired XAML.
 */
using Microsoft.Maui.Controls;

namespace LanreVik.Controls;

public partial class DiveSpotLargeView : ContentView
{
    public DiveSpotLargeView()
    {
        InitializeComponent();
    }
}
