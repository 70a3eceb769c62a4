using Android.Content;
using LanreVik.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;

namespace LanreVik.Droid.Renderers
{
	/// <summary>
	/// Slider renderer that makes the track span the full width with no dividers or extra
	/// background.
	/// </summary>
	public class CustomSliderRenderer : SliderRenderer
	{
		public CustomSliderRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(
			ElementChangedEventArgs<Slider> e
		)
		{
			base.OnElementChanged(e);

			// If we're recycling, don't bother with the customizations
			if (e.OldElement != null || e.NewElement == null)
				return;

			// Remove the padding on each side of the thumb track
			Element.Margin = new Thickness(-15, 0, -15, 0);

			// Remove the white dividers on the thumb track (which
			// Android seems to use to show increment points)
			Control.SplitTrack = false;

			// Remove the background that protrudes outside of the track
			// for some reason
			Control.Background = null;
		}
	}
}
