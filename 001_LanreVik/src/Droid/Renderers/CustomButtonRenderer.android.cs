/*
 * Android button renderer that turns off the platform's automatic upper-casing, so button text
 * appears as written, and reapplies the element's text color to the native control.
 */
using Android.Content;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat;
using Microsoft.Maui.Controls.Platform;

namespace LanreVik.Droid.Renderers
{
	public class CustomButtonRenderer : Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat.ButtonRenderer
	{
		public CustomButtonRenderer(
			Context context
		) : base(
			context
		)
		{
		}

		protected override void OnElementChanged(
			ElementChangedEventArgs<Button> e
		)
		{
			base.OnElementChanged(e);

			Control.SetAllCaps(false);

			// With no text color set, the native default color is left in place.
			if (e.NewElement != null && e.NewElement.TextColor != null)
			{
				Control.SetTextColor(e.NewElement.TextColor.ToAndroid());
			}
		}
	}
}
