/*
 * Renders the date picker with a transparent background, replacing the native control's default
 * background drawable.
 */
namespace LanreVik.Droid.Renderers
{
	using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Platform;
	using Microsoft.Maui.Controls.Compatibility.Platform.Android;


	public class BorderlessDatePickerRenderer : DatePickerRenderer
	{
		public BorderlessDatePickerRenderer(Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
		{
			base.OnElementChanged(e);

			// Control can be null when no native view has been created, so the background is only
			// replaced once it exists.
			if (this.Control != null)
			{
				this.Control.Background = new ColorDrawable(Color.Transparent);
			}
		}
	}
}
