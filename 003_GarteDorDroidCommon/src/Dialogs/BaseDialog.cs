/*
 * Base for the app's dialogs. Each subclass passes a layout id; OnCreate inflates it, stretches
 * the window to full width with content height, then calls the SetupUI hook. The subclasses set
 * their titles before calling base.OnCreate.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace GarteDor.Droid.Common.Dialogs
{
    public class BaseDialog : AppCompatDialog
    {
        private int layout_id;

        /// <summary>
        /// Without an explicit theme, the no-title dialog style is used.
        /// </summary>
        public BaseDialog(Context p_context, int p_layout_id)
            : base(p_context, Resource.Style.Dialog_GarteDor_NoTitle)
        {
            this.layout_id = p_layout_id;
        }

        public BaseDialog(Context p_context, int p_theme, int p_layout_id)
            : base(p_context, p_theme)
        {
            this.layout_id = p_layout_id;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(this.layout_id);
            this.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            SetupUI();
        }

        protected virtual void SetupUI()
        {
        }
    }
}
