/*
 * Phone-number registration in two steps on one screen. The register panel sends name, country and
 * number to the server. On success, the returned registration UID and the entered details are
 * saved to preferences, and the view crossfades to the code panel. The code panel reads those
 * saved values back and validates the entered code. On success it stores the customer and session
 * UIDs, clears the registration UID and hands off to InitActivity. A stored registration UID
 * decides which panel appears on resume, and a country spinner adapter maps list positions to ISO
 * and dialing codes.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Model;
using GarteDor.Droid.BaseClient.Utility;
using GarteDor.Droid.BaseClient.Validation;
using GarteDor.Droid.Common;
using GarteDor.Droid.Common.UI;
using GarteDor.Droid.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Method;
using Java.Lang;
using Java.Util;
using Core = GarteDor.Core;
using Android.Webkit;
using GarteDor.Core.DB;
using Object = Java.Lang.Object;


namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// NoHistory keeps this screen off the back stack once the user leaves it.
	/// </summary>
	[Guid("58C275B8-BD08-4CD4-A9C4-0E109F5B849C")]
	[Activity(Label = "@string/activity_title_register_cell", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class RegisterCellActivity : BaseActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_register_cell);
			setupActionBar();
			
			initPhoneArea();
			initWebView();

			// Each required field gets a validator that shows its error on the matching
			// TextInputLayout as the text changes. The cell field's validator is added in
			// initPhoneArea.
			FindViewById<EditText>(Resource.Id.txt_firstname).AddTextChangedListener(new EmptyTextValidator(FindViewById<TextInputLayout>(Resource.Id.til_firstname), this.Resources.GetString(Resource.String.err_validation_first_name)));
			FindViewById<EditText>(Resource.Id.txt_lastname).AddTextChangedListener(new EmptyTextValidator(FindViewById<TextInputLayout>(Resource.Id.til_lastname), this.Resources.GetString(Resource.String.err_validation_last_name)));
			FindViewById<EditText>(Resource.Id.txt_code).AddTextChangedListener(new EmptyTextValidator(FindViewById<TextInputLayout>(Resource.Id.til_code), this.Resources.GetString(Resource.String.err_field_required)));
			
			FindViewById<Button>(Resource.Id.btn_send).Click += ActionRegisterUser;
			FindViewById<Button>(Resource.Id.btn_validate_code).Click += ActionValidateCode;
			// Back returns from the code panel to the register panel and shows the have-code
			// button again.
			FindViewById(Resource.Id.btn_back).Click += (object sender, EventArgs e) =>
			{
				FindViewById(Resource.Id.btn_have_code).Visibility = ViewStates.Visible;
				View l_pnl_register = FindViewById (Resource.Id.pnl_register);
				AnimationUtility.CrossfadeViews(FindViewById(Resource.Id.pnl_validate_code), l_pnl_register, Consts.ShortAnimationDuration);
			};
			// The have-code button switches to the code panel only when a registration UID is
			// stored. Without one, the button hides itself.
			FindViewById(Resource.Id.btn_have_code).Click += (object sender, EventArgs e) =>
			{
				var preferences = new MyPreferences(this);
				if (preferences.GetRegistrationUID().Length != 0)
				{
					View l_pnl_register = FindViewById (Resource.Id.pnl_register);
					View l_pnl_validate_code = FindViewById (Resource.Id.pnl_validate_code);
					AnimationUtility.CrossfadeViews(l_pnl_register, l_pnl_validate_code, Consts.ShortAnimationDuration);
				}
				else
				{
					((Button)sender).Visibility = ViewStates.Gone;
				}
			};
		}

		protected override void OnResume()
		{
			base.OnResume();

			MyPreferences l_pref = new MyPreferences(this);
			// A stored registration UID means a code was already requested, so every resume
			// returns to the code panel.
			if (!string.IsNullOrEmpty(l_pref.GetRegistrationUID()))
			{
				View l_pnl_register = FindViewById (Resource.Id.pnl_register);
				View l_pnl_validate_code = FindViewById (Resource.Id.pnl_validate_code);
				AnimationUtility.CrossfadeViews(l_pnl_register, l_pnl_validate_code, Consts.ShortAnimationDuration);
				FindViewById(Resource.Id.btn_have_code).Visibility = ViewStates.Visible;
			}
			else
			{
				FindViewById(Resource.Id.btn_have_code).Visibility = ViewStates.Gone;
			}

			// Saved names fill only empty fields, so text typed before a pause is kept.
			var l_tb_firstname = FindViewById<EditText>(Resource.Id.txt_firstname);
			if (l_tb_firstname.Text.Length == 0)
			{
				var l_first_name = l_pref.GetFirstName();
				if (l_first_name.Length != 0)
					l_tb_firstname.Text = l_first_name;
			}

			var l_tb_lastname = FindViewById<EditText>(Resource.Id.txt_lastname);
			if (l_tb_lastname.Text.Length == 0)
			{
				var lastName = l_pref.GetLastName();
				if (lastName.Length != 0)
					l_tb_lastname.Text = lastName;
			}

			// Restores the country chosen at registration from the saved dialing code.
			// GetItemByCode ignores case and reports the first match's index.
			var l_registered_country_code = l_pref.GetRegisteredCountryCode();
			if (l_registered_country_code.Length != 0)
			{
				var l_ddl_country = FindViewById<Spinner>(Resource.Id.ddl_country);
				var l_adapter = l_ddl_country.Adapter as CountryAdapter;
				if (l_adapter != null)
				{
					int l_index;
					var l_country = l_adapter.GetItemByCode(l_registered_country_code, out l_index);
					l_ddl_country.SetSelection(l_index);
				}
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
		}

		/// <summary>
		/// Builds the register request with the device language. If validation fails, each invalid
		/// field gets its own error and nothing is sent. Otherwise progress is shown and the result
		/// goes to onRegisterUserComplete.
		/// </summary>
		void serverRegisterCell(string p_first_name, string p_last_name, string p_country_code, string p_cell)
		{
			var string_language = Locale.Default.Language;

			var l_action = new Core.Business.RegisterCell(p_first_name, p_last_name, p_country_code, p_cell, string_language);
			bool l_valid_firstname, l_valid_lastname, l_valid_cell;

			if (!l_action.IsValid(out l_valid_firstname, out l_valid_lastname, out l_valid_cell))
			{
				// something is invalid

				if (!l_valid_firstname)
				{
					TextInputLayout l_layout = FindViewById<TextInputLayout>(Resource.Id.til_firstname);
					l_layout.ErrorEnabled = true;
					l_layout.Error = this.Resources.GetString(Resource.String.err_validation_first_name);
				}

				if (!l_valid_lastname)
				{
					TextInputLayout l_layout = FindViewById<TextInputLayout>(Resource.Id.til_lastname);
					l_layout.ErrorEnabled = true;
					l_layout.Error = this.Resources.GetString(Resource.String.err_validation_last_name);
				}

				if (!l_valid_cell)
				{
					TextInputLayout l_layout = FindViewById<TextInputLayout>(Resource.Id.til_cell);
					l_layout.ErrorEnabled = true;
					l_layout.Error = this.Resources.GetString(Resource.String.err_validation_cell);
				}

				return;
			}

			ShowProgress(Resource.String.msg_contacting_server);
		
			l_action.Start(null, onRegisterUserComplete);
		}

		/// <summary>
		/// Checks the saved registration data and the typed code before contacting the server. The
		/// result is delivered to onCodeValidateComplete.
		/// </summary>
		void serverValidateCode(string p_registered_country_code, string p_registered_phone, string p_registration_uid, string p_verification_code)
		{
			var string_language = Locale.Default.Language;
			var l_action = new Core.Business.ValidateCode(p_registered_country_code, p_registered_phone, p_registration_uid, p_verification_code, string_language);

			bool l_valid_registration_uid, l_valid_registration_date, l_valid_verification_code_uid;
			if (!l_action.IsValid(out l_valid_registration_uid, out l_valid_registration_date, out l_valid_verification_code_uid))
			{
				// A missing registration UID or date cannot be fixed on this screen, so the stored
				// registration is dropped and registration restarts in a new instance of this activity.
				if (!l_valid_registration_date || !l_valid_registration_uid)
				{
					new MyPreferences(this).SetRegistrationUID("");
					StartActivity(typeof(RegisterCellActivity));
					Finish();
					return;
				}

				// Here only the code is at fault, so the user can retype it on the same panel.
				if (!l_valid_verification_code_uid)
				{
					TextInputLayout l_layout = FindViewById<TextInputLayout>(Resource.Id.til_code);
					l_layout.ErrorEnabled = true;
					l_layout.Error = this.Resources.GetString(Resource.String.err_required);
				}

				return;
			}

			ShowProgress(Resource.String.msg_validating_code);

			l_action.Start(null, onCodeValidateComplete);
		}

		/// <summary>
		/// Collects the trimmed name and cell inputs, plus the dialing code of the country entry at
		/// the spinner's selected position.
		/// </summary>
		void ActionRegisterUser(object sender, System.EventArgs e)
		{
			ClearErrorMessage();

			var txt_first_name = FindViewById<EditText>(Resource.Id.txt_firstname);
			var txt_last_name = FindViewById<EditText>(Resource.Id.txt_lastname);
			var ddl_country = FindViewById<Spinner>(Resource.Id.ddl_country);
			var txt_cell = FindViewById<EditText>(Resource.Id.txt_cell);

			var string_first_name = txt_first_name.Text.Trim();
			var string_last_name = txt_last_name.Text.Trim();
			var string_cell = txt_cell.Text.Trim();
			var adapter = ddl_country.Adapter as CountryAdapter;
			var l_country = adapter.GetItemAtPosition(ddl_country.SelectedItemPosition);

			serverRegisterCell(string_first_name, string_last_name, l_country.Code, string_cell);
		}

		void ActionValidateCode(object sender, EventArgs e)
		{
			ClearErrorMessage();

			// Country, phone and registration UID come from what onRegisterUserComplete saved, not
			// from the register fields.
			var preferences = new MyPreferences(this);
			var registered_country_code = preferences.GetRegisteredCountryCode();
			var phone = preferences.GetRegisteredPhone();
			var uid = preferences.GetRegistrationUID();
			var txt_code = FindViewById<EditText>(Resource.Id.txt_code);
			string code = txt_code.Text;

			serverValidateCode(registered_country_code, phone, uid, code);
		}

		/// <summary>
		/// The result handling is posted to the UI thread because it touches views. The method
		/// returns 0 on every path.
		/// </summary>
		int onRegisterUserComplete(System.Threading.Tasks.Task<Core.Model.RegistrationResponse> task, string p_country_code, string p_cell, string p_firstname, string p_lastname)
		{
			this.RunOnUiThread(() =>
			{
				HideProgress();

				// A faulted task, a missing result, NotValidApplication or ServerError counts as
				// failure. Any other status is treated as success.
				if (task.IsFaulted ||
				   task.Result == null ||
				   task.Result.Status == Core.Model.EnumRegistrationStatus.NotValidApplication ||
				   task.Result.Status == Core.Model.EnumRegistrationStatus.ServerError)
				{
					// Task.Result is read only when the task did not fault, because reading it on
					// a faulted task throws. A server message is shown when a result exists;
					// otherwise a generic error is shown.
					if (!task.IsFaulted && task.Result != null)
						ShowErrorMessage(task.Result.Message);
					else
						ShowErrorMessage(this.Resources.GetString(Resource.String.err_invalid_operation));
				}
				else
				{
					// The values are written between Edit and Save. They are what OnResume and
					// ActionValidateCode read back later.
					MyPreferences preferences = new MyPreferences(this);
					preferences.Edit();
					preferences.SetRegisteredPhone(p_cell);
					preferences.SetRegisteredCountryCode(p_country_code);
					preferences.SetRegistrationUID(task.Result.RegistrationUID);
					preferences.SetFirstName(p_firstname);
					preferences.SetLastName(p_lastname);
					preferences.Save();

					View l_pnl_register = FindViewById (Resource.Id.pnl_register);
					View l_pnl_validate_code = FindViewById (Resource.Id.pnl_validate_code);
					AnimationUtility.CrossfadeViews(l_pnl_register, l_pnl_validate_code, Consts.ShortAnimationDuration);
				}
			});
			return 0;

		}


		int onCodeValidateComplete(System.Threading.Tasks.Task<Core.Model.VerifyCellNumberResponse> task)
		{
			this.RunOnUiThread(() =>
			{
				HideProgress();
				// Only Success passes. Failures show the server message when a result exists;
				// otherwise a generic error is shown.
				if (task.IsFaulted ||
				   task.Result == null ||
				   task.Result.Status != Core.Model.EnumVerifyCellStatus.Success)
				{
					if (!task.IsFaulted && task.Result != null)
						ShowErrorMessage(task.Result.Message);
					else
						ShowErrorMessage(this.Resources.GetString(Resource.String.err_invalid_operation));
				}
				else
				{
					MyPreferences preferences = new MyPreferences(this);
					preferences.Edit();
					preferences.setCustomerUID(task.Result.CUID);
					preferences.setSessionUID(task.Result.SUID);
					// Clearing the registration UID makes a later visit start on the register
					// panel. InitActivity then opens with this screen finished and no animation.
					preferences.SetRegistrationUID("");
					preferences.Save();

					InitActivity.Show(this, true, false, -1, -1);
				}

			});
			return 0;
		}
	

		/// <summary>
		/// Shows the first-name error text on the given layout when the field is empty or
		/// whitespace only.
		/// </summary>
		void validateIfEmpty(EditText p_edit_text, TextInputLayout p_input_layout)
		{
			if (string.IsNullOrWhiteSpace(p_edit_text.Text))
			{
				p_input_layout.ErrorEnabled = true;
				p_input_layout.Error = this.Resources.GetString(Resource.String.err_validation_first_name);
			}
		}

		/// <summary>
		/// Prefills the device's number and picks its country. Example: ISO 'us' matching a country
		/// with Code '1' and phone '+15551234' gives '15551234' after trimming '+', then '5551234'
		/// after the code is removed. Without a two-letter ISO code or a matching country, the
		/// first country is selected and the number is left unchanged.
		/// </summary>
		void initPhoneArea()
		{
			string l_iso_code;
			var txt_cell = FindViewById<EditText>(Resource.Id.txt_cell);
			txt_cell.AddTextChangedListener(new EmptyTextValidator(FindViewById<TextInputLayout>(Resource.Id.til_cell), this.Resources.GetString(Resource.String.err_validation_cell)));
			var l_phone = MainModule.GetPhoneNumber(true, this, out l_iso_code);
			

			var ddl_country = FindViewById<Spinner>(Resource.Id.ddl_country);
			var countries = DBManager.GetCountries();
			var adapter = new CountryAdapter(this, countries);
			ddl_country.Adapter = adapter;

			if (!string.IsNullOrEmpty(l_iso_code) && l_iso_code.Length == 2)
			{
				int l_index;
				var l_country = adapter.GetItemByIsoCode(l_iso_code, out l_index);
				if (l_country != null)
				{
					ddl_country.SetSelection(l_index);
					l_phone = l_phone.TrimStart(new char[] { '+' });
					if (l_phone.StartsWith(l_country.Code))
						l_phone = l_phone.Substring(l_country.Code.Length);
				}
				else
					ddl_country.SetSelection(0);
			}
			else
				ddl_country.SetSelection(0);

			txt_cell.Text = l_phone;
		}
			
		/// <summary>
		/// Spinner adapter over the country list, where positions are list indices and each row
		/// shows the country's ToString. GetItem returns null, so callers use GetItemAtPosition or
		/// the lookup methods instead.
		/// </summary>
		class CountryAdapter : BaseAdapter
		{
			readonly Context context;
			readonly List<CountryItem> data;
			readonly IList<View> views = new List<View>();

			public CountryAdapter(Context p_context, List<CountryItem> p_data)
			{
				context = p_context;
				data = p_data;
			}

			/// <summary>
			/// Linear search by ISO code, ignoring case. It returns the first match and its index,
			/// or null with position -1 when the list is null, empty or has no match.
			/// </summary>
			public CountryItem GetItemByIsoCode(string p_iso, out int position)
			{
				position = -1;
				if (data == null || data.Count == 0)
					return null;

				int i = 0;
				foreach (var item in data)
				{
					if (item.Iso.Equals(p_iso, StringComparison.InvariantCultureIgnoreCase))
					{
						position = i;
						return item;
					}
					i++;
				}

				return null;
			}

			/// <summary>
			/// Same search as GetItemByIsoCode, but matching the dialing code.
			/// </summary>
			public CountryItem GetItemByCode(string p_code, out int position)
			{
				position = -1;
				if (data == null || data.Count == 0)
					return null;

				int i = 0;
				foreach (var item in data)
				{
					if (item.Code.Equals(p_code, StringComparison.InvariantCultureIgnoreCase))
					{
						position = i;
						return item;
					}
					i++;
				}

				return null;
			}

			public CountryItem GetItemAtPosition(int position)
			{
				return data.ElementAt(position);
			}


			public override Object GetItem(int position)
			{
				return null;
			}

			public override long GetItemId(int id)
			{
				return id;
			}

			/// <summary>
			/// A null list gives zero rows.
			/// </summary>
			public override int Count
			{
				get
				{
					return data?.Count() ?? 0;
				}
			}

			public override View GetDropDownView(int position, View convertView, ViewGroup parent)
			{
				return GetCustomView(position, convertView, parent, true);
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				return GetCustomView(position, convertView, parent, false);
			}

			/// <summary>
			/// Reuses convertView when one is given; otherwise it inflates the dropdown or the
			/// closed layout. Each returned view is recorded once in views so Dispose can release
			/// it.
			/// </summary>
			View GetCustomView(int position, View convertView, ViewGroup parent, bool dropdown)
			{
				var item = data.ElementAt(position);
				var inflater = LayoutInflater.From(context);

				var view = convertView ?? inflater.Inflate(
					dropdown ? Resource.Layout.spinner_item_dropdown : Resource.Layout.spinner_item_text, parent, false);
				var text = view.FindViewById<TextView>(Resource.Id.text);
				if (text != null)
					text.Text = item.ToString();

				if (!views.Contains(view))
					views.Add(view);

				return view;
			}

			void ClearViews()
			{
				foreach (var view in views)
					view.Dispose();
				views.Clear();
			}

			/// <summary>
			/// Tracked row views are disposed before the adapter itself.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				ClearViews();
				base.Dispose(disposing);
			}
		}


		/// <summary>
		/// The registration page loads only when a site URL is set and parses as absolute. The
		/// leading slash in the relative path replaces any path in the configured URL, keeping only
		/// its scheme and host. The language, platform and app version name are passed as query
		/// values.
		/// </summary>
		void initWebView()
		{
			if (!string.IsNullOrWhiteSpace(Core.Model.Cache.AppSettings.WebSiteUrl))
			{
				var webview = FindViewById<WebView> (Resource.Id.webview);
				webview.SetWebViewClient(new MyWebViewClient());
				var version = PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
				Uri l_result;
				if (Uri.TryCreate(Core.Model.Cache.AppSettings.WebSiteUrl, UriKind.Absolute, out l_result))
				{
					Uri l_url = new Uri(l_result, string.Format("/mobilepages/registercell.aspx?lng={0}&os={1}&app={2}", 
						Locale.Default.Language, 
						"android", 
						version));

					webview.LoadUrl(l_url.AbsoluteUri);
				}
			}
		}
	}
}
