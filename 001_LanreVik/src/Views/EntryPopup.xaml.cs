using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Views;
using LanreVik.Resx;

namespace LanreVik.Views;

public partial class EntryPopup : Popup
{
    /// <summary>
    /// The placeholder argument becomes the editor's starting text, not its hint text. Pass large
    /// as true to get the 200-high editor with font size 20 instead of 50 and 16.
    /// </summary>
    public EntryPopup(string title, string placeholder, bool large= false)
    {
        InitializeComponent();
        MainEntry.Text = placeholder;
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
    /// Cancel does not clear the editor, so after either button this returns whatever text was
    /// typed.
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
    /// This closes the dialog exactly as OK does, and no result is passed back.
    /// </summary>
    private async void OnCancelButtonClicked(object? sender, EventArgs e)
    {
        await CloseAsync();
    }
}
