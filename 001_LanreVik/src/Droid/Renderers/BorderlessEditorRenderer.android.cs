/*
 * Android editor renderer that replaces the native control's background with a transparent color
 * drawable, removing the default underline while leaving the editor otherwise unchanged.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using FFImageLoading.Maui;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;

namespace LanreVik.Droid.Renderers
{
	public class BorderlessEditorRenderer : EditorRenderer
	{
		public BorderlessEditorRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
		{
			base.OnElementChanged(e);
			// Control is null until a native view exists, so the background is replaced only once
			// there is one.
			if (Control != null)
			{
				Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
			}
		}
	}
}
