/*
 * Builds the edit-profile page's view tree in code: a header with photo and name, counters,
 * buttons, a description and a wrapping certification list. Every shown value and tap command
 * binds by name to the EditProfileViewModel set as BindingContext.
 */
using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using LanreVik.Resx;
using LanreVik.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
[XamlFilePath("Views/EditProfilePage.xaml")]
public partial class EditProfilePage : ContentPage
{
    /// <summary>
    /// The attributes tell nullable analysis that this method assigns editProfileViewModel and sb,
    /// so it must run before either field is read.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(editProfileViewModel))]
    [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(sb))]
    private void InitializeComponent()
    {
        static object Resource(string key) => Application.Current.Resources[key];

        editProfileViewModel = new EditProfileViewModel();
        sb = new StatusBarBehavior
        {
            StatusBarColor = Colors.Transparent,
            StatusBarStyle = StatusBarStyle.LightContent
        };

        var nameScope = Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new Microsoft.Maui.Controls.Internals.NameScope();
        Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("editProfileViewModel", editProfileViewModel);
        nameScope.RegisterName("sb", sb);

        NavigationPage.SetHasNavigationBar(this, false);
        BindingContext = editProfileViewModel;
        Behaviors.Add(sb);

        var rootMargin = new OnPlatform<Thickness>();
        rootMargin.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = new Thickness(0, -64, 0, 0) });
        rootMargin.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = new Thickness(0, 0, 0, 0) });
        rootMargin.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = new Thickness(0, 0, 0, 0) });

        // Header with profile photo, name and edit buttons
        var headerImage = new Image
        {
            Aspect = Aspect.AspectFill,
            VerticalOptions = LayoutOptions.Start,
            HeightRequest = 120,
            Source = ImageSource.FromFile("profile_bg.jpg")
        };

        var profileImage = new Image
        {
            Aspect = Aspect.AspectFill
        };
        profileImage.SetBinding(Image.SourceProperty, "Image");

        var profileImageFrame = new Frame
        {
            Padding = new Thickness(2),
            Margin = new Thickness(0),
            BackgroundColor = Colors.White,
            BorderColor = Colors.White,
            HeightRequest = 110,
            WidthRequest = 110,
            CornerRadius = 55,
            Content = new Frame
            {
                Padding = new Thickness(0),
                Margin = new Thickness(2),
                BackgroundColor = Colors.White,
                BorderColor = Colors.White,
                HeightRequest = 102,
                WidthRequest = 102,
                CornerRadius = 51,
                Content = profileImage
            }
        };

        var uploadImageTap = new TapGestureRecognizer();
        uploadImageTap.SetBinding(TapGestureRecognizer.CommandProperty, "UploadImageCommand");

        var uploadImageFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 20,
            WidthRequest = 40,
            HeightRequest = 40,
            Margin = new Thickness(0, -25, 0, 0),
            Content = new Grid
            {
                WidthRequest = 40,
                HeightRequest = 40,
                BackgroundColor = (Color)Resource("LightGray"),
                Padding = new Thickness(8),
                Children =
                {
                    new Image
                    {
                        Source = new FontImageSource
                        {
                            Glyph = "\uE3B0",
                            FontFamily = (string)Resource("MaterialFont"),
                            Color = (Color)Resource("IconButtonColor"),
                            Size = 24
                        },
                        HorizontalOptions = LayoutOptions.Center
                    }
                }
            }
        };
        uploadImageFrame.GestureRecognizers.Add(uploadImageTap);

        var photoLayout = new StackLayout
        {
            Children = { profileImageFrame, uploadImageFrame }
        };

        var nameLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.StartAndExpand
        };
        nameLabel.SetBinding(Label.TextProperty, "Name");

        var nameLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Margin = new Thickness(0, 65, 0, 0),
            Children = { nameLabel }
        };
        Grid.SetColumn(nameLayout, 1);

        var editNameTap = new TapGestureRecognizer();
        editNameTap.SetBinding(TapGestureRecognizer.CommandProperty, "EditNameCommand");

        var editNameFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 20,
            HorizontalOptions = LayoutOptions.End,
            WidthRequest = 40,
            HeightRequest = 40,
            Margin = new Thickness(0, 60, 0, 30),
            Content = new Grid
            {
                WidthRequest = 40,
                HeightRequest = 40,
                BackgroundColor = (Color)Resource("LightGray"),
                Padding = new Thickness(8),
                Children =
                {
                    new Image
                    {
                        BackgroundColor = (Color)Resource("LightGray"),
                        Source = new FontImageSource
                        {
                            Glyph = "\uE3C9",
                            FontFamily = (string)Resource("MaterialFont"),
                            Color = (Color)Resource("IconButtonColor"),
                            Size = 24
                        },
                        HorizontalOptions = LayoutOptions.End
                    }
                }
            }
        };
        Grid.SetColumn(editNameFrame, 2);
        editNameFrame.GestureRecognizers.Add(editNameTap);

        var profileGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(110)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(40))
            },
            Padding = new Thickness(20, 60, 20, 0),
            Children = { photoLayout, nameLayout, editNameFrame }
        };

        var headerGrid = new Grid
        {
            Children = { headerImage, profileGrid }
        };

        // Counters
        var separator = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = (Color)Resource("LightGray"),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };

        var divesLoggedLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
            TextColor = (Color)Resource("GradientEndColor"),
            HorizontalOptions = LayoutOptions.Center,
            FontAttributes = FontAttributes.Bold
        };
        divesLoggedLabel.SetBinding(Label.TextProperty, "DivesLogged");

        var divesLayout = new StackLayout
        {
            Children =
            {
                divesLoggedLabel,
                new Label
                {
                    Text = AppResources.DivesLogged,
                    HorizontalOptions = LayoutOptions.Center
                }
            }
        };

        var spotsCreatedLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
            TextColor = (Color)Resource("GradientEndColor"),
            HorizontalOptions = LayoutOptions.Center,
            FontAttributes = FontAttributes.Bold
        };
        spotsCreatedLabel.SetBinding(Label.TextProperty, "SpotsCreated");

        var spotsLayout = new StackLayout
        {
            Children =
            {
                spotsCreatedLabel,
                new Label
                {
                    Text = AppResources.SpotsCreated,
                    HorizontalOptions = LayoutOptions.Center
                }
            }
        };
        Grid.SetColumn(spotsLayout, 1);

        var countersGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            Padding = new Thickness(30, 0, 30, 0),
            Children = { divesLayout, spotsLayout }
        };

        // Buttons
        var previewButton = new Button
        {
            FontAttributes = FontAttributes.Bold,
            CornerRadius = 10,
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            FontFamily = (string)Resource("NormalFont"),
            Margin = new Thickness(0),
            TextColor = Colors.White,
            Text = AppResources.PreviewProfile,
            BackgroundColor = (Color)Resource("GradientEndColor")
        };
        previewButton.SetBinding(Button.CommandProperty, "PreviewCommand");

        var settingsButton = new Button
        {
            CornerRadius = 10,
            Margin = new Thickness(0),
            BackgroundColor = Colors.White,
            TextColor = Colors.Black,
            BorderColor = new Color(0.8784314f, 0.8784314f, 0.8784314f, 1f),
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
            FontFamily = (string)Resource("NormalFont"),
            BorderWidth = 1,
            Text = AppResources.Settings
        };
        settingsButton.SetBinding(Button.CommandProperty, "SettingsCommand");

        // Description
        var editDescriptionTap = new TapGestureRecognizer();
        editDescriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, "EditDescriptionCommand");

        var editDescriptionFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 20,
            WidthRequest = 40,
            HeightRequest = 40,
            VerticalOptions = LayoutOptions.End,
            HorizontalOptions = LayoutOptions.End,
            Content = new Grid
            {
                WidthRequest = 40,
                HeightRequest = 40,
                BackgroundColor = (Color)Resource("LightGray"),
                Padding = new Thickness(8),
                Children =
                {
                    new Image
                    {
                        Source = new FontImageSource
                        {
                            Glyph = "\uE3C9",
                            FontFamily = (string)Resource("MaterialFont"),
                            Color = (Color)Resource("IconButtonColor"),
                            Size = 24
                        }
                    }
                }
            }
        };
        editDescriptionFrame.GestureRecognizers.Add(editDescriptionTap);

        var descriptionHeader = new StackLayout
        {
            Spacing = 8,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                new Label
                {
                    Text = AppResources.ShortDescription,
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Colors.Black,
                    VerticalOptions = LayoutOptions.Center
                },
                editDescriptionFrame
            }
        };

        var descriptionLabel = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
            TextColor = Colors.Black
        };
        descriptionLabel.SetBinding(Label.TextProperty, "Description");

        var descriptionLayout = new StackLayout
        {
            Children = { descriptionHeader, descriptionLabel }
        };

        // Certifications
        var addCertificationTap = new TapGestureRecognizer();
        addCertificationTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddCertificationCommand");

        var addCertificationFrame = new Frame
        {
            Padding = new Thickness(0),
            CornerRadius = 20,
            WidthRequest = 40,
            HeightRequest = 40,
            VerticalOptions = LayoutOptions.End,
            HorizontalOptions = LayoutOptions.End,
            Content = new Grid
            {
                WidthRequest = 40,
                HeightRequest = 40,
                BackgroundColor = (Color)Resource("LightGray"),
                Padding = new Thickness(8),
                Children =
                {
                    new Image
                    {
                        Source = new FontImageSource
                        {
                            Glyph = "\uE145",
                            FontFamily = (string)Resource("MaterialFont"),
                            Color = (Color)Resource("IconButtonColor"),
                            Size = 24
                        }
                    }
                }
            }
        };
        addCertificationFrame.GestureRecognizers.Add(addCertificationTap);

        var certificationHeader = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 8),
            Spacing = 8,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                new Label
                {
                    Text = AppResources.Certifications,
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Colors.Black,
                    VerticalOptions = LayoutOptions.Center
                },
                addCertificationFrame
            }
        };

        var certificationsLayout = new FlexLayout
        {
            Wrap = FlexWrap.Wrap,
            MinimumHeightRequest = 40,
            JustifyContent = FlexJustify.Start,
            AlignItems = FlexAlignItems.Start
        };
        certificationsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Certifications");
        var certificationTemplateLoader = new CertificationItemTemplate { root = this };
        BindableLayout.SetItemTemplate(certificationsLayout, new DataTemplate(certificationTemplateLoader.LoadDataTemplate));

        var certificationsFrame = new Frame
        {
            BackgroundColor = (Color)Resource("LightGray"),
            HasShadow = false,
            Padding = new Thickness(7),
            CornerRadius = 10,
            Content = certificationsLayout
        };

        var certificationsSection = new StackLayout
        {
            Children = { certificationHeader, certificationsFrame }
        };

        var contentLayout = new StackLayout
        {
            Padding = new Thickness(20),
            Spacing = 20,
            Children =
            {
                separator,
                countersGrid,
                previewButton,
                settingsButton,
                descriptionLayout,
                certificationsSection
            }
        };

        var pageLayout = new StackLayout
        {
            BackgroundColor = Colors.White,
            Children = { headerGrid, contentLayout }
        };

        Content = new Grid
        {
            Margin = rootMargin,
            Children =
            {
                new ScrollView
                {
                    Content = pageLayout
                }
            }
        };
    }
}
