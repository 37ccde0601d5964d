/*
 * Static helpers shared by the app's screens. They geocode an address, prompt when GPS or Google
 * Play Services is unavailable, post notifications, vibrate, hide the keyboard and format dates.
 * They also map icon names and vehicle types to drawable ids, save and load images, append to a
 * log file and check email addresses. The only stored value is the log path; the helpers that
 * touch the platform take the Context or Activity they act on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarteDor.Droid.Common.Utility;
using Java.Util;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace GarteDor.Droid.Common {
	
	public class MainModule {
		/// <summary>
		/// This is the absolute path WriteLog appends to. File.AppendAllText creates the file but
		/// not its folder.
		/// </summary>
		private const string filename = "/sdcard/Gartedor/log.txt";
		public static Android.Locations.Location GetLocationFromAddress (string strAddress, Context p_context) {
			Android.Locations.Geocoder geocoder = new Android.Locations.Geocoder(p_context);
			// The geocoder is asked for up to 5 matches, but only the first is used; null comes
			// back when there are none.
			JavaList<Address> locations = (JavaList<Address>)geocoder.GetFromLocationName(strAddress, 5);
			if (locations == null || locations.Count == 0) {
				return null;
			}
			
			Address location = locations[0];
			Android.Locations.Location result = new Android.Locations.Location("");
			result.Latitude = location.Latitude;
			result.Longitude = location.Longitude;

			return result;
		}

		public static bool CheckIfGpsActivated(Context p_context, Func<Context, bool, bool> onNotActivated) {
			// Check if gps is on
			LocationManager location_manager = (LocationManager)p_context.GetSystemService(Context.LocationService);
			bool is_gps_enabled = location_manager.IsProviderEnabled(LocationManager.GpsProvider);
			// When GPS is off, this shows a dialog that cannot be cancelled and returns false
			// before the user answers. Yes opens the location settings. No calls onNotActivated
			// with the context and false, and its return value is ignored.
			if (is_gps_enabled == false) {
				AlertDialog.Builder builder = new AlertDialog.Builder(p_context);
				builder.SetTitle(Resource.String.dlg_title_gps_off).
					SetMessage(Resource.String.msg_gps_off).
					SetCancelable(false).
					SetPositiveButton(Resource.String.yes, delegate {
						ActivityMgr.StartLocationSourceSettingsActivity(p_context);
					}). 
					SetNegativeButton(Resource.String.no, delegate { onNotActivated.Invoke(p_context, false); });
					
				AlertDialog alert = builder.Create();
				alert.Show();

				return false;
			}

			return true;
		}

		public static bool IsGooglePlayServicesConnected(Activity p_activity) {
			// Check if Google Play Services is available
			GoogleApiAvailability google_api_availability = GoogleApiAvailability.Instance;
			int response_code = google_api_availability.IsGooglePlayServicesAvailable(p_activity);
			bool result = response_code == ConnectionResult.Success;

			// For errors the user can fix, the code also logs the problem and shows Google's
			// resolution dialog. The outcome then reaches the activity's result callback under
			// InstallGooglePlayServicesId.
			if (result == false) {
				if (google_api_availability.IsUserResolvableError(response_code)) {
					string error_string = google_api_availability.GetErrorString(response_code);
					Log.Error(Consts.TAG, "There is a problem with Google Play Services on this device: {0} - {1}", response_code, error_string);		
					ErrorDialogFragment.NewInstance(google_api_availability.GetErrorDialog(p_activity, response_code, Consts.InstallGooglePlayServicesId)).Show(p_activity.FragmentManager, "Google Play Services Dialog");
				}
			}

			return result;
		}

		public static void ShowNotification(Context p_context, int p_res_icon, string p_ticker, string p_message, string p_description) {
			NotificationManager manager = (NotificationManager) p_context.GetSystemService(Context.NotificationService); 
			Notification myNotification = new Notification(p_res_icon, p_ticker); 

			// Tapping the notification opens an activity of the caller's own type. Since the id is
			// always 0, each new notification replaces the previous one.
			PendingIntent pendingIntent = PendingIntent.GetActivity(p_context, 0, new Intent(p_context, p_context.GetType()), 0); 
			myNotification.SetLatestEventInfo(p_context, p_message, p_description, pendingIntent); 

			manager.Notify(0, myNotification);
		}

		public static string CreateFormattedAddressFromAddress (Android.Locations.Address p_address) {
			StringBuilder sb = new StringBuilder();
			sb.Clear();

			int max_address_line_index = p_address.MaxAddressLineIndex;

			for (int index = 0; index <= max_address_line_index; index++) {
				sb.Append(p_address.GetAddressLine(index));

				if (index != max_address_line_index) {
					sb.Append(", ");
				}
			}

			return sb.ToString();
		}

		public static  void Vibrate (Context p_context, long p_milliseconds) {
			Vibrator vibratorservice;
			vibratorservice = (Vibrator) p_context.GetSystemService(Context.VibratorService);

			vibratorservice.Vibrate(p_milliseconds);
		}

		public static void ProcessInvalidSession(Activity p_activity, string p_message) {
			Toast.MakeText(p_activity, p_message, ToastLength.Short).Show();
			ActivityMgr.ProcessInvalidSession(p_activity);
		}

		public static string GetDateForDisplay(DateTime p_date) {
			string language = Locale.Default.Language;

			// We support French and English for now.
			string format_string = language.Equals("fr") ? "dd-MM-yyyy HH:mm" : "yyyy-MM-dd HH:mm";

			return p_date.ToString(format_string);
		}

		public static void HideKeyboard(Activity p_activity) {
			View view = p_activity.CurrentFocus;
			
			// With nothing focused there is no window token to hide from, so the call does
			// nothing.
			if (view != null) {
				InputMethodManager imm = (InputMethodManager) p_activity.GetSystemService(Context.InputMethodService);
				imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
			}
		}

		/// <summary>
		/// An unknown name, or null, falls to the default case and gets the generic icon.
		/// </summary>
		public static int GetServiceIconResourceId(string p_icon_name) {
			switch (p_icon_name) {
				case "taxi":
					return Resource.Drawable.service_taxi;

				case "boost":
					return Resource.Drawable.service_boost;

				case "adapted":
					return Resource.Drawable.service_adapted;

				case "limo":
					return Resource.Drawable.service_limo;

				case "carpool":
					return Resource.Drawable.service_carpool;

				case "parcel":
					return Resource.Drawable.service_parcel;

				case "goods":
					return Resource.Drawable.service_goods;

				case "bicycle":
					return Resource.Drawable.service_bicycle;

				case "protection":
					return Resource.Drawable.service_protection;

				case "call":
					return Resource.Drawable.service_call;

				case "towing":
					return Resource.Drawable.service_towing;

				case "unlock":
					return Resource.Drawable.service_unlock;

				case "debug":
					return Resource.Drawable.service_debug;

				default:
					return Resource.Drawable.service_generic;
			}
		}

		/// <summary>
		/// This list has no "protection" or "call" case, so those services get the generic
		/// navigation icon.
		/// </summary>
		public static int GetServiceIconForNavigationResourceId(string p_icon_name) {
			switch (p_icon_name) {
				case "taxi":
					return Resource.Drawable.nav_service_taxi;

				case "boost":
					return Resource.Drawable.nav_service_boost;

				case "adapted":
					return Resource.Drawable.nav_service_adapted;

				case "limo":
					return Resource.Drawable.nav_service_limo;

				case "carpool":
					return Resource.Drawable.nav_service_carpool;

				case "parcel":
					return Resource.Drawable.nav_service_parcel;

				case "goods":
					return Resource.Drawable.nav_service_goods;

				case "bicycle":
					return Resource.Drawable.nav_service_bicycle;

				case "towing":
					return Resource.Drawable.nav_service_towing;

				case "unlock":
					return Resource.Drawable.nav_service_unlock;

				case "debug":
					return Resource.Drawable.nav_service_debug;

				default:
					return Resource.Drawable.nav_service_generic;
			}
		}

		public static void AskUpgradeApplication(Context p_context) {
			AlertDialog.Builder alert = new AlertDialog.Builder(p_context);
			alert.SetTitle(Resource.String.dlg_title_new_service);
			alert.SetMessage(Resource.String.msg_new_service);
			alert.SetPositiveButton(Resource.String.upgrade, (s, evt) => ActivityMgr.GetFromGooglePlayStore(p_context));
			alert.SetNegativeButton(Resource.String.close, delegate {});
			alert.Show();
		}

		public static void SaveFiles(Context p_context, string p_dir_path, List<string> p_names, List<byte[]> p_bytes_list) {
			// Save to file system
			Java.IO.File png_dir = new Java.IO.File(p_dir_path);

			// An existing folder is emptied first, so afterwards it holds only the files written
			// by this call; a folder that does not exist yet is created.
			if (png_dir.IsDirectory) {
				foreach (Java.IO.File file in png_dir.ListFiles()) {
					file.Delete();
				}
			} else {
				// A folder not made yet is made here, or no icon could be written.
				Directory.CreateDirectory(p_dir_path);
			}

			string file_path;
			byte[] image;
			Java.IO.File jfile;

			// Names and byte arrays are paired by index, so p_bytes_list must be at least as long
			// as p_names. Empty arrays are skipped, and a failed write is logged before the loop
			// moves on; FileMode.Create overwrites any file with the same name.
			for (int index = 0; index < p_names.Count; index++) {
				image = p_bytes_list[index];
				if (image.Length == 0) {
					continue;
				}

				jfile = new Java.IO.File(p_dir_path, p_names[index] + ".png");
				file_path = jfile.AbsolutePath;

				try {
				    using (FileStream file = new FileStream(file_path, FileMode.Create)) {
				        file.Write(image, 0, image.Length);
				    }
				} catch (Exception e) {
					Log.Error(Consts.TAG, e.Message);
				}
			}
		}

		public static Drawable GetDrawableFromRaw (Context p_context, Resources p_resources, string p_name) {
			Drawable drawable = null;
			
			try {
				// GetIdentifier returns 0 for an unknown name. OpenRawResource then throws, and
				// the catch returns null, as it does for any other failure here.
				int image_id = p_resources.GetIdentifier(p_name, "raw", p_context.PackageName);

				using (Stream raw = p_resources.OpenRawResource(image_id)) {
					drawable = new BitmapDrawable(Android.Graphics.BitmapFactory.DecodeStream(raw));
				}

				return drawable;
			} catch {
				return null;
			}
		}
 
		public static void WriteLog(string p_message) {
			// Each message gets a CRLF line ending. There is no catch, so any I/O error reaches
			// the caller.
			File.AppendAllText(MainModule.filename, p_message + "\r\n");
		}

		/// <summary>
		/// Type 0 and any value outside 1 to 6 map to the "any" drawable.
		/// </summary>
		public static int GetVehicleResourceId(short p_vehicle_type) {
			switch (p_vehicle_type) {
				case 0:
					return Resource.Drawable.any;

				case 1:
					return Resource.Drawable.adapted;

				case 2:
					return Resource.Drawable.berline;

				case 3:
					return Resource.Drawable.van;

				case 4:
					return Resource.Drawable.limousine;

				case 5:
					return Resource.Drawable.ambulance;

				case 6:
					return Resource.Drawable.tow;

				default:
					return Resource.Drawable.any;
			}
		}

		public static bool IsEmailValid (string p_email) {
			// Null or empty input returns false before the pattern is tried. Matches() requires
			// the whole string to fit Android's email pattern.
			return !String.IsNullOrEmpty(p_email) && Android.Util.Patterns.EmailAddress.Matcher(p_email).Matches();
		}
	}
}
