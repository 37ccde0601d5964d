/*
 * Fetches one call by reservation UID and passes the completed task, whatever its outcome, to the
 * caller's callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class GetCall
	{
		GetCallRequest request;

		public GetCall (string p_session_uid, string p_reservation_uid, string p_application_id, string p_language_code)
        {
			request = new GetCallRequest (p_session_uid, p_reservation_uid, p_application_id, p_language_code);
        }

		public void Start(Action<Exception> p_logger_action, Action<Task<GetCallResponse>> p_callback)
        {
			MobileClientProxy l_proxy = new MobileClientProxy (p_logger_action);

			// A null callback skips the notification. Otherwise the task arrives as is, faulted or
			// not.
			l_proxy.GetCallAsync (request).ContinueWith (t => p_callback?.Invoke (t));
        }
	}
}
