/*
 * Splits a full name into a first and a last name. If the trimmed text has no space, it shows a
 * toast and returns false.
 */
using Controls.UserDialogs.Maui;

namespace LanreVik.Utility;

public static class Validator
{
    public static bool FirstAndLastName(string? text, out string firstName, out string lastName)
    {
        // On failure both outputs keep the raw input.
        firstName = text;
        lastName = text;
        var parsedNames = text?.Trim().Split(' ');
        if (parsedNames == null || parsedNames.Length < 2)
        {
            UserDialogs.Instance.ShowToast(
                new ToastConfig
                {
                    Message = Resx.AppResources.FirstAndLastNameRequired,
                    Position = ToastPosition.Bottom,
                    BackgroundColor = Color.FromArgb("#FF8333"),
                }
            );

            return false;
        }
        firstName = parsedNames[0];
        if (parsedNames.Length > 1)
        {
            // The last name is everything after the first word and one separator, trimmed. So "a b
            // c" gives first "a" and last "b c", and extra spaces are absorbed.
            lastName = text.Trim().Substring(firstName.Length+1).Trim();
        }
        else
        {
            lastName = firstName;
        }

        return true;
    }
}
