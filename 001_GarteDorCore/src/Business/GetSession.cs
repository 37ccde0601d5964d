/*
 * Fetches a session from the server for a cell UID, blocking until the response returns.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;

namespace GarteDor.Core.Business
{
    public class GetSession
    {
        private string cellUID;

        public GetSession(string p_cell_uid)
        {
            this.cellUID = p_cell_uid;
        }

        public GetSessionResponse Start(Action<Exception> loggerAction = null)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(loggerAction);

            // The Guid constructor throws when the stored UID is null or not in a valid GUID
            // format.
            return l_proxy.GetSessionSync(new Guid(this.cellUID));
        }
    }
}
