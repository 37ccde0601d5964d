/*
 * Asks the server to email the terms of use to an address for a session. The constructor builds
 * the request, and Start sends it asynchronously and passes the finished task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class EmailTermsOfUse
    {
        private EmailTermsOfUseRequest request;

        public EmailTermsOfUse(string p_session_uid, string p_email, string p_language_code)
        {
            this.request = new EmailTermsOfUseRequest(p_session_uid, p_email, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<EmailTermsOfUseResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // The callback receives the task in any final state, and the caller must check for
            // faults.
            l_proxy.EmailTermsOfUseAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
