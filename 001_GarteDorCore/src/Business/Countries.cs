/*
 * Fetches the country list from the server and, when the status is Ok, replaces the local country
 * table with it. It returns the server status, or Error when there was no response.
 */
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using System;

namespace GarteDor.Core.Business
{
    public class Countries
    {
        public Countries()
        {
        }

        public EnumGetCountriesStatus Start(Action<Exception> loggerAction = null)
        {
            MobileClientProxy l_proxy = new MobileClientProxy(loggerAction);

            GetCountriesResponse l_response = l_proxy.GetCountriesSync();

            if (l_response != null && l_response.Status == EnumGetCountriesStatus.Ok)
            {
                using (SQLiteConnection l_connection = DBManager.GetConnection())
                {
                    // Clear and then Insert run only on an Ok response, so any other status keeps
                    // the stored countries. The three arrays are passed to Insert as they arrive,
                    // without the open connection.
                    TableCountry.Clear(l_connection);
                    TableCountry.Insert(l_response.Names, l_response.IsoCodes, l_response.Codes);
                }
            }

            // No response (network or server failure) is reported as an error.
            return l_response != null ? l_response.Status : EnumGetCountriesStatus.Error;
        }
    }
}
