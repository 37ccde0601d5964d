/*
 * Displays a plain-text dump of a call: the service URL from the cached services, the service name
 * and id, the source and destination addresses with coordinates, the device location, speed and
 * accuracy, the vehicle and payment, the note, the animals flag, the schedule and the languages.
 * OK closes the dialog and then runs the caller's callback, and Cancel only closes it.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Dialogs;
using Java.Util;
using Cache = GarteDor.Core.Model.Cache;

namespace GarteDor.Droid.Common.Dialogs
{
    public class DebugCallDialog : BaseDialog
    {
        private CallItem call;

        private string serviceUrl;

        private string serviceName;

        private Action callback;

        private string applicationId;

        private VehicleAndPayments vehicleAndPayments;

        /// <summary>
        /// Always uses the AppDialog style; the service URL is read from the cache once, at
        /// construction.
        /// </summary>
        public DebugCallDialog(Context p_context, CallItem p_call, VehicleAndPayments p_vehicle_and_payments, string p_application_id, string p_service_name, Action p_callback) : base(p_context, Resource.Style.AppDialog, Resource.Layout.dialog_debug_call)
        {
            this.call = p_call;
            this.applicationId = p_application_id;
            this.serviceUrl = Cache.Services.GetServiceUrl();
            this.serviceName = p_service_name;
            this.callback = p_callback;
            this.vehicleAndPayments = p_vehicle_and_payments;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.SetTitle("Call Info...");

            base.OnCreate(savedInstanceState);

        }

        protected override void SetupUI()
        {
            // Debug info
            this.FindViewById<TextView>(Resource.Id.txtArea).Text = getString();
            this.FindViewById(Resource.Id.ok).Click += ActionSave;
            this.FindViewById(Resource.Id.cancel).Click += ActionCancel;
        }


        /// <summary>
        /// Dismisses before invoking the callback, so the callback runs with the dialog already
        /// closed.
        /// </summary>
        void ActionSave(object sender, System.EventArgs e)
        {
            this.Dismiss();
            callback?.Invoke();
        }

        void ActionCancel(object sender, System.EventArgs e)
        {
            this.Dismiss();
        }

        /// <summary>
        /// Lays the text out with newline and tab escapes, since it is shown in a plain TextView.
        /// </summary>
        private string getString()
        {
            string language = Locale.Default.Language;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("*Url :\n\t{0}", serviceUrl);
            sb.Append("\n");
            sb.AppendFormat("*Current service :\n\t{0} (id = {1})", serviceName, call.ServiceId);
            sb.Append("\n");
            sb.AppendFormat("*Source Address :\n {0}\n", call.SrcAddress);
            sb.AppendFormat("*Location :\n\t({0}, {1})\n ", call.SrcLat, call.SrcLon);
            sb.Append("\n");
            // The destination block is printed only when the destination address is non-empty, and
            // the vehicle and payment block only when that object is non-null.
            if (!string.IsNullOrEmpty(call.DstAddress))
            {
                sb.AppendFormat("*Destination Address :\n {0}\n", call.DstAddress);
                sb.AppendFormat("*Location :\n\t({0}, {1})\n", call.DstLat, call.DstLon);
            }
            sb.Append("\n");
            sb.AppendFormat("*Device Location :\n\t({0}, {1})\n", call.DeviceLat, call.DeviceLon);
            sb.AppendFormat("*Speed : {0} - Accuray : {1}\n", call.DeviceSpeed, call.DeviceAccuracy);
            sb.Append("\n");
            if (vehicleAndPayments != null)
            {
                sb.AppendFormat("*Vehicle Type : \n\t\t{0}", vehicleAndPayments.Vehicle);
                sb.Append("\n");
                sb.AppendFormat("*Payment : \n\t\t{0}", vehicleAndPayments.Payment);
                sb.Append("\n");
            }
            sb.AppendFormat("*Note : \n\t\t{0}", call.Note);
            sb.Append("\n");
            sb.AppendFormat("*Has Animals : \n\t\t{0}\n", call.HasAnimal ? "Yes" : "No");
            if(call.ScheduleDate != null)
            {
                sb.AppendFormat("*Time : \n\t\t{0}\n", call.ScheduleDate);
            }
            sb.Append("\n");
            sb.Append("*Languages :\n");
            // A null list prints the no-languages line, but an empty list prints nothing under the
            // heading.
            if (call.Languages != null)
            {
                foreach (string l in call.Languages)
                {
                    sb.AppendFormat("\t\t- {0}\n", l);
                }
            }
            else
            {
                sb.Append("\t\t- No languages.\n");
            }

            return sb.ToString();
        }
    }
}
