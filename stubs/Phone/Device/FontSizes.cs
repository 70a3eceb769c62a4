// Stand-in for the named font sizes (Body, Medium, Large, ...) a phone's platform hands MAUI;
// plain net10.0 has none.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace LanreVik.Phone;

public sealed class FontSizes : IFontNamedSizeService
{
    /// <summary>
    /// Registers the sizes where MAUI looks them up.
    /// </summary>
    public static void Install() => DependencyService.RegisterSingleton<IFontNamedSizeService>(new FontSizes());

    // Android's sizes, in device-independent units.
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 14,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Body => 16,
        NamedSize.Header => 96,
        NamedSize.Title => 24,
        NamedSize.Subtitle => 16,
        NamedSize.Caption => 12,
        _ => 14,
    };
}
