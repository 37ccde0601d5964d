/*
 * Sends free-text suggestions through a Suggestions request. The send handler ignores text that is
 * blank after trimming, switches to the progress view and hands the caller's callback straight to
 * Start. The dialog itself therefore does nothing when the request finishes; restoring the form,
 * messages and dismissal are left to that callback.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class SuggestionsDialog : BaseDialog
    {
        View loadingArea, mainArea;
        Action<Task<SuggestionsResponse>> callback;

        public SuggestionsDialog(Context p_context, Action<Task<SuggestionsResponse>> p_callback) :
            base(p_context, Resource.Layout.dialog_suggestions)
        {
            callback = p_callback;
        }

        public SuggestionsDialog(Context p_context, int p_theme, Action<Task<SuggestionsResponse>> p_callback) :
            base(p_context, p_theme, Resource.Layout.dialog_suggestions)
        {
            callback = p_callback;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                // The text is sent untrimmed; the trim is used only for the blank test.
                string suggestions = FindViewById<EditText>(Resource.Id.txt).Text;

                if (suggestions.Trim().Length == 0)
                {
                    return;
                }

                AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);

                try
                {
                    var prefs = new BasePreferences(Context);
                    // Here the session UID is passed as the stored string, without being parsed
                    // into a Guid.
                    new Suggestions(prefs.GetSessionUID(), suggestions, Locale.Default.Language).Start(null, callback);
                }
                catch
                {
                    // A failure to start the request restores the form silently, with no message.
                    AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                }
            };
            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };
        }
    }
}
