/*
 * Requests the service URL for the app on the IntentService worker thread and broadcasts the
 * result as the status extra of CustomerServiceUrlCompleted, which MyServiceListenerReceiver
 * handles. The request describes the device: the last known location from
 * SingletonLastKnownLocation, the app version name, the fixed string android, the OS release and
 * the default locale's language, plus the app_id extra.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "GarteDor.Droid.Service.ServiceUrl" })]
    public class ServiceUrlService : IntentService
    {
        public ServiceUrlService() : base("ServiceUrlService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            string application_id = intent.Extras.GetString("app_id");
            GetServiceUrl(SingletonLastKnownLocation.Instance.GetLocation(), application_id);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void GetServiceUrl(GpsLocation p_location, string p_application_id)
        {
            string versionName = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
            string operatingSystem = "android";
            string operatingSystemVersion = Android.OS.Build.VERSION.Release;

            ServiceUrl serviceUrl;

            // With no stored location the request still goes out, using the fixed coordinates
            // written here in place of a fix.
            if (p_location == null)
            {
                serviceUrl = new ServiceUrl(45.0, -75.0, versionName, operatingSystem, operatingSystemVersion, p_application_id, Java.Util.Locale.Default.Language);
            }
            else
            {
                serviceUrl = new ServiceUrl(p_location.Latitude, p_location.Longitude, versionName, operatingSystem, operatingSystemVersion, p_application_id, Java.Util.Locale.Default.Language);
            }           

            // The result is broadcast whatever its value, so listeners learn of failure too.
            var result = serviceUrl.Start();

            //Broadcast the result
            Intent intent = new Intent(MyServiceListenerReceiver.ReceiverAction_CustomerServiceUrlCompleted);
            intent.PutExtra("status", (int)result);
            SendBroadcast(intent);
        }
    }
}
