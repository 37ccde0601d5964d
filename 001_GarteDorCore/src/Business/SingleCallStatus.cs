/*
 * Asks the server for the status of one reservation, optionally sending the device's position,
 * accuracy and speed. The answer comes back either blocking through one Start overload or through
 * a callback with the other.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class SingleCallStatus
	{
		GetCallStatusRequest request;

		public SingleCallStatus (string p_session_uid, string p_reservation_uid, 
			double p_latitude, double p_longitude, float p_accuracy, float p_speed, string p_language_code)
		{
			request = new GetCallStatusRequest (p_session_uid, p_reservation_uid, 
				p_latitude, p_longitude, p_accuracy, p_speed, p_language_code);
		}

		public SingleCallStatus (string p_session_uid, string p_reservation_uid, string p_language_code)
        {
			// When no position is given, -1 fills latitude, longitude, accuracy and speed.
			request = new GetCallStatusRequest (p_session_uid, p_reservation_uid, -1, -1, -1, -1, p_language_code);
		}

		/// <summary>
		/// Blocks until the proxy's synchronous call returns and hands back its response directly.
		/// </summary>
		public GetCallStatusResponse Start(Action<Exception> p_logger_action)
        {
			MobileClientProxy l_proxy = new MobileClientProxy (p_logger_action);

			return l_proxy.GetCallStatusSync (request);
		}

		public void Start (Action<Exception> loggerAction, Func<Task<GetCallStatusResponse>, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);

            // Non-blocking form: the task reaches the callback whatever its outcome, and is
            // skipped when the callback is null.
            l_proxy.GetCallStatusAsync (request).ContinueWith (t => p_callback?.Invoke (t));
		}
	}
}
