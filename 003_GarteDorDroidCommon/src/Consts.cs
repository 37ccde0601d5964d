/*
 * Holds the app-wide constant values: the log tag, the OS name and a theme resource. It also holds
 * the keys for intent extras passed between components, the action strings used to filter
 * broadcast intents, folder names for stored service icons, and request codes for Google Play
 * Services dialogs.
 */
namespace GarteDor.Droid.Common {
	public static class Consts {
		/// <summary>
		/// MainModule uses this as the tag for its Log.Error output.
		/// </summary>
		public const string TAG                                             = "GarteDor";
		public const string OsName                                          = "android";

		public const string ThemeWithoutActionBar                           = "@style/AppTheme.Fullscreen";

		/// <summary>
		/// An intent extra can only be read back with the exact key it was put under, so the sender
		/// and the receiver must both use these constants.
		/// </summary>
		public const string IntentExtraKey_Session_Id                       = "sid";
		public const string IntentExtraKey_Cell_UID                         = "cell_id";
		public const string IntentExtraKey_Application_Id                  = "app_id";

		public const string IntentExtraKey_Service_Id                       = "service_id";
		public const string IntentExtraKey_Service_NeedLanguage             = "need_language";
		public const string IntentExtraKey_Service_ShowAnimalOption         = "show_animal_option";
		public const string IntentExtraKey_Service_DestinationIsRequired    = "destination_is_required";
		public const string IntentExtraKey_Service_Name                     = "name";
		public const string IntentExtraKey_Service_ShowEstimation           = "show_estimation";
		public const string IntentExtraKey_Service_DefaultZoom              = "map_zoom";
		public const string IntentExtraKey_Service_ShowDriverNote           = "show_driver_note";
		public const string IntentExtraKey_Service_SourceAddress            = "source_address";
		public const string IntentExtraKey_Service_CustomerName             = "customer_name";
		public const string IntentExtraKey_Service_CallTime                 = "call_time";
		public const string IntentExtraKey_Service_AllowCancelCall          = "allow_cancel_call";
		public const string IntentExtraKey_Service_ShowMap                  = "show_map";
		public const string IntentExtraKey_Service_TimeOutMilSecondsFromCallStatusToDashboard = "time_out_mils";

		public const string IntentExtraKey_CallStatusValue                  = "call_status_val";

		public const string IntentExtraKey_ServiceCallComplete              = "csc";
		public const string IntentExtraKey_Call_Id                          = "cid";
		public const string IntentExtraKey_Reservation_UID                  = "ruid";
		public const string IntentExtraKey_Location                         = "loc";
		public const string IntentExtraKey_Source                           = "src";


		/// <summary>
		/// A receiver registered with one of these actions only gets intents whose action string
		/// matches exactly, so broadcasters and listeners must share the same constant.
		/// </summary>
		public const string IntentFilter_GarteDor_Droid_Service_ApplicationData                = "GarteDor.Droid.Service.ApplicationData";
		public const string IntentFilter_GarteDor_Droid_Service_SingleCallStatus               = "GarteDor.Droid.Service.SingleCallStatus";
		public const string IntentFilter_GarteDor_Droid_Service_MultipleCallStatus             = "GarteDor.Droid.Service.MultipleCallStatus";
		public const string IntentFilter_GarteDor_Droid_Service_AssignedDriverInfo             = "GarteDor.Droid.Service.AssignedDriverInfo";
		public const string IntentFilter_GarteDor_Droid_Service_Downloader                     = "GarteDor.Droid.Service.Downloader";
		public const string IntentFilter_GarteDor_Droid_Service_Geocoder                       = "GarteDor.Droid.Service.Geocoder";
		public const string IntentFilter_GarteDor_Droid_Service_ServiceUrl                     = "GarteDor.Droid.Service.ServiceUrl";
		public const string IntentFilter_GarteDor_Droid_Service_GetServiceIcons                = "GarteDor.Droid.Service.GetServiceIcons";

		/// <summary>
		/// These are folder names only; callers combine them with a base directory themselves.
		/// </summary>
		public const string FolderServicesIcons                                                 = "ServicesIcons";
		public const string FolderServicesSmallIcons                                            = "ServicesSmallIcons";
		public const string FolderServicesSmallIconsOtherServer                                 = "ServicesSmallIconsOther";

		/// <summary>
		/// Request codes come back with the activity result, which lets the caller tell which
		/// request finished. InstallGooglePlayServicesId is the code MainModule passes to
		/// GetErrorDialog.
		/// </summary>
		public const int GoogleApiClient_ConnectionFailureResolutionRequest                     = 5;
		public const int GoogleApiClient_RequestCodeResolution                                  = 6;
		public const int InstallGooglePlayServicesId                                            = 1000;

		/// <summary>
		/// Because this is static readonly rather than const, other assemblies read its value at
		/// run time instead of copying it in when they are built.
		/// </summary>
		public static readonly int ShortAnimationDuration                                       = 1000;
	}
}
