/*
 * Runs Core's request classes against the dispatch server that ServerTestBase starts, then checks
 * what they store in tables, caches and answers. FindServiceUrl comes first in every test, on its
 * own or inside SignIn, because the other requests go to the service address it stores. SignIn
 * also registers and validates the phone to obtain the session id that the booking, estimate and
 * data requests need.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using SQLite;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// The rules Core applies to the dispatch server's answers, against the stand-in server.
    /// </summary>
    public class DispatchServerTests : ServerTestBase
    {
        [Fact]
        public void ServiceUrl_StoresTheChangedAddresses()
        {
            // An old address is stored first, so the test shows that the server's answer replaces
            // it.
            TableKeyValue.SetServiceUrl("http://old.example/svc");
            Assert.Equal(EnumGetCustomerServiceUrlStatus.Ok, FindServiceUrl());
            using (SQLiteConnection cn = DBManager.GetConnection())
            {
                // The service address and the website root are both taken from the answer; the
                // cache below returns the new address too.
                Assert.Equal(Root + "/svc", TableKeyValue.GetServiceUrl(cn));
                Assert.Equal(Root, TableKeyValue.GetWebSiteUrl(cn));
            }
            Assert.Equal(Root + "/svc", Cache.Services.GetServiceUrl());
        }

        [Fact]
        public void Countries_ReplaceTheStoredList()
        {
            FindServiceUrl();
            // A stale row is seeded before the download. The count of 6 and the Haiti code "509"
            // must come from the server's list.
            TableCountry.Insert(new[] { "Nowhere" }, new[] { "NW" }, new[] { "999" });
            Assert.Equal(EnumGetCountriesStatus.Ok, new Countries().Start());
            Assert.Equal(6, TableCountry.GetAll().Count);
            Assert.Equal("509", TableCountry.GetByIso("HT").Code);
        }

        [Fact]
        public void Requests_ShareOneConnection()
        {
            FindServiceUrl();
            for (int i = 0; i < 5; i++)
                Assert.Equal(EnumGetCountriesStatus.Ok, new Countries().Start());
            int l_port = new Uri(Root).Port;
            // Only connections whose remote port is the server's are counted. One established
            // connection after five requests means the requests reuse it.
            Assert.Equal(1, IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Count(c => c.RemoteEndPoint.Port == l_port && c.State == TcpState.Established));
        }

        [Fact]
        public void ApplicationData_FillsTheTablesOperationsReads()
        {
            // Needs a session id; country "HT" and language "en" are sent with the request.
            ApplicationDataResponse data = new ApplicationData(SignIn(), "HT", "en").Start(null);
            Assert.Equal(EnumApplicationDataStatus.Ok, data.Status);

            Assert.Equal(new[] { "Taxi", "Limousine", "Adapted transport", "Call us", "Your feedback" }, Operations.GetAllServicesAsServiceInfo().Select(s => s.NameEn));
            Assert.Equal(1, Operations.GetDefaultServiceInfo().Id);
            CallItem call = Operations.LoadCall(1);
            VehicleAndPayments labels = Operations.GetVehicleAndPaymentLabels(call, " or ", "en");
            // The vehicle label joins the type and vehicle names with " - ". The payment names are
            // joined with the separator.
            Assert.Equal(("Sedan - Sedan, 4 passengers", "Cash or Credit card"), (labels.Vehicle, labels.Payment));
            Assert.Equal(new[] { "Sedan, 4 passengers", "Sedan with bike rack" }, Operations.GetVehiclesOfType(2, 1, "en").Select(v => v.Name));
            Assert.Equal(4, Operations.GetPayments(call, "en").Count);
            Assert.Equal("Haitian Creole", Operations.GetLanguages(call, "en").Last().Name);
            // Loading application data leaves the terms not accepted (0) and stores the server
            // root as the website address.
            Assert.Equal((25000, Root, 0), (Cache.AppSettings.IntervalMultipleCallsStatus, Cache.AppSettings.WebSiteUrl, Cache.AppSettings.AcceptTerms));
        }

        [Fact]
        public void RegisterCell_ThenValidateCode_RightAndWrongCode()
        {
            FindServiceUrl();
            // A blank first name is refused with the server's message.
            RegistrationResponse refused = Register(" ");
            Assert.Equal((EnumRegistrationStatus.Failed, "The first name is required."), (refused.Status, refused.Message));

            RegistrationResponse registration = Register("Jo");
            Assert.Equal(EnumRegistrationStatus.Success, registration.Status);
            // Reads the code the server issued for this registration id from the server's state.
            string code = Dispatch.CodeOf(registration.RegistrationUID);
            // Adding 1 modulo 10000 and padding to 4 digits gives a different 4-digit code; for
            // example "9999" becomes "0000".
            VerifyCellNumberResponse wrong = Validate(registration.RegistrationUID, ((int.Parse(code) + 1) % 10000).ToString("D4"));
            Assert.Equal(EnumVerifyCellStatus.Failed, wrong.Status);
            Assert.StartsWith("Wrong code", wrong.Message);

            VerifyCellNumberResponse right = Validate(registration.RegistrationUID, code);
            Assert.Equal(EnumVerifyCellStatus.Success, right.Status);
            Assert.True(Guid.TryParse(right.CUID, out _) && Guid.TryParse(right.SUID, out _));
            // A code already accepted is not accepted twice: it now comes back Invalid.
            Assert.Equal(EnumVerifyCellStatus.Invalid, Validate(registration.RegistrationUID, code).Status);
        }

        [Fact]
        public void CallStart_ThenInsertCall_LeavesARealCallRow()
        {
            string suid = SignIn();
            new ApplicationData(suid, "HT", "en").Start(null);
            CallItem call = Operations.LoadCall(1);
            // The pickup is set before booking, so the stored call row carries "Gare Centrale".
            Operations.UpdateSrcCallInfo(call, "Gare Centrale", 45.4999, -73.5665);

            CallResponse booked = Answer<CallResponse>(done => new CallStart(suid, call, "HT", "en").Start(null, done));
            Assert.Equal(EnumStartCallStatus.Ok, booked.Status);
            // The row is keyed by the reservation id from the booking. Its status stays None until
            // a status answer is applied.
            Operations.InsertCall(call, booked.ReservationUID);
            Assert.Equal((booked.ReservationUID, EnumGetCallStatus.None, "Gare Centrale"),
                Operations.GetCallInProgress().Select(c => (c.ReservationUID, c.Status, c.Call.SrcAddress)).Single());

            GetCallStatusResponse status = new SingleCallStatus(suid, booked.ReservationUID, "en").Start(null);
            Operations.UpdateCallsStatus(new[] { status });
            // Applying the status answer updates the stored row to Assigned; the answer also gives
            // 3 minutes away.
            Assert.Equal((EnumGetCallStatus.Assigned, 3), (Operations.GetCallInProgress().Single().Status, status.MinutesAway));
        }

        [Fact]
        public void CallEstimate_AnsweredWait_RetryGivesThePrice()
        {
            string suid = SignIn();
            CallItem trip = new CallItem { ServiceId = 1, SrcLat = 45.4999, SrcLon = -73.5665, DstLat = 45.4577, DstLon = -73.7497 };
            // The first estimate does not return a price. It returns Wait with a RequestUID that
            // the retry must send back.
            EstimationResponse wait = Answer<EstimationResponse>(done => new CallEstimate(suid, trip, "HT", "en").Start(null, done));
            Assert.Equal(EnumEstimationStatus.Wait, wait.Status);

            EstimationResponse price = Answer<EstimationResponse>(done => new CallEstimateRetry(suid, wait.RequestUID.ToString(), "en").Start(null, done));
            Assert.Equal((EnumEstimationStatus.Ok, wait.RequestUID), (price.Status, price.RequestUID));
            // The retry keeps the same RequestUID, and its message starts with the price and the
            // distance.
            Assert.StartsWith("About 29.81 $ for 15.0 km", price.Message);
        }
    }
}
