// Stand-in for the platform parts of MAUI Essentials that have no setter: permissions (the phone
// grants every one the app asks for) and reading a picked file (from the phone's disk). Plain
// net10.0 throws NotImplementedInReferenceAssemblyException there; Harmony puts the phone's
// answer in front of those methods, as the Android build of Essentials has its own.
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace LanreVik.Phone;

internal static class Platform
{
    private static readonly object gate = new();
    private static bool installed;

    public static void Install()
    {
        lock (gate)
        {
            if (installed)
            {
                return;
            }
            var harmony = new Harmony("LanreVik.Phone");
            var permission = typeof(Permissions.BasePlatformPermission);
            harmony.Patch(permission.GetMethod(nameof(Permissions.BasePermission.CheckStatusAsync)), Prefix(nameof(Granted)));
            harmony.Patch(permission.GetMethod(nameof(Permissions.BasePermission.RequestAsync)), Prefix(nameof(Granted)));
            harmony.Patch(permission.GetMethod(nameof(Permissions.BasePermission.EnsureDeclared)), Prefix(nameof(Declared)));
            harmony.Patch(permission.GetMethod(nameof(Permissions.BasePermission.ShouldShowRationale)), Prefix(nameof(NoRationale)));
            harmony.Patch(typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic), Prefix(nameof(OpenRead)));
            installed = true;
        }
    }

    private static HarmonyMethod Prefix(string name) => new HarmonyMethod(typeof(Platform).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic));

    // A prefix that returns false answers in place of the method.
    private static bool Granted(ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(PermissionStatus.Granted);
        return false;
    }

    private static bool Declared() => false;

    private static bool NoRationale(ref bool __result)
    {
        __result = false;
        return false;
    }

    private static bool OpenRead(FileBase __instance, ref Task<Stream> __result)
    {
        __result = Task.FromResult<Stream>(File.OpenRead(__instance.FullPath));
        return false;
    }
}
