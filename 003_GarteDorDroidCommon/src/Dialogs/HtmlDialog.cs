/*
 * Shows the page at a given URL in a WebView, under a title taken from a string resource, with a
 * close button that dismisses the dialog.
 */
using Android.Content;
using Android.OS;
using Android.Webkit;

namespace GarteDor.Droid.Common.Dialogs
{
    public class HtmlDialog : BaseDialog
    {
        private string url;

        private int resTitleId;

        public HtmlDialog(Context p_context, int p_res_title, string p_url) : base(p_context, Resource.Layout.dialog_html)
        {
            this.resTitleId = p_res_title;
           this.url = p_url;
        }

        public HtmlDialog(Context p_context, int p_theme, int p_res_title, string p_url) : base(p_context, p_theme, Resource.Layout.dialog_html)
        {
            this.resTitleId = p_res_title;
            this.url = p_url;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.SetTitle(resTitleId);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            // LoadUrl fetches the page itself, using the URL exactly as it was passed in.
            this.FindViewById<Android.Webkit.WebView>(Resource.Id.webview).LoadUrl(url);

            FindViewById(Resource.Id.btn_close).Click+=delegate 
            {
                Dismiss();
            };
        }
    }
}
