/*
 * Sends a session's acceptance of the terms and conditions to the server. The constructor builds
 * the request once, and Start sends it through a new MobileClientProxy and passes the finished
 * task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class AcceptTermsAndConditions
    {
        private AcceptTermsAndConditionsRequest request;

        public AcceptTermsAndConditions(string p_session_uid, string p_language_code, string p_os, string p_os_version, string p_app_version)
        {
            this.request = new AcceptTermsAndConditionsRequest(p_session_uid, p_language_code, p_os, p_os_version, p_app_version);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<AcceptTermsAndConditionsResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // The continuation runs whether the task succeeded, faulted or was cancelled, so the
            // callback must check the task before reading its result.
            l_proxy.AcceptTermsAndConditionsAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }

    }
}
