/*
 * Adds a Borderless step to the shared Entry and Picker handler mappers, so once RemoveBorders has
 * run, every such native view is drawn without the theme's background or tint.
 */
using LanreVik.Views;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;

using AActionMode = Android.Views.ActionMode;
using ARect = Android.Graphics.Rect;
using AView = Android.Views.View;
using ARectF = Android.Graphics.RectF;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Graphics;

namespace LanreVik.Handlers
{
	public static class FormHandler
	{
		public static void RemoveBorders()
		{
			EntryHandler.Mapper.AppendToMapping("Borderless", (handler, view) =>
			{
				// Removing the drawable, setting a transparent fill and clearing the tint list
				// together keep neither the theme background nor its tint color from drawing an
				// underline.
				handler.PlatformView.Background = null;
				handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
				handler.PlatformView.BackgroundTintList = ColorStateList.ValueOf(Colors.Transparent.ToAndroid());
			});


			PickerHandler.Mapper.AppendToMapping("Borderless", (handler, view) =>
			{
				handler.PlatformView.Background = null;
                handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                handler.PlatformView.BackgroundTintList = ColorStateList.ValueOf(Colors.Transparent.ToAndroid());
			});
		}
	}
}
