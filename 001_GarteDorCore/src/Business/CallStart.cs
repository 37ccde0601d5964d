/*
 * Sends a request to start a call built from the session, language, call and application id, and
 * passes the completed task to the caller's callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class CallStart
	{
		CallRequest request;

		public CallStart (string p_session_uid, CallItem p_call, string p_application_id, string p_language_code)
		{
			request = new Model.CallRequest(p_session_uid, p_language_code, p_call, p_application_id);
        }

		public void Start(Action<Exception> p_logger_action, Action<Task<CallResponse>> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

			// A faulted or cancelled task is passed on as well. Nothing is invoked when the
			// callback is null.
			l_proxy.StartCallAsync(request).ContinueWith(t => p_callback?.Invoke(t));
		}
	}
}
