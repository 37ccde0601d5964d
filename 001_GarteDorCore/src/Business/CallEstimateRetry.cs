/*
 * Asks the server to retry the estimate for an earlier distance request. The request is built once
 * in the constructor, and Start sends it asynchronously and passes the task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class CallEstimateRetry
    {
        private EstimateRideRetryRequest request;

        public CallEstimateRetry(string p_session_uid, string p_distance_request_uid, string p_language_code)
        {
            this.request = new EstimateRideRetryRequest(p_session_uid, p_distance_request_uid, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<EstimationResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // Start returns at once; a null callback makes the continuation do nothing.
            l_proxy.EstimateRetryAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
