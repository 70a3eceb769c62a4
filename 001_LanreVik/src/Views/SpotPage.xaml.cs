/*
 * Builds the dive spot page in code, binding a scrolling layout with unlocked and
 * subscriber-locked sections to a SpotViewModel.
 */
using LanreVik.Behaviors;
using LanreVik.Controls;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using LanreVik.Services;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SpotPage : ContentPage
{
    private SpotViewModel spotViewModel;
    private TopBar topBar;

    public SpotPage()
    {
        InitializeComponent();
    }

    private static object StaticResource(string key) => Application.Current.Resources[key];

    private static BoxView Separator() => new BoxView
    {
        BackgroundColor = Color.FromArgb("#E4E4E4"),
        HeightRequest = 1
    };

    /// <summary>
    /// The view model is created first because bindings with an explicit source capture it. The top
    /// bar is added last so it draws over the scroll view.
    /// </summary>
    private void InitializeComponent()
    {
        spotViewModel = new SpotViewModel();
        topBar = new TopBar();

        NavigationPage.SetHasNavigationBar(this, false);
        BindingContext = spotViewModel;

        var premiumColor = Color.FromArgb("#028FCD");

        var mainGrid = new Grid
        {
            Margin = DeviceInfo.Platform == DevicePlatform.iOS
                ? new Thickness(0, -64, 0, 0)
                : new Thickness(0)
        };

        var scrollView = new ScrollView { BackgroundColor = Colors.White };
        var scrolledBehavior = new EventToCommandBehavior();
        scrolledBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "ScrolledCommand");
        scrolledBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Scrolled");
        scrollView.Behaviors.Add(scrolledBehavior);

        var contentStack = new VerticalStackLayout { Margin = 0, Padding = 0 };

        // Header with spot images and tag
        var headerGrid = new Grid();
        var headerCarousel = new DiveSpotCarouselView { HeightRequest = 200 };
        headerCarousel.SetBinding(DiveSpotCarouselView.ImagesProperty, "Images");
        headerGrid.Children.Add(headerCarousel);

        var tagFrame = new Frame
        {
            Padding = 8,
            CornerRadius = 10,
            HasShadow = false,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.EndAndExpand
        };
        tagFrame.SetValue(VisualElement.BackgroundColorProperty, StaticResource("AlertColor"));
        tagFrame.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("Tag", converter: (IValueConverter)StaticResource("StringNotNullOrEmptyConverter")));
        var tagLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
            HorizontalOptions = LayoutOptions.Center,
            TextColor = Colors.White,
            TextTransform = TextTransform.Uppercase
        };
        tagLabel.SetBinding(Label.TextProperty, "Tag");
        tagFrame.Content = tagLabel;
        headerGrid.Children.Add(tagFrame);
        contentStack.Children.Add(headerGrid);

        // Title, location, rating and difficulty
        var titleSection = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = 15,
            Spacing = 25
        };
        var titleStack = new StackLayout();

        var nameLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 20,
            TextColor = Colors.Black
        };
        nameLabel.SetBinding(Label.TextProperty, "Spot.Name");
        titleStack.Children.Add(nameLabel);

        var locationLabel = new Label
        {
            Margin = new Thickness(0, -5, 0, 0),
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
        };
        locationLabel.SetBinding(Label.TextProperty, "Spot.Location");
        locationLabel.SetValue(Label.TextColorProperty, StaticResource("IconColor"));
        titleStack.Children.Add(locationLabel);

        var ratingStack = new StackLayout
        {
            Spacing = 8,
            Orientation = StackOrientation.Horizontal
        };
        var ratingView = new RatingView();
        Grid.SetColumn(ratingView, 0);
        ratingView.SetBinding(RatingView.RatingProperty, "Spot.Rating");
        ratingStack.Children.Add(ratingView);

        var difficultyLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
        };
        difficultyLabel.SetBinding(VisualElement.IsVisibleProperty, "HasDifficulty");
        difficultyLabel.SetBinding(Label.TextProperty, "Difficulty");
        difficultyLabel.SetValue(Label.TextColorProperty, StaticResource("IconColor"));
        ratingStack.Children.Add(difficultyLabel);

        var difficultyMarker = new Label
        {
            Margin = new Thickness(-2, -2, 0, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            Text = "▲",
            VerticalTextAlignment = TextAlignment.Start
        };
        difficultyMarker.SetBinding(VisualElement.IsVisibleProperty, "HasDifficulty");
        difficultyMarker.SetBinding(Label.TextColorProperty, "DifficultyColor");
        ratingStack.Children.Add(difficultyMarker);

        titleStack.Children.Add(ratingStack);
        titleSection.Children.Add(titleStack);
        titleSection.Children.Add(Separator());
        contentStack.Children.Add(titleSection);

        // Loading indicator
        var loadingIndicator = new ActivityIndicator
        {
            IsRunning = true,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };
        loadingIndicator.SetValue(ActivityIndicator.ColorProperty, StaticResource("GradientStartColor"));
        loadingIndicator.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsLoaded", converter: (IValueConverter)StaticResource("NegateBooleanConverter")));
        contentStack.Children.Add(loadingIndicator);

        var loadedStack = new StackLayout();
        loadedStack.SetBinding(VisualElement.IsVisibleProperty, "IsLoaded");

        // Unlocked content
        var unlockedStack = new StackLayout { Padding = 15, Spacing = 25 };
        unlockedStack.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsLocked", converter: (IValueConverter)StaticResource("NegateBooleanConverter")));

        var logStack = new StackLayout { Spacing = 15 };
        var recentDiveLogView = new RecentDiveLogView { HeightRequest = 250 };
        recentDiveLogView.SetBinding(BindableObject.BindingContextProperty, "RecentDiveLogViewModel");
        logStack.Children.Add(recentDiveLogView);

        var logDiveButton = new Button
        {
            Margin = new Thickness(0, 16, 0, 4),
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.LogYourDive,
            TextColor = Colors.White
        };
        logDiveButton.SetValue(VisualElement.BackgroundColorProperty, StaticResource("GradientStartColor"));
        logDiveButton.SetBinding(Button.CommandProperty, "LogDiveCommand");
        logDiveButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        logStack.Children.Add(logDiveButton);

        var logBookButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.MyLogBook
        };
        logBookButton.SetValue(Button.BorderColorProperty, StaticResource("GradientStartColor"));
        logBookButton.SetBinding(Button.CommandProperty, "ShowLogsCommand");
        logBookButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        logBookButton.SetValue(Button.TextColorProperty, StaticResource("GradientStartColor"));
        logStack.Children.Add(logBookButton);
        unlockedStack.Children.Add(logStack);

        unlockedStack.Children.Add(Separator());

        var spotCircumstances = new SpotCircumstances();
        spotCircumstances.SetBinding(BindableObject.BindingContextProperty, "SpotCircumstancesViewModel");
        unlockedStack.Children.Add(spotCircumstances);

        // Tides
        var tidesStack = new StackLayout { Margin = 0, Padding = 0 };
        tidesStack.SetBinding(VisualElement.IsVisibleProperty, "ShowTides");
        tidesStack.Children.Add(Separator());
        tidesStack.Children.Add(new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Text = AppResources.TidalInformation,
            TextColor = Colors.Black
        });
        tidesStack.Children.Add(new TidalInformationView());

        var tidePlannerButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.OpenTidePlanner
        };
        tidePlannerButton.SetValue(Button.BorderColorProperty, StaticResource("GradientStartColor"));
        tidePlannerButton.SetBinding(Button.CommandProperty, "ShowTidePlannerCommand");
        tidePlannerButton.SetValue(Button.TextColorProperty, StaticResource("GradientStartColor"));
        tidesStack.Children.Add(tidePlannerButton);
        unlockedStack.Children.Add(tidesStack);

        unlockedStack.Children.Add(Separator());

        // Description
        var descriptionStack = new StackLayout { Spacing = 15 };
        descriptionStack.Children.Add(new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Text = AppResources.SpotDescription,
            TextColor = Colors.Black
        });

        var descriptionLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
            MaxLines = 6,
            TextColor = Colors.Black
        };
        descriptionLabel.SetBinding(Label.TextProperty, "Description");
        descriptionStack.Children.Add(descriptionLabel);

        var moreInfoButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderColor = Colors.Black,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.MoreAboutThisSpot,
            TextColor = Colors.Black
        };
        moreInfoButton.SetBinding(Button.CommandProperty, "ShowInfoCommand");
        moreInfoButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        descriptionStack.Children.Add(moreInfoButton);
        unlockedStack.Children.Add(descriptionStack);

        unlockedStack.Children.Add(Separator());

        // Maps and location
        var mapsStack = new StackLayout { Spacing = 15 };
        mapsStack.Children.Add(new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Text = AppResources.DiveMapsAndLocation,
            TextColor = Colors.Black
        });

        var mapsView = new DiveSpotMapsView();
        mapsView.SetBinding(DiveSpotMapsView.LocationProperty, "Location");
        mapsView.SetBinding(DiveSpotMapsView.MapsProperty, "Maps");
        mapsStack.Children.Add(mapsView);

        var addressGrid = new Grid { Margin = 0 };
        addressGrid.RowDefinitions.Add(new RowDefinition());
        addressGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        addressGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(2, GridUnitType.Star)));

        var addressCaption = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
            Text = AppResources.Address,
            TextColor = Color.FromArgb("#333333")
        };
        Grid.SetRow(addressCaption, 0);
        addressGrid.Children.Add(addressCaption);

        var addressLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label))
        };
        Grid.SetColumn(addressLabel, 1);
        addressLabel.SetBinding(Label.TextProperty, "SpotCircumstancesViewModel.SpotDetails.Address");
        addressLabel.SetValue(Label.TextColorProperty, StaticResource("IconColor"));
        addressGrid.Children.Add(addressLabel);
        mapsStack.Children.Add(addressGrid);

        var navigationButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderColor = Colors.Black,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.StartRouteNavigation,
            TextColor = Colors.Black
        };
        navigationButton.SetBinding(Button.CommandProperty, "StartNavigationCommand");
        navigationButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        mapsStack.Children.Add(navigationButton);

        var copyLocationButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderColor = Colors.Black,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.CopyLocation,
            TextColor = Colors.Black
        };
        copyLocationButton.SetBinding(Button.CommandProperty, "CopyLocationCommand");
        copyLocationButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        mapsStack.Children.Add(copyLocationButton);
        unlockedStack.Children.Add(mapsStack);

        // Spot photography
        var photosStack = new StackLayout { Spacing = 15 };
        photosStack.Children.Add(Separator());
        photosStack.Children.Add(new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Text = AppResources.DiveSpotPhotography,
            TextColor = Colors.Black
        });
        var photosCarousel = new DiveSpotCarouselView { HeightRequest = 230 };
        photosCarousel.SetBinding(DiveSpotCarouselView.ImagesProperty, "Photos");
        photosStack.Children.Add(new Border
        {
            Padding = 0,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10, 10, 10, 10) },
            Content = photosCarousel
        });
        unlockedStack.Children.Add(photosStack);

        // Log photos
        var logPhotosStack = new StackLayout { Spacing = 15 };
        logPhotosStack.Children.Add(Separator());
        logPhotosStack.Children.Add(new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            Text = AppResources.LogPhotos,
            TextColor = Colors.Black
        });
        var logPhotosCarousel = new DiveSpotCarouselView { HeightRequest = 230 };
        logPhotosCarousel.SetBinding(DiveSpotCarouselView.ImagesProperty, "LogPhotos");
        logPhotosStack.Children.Add(new Border
        {
            Padding = 0,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10, 10, 10, 10) },
            Content = logPhotosCarousel
        });
        unlockedStack.Children.Add(logPhotosStack);

        unlockedStack.Children.Add(Separator());

        var editSpotButton = new Button
        {
            Margin = 0,
            BackgroundColor = Colors.White,
            BorderColor = Colors.Black,
            BorderWidth = 1,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.EditSpot,
            TextColor = Colors.Black
        };
        editSpotButton.SetBinding(Button.CommandProperty, "EditSpotCommand");
        editSpotButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        unlockedStack.Children.Add(editSpotButton);

        unlockedStack.Children.Add(new BoxView
        {
            Margin = new Thickness(-15, 0, -15, 0),
            BackgroundColor = Color.FromArgb("#E4E4E4"),
            HeightRequest = 7
        });

        // Nearby spots and shops
        var nearbySpotsView = new NearbySpotsView();
        nearbySpotsView.SetBinding(BindableObject.BindingContextProperty,
            new Binding("NearbySpotsViewModel", source: spotViewModel));
        unlockedStack.Children.Add(nearbySpotsView);

        unlockedStack.Children.Add(Separator());

        var nearbyShopsView = new NearbyShopsView();
        nearbyShopsView.SetBinding(BindableObject.BindingContextProperty,
            new Binding("NearbyShopsViewModel", source: spotViewModel));
        unlockedStack.Children.Add(nearbyShopsView);

        var premiumBannerStack = new StackLayout();
        premiumBannerStack.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("ShowPremiumBanner", source: spotViewModel));
        premiumBannerStack.Children.Add(Separator());
        premiumBannerStack.Children.Add(new PremiumBanner());
        unlockedStack.Children.Add(premiumBannerStack);

        loadedStack.Children.Add(unlockedStack);

        // Locked content
        var lockedStack = new StackLayout
        {
            Margin = new Thickness(0, -15, 0, 0),
            Padding = 15,
            Spacing = 25
        };
        lockedStack.SetBinding(VisualElement.IsVisibleProperty, "IsLocked");

        var lockedPreviewGrid = new Grid();
        var lockedDiveLogView = new RecentDiveLogView { HeightRequest = 250 };
        lockedDiveLogView.SetBinding(BindableObject.BindingContextProperty,
            new Binding("RecentDiveLogViewModel", source: spotViewModel));
        lockedPreviewGrid.Children.Add(lockedDiveLogView);
        lockedPreviewGrid.Children.Add(new StackLayout { HeightRequest = 300 });

        var fadeBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
        fadeBrush.GradientStops.Add(new GradientStop { Offset = 0f, Color = Colors.Transparent });
        fadeBrush.GradientStops.Add(new GradientStop { Offset = 0.5f, Color = Colors.White });
        fadeBrush.GradientStops.Add(new GradientStop { Offset = 1f, Color = Colors.White });
        lockedPreviewGrid.Children.Add(new Frame
        {
            Margin = new Thickness(-15, 0, -15, 0),
            Padding = 0,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Background = fadeBrush
        });
        lockedStack.Children.Add(lockedPreviewGrid);

        var subscriberOnlyStack = new StackLayout
        {
            Margin = new Thickness(0, -200, 0, 0),
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };

        var premiumIcon = new FontImageSource
        {
            Glyph = "\uE897",
            Size = 25,
            Color = premiumColor
        };
        premiumIcon.SetValue(FontImageSource.FontFamilyProperty, StaticResource("MaterialFont"));
        var premiumImage = new Microsoft.Maui.Controls.Image
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Source = premiumIcon
        };
        premiumImage.SetBinding(VisualElement.IsVisibleProperty, "IsPremium");
        subscriberOnlyStack.Children.Add(premiumImage);

        var subscriberOnlyLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            HorizontalOptions = LayoutOptions.Center,
            Text = AppResources.SubscriberOnly,
            TextColor = premiumColor,
            VerticalOptions = LayoutOptions.Center
        };
        var subscribeCodeTap = new TapGestureRecognizer();
        subscribeCodeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowSubscribeCodeCommand");
        subscriberOnlyLabel.GestureRecognizers.Add(subscribeCodeTap);
        subscriberOnlyStack.Children.Add(subscriberOnlyLabel);
        lockedStack.Children.Add(subscriberOnlyStack);

        var subscribeButton = new Button
        {
            Padding = new Thickness(15, 15, 15, 15),
            BackgroundColor = premiumColor,
            CornerRadius = 10,
            FontSize = 16,
            Text = AppResources.SubscribeNow,
            TextColor = Colors.White
        };
        subscribeButton.SetBinding(Button.CommandProperty, "ShowSubscribePageCommand");
        subscribeButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        lockedStack.Children.Add(subscribeButton);

        var lockedLogDiveButton = new Button
        {
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            Text = AppResources.LogYourDive,
            TextColor = Colors.White
        };
        lockedLogDiveButton.SetValue(VisualElement.BackgroundColorProperty, StaticResource("GradientStartColor"));
        lockedLogDiveButton.SetBinding(Button.CommandProperty, "LogDiveCommand");
        lockedLogDiveButton.SetValue(Button.FontFamilyProperty, StaticResource("BoldFont"));
        lockedStack.Children.Add(lockedLogDiveButton);

        loadedStack.Children.Add(lockedStack);
        contentStack.Children.Add(loadedStack);

        scrollView.Content = contentStack;
        mainGrid.Children.Add(scrollView);

        // Top bar
        topBar.SetBinding(TopBar.TitleProperty, "Spot.Name");
        topBar.SetBinding(TopBar.BackCommandProperty, "BackCommand");
        topBar.SetBinding(TopBar.IsLikedProperty, "IsSaved");
        topBar.SetBinding(TopBar.IsTransparentProperty, "TopBarTransparent");
        topBar.SetBinding(TopBar.LikeCommandProperty, "SaveCommand");
        topBar.VerticalOptions = LayoutOptions.Start;
        mainGrid.Children.Add(topBar);

        Content = mainGrid;
    }
}
