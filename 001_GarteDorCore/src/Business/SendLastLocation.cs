/*
 * Sends the device's last GPS location, with its source, for a session. Start sends the request
 * asynchronously and returns at once.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;

namespace GarteDor.Core.Business
{
    public class SendLastLocation
    {
        private SendLastLocationRequest request;

        public SendLastLocation(string p_session_uid, string p_source, GpsLocation p_location)
        {
            this.request = new SendLastLocationRequest(p_session_uid, p_source, p_location);
        }

        public void Start(Action<Exception> p_logger_action = null)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // The continuation does nothing with the finished task, so the caller gets no result
            // or status back.
            l_proxy.SendLastLocationAsync(request).ContinueWith(t =>
            {

            });
        }
    }
}
