/*
 * Sends a cancellation for one reservation and hands the completed task to a callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class CancelCall
	{
		CancelCallRequest request;

		public CancelCall (string p_session_uid, string p_reservation_uid, string p_language_code)
		{
			request = new Model.CancelCallRequest(p_session_uid, p_reservation_uid, p_language_code);
		}

		public void Start(Action<Exception> p_logger_action, Func<Task<CancelCallResponse>, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

			// The callback receives the task even when it faulted or was cancelled, so it has to
			// check before reading Result.
			l_proxy.CancelCallAsync(request).ContinueWith(t => p_callback?.Invoke (t));
		}
	}
}
