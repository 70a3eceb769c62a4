/*
 * Builds the view for one certification chip in a list on the edit-profile page. The chip is a
 * rounded frame holding a label and a small remove button. The label and the remove button both
 * bind to the item itself. Tapping the button runs the page view model's
 * RemoveCertificationCommand with that item as its parameter. `root` must be set before
 * LoadDataTemplate is called, because both the font lookup and the view-model lookup go through
 * it.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanreVik.Views
{
    public partial class EditProfilePage : global::Microsoft.Maui.Controls.ContentPage
    {
        private sealed partial class CertificationItemTemplate
        {
            // The page the template's items live on: its resources and named view model.
            internal object root;

            internal object LoadDataTemplate()
            {
                // One colour serves as both the chip background and the icon's background, so the
                // button blends into the chip.
                var chipColor = Color.FromRgb(0x7B, 0x84, 0x99);

                var certificationLabel = new Label
                {
                    TextColor = Colors.White,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                object normalFont = null;
                // The page's own resources are checked first and the application resources second;
                // if neither holds "NormalFont", null is applied.
                if (!(root is VisualElement rootElement && rootElement.Resources.TryGetValue("NormalFont", out normalFont)))
                    Application.Current?.Resources.TryGetValue("NormalFont", out normalFont);
                certificationLabel.SetValue(Label.FontFamilyProperty, normalFont);
                // "." binds to the whole binding context, i.e. the list item.
                certificationLabel.SetBinding(Label.TextProperty, new Binding("."));

                var removeTap = new TapGestureRecognizer();
                removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                // The command source is looked up by name once, when the template is loaded, not
                // on each binding change.
                removeTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("RemoveCertificationCommand", source: (root as Element)?.FindByName<object>("editProfileViewModel")));

                var removeIcon = new FontImageSource
                {
                    Glyph = "\uE14C",
                    Size = 12d,
                    Color = Colors.White
                };
                // Bound dynamically, so the icon's font follows later changes to the
                // "MaterialFont" resource.
                removeIcon.SetDynamicResource(FontImageSource.FontFamilyProperty, "MaterialFont");

                var iconGrid = new Grid
                {
                    WidthRequest = 20d,
                    HeightRequest = 20d,
                    BackgroundColor = chipColor
                };
                iconGrid.Children.Add(new Image { Source = removeIcon });

                var removeFrame = new Frame
                {
                    Padding = new Thickness(0d),
                    CornerRadius = 20f,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 20d,
                    Margin = new Thickness(8d, 0d, 0d, 0d),
                    WidthRequest = 20d,
                    Content = iconGrid
                };
                // The recognizer sits on the frame, so the whole 20×20 area accepts taps.
                removeFrame.GestureRecognizers.Add(removeTap);

                var chipLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0d)
                };
                chipLayout.Children.Add(certificationLabel);
                chipLayout.Children.Add(removeFrame);

                var chipFrame = new Frame
                {
                    HasShadow = false,
                    BackgroundColor = chipColor,
                    Padding = new Thickness(12d),
                    Margin = new Thickness(5d, 5d, 0d, 0d),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    CornerRadius = 10f,
                    Content = chipLayout
                };

                // Each call builds and returns a new, separate view tree.
                return chipFrame;
            }
        }
    }
}
