/*
 * The Android launcher activity that hosts the MAUI app. It starts the platform helpers after base
 * creation and passes runtime permission results on to them.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace NameGenerator
{
    /// <summary>
    /// Locks the activity to portrait. Because these configuration changes are declared, the
    /// activity handles them itself and is not recreated.
    /// </summary>
    [Activity(Theme = "@style/Maui.SplashTheme",
        MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait
        , ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation
                                 | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize
        )]
    public class MainActivity : MauiAppCompatActivity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Platform.Init needs this activity and its saved state; it must run after
            // base.OnCreate.
            Platform.Init(this, savedInstanceState);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, 
            [GeneratedEnum] Permission[] grantResults)
        {
            // Platform receives the grant results first, so that pending platform permission
            // requests can complete.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
