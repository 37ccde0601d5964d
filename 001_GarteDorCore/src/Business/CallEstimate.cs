/*
 * Requests an estimate for a call and passes the completed task, whatever its outcome, to the
 * caller's callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class CallEstimate
	{
		CallRequest request;
		CallItem call;

		public CallEstimate (string p_session_uid, CallItem p_call, string p_application_id, string p_language_code)
		{
			request = new CallRequest (p_session_uid, p_language_code, p_call, p_application_id);
			call = p_call;
		}

		public void Start(Action<Exception> p_logger_action, Action<Task<EstimationResponse>> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

			// The continuation runs for faulted and cancelled tasks too, so the callback must
			// check the task before reading Result.
			l_proxy.EstimateAsync(request).ContinueWith(t => p_callback?.Invoke(t));
		}

	}
}
