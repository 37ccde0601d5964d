/*
 * Terms-of-use screen built on the shared terms flow. Accepting hands over to InitActivity with
 * the caller's finish and animation choices. Rejecting opens the reject screen and closes this
 * one.
 */
using Android.App;
using Android.Content;
using GarteDor.Droid.BaseClient.ui;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// Orientation and screen-size changes are declared as handled, so rotating the device keeps
	/// this instance instead of recreating it.
	/// </summary>
	[Activity(Label = "@string/activity_title_termofuse", NoHistory = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class HTTermOfUseActivity : BaseTermOfUseActivity
	{
		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		protected override void OnAfterAcceptTerms(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit)
		{
			//main activity check, after agree
			InitActivity.Show(p_activity, p_finish_invoker, p_apply_anim, p_anim_enter, p_anim_exit);
		}

		protected override void OnRejectTerms()
		{
			Intent l_intent = new Intent(this, typeof(HTRejectTermsActivity));
			// ClearTop closes activities above any existing reject screen in the task. Finish then
			// removes this screen, so going back does not return to the terms.
			l_intent.AddFlags(ActivityFlags.ClearTop);
			StartActivity(l_intent);
			Finish();
		}

		public static void Show(Context p_context)
		{
			Intent l_intent = new Intent(p_context, typeof(HTTermOfUseActivity));
			p_context.StartActivity(l_intent);
		}
	}
}
