/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
namespace LanreVik.Views;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class LanguagePage : ContentPage
{
	public LanguagePage()
	{
		// Loads the controls declared in XAML; without this call the page stays blank.
		InitializeComponent();
	}
}
