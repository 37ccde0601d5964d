/*
 * Lets the user view and edit the note of the current call. SetupUI fills the text box from
 * CurrentCallManager.CurrentCall.Note. Save writes the trimmed text back to that same shared
 * object, hands it to the optional callback and closes the dialog. Cancel closes it without
 * touching the note.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace GarteDor.Droid.Common.Dialogs
{
    public class DriverNoteDialog : BaseDialog
    {
        Action<string> callback;

        public DriverNoteDialog(Context p_context, Action<string> p_callback) :
            base(p_context, Resource.Layout.dialog_note_driver)
        {
            callback = p_callback;
        }

        public DriverNoteDialog(Context p_context, int p_theme, Action<string> p_callback) :
            base(p_context, p_theme, Resource.Layout.dialog_note_driver)
        {
            callback = p_callback;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.dlg_title_note_driver);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_save).Click += delegate
            {
                setNote();
            };
            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            TextInputEditText txt = FindViewById<TextInputEditText>(Resource.Id.txt);
            txt.Text = CurrentCallManager.CurrentCall.Note;

            // The soft keyboard is forced visible only when RequestFocus actually gave the box
            // focus.
            txt.RequestFocus();
            if (txt.HasFocus)
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            }
        }

        void setNote()
        {
            // Trimming turns a note of only spaces into an empty string, and "  late  " into
            // "late".
            string text = FindViewById<TextInputEditText>(Resource.Id.txt).Text.Trim();

            CurrentCallManager.CurrentCall.Note = text;

            if (callback != null)
            {
                callback.Invoke(text);
            }

            Dismiss();
        }
    }
}
