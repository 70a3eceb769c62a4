/*
 * Code-behind for a MAUI content page whose layout is declared in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using MauiPage = Microsoft.Maui.Controls.ContentPage;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InfoPage : MauiPage
{
    public InfoPage()
    {
        // Creates the XAML-declared controls and wires them to this page.
        InitializeComponent();
    }
}
