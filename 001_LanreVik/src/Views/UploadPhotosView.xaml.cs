/*
 * MAUI content view whose layout comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
namespace LanreVik.Views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UploadPhotosView : ContentView
{
	public UploadPhotosView()
	{
		// Builds the child controls declared in the XAML markup.
		InitializeComponent();
	}
}
