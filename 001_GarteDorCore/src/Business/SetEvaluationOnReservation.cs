/*
 * Submits evaluation scores for a reservation. The constructor builds the request, and Start sends
 * it asynchronously and passes the finished task to the callback.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class SetEvaluationOnReservation
    {
        private SetEvaluationOnReservationRequest request;

        public SetEvaluationOnReservation(Guid p_session_uid, Guid p_reservation_uid, string p_language_code, int[] p_evaluations)
        {
            // The request takes the evaluations array before the language code, the reverse of
            // this constructor's order.
            this.request = new SetEvaluationOnReservationRequest(p_session_uid, p_reservation_uid, p_evaluations, p_language_code);
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<SetEvaluationOnReservationResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            // The callback receives the task in any final state and must check it for faults.
            l_proxy.SetEvaluationOnReservationAsync(this.request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
