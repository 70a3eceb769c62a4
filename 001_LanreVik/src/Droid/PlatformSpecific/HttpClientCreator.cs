/*
 * Registered through the dependency service, its constructor installs a global message handler
 * factory for the patched JSON client so every handler built shares one cookie jar and returns
 * redirects to the caller instead of following them.
 */
using System.Net;
using Android.Runtime;
using Android.Util;
using AndroidX.Core.View;
using LanreVik.Services;
using Javax.Security.Cert;
using ServiceStack;
using Xamarin.Android.Net;

[assembly: Microsoft.Maui.Controls.Dependency(typeof(LanreVik.Droid.PlatformSpecific.HttpClientCreator))]
namespace LanreVik.Droid.PlatformSpecific
{
	public class HttpClientCreator : IHttpClientCreator
	{
		public HttpClientCreator()
		{
			Log.Info(nameof(HttpClientCreator), "Instantiating HttpClientCreator");

            // The lambda reads this.Cookies each time a handler is built, so a replaced container
            // applies only to handlers built after the change.
            JsonHttpClientPatched.GlobalHttpMessageHandlerFactory = () => new AndroidMessageHandler
            {
                UseCookies = true,
				AllowAutoRedirect = false,
				CookieContainer = this.Cookies
			};
        }

		public CookieContainer Cookies { get; set; } = new CookieContainer();
	}
}
