/*
 * Builds the search page in code. InitializeComponent creates the view model, registers the row
 * templates and the selector that picks among them, and lays out a header, a search box, a results
 * area and an add-spot button, all bound to the view model. The results list shows while
 * HasSearchResults is true. Otherwise a panel shows a no-results message, a nearby-spots button
 * and the discoveries. Typing only updates SearchText; the search command is attached once the
 * entry has loaded. GetStaticResource resolves fonts, colors and converters.
 */
using System.Diagnostics.CodeAnalysis;
using LanreVik.Behaviors;
using LanreVik.DataTemplateSelectors;
using LanreVik.Resx;
using LanreVik.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using IosPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;
using UIModalPresentationStyle = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle;

namespace LanreVik.Views
{
    public partial class SearchPage : ContentPage
    {
        /// <summary>
        /// Set once in InitializeComponent and used as the page's BindingContext. Code that cannot
        /// reach the page's binding context, such as the entry behavior and the discovery taps,
        /// also uses it directly.
        /// </summary>
        private SearchViewModel searchViewModel;
        /// <summary>
        /// Set in InitializeComponent and used again in OnEntryLoaded, so InitializeComponent must
        /// run first.
        /// </summary>
        private Entry searchEntry;

        public SearchPage()
        {
            // Everything, including the view model, is built here, before any Loaded event can
            // fire.
            InitializeComponent();
        }

        /// <summary>
        /// The search runs once typing pauses for 300 ms; an emptied entry runs it too, which
        /// clears the results.
        /// </summary>
        private void OnEntryLoaded(object sender, EventArgs e)
        {
            searchEntry.Behaviors.Add(new CommunityToolkit.Maui.Behaviors.UserStoppedTypingBehavior
            {
                StoppedTypingTimeThreshold = 300,
                Command = searchViewModel.SearchCommand
            });

            // Focus is set only after loading, once the entry is in the visual tree.
            searchEntry.Focus();
        }

        /// <summary>
        /// A ListView item must be a cell, so each template wraps its view in a ViewCell.
        /// </summary>
        private static object LoadHeaderTemplate()
        {
            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.Black,
                Margin = new Thickness(0, 10, 0, 0),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            label.SetBinding(Label.TextProperty, "Text");
            return new ViewCell { View = label };
        }

        /// <summary>
        /// Spot, shop and user-profile rows reserve a picture slot; region rows show text only.
        /// </summary>
        private static object LoadSpotTemplate() => ResultCell(withImage: true);

        private static object LoadRegionTemplate() => ResultCell(withImage: false);

        private static object LoadShopTemplate() => ResultCell(withImage: true);

        private static object LoadUserProfileTemplate() => ResultCell(withImage: true);

        /// <summary>
        /// A blank cell, so an unmatched item takes up no visible content.
        /// </summary>
        private static object LoadUndefinedTemplate() => new ViewCell { View = new ContentView() };

        private static object LoadEmptyTemplate() => new ViewCell { View = new ContentView() };

        /// <summary>
        /// A result row: its picture when it has one, its text and, below it, its description.
        /// </summary>
        private static ViewCell ResultCell(bool withImage)
        {
            var row = new HorizontalStackLayout { Spacing = 10, Padding = new Thickness(0, 5) };

            if (withImage)
            {
                var image = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFill };
                image.SetBinding(Image.SourceProperty, "ImageUrl");
                // Rows whose item has no image hide the picture and show only the text.
                image.SetBinding(VisualElement.IsVisibleProperty, "HasImageUrl");
                row.Add(image);
            }

            var text = new Label { TextColor = Colors.Black };
            text.SetBinding(Label.TextProperty, "Text");
            var description = new Label { TextColor = Color.FromArgb("#828E9C"), FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            description.SetBinding(Label.TextProperty, "Description");
            row.Add(new VerticalStackLayout { text, description });

            return new ViewCell { View = row };
        }

        /// <summary>
        /// A discovery: its title above a row of its items; a tapped item is opened.
        /// </summary>
        private object LoadDiscoveryTemplate()
        {
            var title = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.Black,
                Margin = new Thickness(0, 10, 0, 0),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            title.SetBinding(Label.TextProperty, "Title");

