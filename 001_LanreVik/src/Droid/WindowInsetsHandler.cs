/*
 * Pads a view's top and bottom by the system bar insets while keeping its current left and right
 * padding, and returns the insets unconsumed for child views.
 */
using Android.Views;
using AndroidX.Core.Graphics;
using AndroidX.Core.View;

namespace LanreVik.Droid;

public class WindowInsetsHandler : Java.Lang.Object, IOnApplyWindowInsetsListener
{
	 public AndroidX.Core.View.WindowInsetsCompat OnApplyWindowInsets(Android.Views.View view, AndroidX.Core.View.WindowInsetsCompat insets)
     {
      var systemBars = insets.GetInsets(WindowInsetsCompat.Type.SystemBars());
      view.SetPadding(view.PaddingLeft, systemBars.Top, view.PaddingRight, systemBars.Bottom);
      return insets;
     }
}
