/*
 * One Image is created and kept as Content. Each change to ImageUrl rebuilds its source through
 * the property-changed callback, and the image is set to play animations.
 */
namespace LanreVik.Controls;

/// <summary>
/// Plays the animated weather picture at ImageUrl; no URL shows nothing.
/// </summary>
public class WeatherAnimation : ContentView
{
    public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(WeatherAnimation), null, propertyChanged: (b, o, n) => ((WeatherAnimation)b).UpdateImage());

    public string ImageUrl
    {
        get => (string)GetValue(ImageUrlProperty);
        set => SetValue(ImageUrlProperty, value);
    }

    private readonly Image image = new Image { Aspect = Aspect.AspectFit, IsAnimationPlaying = true };

    public WeatherAnimation()
    {
        Content = image;
    }

    private void UpdateImage()
    {
        // A non-empty text that is not an absolute URI makes new Uri throw UriFormatException.
        image.Source = string.IsNullOrEmpty(ImageUrl) ? null : ImageSource.FromUri(new Uri(ImageUrl));
    }
}