            var items = new HorizontalStackLayout { Spacing = 10d };
            // Each item's binding context is one discovery entry, not the page. The command
            // therefore comes from the field, and "." passes the tapped entry as the parameter.
            BindableLayout.SetItemTemplate(items, new DataTemplate(() =>
            {
                var item = new LanreVik.Controls.DiscoveryView();
                var tap = new TapGestureRecognizer { Command = searchViewModel.NavigateToDiscoveryCommand };
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                item.GestureRecognizers.Add(tap);
                return item;
            }));
            items.SetBinding(BindableLayout.ItemsSourceProperty, "Items");

            return new VerticalStackLayout { title, new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = items } };
        }

        /// <summary>
        /// These attributes tell nullable analysis that both fields are set here, so the
        /// constructor needs no null checks.
        /// </summary>
        [MemberNotNull(nameof(searchViewModel))]
        [MemberNotNull(nameof(searchEntry))]
        private void InitializeComponent()
        {
            searchViewModel = new SearchViewModel();

            var resources = new ResourceDictionary();
            Resources = resources;

            var headerTemplate = new DataTemplate(LoadHeaderTemplate);
            resources.Add("headerTemplate", headerTemplate);
            var spotTemplate = new DataTemplate(LoadSpotTemplate);
            resources.Add("spotTemplate", spotTemplate);
            var regionTemplate = new DataTemplate(LoadRegionTemplate);
            resources.Add("regionTemplate", regionTemplate);
            var shopTemplate = new DataTemplate(LoadShopTemplate);
            resources.Add("shopTemplate", shopTemplate);
            var userProfileTemplate = new DataTemplate(LoadUserProfileTemplate);
            resources.Add("userProfileTemplate", userProfileTemplate);
            var undefinedTemplate = new DataTemplate(LoadUndefinedTemplate);
            resources.Add("undefinedTemplate", undefinedTemplate);
            var emptyTemplate = new DataTemplate(LoadEmptyTemplate);
            resources.Add("emptyTemplate", emptyTemplate);

            var searchResultsDataTemplateSelector = new SearchResultsDataTemplateSelector
            {
                HeaderTemplate = headerTemplate,
                SpotTemplate = spotTemplate,
                RegionTemplate = regionTemplate,
                ShopTemplate = shopTemplate,
                UserProfileTemplate = userProfileTemplate,
                UndefinedTemplate = undefinedTemplate
            };
            resources.Add("searchResultsDataTemplateSelector", searchResultsDataTemplateSelector);

            BackgroundColor = Colors.White;
            SetBinding(TitleProperty, new Binding("Title"));
            SetValue(IosPage.ModalPresentationStyleProperty, UIModalPresentationStyle.PageSheet);
            BindingContext = searchViewModel;
            Resources = resources;

            var rootGrid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)),
                Padding = new Thickness(15)
            };

            // Header with back button and title
            var headerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            headerStack.Add(new LanreVik.Controls.BackButton());
            var titleLabel = new Label
            {
                Text = AppResources.Search,
                TextColor = Colors.Black,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            headerStack.Add(titleLabel);
            rootGrid.Add(headerStack);

            // Search box
            var searchFrame = new Frame
            {
                Margin = new Thickness(0, 20),
                BackgroundColor = Colors.White,
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 25f,
                HasShadow = true,
                HeightRequest = 50d,
                MinimumHeightRequest = 50d
            };
            searchFrame.SetValue(Grid.RowProperty, 1);

            var searchStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            searchEntry = new Entry();
            searchEntry.Loaded += OnEntryLoaded;
            searchEntry.Placeholder = AppResources.DiveSpotRegionOrShop;
            searchEntry.PlaceholderColor = Color.FromArgb("#828E9C");
            searchEntry.SetValue(Entry.FontFamilyProperty, GetStaticResource("NormalFont"));
            searchEntry.TextColor = Color.FromArgb("#333333");
            searchEntry.BackgroundColor = Colors.Transparent;
            searchEntry.SetBinding(Entry.TextProperty, new Binding("SearchText"));
            searchEntry.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry));
            searchEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            searchStack.Add(searchEntry);

            var searchIcon = new FontImageSource
            {
                Glyph = "\uE8B6",
                Color = Colors.Black,
                Size = 20d
            };
            searchIcon.SetValue(FontImageSource.FontFamilyProperty, GetStaticResource("MaterialFont"));
            var searchImage = new Image
            {
                Source = searchIcon,
                HorizontalOptions = LayoutOptions.End
            };
            searchStack.Add(searchImage);

            var searchGrid = new Grid();
            searchGrid.Add(searchStack);
            searchFrame.Content = searchGrid;
            rootGrid.Add(searchFrame);

            // Results
            var resultsStack = new StackLayout
            {
                Spacing = 10d
            };
            resultsStack.SetValue(Grid.RowProperty, 2);

            var resultsList = new ListView(ListViewCachingStrategy.RecycleElement);
            resultsList.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasSearchResults"));
            resultsList.BackgroundColor = Colors.Transparent;
            resultsList.ItemTemplate = searchResultsDataTemplateSelector;
            resultsList.SetBinding(ListView.ItemsSourceProperty, new Binding("SearchResults"));
            resultsList.VerticalOptions = LayoutOptions.FillAndExpand;
            resultsList.HasUnevenRows = true;
            resultsList.SelectionMode = ListViewSelectionMode.None;
            resultsList.SeparatorVisibility = SeparatorVisibility.None;

            var itemTappedBehavior = new EventToCommandBehavior();
            itemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ItemSelectedCommand"));
            itemTappedBehavior.Converter = (IValueConverter)GetStaticResource("TappedItemEventArgsToTappedItemConverter");
            resultsList.Behaviors.Add(itemTappedBehavior);
            resultsStack.Add(resultsList);

            // Shown when there are no results
            var noResultsScrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            noResultsScrollView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasSearchResults", converter: (IValueConverter)GetStaticResource("NegateBooleanConverter")));

            var noResultsOuterStack = new StackLayout();
            var noResultsStack = new StackLayout
            {
                Padding = new Thickness(15, 30, 15, 30),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            noResultsStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasSearchResults", converter: (IValueConverter)GetStaticResource("NegateBooleanConverter")));

            var noResultsLabel = new Label
            {
                Text = AppResources.NoSearchResuls,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold
            };
            noResultsStack.Add(noResultsLabel);
            var noResultsTextLabel = new Label
            {
                Text = AppResources.NoSearchResulsText,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            noResultsStack.Add(noResultsTextLabel);
            noResultsOuterStack.Add(noResultsStack);

            // Dive spots near the phone, and the discoveries, each item opening its own page
            var nearbyButton = new Button
            {
                Text = AppResources.NearbyDiveSpots,
                CornerRadius = 10,
                BackgroundColor = Colors.White,
                BorderWidth = 1d
            };
            nearbyButton.SetBinding(Button.CommandProperty, new Binding("ShowNearbySpotsCommand"));
            nearbyButton.SetValue(Button.TextColorProperty, GetStaticResource("GradientStartColor"));
            nearbyButton.SetValue(Button.BorderColorProperty, GetStaticResource("GradientStartColor"));
            noResultsOuterStack.Add(nearbyButton);

            var discoveriesStack = new VerticalStackLayout { Spacing = 10d };
            BindableLayout.SetItemTemplate(discoveriesStack, new DataTemplate(LoadDiscoveryTemplate));
            discoveriesStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Discoveries"));
            noResultsOuterStack.Add(discoveriesStack);
            noResultsScrollView.Content = noResultsOuterStack;
            resultsStack.Add(noResultsScrollView);
            rootGrid.Add(resultsStack);

            // Add new dive spot
            var addSpotButton = new Button
            {
                Text = AppResources.AddNewDiveSpot,
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button)),
                Margin = new Thickness(0, 15, 0, 0),
                CornerRadius = 10,
                BackgroundColor = Colors.White,
                BorderWidth = 1d
            };
            addSpotButton.SetValue(Grid.RowProperty, 3);
            addSpotButton.SetBinding(Button.CommandProperty, new Binding("AddNewSpotsCommand"));
            addSpotButton.SetValue(Button.FontFamilyProperty, GetStaticResource("BoldFont"));
            addSpotButton.SetValue(Button.TextColorProperty, GetStaticResource("GradientStartColor"));
            addSpotButton.SetValue(Button.BorderColorProperty, GetStaticResource("GradientStartColor"));
            rootGrid.Add(addSpotButton);

            Content = rootGrid;
        }

        /// <summary>
        /// The page's own dictionary holds only the templates and the selector. Keys such as fonts,
        /// colors and converters therefore fall through to the application's resources.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Null when neither dictionary has the key, or when there is no current application.
            return null;
        }
    }
}
