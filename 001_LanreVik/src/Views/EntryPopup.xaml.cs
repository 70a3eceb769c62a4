using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Views;
using LanreVik.Resx;

namespace LanreVik.Views;

public partial class EntryPopup : Popup
{
    private readonly string startingText;

    /// <summary>
    /// The placeholder argument becomes the editor's starting text, not its hint text. Pass large
    /// as true to get the 200-high editor with font size 20 instead of 50 and 16.
    /// </summary>
    public EntryPopup(string title, string placeholder, bool large= false)
    {
        InitializeComponent();
        MainEntry.Text = startingText = placeholder;
        TitleLabel.Text = title;
        btnCancel.Text = AppResources.Cancel;
        btnOK.Text = AppResources.Ok;
        
        MainEntry.Focus();
        if (large)
        {
            MainEntry.HeightRequest = 200;
            MainEntry.FontSize = 20;
        }
        else
        {
            MainEntry.HeightRequest = 50;
            MainEntry.FontSize = 16;
        }
    }

    /// <summary>
    /// After OK this returns the text typed; after Cancel the starting text again.
    /// </summary>
    public string GetValue()
    {
        return MainEntry.Text;
    }

    private async void OnYesButtonClicked(object? sender, EventArgs e)
    {
        await CloseAsync();
    }

    /// <summary>
    /// This closes the dialog as OK does, and no result is passed back; the editor gets its
    /// starting text back, so the caller keeps what it had.
    /// </summary>
    private async void OnCancelButtonClicked(object? sender, EventArgs e)
    {
        MainEntry.Text = startingText;
        await CloseAsync();
    }
}
