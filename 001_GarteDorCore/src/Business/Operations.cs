/*
 * Static helpers used by the screens that read and update local database state. They load calls,
 * build labels and dialog data from stored reference tables, persist edits to a call's pickup,
 * drop-off, languages, animal and payment choices, and track calls in progress. InitDatabase must
 * run first because it sets the library path that later GetConnection calls open. Most methods
 * open a connection, use it and dispose of it. Several others pass null in its place to the table
 * helpers.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteDor.Core.Business
{
	public class Operations
	{
		/// <summary>
		/// Sets LibraryPath before opening a connection, then uses that connection to create the
		/// tables and fill default key/value entries from the dispatch service URL.
		/// </summary>
		public static void InitDatabase(string p_library_path, string p_dispatch_service_url)
		{
			DBManager.LibraryPath = p_library_path;

			using (var l_db = DBManager.GetConnection())
			{
				DBManager.CreateTables(l_db, true);

				DBManager.FillKeyValueTableWithDefaults (l_db, p_dispatch_service_url);
			}
		}

		/// <summary>
		/// Returns true when no settings are cached, or when more whole or partial minutes have
		/// passed since the stored last check than MinutesAfterCheckAppDataFromServer. For example,
		/// 90 minutes since the check with a limit of 60 gives true, and with a limit of 120 gives
		/// false. The test is strict, so exactly 60 of 60 gives false.
		/// </summary>
		public static bool CanRetrieveApplicationDataFromServer()
		{
			DateTime date = TableKeyValue.GetLastCheckAppDataDate(null);
			DateTime today = DateTime.Now;
			TimeSpan st = today.Subtract(date);
			var minutes = st.TotalMinutes;

			if (Cache.AppSettings == null)
			    return true;

			if (minutes > Cache.AppSettings.MinutesAfterCheckAppDataFromServer)
				return true;

			return false;
		}

		public static CallItem LoadCall(int p_service_id)
		{
			CallItem l_call = null;
			using (var l_db = DBManager.GetConnection())
			{
				l_call = CallItem.LoadFromTableCall(TableCall.Get(l_db, p_service_id));
			}

			return l_call;
		}

		/// <summary>
		/// The vehicle text is "type name - configuration description" in the given language. It is
		/// only built when the call's configuration row exists, and otherwise stays empty.
		/// </summary>
		public static VehicleAndPayments GetVehicleAndPaymentLabels(CallItem p_call, string p_connector, string p_language_code)
		{
			VehicleAndPayments l_vpayms = null;

			using (var l_db = DBManager.GetConnection()) {

				string vehicleName = "";
				TableVehicleConfiguration vehicle = TableVehicleConfiguration.Select (l_db, p_call.VehicleConfigurationID);
				if (vehicle != null) {
					var vehicleType = TableVehicleType.Select(l_db, p_call.VehicleTypeID);
                    vehicleName = $"{vehicleType.GetName(p_language_code)} - {vehicle.GetDescription(p_language_code)}";
                }
                
				string payments = TablePayment.GetPaymentsNames(l_db, p_call.PaymentIDs, p_connector, p_language_code);

				l_vpayms = new VehicleAndPayments(vehicleName, payments);
            }

			return l_vpayms;
		}

		/// <summary>
		/// Each Update*CallInfo method sets fields on the call in memory and then returns whatever
		/// CallItem.Persist returns.
		/// </summary>
		public static int UpdateSrcCallInfo(CallItem p_call, string p_address, double p_latitude, double p_longitude)
        {
			p_call.SrcLat = p_latitude;
			p_call.SrcLon = p_longitude;
			p_call.SrcAddress = p_address;

			return p_call.Persist ();
        }

		public static int UpdateDstCallInfo(CallItem p_call, string p_address, double p_latitude, double p_longitude)
        {
			p_call.DstLat = p_latitude;
			p_call.DstLon = p_longitude;
			p_call.DstAddress = p_address;

			return p_call.Persist();
        }

		public static int UpdateLanguagesCallInfo(CallItem p_call, string[] p_selected_languages)
        {
			p_call.Languages = p_selected_languages;

			return p_call.Persist();
        }

		public static int UpdateAnimalCallInfo(CallItem p_call, bool p_has_animal)
		{
			p_call.HasAnimal = p_has_animal;

			return p_call.Persist ();
		}

		/// <summary>
		/// Collects the vehicle types and the configurations for the call's type and service. The
		/// selected configuration is the one whose Id matches the call's, else the first listed,
		/// else null. Any exception makes the whole method return null rather than partial data.
		/// </summary>
		public static VehicleSelectDialogData GetDataForVehicleSelectDialog(CallItem p_call, string p_language_code)
        {
			List<VehicleType> l_vehicle_types;
			List<VehicleConfiguration> l_vehicles;
			VehicleConfiguration l_selected_vehicle_config = null;

			try
			{
				using (var l_db = DBManager.GetConnection())
				{
					l_vehicle_types = TableVehicleTypeService.GetVehicleTypes(l_db, p_call.ServiceId, p_language_code);
					l_vehicles = TableVehicleConfiguration.GetByTypeAndService(l_db, p_call.VehicleTypeID, p_call.ServiceId, p_language_code);

					foreach (VehicleConfiguration item in l_vehicles)
					{
						if (item.Id == p_call.VehicleConfigurationID)
						{
							l_selected_vehicle_config = item;
							break;
						}
					}
				}


				// Fallback for when the call's configuration is not among those listed for its
				// type and service.
				if (l_selected_vehicle_config == null && l_vehicles != null && l_vehicles.Count > 0)
					l_selected_vehicle_config = l_vehicles [0];

				VehicleSelectDialogData l_data = new VehicleSelectDialogData();
				l_data.VehicleTypes = l_vehicle_types;
				l_data.Vehicles = l_vehicles;					
				l_data.SelectedVehicle = l_selected_vehicle_config;
				return l_data;
			}
			catch
			{
			}

			// Reached only after an exception above, so null tells the caller the dialog data
			// could not be built.
			return null;
        }

		public static List<VehicleConfiguration> GetVehiclesOfType(int p_vehicle_type_id, int p_service_id, string p_language_code)
		{
			return TableVehicleConfiguration.GetByTypeAndService(null, p_vehicle_type_id, p_service_id, p_language_code);
		}

		public static VehicleConfiguration GetFirstVehiclesOfType(int p_vehicle_type_id, int p_service_id, string p_language_code)
		{
			return TableVehicleConfiguration.GetFirstByTypeAndService(null, p_vehicle_type_id, p_service_id, p_language_code);
		}

		/// <summary>
		/// Marks each language as selected when its Id matches one of the call's languages,
		/// ignoring case. When the call has no languages, IsSelected keeps whatever value it was
		/// loaded with.
		/// </summary>
		public static List<LanguageItem> GetLanguages(CallItem p_call, string p_language_code)
        {
			List<LanguageItem> l_langs ;

			using (var l_db = DBManager.GetConnection())
			{
				l_langs = TableLanguage.GetAll(l_db, p_language_code);

				if (p_call.Languages != null)
				{
					int l_i = 0;
					foreach (LanguageItem l_item in l_langs)
					{
						bool l_is_selected = Array.Exists(p_call.Languages, p => p.Equals(l_item.Id, StringComparison.OrdinalIgnoreCase));
						// Writes through the list index kept in step with the foreach, not through
						// the loop variable.
						l_langs[l_i].IsSelected = l_is_selected;
						l_i++;
					}
				}
			}
			return l_langs;
        }

		/// <summary>
		/// Unlike GetLanguages, this sets IsSelected on every payment. It is false for all of them
		/// when the call has no payment IDs.
		/// </summary>
		public static List<PaymentItem> GetPayments(CallItem p_call, string p_language_code)
        {
			List<PaymentItem> l_payms;


			using (var l_db = DBManager.GetConnection())
			{
				l_payms = TablePayment.GetAll(l_db, p_language_code);
                int l_i = 0;
                foreach (PaymentItem l_payment in l_payms)
                {
                    bool l_is_selected = p_call.PaymentIDs != null && Array.Exists(p_call.PaymentIDs, p => p == l_payment.Id);
                    l_payms[l_i].IsSelected = l_is_selected;
                    l_i++;
                }
			}
			return l_payms;
        }

		/// <summary>
		/// An empty array is stored as null, so afterwards PaymentIDs is either null or non-empty.
		/// </summary>
		public static int UpdatePaymentCallInfo(CallItem p_call,int[] p_payment_ids )
        {
			if (p_payment_ids == null || p_payment_ids.Length == 0)
				p_call.PaymentIDs = null;
			else
				p_call.PaymentIDs = p_payment_ids;

			return p_call.Persist ();
        }

		public static List<RealCallItem> GetCallInProgress()
        {
			return TableRealCall.Get (null);
        }

		/// <summary>
		/// Writes each status keyed by the reservation UID in string form, all over one shared
		/// connection. A null array throws at the foreach.
		/// </summary>
		public static void UpdateCallsStatus (GetCallStatusResponse[] p_response)
		{
			using(var l_db = DBManager.GetConnection())
			{
				foreach (GetCallStatusResponse l_item in p_response)
				{
					TableRealCall.SetStatus(l_db, l_item.ReservationUID.ToString(), l_item.Status);
				}
			}
		}

		public static RealCallItem GetCall (int p_call_id)
		{
			return RealCallItem.LoadFromTableCall(TableRealCall.Get(null, p_call_id));
		}

		public static VehicleType GetOptionsOnServiceVehicleType(int p_service_id, int p_vehicle_type_id)
		{
			return TableVehicleTypeService.Get(p_service_id, p_vehicle_type_id);
		}

		/// <summary>
		/// Only the exact, case-sensitive code "fr" selects the French note. Any other code gets
		/// the English one, and an unknown service gives an empty string.
		/// </summary>
		public static string GetServiceNote (int p_service_id, string p_language_code)
		{
			TableService table = TableService.Get (p_service_id);

			if (table != null)
			{
				return p_language_code.Equals ("fr") ? table.NoteFr : table.NoteEn;
			}

			return "";
		}

		/// <summary>
		/// The call in progress is recorded through TableRealCall.Update, keyed by the reservation
		/// UID.
		/// </summary>
		public static void InsertCall (CallItem p_call, string p_reservation_uid)
		{
			TableRealCall.Update (null, p_call, p_reservation_uid);
		}

		public static List<ServiceInfo> GetAllServicesAsServiceInfo()
		{
			return TableService.GetAllAsServiceInfo (null);
		}

		public static List<ServiceInfo> GetAllServicesOfTypeAsServiceInfo(EnumFormType p_form_type)
		{
			return TableService.GetOfTypeAsServiceInfo (null, p_form_type);
		}

		/// <summary>
		/// An unknown id falls back to the default service, so callers get either the converted row
		/// or GetDefaultService's result.
		/// </summary>
		public static ServiceInfo GetService(int p_service_id)
		{
			TableService table = TableService.Get (p_service_id);

			if(table == null)
			    return TableService.GetDefaultService ();

			return UtilityConverter.Convert (table);
		}

		public static ServiceInfo GetDefaultServiceInfo()
		{
			return TableService.GetDefaultService ();
		}

		/// <summary>
		/// The defaults come from a TableServiceDefaultCall that loads itself by service id. Its
		/// fields are copied exactly as Load left them.
		/// </summary>
		public static ServiceCallDefaultInfo GetServiceDefaultCallInfo(int p_service_id)
		{
			TableServiceDefaultCall table = new TableServiceDefaultCall ();
			table.Load (null, p_service_id);

			return new ServiceCallDefaultInfo {
				ServiceId = table.ServiceId,
				VehicleTypeId = table.VehicleTypeId,
				VehicleConfigurationId = table.VehicleConfigurationId,
				PaymentIDs = table.PaymentIDs
			};
		}
	}
}
