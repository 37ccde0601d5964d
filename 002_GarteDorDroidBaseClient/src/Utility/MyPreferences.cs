/*
 * Stores the customer's ids, registered phone, country code and first and last name as string
 * entries in the preferences inherited from BasePreferences, each under its own fixed key. Each
 * getter reads the saved preferences, and each setter only writes to the inherited editor.
 */
using Android.Content;
using GarteDor.Droid.Common;

namespace GarteDor.Droid.BaseClient.Utility {

	/// <summary>
	/// The customer's registration data on top of the session id. Getters return an empty string,
	/// never null, for a value not stored; setters need Edit before and Save after, as in
	/// BasePreferences.
	/// </summary>
	public class MyPreferences : BasePreferences {
		/// <summary>
		/// These strings are the names the entries are saved under, so renaming one makes its
		/// getter return "" for values saved under the old name.
		/// </summary>
		protected const string CustomerUID_key = "cuid";
		protected const string RegistrationUID_key = "reguid";
		protected const string RegisteredPhone_key = "phone";
		protected const string RegisteredCountryCode_key = "country_code";
		protected const string FirstName_key = "first_name";
		protected const string LastName_key = "last_name";

		public MyPreferences (Context p_context) : base(p_context) {
		}

		/// <summary>
		/// Reads the saved preferences rather than the pending edits, so a value just passed to a
		/// setter shows here only once the edit has been saved.
		/// </summary>
		public string GetCustomerUID () {
			return preferences.GetString(CustomerUID_key, "");
		}

		public void setCustomerUID (string p_cuid) {
			editor.PutString(CustomerUID_key, p_cuid);
		}

		public string GetRegistrationUID () {
			return preferences.GetString(RegistrationUID_key, "");
		}

		public void SetRegistrationUID (string p_registration_uid) {
			editor.PutString(RegistrationUID_key, p_registration_uid);
		}

		public string GetRegisteredPhone () {
			return preferences.GetString(RegisteredPhone_key, "");
		}

		public void SetRegisteredPhone (string p_phone) {
			editor.PutString(RegisteredPhone_key, p_phone);
		}

		public string GetRegisteredCountryCode () {
			return preferences.GetString(RegisteredCountryCode_key, "");
		}

		public void SetRegisteredCountryCode (string p_country_code) {
			editor.PutString(RegisteredCountryCode_key, p_country_code);
		}

		public string GetFirstName () {
			return preferences.GetString(FirstName_key, "");
		}

		public void SetFirstName (string p_first_name) {
			editor.PutString(FirstName_key, p_first_name);
		}

		public string GetLastName () {
			return preferences.GetString(LastName_key, "");
		}

		public void SetLastName (string p_last_name) {
			editor.PutString(LastName_key, p_last_name);
		}
	}
}
