/*
 * Checks Android runtime permissions for location, phone and storage, and asks for a whole group
 * when a check fails. Each Check method tests one representative permission. If that permission is
 * granted, it returns true. Otherwise it starts the system request with the group's array and
 * request code and returns false. The caller then learns the outcome later, through the activity's
 * permission result callback matched on that code.
 */
using Android.App;
using Android.Content.PM;

namespace GarteDor.Droid.Common
{
	public class PermissionManager
	{
		/// <summary>
		/// These are the request codes passed to RequestPermissions, and the activity's result
		/// handler tells the three requests apart by them.
		/// </summary>
		public const int RequestLocationId = 0;
		public const int RequestPhoneId = 1;
		public const int RequestStorageId = 2;

		#region Permissions

		static readonly string[] PermissionsLocation =
		{
			Android.Manifest.Permission.AccessCoarseLocation,
			Android.Manifest.Permission.AccessFineLocation
		};

		static readonly string[] PermissionsPhone =
		{
			Android.Manifest.Permission.ReadPhoneState,
			Android.Manifest.Permission.CallPhone,
			Android.Manifest.Permission.ReadCallLog,
			Android.Manifest.Permission.WriteCallLog,
			Android.Manifest.Permission.AddVoicemail,
			Android.Manifest.Permission.UseSip,
			Android.Manifest.Permission.ProcessOutgoingCalls
		};

		static readonly string[] PermissionsStorage =
		{
			Android.Manifest.Permission.ReadExternalStorage,
			Android.Manifest.Permission.WriteExternalStorage
		};

		#endregion

		public static bool CheckLocationPermission(Activity p_activity)
		{
			// Only fine location is checked, though both coarse and fine are requested. A false
			// return means a request was just started, not that it was refused.
			if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(p_activity, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
			{
				return true;
			}
			//Request permission
			Android.Support.V4.App.ActivityCompat.RequestPermissions(p_activity, PermissionsLocation, RequestLocationId);
			return false;
		}

		public static bool CheckPhoneStatePermission(Activity p_activity)
		{
			if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(p_activity, Android.Manifest.Permission.ReadPhoneState) == Permission.Granted)
			{
				return true;
			}
			//Request permission
			Android.Support.V4.App.ActivityCompat.RequestPermissions(p_activity, PermissionsPhone, RequestPhoneId);
			return false;
		}

		public static bool CheckStoragePermission(Activity p_activity)
		{
			if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(p_activity, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
			{
				return true;
			}
			//Request permission
			Android.Support.V4.App.ActivityCompat.RequestPermissions(p_activity, PermissionsStorage, RequestStorageId);
			return false;
		}

	}
}
