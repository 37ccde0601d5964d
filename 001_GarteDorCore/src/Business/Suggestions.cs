/*
 * Sends a user's suggestion text to the server and passes the completed task to a callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class Suggestions
	{
		SuggestionsRequest request;

		public Suggestions (string p_session_uid, string p_suggestion, string p_language_code)
		{
			request = new SuggestionsRequest (p_session_uid, p_suggestion, p_language_code);
		}

		public void Start (Action<Exception> p_logger_action, Action<Task<SuggestionsResponse>> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (p_logger_action);
			// The callback gets the task even if it faulted, and is not invoked when it is null.
			l_proxy.SuggestionsAsync (this.request).ContinueWith (t => p_callback?.Invoke (t));
		}
	}
}
