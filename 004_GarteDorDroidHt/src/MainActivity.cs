/*
 * Registers the launcher activity and the application class. The activity also opens for https
 * links to the dispatch host through its intent filter. The application supplies the maps key
 * metadata and picks the dispatch service address at process start. All other startup behavior
 * comes from the base classes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

using GarteDor.Droid.BaseClient.ui;
using GarteDor.Droid.Common;

namespace GarteDor.Droid.Ht
{
    /// <summary>
    /// NoHistory drops the activity from the back stack once the user leaves it, so Back never
    /// returns to it.
    /// </summary>
    [Activity( Theme = "@style/AppTheme.Fullscreen", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait )]
    [IntentFilter(new[] { Android.Content.Intent.ActionView},
        DataScheme = Consts.DataScheme,
        DataHost = Consts.DataHost,
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable, Android.Content.Intent.CategoryLauncher })]
    public class MainActivity : StartupActivity
    {
        #region Superclass Overrides.

        
        /// <summary>
        /// On activity create.
        /// </summary>
        /// <param name="savedInstanceState">Saved instance.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Only forwards to StartupActivity, and Android requires OnCreate to reach the base
            // implementation.
            base.OnCreate( savedInstanceState );
        }

        #endregion
    }

    [Application( Icon = "@drawable/ic_launcher", Debuggable = false )]
    [MetaData( "com.google.android.maps.v2.API_KEY", Value = Consts.GoogleMapKey )]
    public class MainApp : BaseApplication
    {
        /// <summary>
        /// Android creates the application through this JNI constructor, so the dispatch address
        /// (GARTEDOR_DISPATCH_URL, else Consts) is set before any activity runs.
        /// </summary>
        public MainApp( System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer ) : base( javaReference, transfer )
        {
            // A variable that is set but empty is kept as is, because ?? only replaces null.
            ServiceDispatchUrl = System.Environment.GetEnvironmentVariable("GARTEDOR_DISPATCH_URL") ?? Consts.ServiceDispatchUrl;
        }
    }
}
