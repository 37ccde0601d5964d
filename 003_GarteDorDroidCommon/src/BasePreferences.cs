/*
 * Wraps the app's default shared preferences. Reads go straight to them, but writes need Edit() to
 * open an editor, then setter calls, then Save() to apply the changes and drop the editor.
 */
using Android.Content;
using Android.Preferences;

namespace GarteDor.Droid.Common {

	public class BasePreferences {
		protected const string SessionUID_key = "suid";
		protected ISharedPreferences preferences;
		protected ISharedPreferencesEditor editor;
		protected Context context;

		public BasePreferences (Context p_context) {
			context = p_context;
			preferences = PreferenceManager.GetDefaultSharedPreferences(context);
		}

		public void Edit() {
			editor = preferences.Edit();
		}

		public void Save() {
			editor.Apply();
			editor = null;
		}

		public void Clear() {
			editor = preferences.Edit();
			editor.Clear();
			editor.Apply();
		}

		public string GetSessionUID () {
			return preferences.GetString(SessionUID_key, "");
		}

		public void setSessionUID (string p_suid) {
			// This throws if Edit() was not called first, because the editor is null until Edit()
			// and again after Save().
			editor.PutString(SessionUID_key, p_suid);
		}
	}
}
