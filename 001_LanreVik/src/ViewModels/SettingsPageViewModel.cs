/*
 * Builds the settings menu and acts on taps in it. The constructor fills SettingPages with section
 * headers, items that navigate to a named page with optional parameters, and one action item that
 * logs out. GetSections splits the text for the info pages into titled sections.
 * SettingsItemCommand handles a tapped entry by its runtime type: page items navigate, and action
 * items run their delegate.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.Utility;
using LanreVik.Views;

namespace LanreVik.ViewModels;

public class SettingsPageViewModel : BaseViewModel
{
    private IBackendService Backend => DependencyService.Get<IBackendService>();
    private List<SettingsListViewItem> settingPages;

    public List<SettingsListViewItem> SettingPages
    {
        get => settingPages;
        set => SetProperty(ref settingPages, value);
    }

    public SettingsPageViewModel()
    {
        // List order is display order. Each header comes before the items of its group, and the
        // logout action is last.
        SettingPages = new List<SettingsListViewItem>()
        {
            new SettingsPageHeader
            {
                Text = AppResources.SettingsHeader_General
            },
            new SettingsPageItem
            {
                Text = AppResources.PersonalDetails,
                PageName = "PersonalDetailsPage",
            },
            new SettingsPageItem
            {
                Text = AppResources.Language,
                PageName = "LanguagePage",
            },
            new SettingsPageItem
            {
                Text = AppResources.SubscriberCode,
                PageName = "SubscriberCodesPage"
            },
            new SettingsPageItem
            {
                Text = AppResources.TidePlanner,
                PageName = "TidePlannerSettingsPage"
            },
            new SettingsPageItem
            {
                Text = AppResources.AboutThisApp,
                PageName = "InfoPage",
                PageParameters = new InfoPageParameters
                {
                    Title = AppResources.AboutThisApp,
                    Sections = GetSections(AppResources.AboutPopupText)
                }
            },
            new SettingsPageHeader
            {
                Text = AppResources.SettingsHeader_Feedback
            },
            new SettingsPageItem
            {
                Text = AppResources.FeedbackAndBugs,
                PageName = "FeedbackAndBugsPage",

            },
            new SettingsPageItem
            {
                Text = AppResources.HelpUs,
                PageName = "HelpUsPage",

            },
            new SettingsPageHeader
            {
                Text = AppResources.SettingsHeader_Legal
            },
            new SettingsPageItem
            {
                Text = AppResources.Disclaimer,
                PageName = "InfoPage",
                PageParameters = new InfoPageParameters
                {
                    Title = AppResources.Disclaimer,
                    Sections = GetSections(AppResources.DisclaimerPopupText)
                }
            },
            new SettingsPageItem
            {
                Text = AppResources.SettingsHeader_PrivacyPolicy,
                PageName = "InfoPage",
                PageParameters = new InfoPageParameters
                {
                    Title = AppResources.SettingsHeader_PrivacyPolicy,
                    Sections = GetSections(AppResources.PrivacyPolicyPopupText),
                    Link = new InfoPageParameters.LinkInfo()
                    {
                        Text = AppResources.Read_Our_PrivacyPolicy,
                        Target = AppResources.Read_Our_PrivacyPolicy_Url
                    }
                }
            },
            new SettingsActionItem
            {
                Text = AppResources.Logout,
                Code = "LOGOUT",
                Execute = LogOutAction
            }
        };
    }

    /// <summary>
    /// Splits text on the "#n#" marker into paragraphs and trims each one. A paragraph starting
    /// with "###" starts a new section, and the rest of it after the three marks becomes the title.
    /// Other paragraphs are added as lines to the builder named title, which becomes the current
    /// section's Text. Example: "###A#n#a#n####B#n#b" gives section A with text "a" and section B
    /// with text "b", each ending in a line break from AppendLine. Text with no "###" yields one
    /// section whose Title is null.
    /// </summary>
    private List<InfoPageParameters.Section> GetSections(string text)
    {
        var result = new List<InfoPageParameters.Section>();
        var item = new InfoPageParameters.Section();
        var title = new System.Text.StringBuilder();
        var paragrapgs = text.Split("#n#");
        foreach (var paragrapg in paragrapgs)
        {
            var trimmed = paragrapg.Trim();
            if (trimmed.StartsWith("###"))
            {
                // The first heading only names the pending section. Any paragraphs read before it
                // therefore end up in that first titled section's Text rather than in a section of
                // their own.
                if (item.Title == null)
                {
                    item.Title = trimmed.Substring(3);
                    continue;
                }

                // A later heading closes the current section with the buffered lines and starts a
                // fresh one with the new title.
                item.Text = title.ToString();
                result.Add(item);
                title.Clear();
                item = new InfoPageParameters.Section { Title = trimmed.Substring(3) };
                continue;
            }

            title.AppendLine(trimmed);
        }

        // The last section is always added after the loop, so the result is never empty. Even
        // empty text yields one section whose Text is a single line break.
        item.Text = title.ToString();
        result.Add(item);
        return result;
    }

    public ICommand SettingsItemCommand => new Command<SettingsListViewItem>(async item =>
        {
            // An item of neither type passes both checks and nothing happens.
            if (item is SettingsPageItem pageItem)
            {
                await App.NavigationService.NavigateTo(pageItem.PageName, pageItem.PageParameters)
                    .ConfigureAwait(false);
            }

            if (item is SettingsActionItem actionItem)
            {
                // The action code is written to the console before its delegate runs.
                Console.WriteLine($"ACTION, Code: {actionItem.Code}");
                await actionItem.Execute().ConfigureAwait(false);
            }
        }
    );

    /// <summary>
    /// Waits for the backend logout before replacing the root page with a new sign-in page. If
    /// Logout throws, the page is not replaced.
    /// </summary>
    public async Task LogOutAction()
    {
             await Backend.Logout();
             Application.Current.MainPage = new SignInPage();
    }
}
