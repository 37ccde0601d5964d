/*
 * Looks up the phone country code for a country and language. The cell number given to the
 * constructor is kept only on the client and is handed back with the finished task.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
    public class GetPhoneCountryCode
    {
        private GetPhoneCountryCodeRequest request;
        /// <summary>
        /// The cell number is not part of the request; it only travels to the callback.
        /// </summary>
        private string cell;

        public GetPhoneCountryCode(string p_country_code, string p_cell, string p_language_code)
        {
            this.request = new GetPhoneCountryCodeRequest(p_country_code, p_language_code);
            this.cell = p_cell;
        }

        public void Start(Action<Exception> p_logger_action, Action<Task<GetPhoneCountryCodeResponse>, string> p_callback)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(p_logger_action);

            l_proxy.GetPhoneCountryCodeAsync(this.request).ContinueWith(t =>
            {
                // Passes the stored cell with the task so the callback can pair the result with
                // the number it was looked up for.
                p_callback?.Invoke(t, this.cell);
            });
        }
    }
}
