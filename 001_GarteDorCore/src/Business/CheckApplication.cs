/*
 * Checks the running application against the server using the device, OS, version, language and
 * settings-update details. The request is built in the constructor, and Start blocks until the
 * response arrives.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;

namespace GarteDor.Core.Business
{
    public class CheckApplication
    {
        private CheckApplicationRequest request;

        public CheckApplication(string p_session_uid, string p_application_id, string p_language_code, string p_app_version, string p_os, string p_os_version, string p_device, string p_manufacturer, string p_settings_last_update)
        {
            // The request takes its arguments in a different order from this constructor: the
            // application id goes last.
            this.request = new CheckApplicationRequest(p_session_uid, p_language_code, p_app_version, p_os, p_os_version, p_device, p_manufacturer, p_settings_last_update, p_application_id);
        }

        public CheckApplicationResponse Start(Action<Exception> loggerAction)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(loggerAction);

            // Blocks the calling thread and returns the response directly, unlike the
            // callback-based classes.
            return l_proxy.CheckApplicationSync(this.request);
        }
    }
}
