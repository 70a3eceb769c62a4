/*
 * Code-behind for a MAUI page whose XAML is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FeedbackAndBugsPage : ContentPage
{
    public FeedbackAndBugsPage()
    {
        // Creates the XAML-declared controls, which stay unset until this call.
        InitializeComponent();
    }

    // Submit handled inside VM
}
