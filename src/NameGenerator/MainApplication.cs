/*
 * The Android application class. It passes the JNI handle to MauiApplication and builds the app
 * from MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Runtime;

namespace NameGenerator
{
    [Application]
    public class MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : MauiApplication(handle, ownership)
    {
        protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => Application.MauiProgram.CreateMauiApp();
    }
}
