/*
 * Builds five star labels once, in the constructor, each with its own tap recognizer. UpdateStars
 * rewrites their text whenever the Rating property-changed callback runs. IsReadOnly defaults to
 * true, so taps do nothing until a page turns it off.
 */
namespace LanreVik.Controls;

/// <summary>
/// Five stars, as many filled as Rating. Unless IsReadOnly, tapping a star sets Rating to that
/// star's number, so a two-way binding hands the choice to the view model.
/// </summary>
public class RatingView : ContentView
{
    private const int MaximumRating = 5;

    public static readonly BindableProperty RatingProperty = BindableProperty.Create(nameof(Rating), typeof(int), typeof(RatingView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((RatingView)b).UpdateStars());

    public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(RatingView), true);

    public int Rating
    {
        get => (int)GetValue(RatingProperty);
        set => SetValue(RatingProperty, value);
    }

    public bool IsReadOnly
    {
        get => (bool)GetValue(IsReadOnlyProperty);
        set => SetValue(IsReadOnlyProperty, value);
    }

    private readonly List<Label> stars = new List<Label>();

    public RatingView()
    {
        var layout = new HorizontalStackLayout { Spacing = 2 };
        for (var i = 1; i <= MaximumRating; i++)
        {
            // A for loop shares one variable across iterations, so this copy gives each tap
            // handler its own star number from 1 to 5.
            var number = i;
            var star = new Label { FontSize = 18, TextColor = Color.FromArgb("#F5A623") };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                if (!IsReadOnly)
                {
                    Rating = number;
                }
            };
            star.GestureRecognizers.Add(tap);
            stars.Add(star);
            layout.Add(star);
        }

        Content = layout;
        // Needed for the first fill, because the default Rating of 0 raises no property-changed
        // callback.
        UpdateStars();
    }

    private void UpdateStars()
    {
        for (var i = 0; i < stars.Count; i++)
        {
            // Rating 3 fills indexes 0 to 2 and leaves 3 and 4 open; a value above 5 fills all
            // stars, and zero or less fills none.
            stars[i].Text = i < Rating ? "\u2605" : "\u2606";
        }
    }
}
