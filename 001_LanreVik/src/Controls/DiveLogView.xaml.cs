/*
 * Shows a single dive log as a MAUI content view, with bindable properties for the log, a
 * name-visibility flag and a command for going to the spot. Tapping a photo opens a photo browser
 * at that photo's position in the log. Tapping the spot name passes the whole log to the bound
 * command.
 */
using LanreVik.Models;
using LanreVik.Converters;
using System;
using System.Linq;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DiveLogView : ContentView
{
    public static readonly RatingToTextConverter ratingConverter = new RatingToTextConverter();
    /// <summary>
    /// Defaults to null and binds two-way; every change calls UpdateDiveLog.
    /// </summary>
    public static readonly BindableProperty DiveLogProperty = BindableProperty.Create("DiveLog", typeof(DiveLog), typeof(DiveLogView), default, BindingMode.TwoWay, null, (b, o, n) => ((DiveLogView)b).UpdateDiveLog());
    public DiveLog DiveLog
    {
        get => (DiveLog)GetValue(DiveLogProperty);
        set => SetValue(DiveLogProperty, value);
    }
    private void UpdateDiveLog()
    {
    }
    /// <summary>
    /// Defaults to true, so the name shows unless a binding turns it off.
    /// </summary>
    public static readonly BindableProperty ShowNameProperty = BindableProperty.Create("ShowName", typeof(bool), typeof(DiveLogView), true, BindingMode.TwoWay, null, (b, o, n) => ((DiveLogView)b).UpdateShowName());
    public bool ShowName
    {
        get => (bool)GetValue(ShowNameProperty);
        set => SetValue(ShowNameProperty, value);
    }
    private void UpdateShowName()
    {
    }
    public static readonly BindableProperty GoToSpotCommandProperty = BindableProperty.Create("GoToSpotCommand", typeof(ICommand), typeof(DiveLogView), default, BindingMode.TwoWay);
    public ICommand GoToSpotCommand
    {
        get => (ICommand)GetValue(GoToSpotCommandProperty);
        set => SetValue(GoToSpotCommandProperty, value);
    }
    public DiveLogView()
    {
        InitializeComponent();
    }
    private async void PhotosButton_Clicked(object sender, EventArgs e)
    {
        if (DiveLog.PhotosCount > 0)
        {
            var source = ((sender as Microsoft.Maui.Controls.Image).Source as UriImageSource);
            // Matches the tapped image's URI string against each photo's Url to find where the
            // browser should start.
            var startIndex = DiveLog.Photos.IndexOf(DiveLog.Photos.FirstOrDefault(a => a.Url == source.Uri.OriginalString));
            new PhotoBrowser()
            {
                // The browser gets each photo's DetailUrl rather than the Url used for matching
                // above.
                Photos = DiveLog.Photos.Select(a => new Photo()
                {
                    URL = a.DetailUrl,
                    Title = a.Description
                }).ToList(),
                StartIndex = startIndex
            }.Show();
        }
    }
    private void SpotNameLabel_Tapped(object sender, EventArgs e)
    {
        // With no command bound, tapping does nothing.
        GoToSpotCommand?.Execute(DiveLog);
    }
}
