using Android.App;
using Android.Support.V7.App;
using GarteDor.Droid.Common.Views;

namespace GarteDor.Droid.Common.UI
{
	/// <summary>
	/// Base of the app's screens: the layout's toolbar as action bar, one progress dialog at a time,
	/// and error messages shown as a fail toast.
	/// </summary>
	public class BaseActivity : AppCompatActivity
	{
		private ProgressDialog progressDialog;
		private CustomToast errorToast;

		/// <summary>
		/// Uses the layout's ToolBar (id toolbar) as the action bar when the layout has one;
		/// p_show_sub also shows the operator message below it.
		/// </summary>
		protected void setupActionBar(bool p_show_sub = true)
		{
			ToolBar l_toolbar = FindViewById<ToolBar>(Resource.Id.toolbar);
			if (l_toolbar != null)
				l_toolbar.SetSupportActionBar(this, p_show_sub);
		}

		/// <summary>
		/// Replaces the progress dialog already shown, if any; the user cannot cancel it.
		/// </summary>
		public void ShowProgress(int p_message_res_id)
		{
			HideProgress();
			progressDialog = ProgressDialog.Show(this, "", Resources.GetString(p_message_res_id), true, false);
		}

		public void HideProgress()
		{
			if (progressDialog != null)
			{
				progressDialog.Dismiss();
				progressDialog = null;
			}
		}

		/// <summary>
		/// Replaces the error message still shown, if any.
		/// </summary>
		public void ShowErrorMessage(string p_message)
		{
			ClearErrorMessage();
			errorToast = new CustomToast(this, p_message, false, null);
			errorToast.Show();
		}

		public void ClearErrorMessage()
		{
			if (errorToast != null)
			{
				errorToast.Cancel();
				errorToast = null;
			}
		}
	}
}
