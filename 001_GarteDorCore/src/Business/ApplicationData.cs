/*
 * Fetches application data from the server through MobileClientProxy and, on an Ok reply, replaces
 * the locally stored reference data with it. Start blocks for the reply, while StartAsync reports
 * through an IApplicationDataListener from a task continuation. Both send the same request, which
 * the constructor builds once. persistData works on one connection: it clears the stored
 * application data first, inserts each table from the response, records the check time, then
 * stores the settings with their intervals scaled and resets the cached settings.
 */
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using System;


namespace GarteDor.Core.Business
{
	public class ApplicationData
	{
		/// <summary>
		/// Built once in the constructor and sent unchanged by both Start and StartAsync.
		/// </summary>
		ApplicationDataRequest request;

		public ApplicationData (string p_session_uid, string p_application_id, string p_language_code)
		{
			request = new ApplicationDataRequest (p_session_uid, p_application_id, p_language_code);
		}

        public ApplicationDataResponse Start(Action<Exception> loggerAction)
        {
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);
			ApplicationDataResponse response = l_proxy.GetApplicationDataSync(request);
            // A null or non-Ok reply is never persisted, and the caller gets a fresh Error
            // response in its place. The server's own status, such as InvalidSession, is therefore
            // not passed back.
            if(response!=null && response.Status == EnumApplicationDataStatus.Ok)
            {
				persistData(response);
            }
            else
            {
				return new ApplicationDataResponse { Status = EnumApplicationDataStatus.Error };
			}

			
			return response;
        }

		/// <summary>
		/// Listener gets OnRequestFaulted for a faulted or cancelled task, otherwise OnApplicationDataCompleted
		/// with the raw response, which may be null or non-Ok.
		/// </summary>
		public void StartAsync(Action<Exception> loggerAction, IApplicationDataListener p_listener)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);
			l_proxy.GetApplicationDataAsync (request).ContinueWith(task =>
			{
				//check t for null
				if (task == null || task.IsFaulted == true || task.IsCanceled == true)
				{
					// Returning here keeps task.Result from being read, which would rethrow the
					// fault or the cancellation as an AggregateException.
					p_listener.OnRequestFaulted();
                    return; 
				}

				ApplicationDataResponse response = task.Result;

				if(response!=null && response.Status == EnumApplicationDataStatus.Ok)
				{
					// persistData runs on the continuation's thread before the listener is called,
					// so the listener is only told after the tables have been rewritten.
					persistData(response);
				}


				p_listener.OnApplicationDataCompleted(response);
			});
		}

		void persistData(ApplicationDataResponse p_response)
		{
			using(var l_db = DBManager.GetConnection())
			{
				// Runs before any insert, so the inserts that follow write into tables this call
				// has just cleared.
				DBManager.ClearApplicationData(l_db);

				TableVehicleType.Insert(l_db, p_response.VehicleTypes);	

				TableVehicleConfiguration.Insert(l_db, p_response.Vehicles);

				TablePayment.Insert(l_db, p_response.Payments);

				TableService.Insert(l_db, p_response.Services);

				TableCall.Insert(l_db, p_response.ServiceDefaultCalls);

				TableLanguage.Insert(l_db, p_response.Languages);

				TableVehicleTypeService.Insert(l_db, p_response.ServiceVehicleTypes);

				// ServiceDefaultCalls feeds both TableCall above and TableServiceDefaultCall here.
				TableServiceDefaultCall.Insert(l_db, p_response.ServiceDefaultCalls);

				TableKeyValue.SetLastCheckAppDataDate(l_db);

				TableRealCall.Init(l_db, p_response.Services);

                // Addresses are optional: a null or empty list skips the insert, while the other
                // lists are passed on as they arrive.
                if (p_response.Addresses != null && p_response.Addresses.Count > 0)
				    TableAddress.Insert(l_db, p_response.Addresses);

				// The four intervals are multiplied by 1000 before storing (5 becomes 5000). This
				// changes the response object itself, so the response that Start returns, or that
				// StartAsync hands to the listener, carries the scaled values.
				p_response.Settings.IntervalSingleCallStatus *= 1000;
				p_response.Settings.IntervalMultipleCallsStatus *= 1000;
				p_response.Settings.LocationUpdateInterval *= 1000;
				p_response.Settings.HeartbeatInterval *= 1000;

				TableKeyValue.SetAppSettings(l_db, p_response.Settings);

				// Comes after SetAppSettings, so the cache reset follows the write of the new
				// settings.
				Cache.ResetAppSettings();
			}

			
		}
	}
}
