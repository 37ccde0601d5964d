using System;
using Android.App;
using Android.OS;
using Android.Widget;
using GarteDor.Droid.Common.Data;

namespace GarteDor.Droid.Common.Dialogs
{
    /// <summary>
    /// Asks the user to confirm the booking; Call closes the dialog and then runs the callback,
    /// Cancel only closes it.
    /// </summary>
    public class ConfirmCallDialog : BaseDialog
    {
        private ServiceInfoForCall serviceInfo;
        private Action callback;

        public ConfirmCallDialog(Activity p_activity, ServiceInfoForCall p_service_info, Action p_callback) : base(p_activity, Resource.Layout.dialog_confirm_call)
        {
            serviceInfo = p_service_info;
            callback = p_callback;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.dlg_title_confirmation);

            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// The question is followed by the name of the service being booked.
        /// </summary>
        protected override void SetupUI()
        {
            FindViewById<TextView>(Resource.Id.lbl).Text = string.Format("{0}\n{1}", Context.Resources.GetString(Resource.String.msg_confirm_call), serviceInfo.Name);

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            FindViewById(Resource.Id.btn_order).Click += delegate
            {
                Dismiss();
                callback();
            };
        }
    }
}
