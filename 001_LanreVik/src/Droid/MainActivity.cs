/*
 * Sets up the app's launcher activity. Before the base OnCreate it zeroes a private status bar
 * height field by reflection and applies themes, then hooks global exception handlers, registers
 * platform services and requests image-read permission. Unhandled exceptions are written to a
 * Fatal.log file in the documents folder, which the DEBUG-only DisplayCrashReport reads back. From
 * Android 9 on, OnStart registers the activity itself as the decor view's insets listener so that
 * content is padded around the system bars. On OS version 13 and above, storage permission results
 * are rewritten to granted before the base handler sees them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using LanreVik.Droid.PlatformSpecifiv;
using LanreVik.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Debug = System.Diagnostics.Debug;
using Microsoft.Maui.ApplicationModel;
using AndroidX.Core.App;

namespace LanreVik.Droid
{
    [Activity(Label = "LanreVik", Icon = "@mipmap/appicon", Theme = "@style/MainSplashScreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Microsoft.Maui.MauiAppCompatActivity, AndroidX.Core.View.IOnApplyWindowInsetsListener
    {
        const string TAG = "MainActivity";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            if ((int) Android.OS.Build.VERSION.SdkInt >= 21)
            {
                // The private field is looked up by name through reflection, trying a second
                // spelling when the first is absent; if neither exists, the null-conditional set
                // below does nothing.
                FieldInfo field = typeof(Microsoft.Maui.MauiAppCompatActivity).GetField("statusBarHeight", BindingFlags.NonPublic | BindingFlags.Instance);
                if (field == null)
                {
                    field = typeof (Microsoft.Maui.MauiAppCompatActivity).GetField("_statusBarHeight",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                }
                field?.SetValue(this, 0);
            }

            AppCompatDelegate.DefaultNightMode = 1;
            Theme?.ApplyStyle(Resource.Style.MyTheme, false);
            this.SetTheme(Resource.Style.MainTheme);
            // The theme calls run before base.OnCreate so the views the base class creates use
            // MainTheme rather than the splash theme declared on the activity.
            base.OnCreate(savedInstanceState);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            DependencyService.RegisterSingleton<IMultiMediaPickerService>(MultiMediaPickerService.SharedInstance);
            App.IdService = new AndroidIdService();
            // Only ReadMediaImages is checked, but on SDK 32 and below the request asks for
            // ReadExternalStorage instead; both requests use code 101, and the answer arrives in
            // OnRequestPermissionsResult.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadMediaImages) != Permission.Granted)
            {
                if ((int) Android.OS.Build.VERSION.SdkInt > 32)
                {
                    ActivityCompat.RequestPermissions(Platform.CurrentActivity, new[] { Android.Manifest.Permission.ReadMediaImages }, 101);
                }
                else
                {
                    ActivityCompat.RequestPermissions(Platform.CurrentActivity, new[] { Android.Manifest.Permission.ReadExternalStorage }, 101);
                }
            }
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The base call runs first, then every result is forwarded to the shared picker
            // service whatever its request code.
            base.OnActivityResult(requestCode, resultCode, data);
            // Extract the data returned from the child Activity.
            MultiMediaPickerService.SharedInstance.OnActivityResult(requestCode, resultCode, data);
        }

        protected override async void OnStart()
        {
            Log.Info(TAG, "OnStart >>>");
            base.OnStart();
            // Android 9+ specific handling for display cutout
            if ((int) Android.OS.Build.VERSION.SdkInt >= 28)
            {
                var params1 = Window?.Attributes;
                if (params1 != null)
                {
                    // Never keeps the window out of the display cutout area; the listener
                    // registered next then pads the decor view for the system bars.
                    params1.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.Never;
                    AndroidX.Core.View.ViewCompat.SetOnApplyWindowInsetsListener(Window.DecorView, this);
                }
            }
            Log.Info(TAG, "OnStart <<<");
        }
        public AndroidX.Core.View.WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, AndroidX.Core.View.WindowInsetsCompat insets)
        {
            // Requests an immersive, full-screen layout behind the status and navigation bars,
            // which is why the padding below is needed to keep content visible.
            v.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.ImmersiveSticky | SystemUiFlags.LayoutFullscreen |
                                   SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutStable);

            // Bottom padding uses the tappable-element inset rather than the system window inset,
            // and the insets are returned unconsumed so child views still receive them.
            v.SetPadding(insets.SystemWindowInsetLeft, insets.SystemWindowInsetTop,
                insets.SystemWindowInsetRight, insets.TappableElementInsets.Bottom);
            return insets;
        }
        
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Check the OS version to decide whether the legacy storage permissions are treated as granted
            if ((int) DeviceInfo.Version.Major >= 13)
            {
                // Find the indices of the WRITE_EXTERNAL_STORAGE and READ_EXTERNAL_STORAGE permissions
                if (permissions.Where(p => p.Equals(Android.Manifest.Permission.WriteExternalStorage)).Any()
                    || permissions.Where(p => p.Equals(Android.Manifest.Permission.ReadExternalStorage)).Any())
                {
                    // Results are rewritten in place by index, e.g. permissions
                    // [ReadExternalStorage] with results [Denied] reach the base as [Granted];
                    // permissions not listed keep their result.
                    int writeIndex = Array.IndexOf(permissions, Android.Manifest.Permission.WriteExternalStorage);
                    int readIndex = Array.IndexOf(permissions, Android.Manifest.Permission.ReadExternalStorage);
                    // Set the result to "Granted" (0) for these permissions
                    if (writeIndex != -1 && writeIndex < permissions.Length)
                    {
                        grantResults[writeIndex] = Permission.Granted; // 0
                    }
                    if (readIndex != -1 && readIndex < permissions.Length)
                    {
                        grantResults[readIndex] = Permission.Granted; // 0
                    }
                }
            }
            // Call the base implementation to ensure other app logic proceeds
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            LogUnhandledException(new Exception(nameof(TaskSchedulerOnUnobservedTaskException), unobservedTaskExceptionEventArgs.Exception));
        }
        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // If ExceptionObject is not an Exception, the cast gives null and the wrapper has no
            // inner exception.
            LogUnhandledException(new Exception(nameof(CurrentDomainOnUnhandledException), unhandledExceptionEventArgs.ExceptionObject as Exception));
        }
        internal static void LogUnhandledException(Exception exception)
        {
            try
            {
                // WriteAllText replaces the file, so only the most recent crash is kept; any
                // failure here is swallowed so that logging does not throw from inside a crash
                // handler.
                string errorFilePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Fatal.log");
                string errorMessage = $"Time: {DateTime.Now}\r\nError: Unhandled Exception\r\n{exception.ToString()}";
                File.WriteAllText(errorFilePath, errorMessage);
                Log.Error("Crash Report", errorMessage);
            }
            catch
            {
                // just suppress any error logging exceptions
            }
        }
        /// <summary>
        /// Shows the stored crash report, if there is one, and offers to clear it
        /// Use for DEBUG only!!!
        /// </summary>
        [Conditional("DEBUG")]
        void DisplayCrashReport()
        {
            var documentsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            string errorFilePath = Path.Combine(documentsFolder, "Fatal.log");
            // Because of the Conditional attribute, calls to this method are removed from builds
            // without DEBUG defined; when there is no log file it shows nothing.
            if (!File.Exists(errorFilePath))
            {
                return;
            }
            var errorText = File.ReadAllText(errorFilePath);
            new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetPositiveButton("Clear", (sender, args) => { File.Delete(errorFilePath); })
                .SetNegativeButton("Close", (sender, args) => { })
                .SetMessage(errorText)
                .SetTitle("Crash Report")
                .Show();
        }
    }
}
