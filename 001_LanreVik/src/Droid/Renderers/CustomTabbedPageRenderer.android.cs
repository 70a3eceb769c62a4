/*
 * Tabbed page renderer that lays out its second child view as a square centered horizontally near
 * the bottom edge, sized from the page width, and pops the current tab back to its root page when
 * a tab is reselected. OnMeasure and OnLayout both address child index 1, so they rely on that
 * child existing.
 */
using System;
using Android.Content;
using Android.Views;
using LanreVik.Loc;
using LanreVik.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Google.Android.Material.Tabs;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat;
using Microsoft.Maui.Controls.Platform;
using AndroidColor = Android.Graphics.Color;

namespace LanreVik.Droid.Renderers
{
	public class CustomTabbedPageRenderer : TabbedPageRenderer, NavigationBarView.IOnItemReselectedListener, BottomNavigationView.IOnNavigationItemReselectedListener
	{
		public CustomTabbedPageRenderer(Context context) : base(context)
		{
		}

		private void Button_Click(object sender, EventArgs e)
		{
			(Element as MainPage).ShowAddDiveLog();
		}

		protected override void OnLayout(
			bool changed, int l,
			int t, int r,
			int b
		)
		{
			base.OnLayout(changed, l, t, r, b);

			// For example, l=0, r=1080 and b=2000 give halfPointX 540 and halfHeightButton 77
			// (integer division), so the child spans 463 to 617 across and 1816 to 1970 down: a
			// 154 pixel square ending 30 pixels above the bottom.
			var halfPointX = ((r - l) / 2) + l;
			var halfHeightButton = ((r - l) / 14);
			var rect1 = this.GetChildAt(1);

			rect1.Layout(
				halfPointX - halfHeightButton,
				b - halfHeightButton - halfHeightButton - 30,
                halfPointX + halfHeightButton,
				b - 30
			);
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// 
			// if we don't call this the button won't update structural changes, such
			// as hiding or moving the tab where it is
			// 
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			this.GetChildAt(1).Measure(widthMeasureSpec, heightMeasureSpec);
		}

        /// <summary>
        /// Runs when the selected tab is tapped again and empties that tab's navigation stack down
        /// to its root page.
        /// </summary>
        public async void OnNavigationItemReselected(IMenuItem item)
        {
            await ((TabbedPage)Element).CurrentPage.Navigation.PopToRootAsync();
        }

		protected override void SetTabIconImageSource(TabLayout.Tab tab, Android.Graphics.Drawables.Drawable icon)
		{
			base.SetTabIconImageSource(tab, icon);
		}
    }
}
