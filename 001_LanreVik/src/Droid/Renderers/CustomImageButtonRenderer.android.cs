using System;
using Android.Content;
using FFImageLoading.Maui;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;

namespace LanreVik.Droid.Renderers
{
	public class CustomImageButtonRenderer : ImageButtonRenderer
	{
		public CustomImageButtonRenderer(
			Context context
		) : base(
			context
		)
		{
		}

		protected override void OnElementChanged(
			ElementChangedEventArgs<ImageButton> e
		)
		{
			base.OnElementChanged(e);

			// Runs only for a freshly attached element, not when the renderer is reused or
			// detached.
			if (e.OldElement != null || e.NewElement == null)
				return;

			try
			{
				// Only buttons with no background color or a fully transparent one get the
				// borderless ripple, so buttons with a visible color keep it.
				if (Element.BackgroundColor == null || Element.BackgroundColor.Alpha <= 0)
				{
					try
					{
						var value = new Android.Util.TypedValue();
						// Resolves the theme's borderless selectable background, giving touch
						// feedback without a visible box.
						Context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackgroundBorderless, value, true);
						this.SetBackgroundResource(value.ResourceId);
					}
					catch (Exception ex)
					{
						System.Console.WriteLine(ex.Message);
					}
				}
			}
			catch
			{
				System.Console.WriteLine("Error setting background");
			}
		}
	}
}
