using Android.App;
using Android.Content;
using Android.OS;

using GarteDor.Core.Business;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Receivers;

namespace GarteDor.Droid.Common.Services
{
    /// <summary>
    /// Checks the application against the server, then loads the application data when the check
    /// says the settings changed. It reports with one ApplicationData broadcast: action 0 carries the
    /// check's EnumApplicationState and message, action 1 the data status.
    /// </summary>
    [Service(Exported = false)]
    public class ApplicationDataService : IntentService
    {
        public ApplicationDataService() : base("ApplicationDataService")
        {
        }

        /// <summary>
        /// The intent must carry "sid" and "app_id".
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
            string session_uid = intent.Extras.GetString("sid");
            string application_id = intent.Extras.GetString("app_id");
            string language = Java.Util.Locale.Default.Language;
            string version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;

            CheckApplicationResponse check = new CheckApplication(session_uid, application_id, language, version, Consts.OsName, Build.VERSION.Release, Build.Model, Build.Manufacturer, TableKeyValue.GetLastAppDataDate()).Start(null);

            // A missing reply, an unknown session, a required upgrade, an error, and a check that asks
            // for no new data stop here.
            if (check == null)
            {
                broadcastCheck(EnumApplicationState.Error, null);
                return;
            }
            switch (check.Status)
            {
                case EnumCheckApplicationStatus.InvalidSession:
                    broadcastCheck(EnumApplicationState.NotRegistered, check.Message);
                    return;
                case EnumCheckApplicationStatus.MustAppUpgrade:
                    broadcastCheck(EnumApplicationState.NewVersionRequire, check.Message);
                    return;
                case EnumCheckApplicationStatus.Error:
                    broadcastCheck(EnumApplicationState.Error, check.Message);
                    return;
                case EnumCheckApplicationStatus.None:
                    broadcastCheck(EnumApplicationState.Ok, check.Message);
                    return;
                case EnumCheckApplicationStatus.AskAppUpgrade:
                    broadcastCheck(EnumApplicationState.NewVersionOptional, check.Message);
                    return;
            }

            // The settings changed: the data is loaded, and its date kept for the next check.
            ApplicationDataResponse data = new ApplicationData(session_uid, application_id, language).Start(null);
            if (data.Status == EnumApplicationDataStatus.Ok)
            {
                TableKeyValue.SetLastGetAppDataDate(check.SettingsUpdateDate);
            }

            // An optional upgrade is still offered as a check result, once the data is loaded.
            if (check.Status == EnumCheckApplicationStatus.AskAppUpgradeAndUpdadeAppSettings)
            {
                broadcastCheck(EnumApplicationState.NewVersionOptional, check.Message);
            }
            else
            {
                Intent l_intent = new Intent(MyServiceListenerReceiver.ReceiverAction_ApplicationData);
                l_intent.PutExtra("action", (int)MyServiceListenerReceiver.EnumReceiverActionExtra_ApplicationData.ApplicationData);
                l_intent.PutExtra("status", (int)data.Status);
                SendBroadcast(l_intent);
            }
        }

        private void broadcastCheck(EnumApplicationState p_state, string p_message)
        {
            Intent l_intent = new Intent(MyServiceListenerReceiver.ReceiverAction_ApplicationData);
            l_intent.PutExtra("action", (int)MyServiceListenerReceiver.EnumReceiverActionExtra_ApplicationData.Check);
            l_intent.PutExtra("status", (int)p_state);
            l_intent.PutExtra("msg", p_message);
            SendBroadcast(l_intent);
        }
    }
}
