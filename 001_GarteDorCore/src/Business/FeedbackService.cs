/*
 * Gives two independent asynchronous server calls: one fetches the feedback form labels for a
 * service, the other sends feedback text for a service. Each call builds its own request and proxy
 * and passes the finished task to its callback, so no state is kept between calls.
 */
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class FeedbackService
    {
        #region constructor

        public FeedbackService()
        {
        }
        #endregion

        public void GetFeedbackLabels(string p_session_uid,  int p_service_id, string p_language, Action<Task<GetFeedbackServiceFormTypeLabelsResponse>> p_callback)
        {
            // Passing null gives the proxy no logger action, and SendFeedback does the same;
            // errors reach the caller only through the task.
            MobileClientProxy l_proxy = new MobileClientProxy(null);

            GetFeedbackServiceFormTypeLabelsRequest l_request = new GetFeedbackServiceFormTypeLabelsRequest(p_session_uid, p_service_id, p_language);

            // The callback runs after completion, fault or cancellation, and a null callback is
            // skipped.
            l_proxy.GetFeedbackServiceFormTypeLabels(l_request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }

        public void SendFeedback(string p_session_uid, int p_service_id, string p_feedback, string p_language, Action<Task<SendFeedbackResponse>> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(null);

            SendFeedbackRequest l_request = new SendFeedbackRequest(p_session_uid, p_service_id, p_feedback, p_language);

            l_proxy.SendFeedback(l_request).ContinueWith(t =>
            {
                p_callback?.Invoke(t);
            });
        }
    }
}
