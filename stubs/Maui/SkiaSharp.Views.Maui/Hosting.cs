// Stand-in for SkiaSharp.Views.Maui.Controls (not served here): the app only registers it. No
// view of the app draws with it, so there are no handlers to add.
using Microsoft.Maui.Hosting;

namespace SkiaSharp.Views.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}
