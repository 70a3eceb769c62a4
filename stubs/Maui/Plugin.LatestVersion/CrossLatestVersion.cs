// Stand-in for Plugin.LatestVersion (not served here). There is no store to ask: the latest
// version is the running app's own version (AppInfo), so the app is always up to date.
using Microsoft.Maui.ApplicationModel;

namespace Plugin.LatestVersion
{
    public interface ILatestVersion
    {
        Task<string> GetLatestVersionNumber();
        Task<bool> IsUsingLatestVersion();
    }

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    public class LatestVersionImplementation : ILatestVersion
    {
        public string InstalledVersionNumber => AppInfo.Current.VersionString;

        public Task<string> GetLatestVersionNumber() => Task.FromResult(InstalledVersionNumber);

        public async Task<bool> IsUsingLatestVersion()
        {
            var latest = await GetLatestVersionNumber();
            return Version.Parse(InstalledVersionNumber) >= Version.Parse(latest);
        }
    }
}
