using GarteDor.Core.Model;
using System;
using Android.Content;
using GarteDor.Droid;
using Android.OS;
using GarteDor.Core.Business;
using Android.Webkit;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    /// <summary>
    /// Shows the service's call note as HTML in a web view.
    /// </summary>
    public class CallDialog : BaseDialog
    {
        private int service_id;
        public CallDialog(Context p_context, int p_service_id) : base(p_context, Resource.Layout.dialog_call_dispatch)
        {
            this.service_id = p_service_id;
        }

        public CallDialog(Context p_context, int p_theme, int p_service_id) : base(p_context, p_theme, Resource.Layout.dialog_call_dispatch)
        {
            this.service_id = p_service_id;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.SetTitle(Resource.String.call_us);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            var webview = this.FindViewById<WebView>(Resource.Id.webview);
            // The note is fetched in the device language on the calling thread while the dialog is
            // built.
            var data = Operations.GetServiceNote(service_id, Locale.Default.Language);
            // LoadData takes the markup directly, so no URL is loaded. It is sent as base64, since
            // any other encoding reads it as a URL, where '#' and '%' cut or change the text.
            webview.LoadData(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data ?? "")), "text/html; charset=utf-8", "base64");


            FindViewById(Resource.Id.btn_close).Click += delegate
            {
                Dismiss();
            };
        }
    }
}
