/*
 * Registers a complaint about a reservation for a session. The request is built in the
 * constructor, and Start sends it asynchronously and passes the task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class RegisterComplaint
    {
        private RegisterComplaintRequest request;

        public RegisterComplaint(Guid p_session_uid, Guid p_reservation_uid, string p_language_code, string p_complaint)
        {
            // The request takes the complaint text before the language code, the reverse of this
            // constructor's order.
            this.request = new RegisterComplaintRequest(p_session_uid, p_reservation_uid, p_complaint, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<RegisterComplaintResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // The callback receives the task whatever its final state.
            l_proxy.RegisterComplaintAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
