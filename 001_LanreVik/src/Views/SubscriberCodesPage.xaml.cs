/*
 * Content page whose code-behind only builds the controls declared in its XAML markup.
 */
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class SubscriberCodesPage : ContentPage {
	public SubscriberCodesPage() {
        InitializeComponent();
	} 
}
