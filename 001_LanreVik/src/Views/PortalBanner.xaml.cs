/*
 * Shows a single white, rounded button styled from application resources. The button runs
 * ShowPrePortalPageCommand from a PortalBannerViewModel that the view creates itself.
 */
namespace LanreVik.Views;

public class PortalBanner : ContentView
{
	public PortalBanner()
	{
		var button = new Button
		{
			Text = Resx.AppResources.AddDiveSpot,
			FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
			FontFamily = (string)Application.Current.Resources["DemiBoldFont"],
			CornerRadius = 10,
			BackgroundColor = Colors.White,
			TextColor = (Color)Application.Current.Resources["GradientStartColor"],
			BorderColor = (Color)Application.Current.Resources["GradientStartColor"],
			BorderWidth = 3,
		};
		button.SetBinding(Button.CommandProperty, new Binding("ShowPrePortalPageCommand"));
		Content = button;

		// The button's binding works because the content inherits this context.
		BindingContext = new ViewModels.PortalBannerViewModel();
	}
}
