/*
 * Asks the server which drivers are available for a call and hands the finished task to an
 * IAvailableVehicles callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using System;

namespace GarteDor.Core.Business
{
	public class AvailableDrivers
	{
		CallRequest request;

		public AvailableDrivers (string p_session_uid, CallItem p_call, string p_application_id, string p_language_code)
		{
			request = new CallRequest (p_session_uid, p_language_code, p_call, p_application_id);
			request.Note = "";
			request.DstAddress = "";
			// The note, the destination address and both destination coordinates are overwritten
			// (-1 for the coordinates), so no destination from the call goes out with this
			// request.
			request.DstLat = request.DstLon = -1;
		}

		public void Start(Action<Exception> loggerAction, IAvailableVehicles p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy(loggerAction);

			// The task reaches the callback even when it faulted or was cancelled. A null callback
			// skips the notification.
			l_proxy.GetAvailableDriversAsync(request).ContinueWith(t => p_callback?.OnAvailableVehiclesComplete(t));
		}
	}
}
