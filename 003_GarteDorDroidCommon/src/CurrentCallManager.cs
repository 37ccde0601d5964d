/*
 * Keeps one in-progress call for the whole app in static properties. LoadByServiceId fills it from
 * stored data. UpdateCurrentCallForServiceChange rewrites its vehicle, payment, fuel, language and
 * animal fields when another service is chosen, and ClearCurrentCall empties it. SourceLocation
 * and DestinationLocation build a new LatLng from the call on each read, so they need a loaded
 * call.
 */
using System.Collections.Generic;
using Android.Gms.Maps.Model;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Data;
using Java.Util;

namespace GarteDor.Droid.Common {
	
	public class CurrentCallManager {
		public static CallItem			CurrentCall				{ get; private set; }
		public static string			CurrentReservationUID	{ get; private set; }
		public static ServiceInfoForCall	ServiceInfoForCall		{ get; private set; }
		public static LatLng			SourceLocation			{ get { return new LatLng(CurrentCall.SrcLat, CurrentCall.SrcLon); } }
		public static LatLng			DestinationLocation		{ get { return new LatLng(CurrentCall.DstLat, CurrentCall.DstLon); } }

		public static void LoadByServiceId (int p_service_id) {
			CurrentCall = Operations.LoadCall(p_service_id);
			ServiceInfoForCall = new ServiceInfoForCall(p_service_id);
		}

		/// <summary>
		/// ServiceInfoForCall is left as it is, so it still describes the last service that was
		/// loaded.
		/// </summary>
		public static void ClearCurrentCall() {
			CurrentCall = null;
			CurrentReservationUID = null;
		}

		public static void UpdateCurrentCallForServiceChange (ServiceInfo p_service_info) {
			int service_id = p_service_info.Id;
			ServiceCallDefaultInfo svc_def_call_info = Operations.GetServiceDefaultCallInfo(service_id);

			CurrentCall.ServiceId = p_service_info.Id;
			
			string locale = Locale.Default.Language;

			// Vehicles are picked again only when either id differs from the service default. For
			// example, a call with type 2 and configuration 5, against a default of type 2 and
			// configuration 7, gets the first vehicle of type 2.
			if (CurrentCall.VehicleTypeID != svc_def_call_info.VehicleTypeId ||
				CurrentCall.VehicleConfigurationID != svc_def_call_info.VehicleConfigurationId
			) {
				// The service has changed, then we need to change the vehicles as well.
				VehicleConfiguration vehicle_conf = Operations.GetFirstVehiclesOfType(svc_def_call_info.VehicleTypeId, service_id, locale);

				if (vehicle_conf != null) {
					CurrentCall.VehicleTypeID = svc_def_call_info.VehicleTypeId;
					CurrentCall.VehicleConfigurationID = vehicle_conf.Id;
				} else {
					// When the default type has no vehicle, both ids are set to -1.
					CurrentCall.VehicleTypeID = -1;
					CurrentCall.VehicleConfigurationID = -1;
				}
			}

			// We need to determine the new payments.
			List<PaymentItem> pymnt_list = Operations.GetPayments(CurrentCall, locale);
			// The array is as long as the full payment list. Selected ids are packed at the front
			// and the unused slots stay 0, so three payments with only the second one selected
			// give {secondId, 0, 0}.
			int pymnt_cnt = pymnt_list.Count;
			int[] payment_ids = new int[pymnt_cnt];
			int selected_index = 0;

			for (int index = 0; index < pymnt_cnt; index++) {
				PaymentItem pymnt = pymnt_list[index];
				if (pymnt.IsSelected) {
					payment_ids[selected_index] = pymnt.Id;
					selected_index ++;
				}
			}

			CurrentCall.PaymentIDs = payment_ids;


			VehicleType vehicle_type = Operations.GetOptionsOnServiceVehicleType(service_id, CurrentCall.VehicleTypeID);
			CurrentCall.IsElectric = -1;
			CurrentCall.IsGaz = -1;
			CurrentCall.IsHybrid = -1;
			
			if (vehicle_type != null) {
				if (! vehicle_type.ShowElectric) {
					CurrentCall.IsElectric = -1;
				}

				if (! vehicle_type.ShowGaz) {
					CurrentCall.IsGaz = -1;
				}

				if (! vehicle_type.ShowHybrid) {
					CurrentCall.IsHybrid = -1;
				}
			}

			// Languages and the animal flag are reset only when the new service does not offer
			// them; otherwise the earlier values carry over.
			if (! p_service_info.NeedLanguage) {
				CurrentCall.Languages = new string[0];
			}

			if (! p_service_info.ShowAnimalOption) {
				CurrentCall.HasAnimal = false;
			}
		}
	}
}
