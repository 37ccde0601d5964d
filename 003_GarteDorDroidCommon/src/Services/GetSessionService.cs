/*
 * Fetches a session for the cell_id extra on the IntentService worker thread and records the
 * outcome in BasePreferences.
 */
using Android.App;
using Android.Content;

using GarteDor.Core;
using GarteDor.Core.Business;
using GarteDor.Core.Model;

namespace GarteDor.Droid.Common.Services
{
    [Service(Exported = false)]
    public class GetSessionService : IntentService
    {
        public GetSessionService() : base("GetSessionService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            string cell_uid = intent.Extras.GetString("cell_id");
            getSession(cell_uid);
        }

        private void getSession(string p_cell_uid)
        {
            GetSession bl = new GetSession(p_cell_uid);
            var result = bl.Start();

            var settings = new BasePreferences(this);

            // Only an Ok status stores the session UID and saves it; a null result or any other
            // status calls Clear on the preferences instead.
            if (result != null && result.Status == EnumGetSessionStatus.Ok)
            {
                settings.setSessionUID(result.SessionUID.ToString());
                settings.Save();
            }
            else
            {
                settings.Clear();
            }
        }
    }
}
