/*
 * A MAUI content page whose layout comes from XAML compiled at build time, and whose constructor
 * only loads that markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views {
     [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class PersonalDetailsPage : global::Microsoft.Maui.Controls.ContentPage {
        public PersonalDetailsPage() {
            // If this call is left out, the XAML-defined controls are never built and the page
            // stays empty.
            this.InitializeComponent();
        }
    }
}
