/*
 * Shares a reservation's trip with a phone number. The request is built in the constructor, and
 * Start sends it asynchronously and passes the task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class ShareTrip
    {
        private ShareTripRequest request;

        public ShareTrip(Guid p_session_uid, Guid p_reservation_uid, string p_phone, string p_language_code)
        {
            this.request = new ShareTripRequest(p_session_uid, p_reservation_uid, p_phone, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<ShareTripResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // Start returns at once, and a null callback is skipped.
            l_proxy.ShareTripAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
