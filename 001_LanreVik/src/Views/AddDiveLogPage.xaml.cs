using System.Diagnostics.CodeAnalysis;
using LanreVik.Controls;
using LanreVik.Resx;
using LanreVik.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using iOSPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;
using UIModalPresentationStyle = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle;

namespace LanreVik.Views;

public partial class AddDiveLogPage : ContentPage
{
	/// <summary>
	/// Builds both steps of the form: the step-one grid and details layout bind IsVisible to
	/// ShowPage1, while the step-two grid and conditions layout bind it through
	/// NegateBooleanConverter.
	/// </summary>
	[MemberNotNull(nameof(addDiveLogPage))]
	[MemberNotNull(nameof(addDiveLogViewModel))]
	private void InitializeComponent()
	{
		var viewModel = new AddDiveLogViewModel();
		addDiveLogPage = this;
		addDiveLogViewModel = viewModel;

		NavigationPage.SetHasNavigationBar(this, false);
		BackgroundColor = Colors.White;
		SetValue(iOSPage.ModalPresentationStyleProperty, UIModalPresentationStyle.PageSheet);
		BindingContext = viewModel;

		var rootLayout = new VerticalStackLayout { Padding = new Thickness(15) };

		var backButton = new BackButton();
		backButton.SetBinding(BindingContextProperty, new Binding(".", source: viewModel));
		var titleLabel = new Label
		{
			Text = AppResources.AddDiveLog,
			TextColor = Colors.Black,
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			VerticalOptions = LayoutOptions.Center,
			FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
		};
		var headerLayout = new HorizontalStackLayout();
		headerLayout.Children.Add(backButton);
		headerLayout.Children.Add(titleLabel);
		rootLayout.Children.Add(headerLayout);

		var firstStepGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) },
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Margin = new Thickness(0, 15, 0, 25)
		};
		firstStepGrid.SetBinding(IsVisibleProperty, new Binding(nameof(AddDiveLogViewModel.ShowPage1)));

		var firstStepActiveFrame = new Frame { Padding = new Thickness(5), CornerRadius = 10, HorizontalOptions = LayoutOptions.FillAndExpand };
		firstStepActiveFrame.SetValue(BackgroundProperty, GetResource("GradientBrush"));
		firstStepActiveFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.PreviousCommand)));
		firstStepActiveFrame.Content = new Label { Text = "1", HorizontalOptions = LayoutOptions.Center, TextColor = Colors.White, FontAttributes = FontAttributes.Bold };
		firstStepGrid.Children.Add(firstStepActiveFrame);

		var secondStepInactiveFrame = new Frame { Padding = new Thickness(5), CornerRadius = 10 };
		Grid.SetColumn(secondStepInactiveFrame, 1);
		secondStepInactiveFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		secondStepInactiveFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
		secondStepInactiveFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.NextCommand)));
		var secondStepInactiveLabel = new Label { Text = "2", HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
		secondStepInactiveLabel.SetValue(Label.TextColorProperty, GetResource("IconColor"));
		secondStepInactiveFrame.Content = secondStepInactiveLabel;
		firstStepGrid.Children.Add(secondStepInactiveFrame);
		rootLayout.Children.Add(firstStepGrid);

		var secondStepGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) },
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Margin = new Thickness(0, 15, 0, 25)
		};
		secondStepGrid.SetBinding(IsVisibleProperty, new Binding(nameof(AddDiveLogViewModel.ShowPage1), converter: (IValueConverter)GetResource("NegateBooleanConverter")));

		var firstStepInactiveFrame = new Frame { Padding = new Thickness(5), CornerRadius = 10 };
		firstStepInactiveFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		firstStepInactiveFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
		firstStepInactiveFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.PreviousCommand)));
		var firstStepInactiveLabel = new Label { Text = "1", HorizontalOptions = LayoutOptions.Center };
		firstStepInactiveLabel.SetValue(Label.TextColorProperty, GetResource("IconColor"));
		firstStepInactiveLabel.FontAttributes = FontAttributes.Bold;
		firstStepInactiveFrame.Content = firstStepInactiveLabel;
		secondStepGrid.Children.Add(firstStepInactiveFrame);

		var secondStepActiveFrame = new Frame { Padding = new Thickness(5), CornerRadius = 10 };
		Grid.SetColumn(secondStepActiveFrame, 1);
		secondStepActiveFrame.SetValue(BackgroundProperty, GetResource("GradientBrush"));
		secondStepActiveFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
		secondStepActiveFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.NextCommand)));
		secondStepActiveFrame.Content = new Label { Text = "2", HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold, TextColor = Colors.White };
		secondStepGrid.Children.Add(secondStepActiveFrame);
		rootLayout.Children.Add(secondStepGrid);

		var detailsLayout = new VerticalStackLayout { Spacing = 10 };
		detailsLayout.SetBinding(IsVisibleProperty, new Binding(nameof(AddDiveLogViewModel.ShowPage1)));
		detailsLayout.Children.Add(new Label { Text = AppResources.DiveSpotStar });

		var spotFrame = new Frame();
		spotFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		spotFrame.Padding = new Thickness(8);
		spotFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
		spotFrame.CornerRadius = 10;
		spotFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.SearchSpotCommand)));
		var spotLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
		var spotTextLabel = new Label();
		spotTextLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddDiveLogViewModel.SpotEntryText)));
		spotTextLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(AddDiveLogViewModel.SpotEntryTextColor)));
		spotTextLabel.SetValue(Label.FontFamilyProperty, GetResource("NormalFont"));
		spotTextLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
		spotTextLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
		spotTextLabel.VerticalOptions = LayoutOptions.Center;
		spotLayout.Children.Add(spotTextLabel);
		spotLayout.Children.Add(CreateSearchIcon());
		spotFrame.Content = spotLayout;
		detailsLayout.Children.Add(spotFrame);

		detailsLayout.Children.Add(new Label { Text = AppResources.DiveShop });

		var shopFrame = new Frame();
		shopFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		shopFrame.Padding = new Thickness(8);
		shopFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
		shopFrame.CornerRadius = 10;
		shopFrame.GestureRecognizers.Add(CreateTapGesture(nameof(AddDiveLogViewModel.SearchShopCommand)));
		var shopLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
		var shopTextLabel = new Label();
		shopTextLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddDiveLogViewModel.ShopEntryText)));
		shopTextLabel.SetValue(Label.FontFamilyProperty, GetResource("NormalFont"));
		shopTextLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
		shopTextLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(AddDiveLogViewModel.ShopEntryTextColor)));
		shopTextLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
		shopTextLabel.VerticalOptions = LayoutOptions.Center;
		shopLayout.Children.Add(shopTextLabel);
		shopLayout.Children.Add(CreateSearchIcon());
		shopFrame.Content = shopLayout;
		detailsLayout.Children.Add(shopFrame);

		detailsLayout.Children.Add(new Label { Text = AppResources.DiveDateStar });

		var dateFrame = new Frame();
		dateFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		dateFrame.Padding = new Thickness(0);
		dateFrame.CornerRadius = 10;
		var datePicker = new DatePicker();
		datePicker.SetBinding(DatePicker.DateProperty, new Binding(nameof(AddDiveLogViewModel.DiveDate)));
		datePicker.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(DatePicker));
		datePicker.Margin = new Thickness(8, 2);
		datePicker.SetBinding(DatePicker.TextColorProperty, new Binding(nameof(AddDiveLogViewModel.ShopEntryTextColor)));
		datePicker.SetValue(DatePicker.FontFamilyProperty, GetResource("NormalFont"));
		datePicker.BackgroundColor = Colors.Transparent;
		dateFrame.Content = datePicker;
		detailsLayout.Children.Add(dateFrame);

		var logMessageHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
		logMessageHeader.Children.Add(new Label { Text = AppResources.LogMessageStar });
		detailsLayout.Children.Add(logMessageHeader);

		var logMessageFrame = new Frame();
		logMessageFrame.SetValue(BackgroundColorProperty, GetResource("LightGray"));
		logMessageFrame.Padding = new Thickness(0);
		logMessageFrame.CornerRadius = 10;
		logMessageFrame.HeightRequest = 100;
		var editor = new Editor();
		editor.SetBinding(Editor.TextProperty, new Binding(nameof(AddDiveLogViewModel.LogMessage)));
		editor.SetValue(Editor.FontFamilyProperty, GetResource("NormalFont"));
		editor.Margin = new Thickness(8, 4);
		editor.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Editor));
		editor.MaxLength = 140;
		editor.BackgroundColor = Colors.Transparent;
		editor.Keyboard = Keyboard.Create(KeyboardFlags.All);
		logMessageFrame.Content = editor;
		detailsLayout.Children.Add(logMessageFrame);

		var continueButton = new Button
		{
			Margin = new Thickness(0),
			CornerRadius = 10,
			TextColor = Colors.White,
			Text = AppResources.Continue
		};
		continueButton.SetBinding(Button.CommandProperty, new Binding(nameof(AddDiveLogViewModel.NextCommand)));
		continueButton.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Button));
		continueButton.SetValue(BackgroundColorProperty, GetResource("GradientEndColor"));
		detailsLayout.Children.Add(continueButton);
		rootLayout.Children.Add(detailsLayout);

		var conditionsLayout = new VerticalStackLayout { Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand };
		conditionsLayout.SetBinding(IsVisibleProperty, new Binding(nameof(AddDiveLogViewModel.ShowPage1), converter: (IValueConverter)GetResource("NegateBooleanConverter")));

		var visibilityHeader = new HorizontalStackLayout { Spacing = 8 };
		visibilityHeader.Children.Add(new Label { Text = AppResources.AverageVisibility, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Start });
		conditionsLayout.Children.Add(visibilityHeader);

		var visibilityGrid = new Grid
		{
			ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
		};
		var visibilityValueLabel = new Label();
		visibilityValueLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddDiveLogViewModel.Visibility), stringFormat: "{0:0}"));
		visibilityValueLabel.FontAttributes = FontAttributes.Bold;
		visibilityValueLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
		visibilityValueLabel.HorizontalOptions = LayoutOptions.Start;
		visibilityValueLabel.VerticalOptions = LayoutOptions.End;
		visibilityGrid.Children.Add(visibilityValueLabel);
		var visibilityUnitLabel = new Label { Text = "m", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
		Grid.SetColumn(visibilityUnitLabel, 1);
		visibilityGrid.Children.Add(visibilityUnitLabel);
		var visibilityStepper = new Stepper();
		Grid.SetColumn(visibilityStepper, 2);
		visibilityStepper.SetBinding(Stepper.ValueProperty, new Binding(nameof(AddDiveLogViewModel.Visibility)));
		visibilityStepper.Maximum = 50;
		visibilityStepper.Minimum = 1;
		visibilityStepper.HorizontalOptions = LayoutOptions.EndAndExpand;
		visibilityGrid.Children.Add(visibilityStepper);
		conditionsLayout.Children.Add(visibilityGrid);

		var visibilitySlider = new Slider();
		visibilitySlider.SetBinding(Slider.ValueProperty, new Binding(nameof(AddDiveLogViewModel.Visibility)));
		visibilitySlider.Maximum = 50;
		visibilitySlider.Minimum = 1;
		conditionsLayout.Children.Add(visibilitySlider);

		var waterTemperatureHeader = new HorizontalStackLayout { Spacing = 8, Margin = new Thickness(0, 10, 0, 0) };
		waterTemperatureHeader.Children.Add(new Label { Text = AppResources.WaterTemperature, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Start });
		conditionsLayout.Children.Add(waterTemperatureHeader);

		var waterTemperatureGrid = new Grid
		{
			ColumnSpacing = 4,
			ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
		};
		var waterTemperatureValueLabel = new Label();
		waterTemperatureValueLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddDiveLogViewModel.WaterTemperature), stringFormat: "{0:0}"));
		waterTemperatureValueLabel.FontAttributes = FontAttributes.Bold;
		waterTemperatureValueLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
		waterTemperatureValueLabel.HorizontalOptions = LayoutOptions.Start;
		waterTemperatureValueLabel.VerticalOptions = LayoutOptions.End;
		waterTemperatureGrid.Children.Add(waterTemperatureValueLabel);
		var waterTemperatureUnitLabel = new Label { Text = "°C", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
		Grid.SetColumn(waterTemperatureUnitLabel, 1);
		waterTemperatureGrid.Children.Add(waterTemperatureUnitLabel);
		var waterTemperatureStepper = new Stepper();
		Grid.SetColumn(waterTemperatureStepper, 2);
		waterTemperatureStepper.SetBinding(Stepper.ValueProperty, new Binding(nameof(AddDiveLogViewModel.WaterTemperature)));
		waterTemperatureStepper.Maximum = 36;
		waterTemperatureStepper.Minimum = -2;
		waterTemperatureStepper.HorizontalOptions = LayoutOptions.EndAndExpand;
		waterTemperatureGrid.Children.Add(waterTemperatureStepper);
		conditionsLayout.Children.Add(waterTemperatureGrid);

		var waterTemperatureSlider = new Slider();
		waterTemperatureSlider.SetBinding(Slider.ValueProperty, new Binding(nameof(AddDiveLogViewModel.WaterTemperature)));
		waterTemperatureSlider.Maximum = 36;
		waterTemperatureSlider.Minimum = -2;
		conditionsLayout.Children.Add(waterTemperatureSlider);

		var temperatureDepthHeader = new HorizontalStackLayout { Spacing = 8, Margin = new Thickness(0, 10, 0, 0) };
		temperatureDepthHeader.Children.Add(new Label { Text = AppResources.TemperatureDepth, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Start });
		conditionsLayout.Children.Add(temperatureDepthHeader);

		var temperatureDepthGrid = new Grid
		{
			ColumnSpacing = 4,
			ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
		};
		var temperatureDepthValueLabel = new Label();
		temperatureDepthValueLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddDiveLogViewModel.TemperatureDepth), stringFormat: "{0:0}"));
		temperatureDepthValueLabel.FontAttributes = FontAttributes.Bold;
		temperatureDepthValueLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
		temperatureDepthValueLabel.HorizontalOptions = LayoutOptions.End;
		temperatureDepthValueLabel.VerticalOptions = LayoutOptions.End;
		temperatureDepthGrid.Children.Add(temperatureDepthValueLabel);
		var temperatureDepthUnitLabel = new Label { Text = "m", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.End };
		Grid.SetColumn(temperatureDepthUnitLabel, 1);
		temperatureDepthGrid.Children.Add(temperatureDepthUnitLabel);
		var temperatureDepthStepper = new Stepper();
		Grid.SetColumn(temperatureDepthStepper, 2);
		temperatureDepthStepper.SetBinding(Stepper.ValueProperty, new Binding(nameof(AddDiveLogViewModel.TemperatureDepth)));
		temperatureDepthStepper.Maximum = 120;
		temperatureDepthStepper.Minimum = 0;
		temperatureDepthStepper.HorizontalOptions = LayoutOptions.End;
		temperatureDepthGrid.Children.Add(temperatureDepthStepper);
		conditionsLayout.Children.Add(temperatureDepthGrid);

		var temperatureDepthSlider = new Slider();
		temperatureDepthSlider.SetBinding(Slider.ValueProperty, new Binding(nameof(AddDiveLogViewModel.TemperatureDepth)));
		temperatureDepthSlider.Maximum = 120;
		temperatureDepthSlider.Minimum = 0;
		conditionsLayout.Children.Add(temperatureDepthSlider);

		conditionsLayout.Children.Add(new Label { Text = AppResources.RateYourExperience, Margin = new Thickness(0, 10, 0, 0) });

		var ratingView = new RatingView();
		ratingView.SetValue(RatingView.IsReadOnlyProperty, false);
		ratingView.SetBinding(RatingView.RatingProperty, new Binding(nameof(AddDiveLogViewModel.Rating)));
		ratingView.WidthRequest = 200;
		ratingView.HeightRequest = 50;
		ratingView.HorizontalOptions = LayoutOptions.Start;
		conditionsLayout.Children.Add(ratingView);

		var uploadPhotosView = new UploadPhotosView();
		uploadPhotosView.SetBinding(BindingContextProperty, new Binding(nameof(AddDiveLogViewModel.UploadPhotosViewModel)));
		uploadPhotosView.Margin = new Thickness(0, 10, 0, 0);
		conditionsLayout.Children.Add(uploadPhotosView);

		var submitButton = new Button
		{
			CornerRadius = 10,
			Margin = new Thickness(0, 10, 0, 0),
			TextColor = Colors.White,
			Text = AppResources.Submit
		};
		submitButton.SetBinding(Button.CommandProperty, new Binding(nameof(AddDiveLogViewModel.SaveCommand)));
		submitButton.FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Button));
		submitButton.SetValue(BackgroundColorProperty, GetResource("GradientEndColor"));
		conditionsLayout.Children.Add(submitButton);
		rootLayout.Children.Add(conditionsLayout);

		Content = new ScrollView { Content = rootLayout };
	}

	/// <summary>
	/// Only the application-level dictionary is searched, so a missing key or a null
	/// Application.Current throws rather than returning null.
	/// </summary>
	private static object GetResource(string key) => Application.Current!.Resources[key];

	private static TapGestureRecognizer CreateTapGesture(string commandPath)
	{
		var tapGestureRecognizer = new TapGestureRecognizer();
		// The path resolves against the inherited BindingContext, which is the view model here.
		tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
		return tapGestureRecognizer;
	}

	/// <summary>
	/// A new Image is built per call because one view cannot sit in two parents.
	/// </summary>
	private static Image CreateSearchIcon()
	{
		var imageSource = new FontImageSource { Glyph = "\uE8B6" };
		imageSource.SetValue(FontImageSource.FontFamilyProperty, GetResource("MaterialFont"));
		imageSource.Color = Colors.Black;
		imageSource.Size = 20;
		return new Image { Source = imageSource, HorizontalOptions = LayoutOptions.End };
	}
}
