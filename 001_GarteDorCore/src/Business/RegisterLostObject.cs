/*
 * Reports a lost object for a reservation. The constructor builds the request, and Start sends it
 * asynchronously and passes the finished task to the callback.
 */
using GarteDor.Core.Business;
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class RegisterLostObject
    {
        private RegisterLostObjectRequest request;

        public RegisterLostObject(Guid p_session_uid, Guid p_reservation_uid, string p_language_code, string p_content)
        {
            // The request takes the content before the language code, the reverse of this
            // constructor's parameter order.
            this.request = new RegisterLostObjectRequest(p_session_uid, p_reservation_uid, p_content, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<RegisterLostObjectResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // A null callback is skipped, and the task is passed on whether it succeeded or
            // faulted.
            l_proxy.RegisterLostObjectAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
