/*
 * Fetches the user's calls in one of two response formats. Start and StartV2 send the same
 * request, which the constructor fills from the session UID and language code.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class MyCalls
	{
		MyCallsRequest request;

		public MyCalls (string p_session_uid, string p_language_code)
		{
			request = new MyCallsRequest ();
			request.SessionUID = p_session_uid;
			request.LanguageCode = p_language_code;
		}

		public void Start (Action<Exception> loggerAction, Func<Task<MyCallsResponse>, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);
			l_proxy.GetMyCallsAsync (request).ContinueWith (t => p_callback?.Invoke (t));
		}

		/// <summary>
		/// Same request as Start, but the reply is read as MyCallsResponseV2. Each call creates its
		/// own proxy.
		/// </summary>
		public void StartV2 (Action<Exception> loggerAction, Func<Task<MyCallsResponseV2>, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);
			l_proxy.GetMyCallsV2Async (request).ContinueWith (t => p_callback?.Invoke (t));
		}
	}
}
