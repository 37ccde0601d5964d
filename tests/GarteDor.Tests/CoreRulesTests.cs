/*
 * Checks the rules Core keeps for local data, without any server. Each test starts from the fresh
 * database that the base class builds. Tests seed tables through DBManager connections or
 * Operations calls, then read the results back through Operations and Cache. Cache holds settings
 * and addresses in memory, so tests reset or invalidate its entries before re-reading, where a
 * value must come from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using Xunit;

namespace GarteDor.Tests
{
    public class CoreRulesTests : CoreTestBase
    {
        [Fact]
        public void InitDatabase_StoresDefaultsOnce_ReadThroughTheCache()
        {
            AppSettings s = Cache.AppSettings;
            // Fixed order of the expected defaults: both status intervals, the progress flag, the
            // location interval and distance, minutes before and after, accept-terms, then
            // heartbeat. MinutesAfterCheckAppDataFromServer is 10 here, and the next test relies
            // on that.
            Assert.Equal(new[] { 25000, 15000, 1, 30000, 20, -30, 10, 0, 60000 },
                new[] { s.IntervalMultipleCallsStatus, s.IntervalSingleCallStatus, s.ShowProgressOnCheckCallStatus, s.LocationUpdateInterval,
                    s.LocationUpdateDistance, s.MinutesBeforeStartCheckCallStatus, s.MinutesAfterCheckAppDataFromServer, s.AcceptTerms, s.HeartbeatInterval });
            Assert.Equal(15f, s.MessageSize);
            Assert.Equal("", s.AddressLocality);
            Assert.Equal(DispatchUrl, Cache.Services.GetServiceDispatchUrl());
            Assert.True(DBManager.TableExists<TableService>());

            // A later start keeps what is stored.
            DBManager.SetAcceptTermsAndCondition();
            Operations.InitDatabase(Folder, "http://elsewhere");
            // Both caches are cleared, so the asserts below read what the second InitDatabase left
            // in the database, not the values held in memory.
            Cache.ResetAppSettings();
            Cache.Services.InvalidateServiceDispatchUrl();
            Assert.Equal(1, Cache.AppSettings.AcceptTerms);
            Assert.Equal(DispatchUrl, Cache.Services.GetServiceDispatchUrl());
        }

        [Fact]
        public void CanRetrieveApplicationData_OnlyAfterTheConfiguredMinutes()
        {
            // On a fresh database no last-check date is stored, so retrieval is allowed.
            Assert.True(Operations.CanRetrieveApplicationDataFromServer());
            TableKeyValue.SetLastCheckAppDataDate();
            Assert.False(Operations.CanRetrieveApplicationDataFromServer());

            // With the default of 10 minutes, a check 9 minutes ago still blocks retrieval and one
            // 11 minutes ago allows it.
            setLastCheck(DateTime.Now.AddMinutes(-9));
            Assert.False(Operations.CanRetrieveApplicationDataFromServer());
            setLastCheck(DateTime.Now.AddMinutes(-11));
            Assert.True(Operations.CanRetrieveApplicationDataFromServer());
        }

        static void setLastCheck(DateTime p_date)
        {
            // Writes the date straight into the key-value table in its own date format.
            // InsertOrReplace overwrites the row that SetLastCheckAppDataDate left.
            using (SQLiteConnection cn = DBManager.GetConnection())
                cn.InsertOrReplace(new TableKeyValue(DBManager.TableKeyValue_LastCheckAppData_key, p_date.ToString(TableKeyValue.DateFormat)));
        }

        [Fact]
        public void RegisterCellAndValidateCode_FlagTheBadField()
        {
            bool first, last, cell;
            Assert.False(new RegisterCell("", "Doe", "1", "5145550000", "en").IsValid(out first, out last, out cell));
            // Only the empty first name is flagged; the other out flags stay true.
            Assert.Equal((false, true, true), (first, last, cell));
            Assert.True(new RegisterCell("Jo", "Doe", "1", "5145550000", "en").IsValid(out first, out last, out cell));

            bool country, phone, code;
            // A 3-digit code fails only the code flag, and the 4-digit code below passes.
            Assert.False(new ValidateCode("1", "5145550000", "uid", "123", "en").IsValid(out country, out phone, out code));
            Assert.Equal((true, true, false), (country, phone, code));
            Assert.True(new ValidateCode("1", "5145550000", "uid", "1234", "en").IsValid(out country, out phone, out code));
        }

        [Fact]
        public void PaymentsAndLanguages_FollowTheStoredCall()
        {
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                // Card has the lower Order, so it is listed before Cash even though its ID is
                // higher.
                TablePayment.Insert(cn, new List<PaymentInfo> {
                    new PaymentInfo { ID = 1, NameFr = "Comptant", NameEn = "Cash", Order = 2 },
                    new PaymentInfo { ID = 2, NameFr = "Carte", NameEn = "Card", Order = 1 } });
                TableLanguage.Insert(cn, new List<LanguageInfo> {
                    new LanguageInfo { Id = "fr", NameFr = "Français", NameEn = "French" },
                    new LanguageInfo { Id = "en", NameFr = "Anglais", NameEn = "English" } });
                // The stored call for service 7 selects only payment 1, so only Comptant is
                // selected below.
                TableCall.Insert(cn, new List<ServiceCallDefaultInfo> { new ServiceCallDefaultInfo { ServiceId = 7, PaymentIDs = new[] { 1 } } });
            }

            CallItem call = Operations.LoadCall(7);
            // "FR" in upper case still picks the French names.
            Assert.Equal(new[] { "Carte:False", "Comptant:True" }, Operations.GetPayments(call, "FR").Select(p => p.Name + ":" + p.IsSelected));

            Operations.UpdatePaymentCallInfo(call, new[] { 2, 1 });
            // "EN" in upper case selects the language stored with id "en".
            Operations.UpdateLanguagesCallInfo(call, new[] { "EN" });
            call = Operations.LoadCall(7);
            Assert.Equal(new[] { "Card:True", "Cash:True" }, Operations.GetPayments(call, "en").Select(p => p.Name + ":" + p.IsSelected));
            Assert.Equal(new[] { "French:False", "English:True" }, Operations.GetLanguages(call, "en").Select(l => l.Name + ":" + l.IsSelected));
            // The selected payment names are joined with the separator in list order: "Card or
            // Cash".
            Assert.Equal("Card or Cash", Operations.GetVehicleAndPaymentLabels(call, " or ", "en").Payment);

            // An empty id list clears every selection instead of leaving the old ones.
            Operations.UpdatePaymentCallInfo(call, new int[0]);
            Assert.All(Operations.GetPayments(Operations.LoadCall(7), "en"), p => Assert.False(p.IsSelected));
        }

        [Fact]
        public void InsertCall_KeepsOneRowPerReservation_InitDropsUnlistedServices()
        {
            CallItem call = new CallItem { ServiceId = 7, Name = "Jo" };
            Operations.InsertCall(call, "r1");
            // The status comes from the server answer keyed by reservation id; r2 never gets one
            // and stays None.
            Operations.UpdateCallsStatus(new[] { new GetCallStatusResponse { ReservationUID = "r1", Status = EnumGetCallStatus.Assigned } });
            call.Name = "Jo Doe";
            // Inserting again under r1 updates the call's name but keeps the Assigned status, so
            // there is still one row per reservation.
            Operations.InsertCall(call, "r1");
            Operations.InsertCall(call, "r2");
            Assert.Equal(new[] { "r1:Assigned:Jo Doe", "r2:None:Jo Doe" },
                Operations.GetCallInProgress().Select(c => c.ReservationUID + ":" + c.Status + ":" + c.Call.Name));

            // The new service list has only id 8, so the rows for service 7 are dropped.
            TableRealCall.Init(null, new List<ServiceInfo> { new ServiceInfo { Id = 8 } });
            Assert.Empty(Operations.GetCallInProgress());
        }

        [Fact]
        public void UpgradeDatabase_RebuildsOnlyForAnOlderVersion_KeepsKeyValue()
        {
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                TablePayment.Insert(cn, new List<PaymentInfo> { new PaymentInfo { ID = 1, NameEn = "Cash" } });
                TableKeyValue.SetLastCheckAppDataDate(cn);
            }
            // At the current version this upgrade rebuilds nothing: the payment row and the
            // last-check date survive.
            DBManager.UpgradeDatabase();
            Assert.Single(TablePayment.GetAll(null, "en"));
            Assert.False(Operations.CanRetrieveApplicationDataFromServer());

            using (SQLiteConnection cn = DBManager.GetConnection())
                TableKeyValue.SetDBVersion(cn, DBManager.DBVersion - 1);
            DBManager.UpgradeDatabase();

            // After the rebuild, payments are empty and the version key holds the current version.
            // The minutes setting reads 0, so retrieval is allowed again. The dispatch address is
            // still readable from the key-value table.
            Assert.Empty(TablePayment.GetAll(null, "en"));
            using (SQLiteConnection cn = DBManager.GetConnection())
                Assert.Equal(DBManager.DBVersion, TableKeyValue.GetDBVersion(cn));
            Assert.Equal(0, Cache.AppSettings.MinutesAfterCheckAppDataFromServer);
            Assert.True(Operations.CanRetrieveApplicationDataFromServer());
            Assert.Equal(DispatchUrl, TableKeyValue.GetServiceDispatchUrl());
        }
    }
}
