/*
 * Offers a fixed choice of Dutch, English and German and applies the one picked through
 * App.SetLanguage, using its two-letter code.
 */
namespace LanreVik.ViewModels;

using System.Collections.Generic;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using Microsoft.Maui.Controls;

public class LanguagePageViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    private List<Language> languages;

    public List<Language> Languages
    {
        get => this.languages;
        set => this.SetProperty(ref this.languages, value);
    }

    public LanguagePageViewModel()
    {
        this.Languages = new List<Language>
        {
            new Language { Text = "Nederlands", Code = "nl" },
            new Language { Text = "English", Code = "en" },
            new Language { Text = "Deutsch", Code = "de" },
        };
    }

    public ICommand SetLanguageCommand
    {
        get
        {
            // Only the Code of the bound Language is passed on; each Text is written in its own
            // language.
            return new Command<Language>((Language language) =>
            {
                App.SetLanguage(language.Code);
            });
        }
    }
}
