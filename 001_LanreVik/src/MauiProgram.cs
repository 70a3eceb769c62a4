#if ANDROID
using Android.App;
using Android.Content.Res;
#endif
using FFImageLoading.Maui;
#if ANDROID
using Java.Security;
using Javax.Net.Ssl;
#endif
using Microsoft.Maui.Controls.Hosting;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Hosting;
#endif
using LanreVik.Controls;
#if ANDROID
using LanreVik.Droid.PlatformSpecific;
#endif
using LanreVik.Services;
#if ANDROID
using LanreVik.Droid.Renderers;
using LanreVik.Handlers;
#endif
using Controls.UserDialogs.Maui;
using Plugin.LatestVersion;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Plugin.StoreReview;
using System.Net.Security;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Core;
using SkiaSharp.Views.Maui.Controls.Hosting;
#if ANDROID
using Xamarin.Android.Net;
#endif
using Microsoft.Maui.Storage;
using Microsoft.Maui.LifecycleEvents;

namespace LanreVik
{
	public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();

#if ANDROID
            // This is registered before Build so the single shared instance is already available
            // when pages resolve IHttpClientCreator through DependencyService.
            DependencyService.RegisterSingleton<IHttpClientCreator>(new HttpClientCreator());
            // This runs before any page is built, so the border removal applies to every input
            // field created afterwards.
            FormHandler.RemoveBorders();
#endif

            return builder
                .UseMauiCommunityToolkit()
                .UseFFImageLoading()
                .UseUserDialogs(true, () => { })
                .UseMauiApp<App>()
#if ANDROID
                .UseMauiCompatibility()
#endif
                .UseSkiaSharp()
                .ConfigureFonts(fonts =>
                {
                    // The second argument is the alias that FontFamily values refer to; renaming
                    // an alias breaks every lookup by the old name, and each file name must match
                    // a bundled font asset.
                    fonts.AddFont("impact.ttf", "Impact");
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                    fonts.AddFont("Avenir-Next.ttf", "NormalFont");
                    fonts.AddFont("Avenir-Next-Bold.ttf", "BoldFont");
                    fonts.AddFont("AvenirNext-DemiBold.ttf", "DemiBoldFont");
                    fonts.AddFont("MaterialIcons-Regular.ttf", "MaterialFont");
                    fonts.AddFont("MaterialIconsOutlined-Regular.otf", "MaterialFontOutlined");
                    fonts.AddFont("MaterialIconsRound-Regular.otf", "MaterialFontRounded");
                })
                .ConfigureEssentials(
                   essentials =>
                   {
                       // Version tracking is started here at launch so the version history is
                       // recorded before any page queries it.
                       essentials.UseVersionTracking();
                   })
#if ANDROID
                .ConfigureMauiHandlers(handlers => {
                    handlers.AddCompatibilityRenderer(typeof(AdvancedFrame), typeof(AdvancedFrameRendererDroid));
                    // Mapping a built-in control type replaces its default handler for every
                    // instance in the app, not only for custom subclasses.
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.DatePicker), typeof(BorderlessDatePickerRenderer));
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.Editor), typeof(BorderlessEditorRenderer));
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.Button), typeof(CustomButtonRenderer));
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.ImageButton), typeof(CustomImageButtonRenderer));
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.Slider), typeof(CustomSliderRenderer));
                    handlers.AddCompatibilityRenderer(typeof(Microsoft.Maui.Controls.TabbedPage), typeof(CustomTabbedPageRenderer));
                })
#endif
                .Build();
        }
    }
}
