/*
 * Draws a header bar with an optional back button, a title and a like button, and sets their
 * visibility and colours from four bindable properties. Each property's change callback runs an
 * update method. The back, like and title updates then call ShowHideBar, which makes the bar
 * visible once any of those three has a value. IsTransparent switches between a transparent bar
 * with white icons and a white, shadowed bar with black text and icons, and also recolours the bar
 * text of the app's main NavigationPage. Taps run the bound command only when CanExecute(null)
 * returns true.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using ServiceStack;

namespace LanreVik.Controls;

public partial class TopBar : ContentView
{
    /// <summary>
    /// The default is true, and the change callback runs only when the value actually changes. So
    /// UpdateDisplay first runs when IsTransparent is set to false, and until then the colours set
    /// in the XAML apply.
    /// </summary>
    public static readonly BindableProperty IsTransparentProperty = BindableProperty.Create(
        propertyName: nameof(IsTransparent),
        returnType: typeof(bool),
        declaringType: typeof(DiveSpotCarouselView),
        defaultValue: true,
        BindingMode.TwoWay,
        propertyChanged: (b, o, n) =>
        {
            var bar = (TopBar)b;

            bar.UpdateDisplay();
        });

    public bool IsTransparent
    {
        get => (bool)GetValue(IsTransparentProperty);
        set => SetValue(IsTransparentProperty, value);
    }

    public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(
        propertyName: nameof(BackCommand),
        returnType: typeof(ICommand),
        declaringType: typeof(DiveSpotCarouselView),
        defaultValue: null,
        BindingMode.TwoWay,
        propertyChanged: (b, o, n) =>
        {
            var bar = (TopBar)b;

            bar.UpdateBackButton();
        });

    public ICommand BackCommand
    {
        get { return (ICommand)GetValue(BackCommandProperty); }
        set
        {
            SetValue(BackCommandProperty, value);

        }
    }

    private void UpdateBackButton()
    {
        // The back button needs both iOS and a command. For example, on Android it stays hidden
        // even when a BackCommand is bound.
        backButton.IsVisible = Device.RuntimePlatform == Device.iOS && BackCommand != null;
        ShowHideBar();
    }

    public static readonly BindableProperty LikeCommandProperty = BindableProperty.Create(
        propertyName: nameof(LikeCommand),
        returnType: typeof(ICommand),
        declaringType: typeof(DiveSpotCarouselView),
        defaultValue: null,
        BindingMode.TwoWay,
        propertyChanged: (b, o, n) =>
        {
            var bar = (TopBar)b;

            bar.UpdateLikeButton();
        });

    public ICommand LikeCommand
    {
        get { return (ICommand)GetValue(LikeCommandProperty); }
        set
        {
            SetValue(LikeCommandProperty, value);
        }
    }

    /// <summary>
    /// likeButtonBackground works as the heart's fill. When transparent, a liked heart is filled
    /// white and an unliked one is transparent. When opaque, a liked heart is black and an unliked
    /// one is white, the same colour as the bar background.
    /// </summary>
    private void UpdateLikeButton()
    {
        likeButton.IsVisible = LikeCommand != null;
        likeButtonBackground.IsVisible = LikeCommand != null;

        if (IsTransparent)
        {
            ((Microsoft.Maui.Controls.FontImageSource)likeButton.Source).Color = Colors.White;
            ((Microsoft.Maui.Controls.FontImageSource)likeButtonBackground.Source).Color = IsLiked ? Colors.White : Colors.Transparent;
        }
        else
        {
            ((Microsoft.Maui.Controls.FontImageSource)likeButton.Source).Color = Colors.Black;
            ((Microsoft.Maui.Controls.FontImageSource)likeButtonBackground.Source).Color = IsLiked ? Colors.Black : Colors.White;
        }

        ShowHideBar();
    }

    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        propertyName: nameof(Title),
        returnType: typeof(string),
        declaringType: typeof(DiveSpotCarouselView),
        defaultValue: "",
        BindingMode.TwoWay,
        propertyChanged: (b, o, n) =>
        {
            var bar = (TopBar)b;

            bar.UpdateTitle();
        });

    private void UpdateTitle()
    {
        titleLabel.Text = Title;

        ShowHideBar();
    }


    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }

    public static readonly BindableProperty IsLikedProperty = BindableProperty.Create(
        propertyName: nameof(IsLiked),
        returnType: typeof(bool),
        declaringType: typeof(DiveSpotCarouselView),
        defaultValue: true,
        BindingMode.TwoWay,
        propertyChanged: (b, o, n) =>
        {
            var bar = (TopBar)b;

            bar.UpdateLikeButton();
        });

    public bool IsLiked
    {
        get
        {
            return (bool)GetValue(IsLikedProperty);
        }
        set
        {
            SetValue(IsLikedProperty, value);
        }
    }

    /// <summary>
    /// InitializeComponent must run first, because it creates the named elements that the property
    /// callbacks and this constructor use.
    /// </summary>
    public TopBar()
    {
        InitializeComponent();

        // On iOS the bar is shown from the start. On other platforms it stays as the XAML sets it
        // until ShowHideBar finds content.
        if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
        {
            topBar.IsVisible = true;
        }
    }

    private void BackButton_Clicked(object sender, EventArgs e)
    {
        // Commands are invoked with a null parameter, so bound commands must not depend on one.
        if (BackCommand.CanExecute(null))
        {
            BackCommand.Execute(null);
        }
    }

    /// <summary>
    /// Besides this view, this recolours the app-wide NavigationPage bar text. It requires
    /// App.NavigationService.MainPage to be a NavigationPage, since the cast throws otherwise.
    /// </summary>
    public void UpdateDisplay()
    {
        if (IsTransparent)
        {
            // A transparent text colour hides the title while the label keeps its place in the
            // layout.
            titleLabel.TextColor = Colors.Transparent;
            topBar.BackgroundColor = Colors.Transparent;
            topBar.HasShadow = false;
            ((Microsoft.Maui.Controls.FontImageSource)backButton.Source).Color = Colors.White;
            ((Microsoft.Maui.Controls.NavigationPage)App.NavigationService.MainPage).BarTextColor = Colors.White;
            ((Microsoft.Maui.Controls.FontImageSource)likeButton.Source).Color = Colors.White;
            ((Microsoft.Maui.Controls.FontImageSource)likeButtonBackground.Source).Color = IsLiked ? Colors.White : Colors.Transparent;
        }
        else
        {
            titleLabel.TextColor = Colors.Black;
            topBar.BackgroundColor = Colors.White;
            topBar.HasShadow = true;
            ((Microsoft.Maui.Controls.FontImageSource)backButton.Source).Color = Colors.Black;
            ((Microsoft.Maui.Controls.NavigationPage)App.NavigationService.MainPage).BarTextColor = Colors.Black;
            ((Microsoft.Maui.Controls.FontImageSource)likeButton.Source).Color = Colors.Black;
            ((Microsoft.Maui.Controls.FontImageSource)likeButtonBackground.Source).Color = IsLiked ? Colors.Black : Colors.White;
        }
    }

    private void ShowHideBar()
    {
        // This only ever sets the bar visible; nothing here hides it again. Clearing the title or
        // commands later leaves the bar showing.
        if (BackCommand != null || !Title.IsNullOrEmpty() || LikeCommand != null)
        {
            topBar.IsVisible = true;
        }
    }

    private void LikeButton_Clicked(object sender, EventArgs e)
    {
        if (LikeCommand.CanExecute(null))
        {
            LikeCommand.Execute(null);
        }
    }
}
