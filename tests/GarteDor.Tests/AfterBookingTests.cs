using System.Collections;
using System.Linq;
using System.Reflection;
using Android.Host;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common;
using GarteDor.Stubs.DispatchServer;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// What a customer does once a ride is booked (J21-J28) and the status checks behind the status
    /// screen (J34), driven as the device runner drives them.
    /// </summary>
    public class AfterBookingTests : AppTestBase
    {
        /// <summary>
        /// Registers, opens the booking screen and books a taxi now from the device's position, as a
        /// user does. Returns the status screen once it shows the server's first answer.
        /// </summary>
        string bookRide()
        {
            RegisterAndOpenBooking();
            Run("gps 45.4999 -73.5665");
            Run("tap btn_order");   // the map's Call
            Run("tap btn_order");   // the confirmation's Call
            WaitForScreen("CallStatusActivity");
            return WaitForText("#footer TextView \"3 min away\"");
        }

        string session => Device.Run(() => new BasePreferences(Android.App.Application.Context).GetSessionUID());

        /// <summary>The server answers one more status request for the call, which moves it on a step.</summary>
        void advanceCall()
        {
            new SingleCallStatus(session, Operations.GetCallInProgress().Single().ReservationUID, "en").Start(null);
        }

        /// <summary>The call's status text as the server lists it (which does not move it on).</summary>
        string serverStatus()
        {
            return Answer<MyCallsResponse>(done => new MyCalls(session, "en").Start(null, t => { done(t); return 0; })).Calls.Single().Status;
        }

        /// <summary>The same phone registers again elsewhere: the server gives it a new session.</summary>
        void registerElsewhere()
        {
            string l_registration = Answer<RegistrationResponse>(done => new RegisterCell("Jean", "Tremblay", "1", "5145551234", "en").Start(null, (t, c, n, f, l) => { done(t); return 0; })).RegistrationUID;
            Answer<VerifyCellNumberResponse>(done => new ValidateCode("1", "5145551234", l_registration, Dispatch.CodeOf(l_registration), "en").Start(null, t => { done(t); return 0; }));
        }

        string openMyCalls()
        {
            Run("tap btn_close");
            WaitForScreen("CallActivity2");
            Run("tap btn_my_orders");
            WaitForScreen("CallsStatusActivityV2");
            return WaitForText("#lbl_current_status");
        }

        /// <summary>Opens a form of the status screen, fills it and sends it; checks the server got the text.</summary>
        void sendFromStatusScreen(string p_open, string p_field, string p_text, string p_send, string p_received)
        {
            bookRide();
            Run("tap " + p_open);
            Run("type " + p_field + " " + p_text);
            Run("tap " + p_send);
            WaitForToast(p_received + " received for reservation");
            Assert.Contains(Dispatch.Received, r => r.StartsWith(p_received) && r.EndsWith(": " + p_text));
            WaitForScreen("CallStatusActivity");
        }

        [Fact]
        public void MyCalls_ListTheBookedRide_AndRefreshOnTheirTimer()
        {
            Dispatch.Data.Settings.IntervalMultipleCallsStatus = 1;
            bookRide();
            string l_screen = openMyCalls();
            Assert.Contains("#lbl_service TextView \"Service: Taxi\"", l_screen);
            Assert.Contains("#lbl_from TextView \"Gare Centrale", l_screen);
            Assert.Matches("#lbl_current_status TextView \"Vehicle \\d+ is 3 min away\"", l_screen);

            advanceCall();
            WaitForText("is 2 min away\"");
        }

        [Fact]
        public void MyCalls_StopRefreshingWhileHidden()
        {
            Dispatch.Data.Settings.IntervalMultipleCallsStatus = 1;
            RegisterAndOpenBooking();
            // The list's first refresh still waits for the server when another screen comes over it.
            lock (Dispatch)
            {
                Run("tap btn_my_orders");
                WaitForScreen("CallsStatusActivityV2");
                Device.Run(() => Device.TopActivity.StartActivity(typeof(GarteDor.Droid.BaseClient.ui.DebugActivity)));
                WaitForScreen("DebugActivity");
            }
            // A refresh of the hidden list would now meet the lost session.
            registerElsewhere();
            Assert.False(Device.WaitFor(() => Phone.Log.Contains("activity: InvalidSessionActivity"), 2500), Phone.Screen());
        }

        [Fact]
        public void TappingACall_OpensItOnTheStatusScreen()
        {
            bookRide();
            openMyCalls();
            Run("tap recycler_view 0");
            WaitForScreen("CallStatusActivity");
            string l_screen = WaitForText("#footer TextView \"2 min away\"");
            Assert.Contains("#lbl_from TextView \"Gare Centrale", l_screen);
        }

        [Fact]
        public void StatusScreen_FollowsTheCallAsTheServerMovesIt_ThenClosesWhenItEnds()
        {
            Dispatch.Data.Settings.IntervalSingleCallStatus = 1;
            string l_screen = bookRide();
            Assert.Matches("marker \\d: \"[^\"]+\" \"Vehicle \\d+ is 3 min away\" at [-0-9.,]+ info shown", l_screen);
            l_screen = WaitForText("#footer TextView \"2 min away\"");
            Assert.Matches("#status TextView \"Vehicle \\d+ is 2 min away\"", l_screen);
            Assert.Matches("marker \\d: \"[^\"]+\" \"Vehicle \\d+ is 2 min away\"", l_screen);
            WaitForText("is at the pickup\"");
            WaitForText("#status TextView \"Ride in progress\"");
            l_screen = WaitForText("#status TextView \"Completed\"");
            Assert.Contains("#footer TextView \"0 min away\" (gone)", l_screen);
            Assert.Contains("#btn_cancel Button \"Cancel the trip\" (gone)", l_screen);
            // The status service keeps the call's status, and the screen leaves after the service's time-out.
            Assert.Equal(EnumGetCallStatus.Completed, Operations.GetCallInProgress().Single().Status);
            WaitForScreen("CallActivity2");
        }

        [Fact]
        public void CancellingTheCall_AsksFirst_ThenCancelsItOnTheServer()
        {
            bookRide();
            Run("tap btn_cancel");
            Assert.Contains("Do you want to cancel this call?", Run("screen"));
            Run("tap negative");
            Assert.NotEqual("Cancelled", serverStatus());

            Run("tap btn_cancel");
            Run("tap positive");
            WaitForToast("Reservation cancelled.");
            Assert.Equal("Cancelled", serverStatus());
            Assert.Contains("#btn_cancel Button \"Cancel the trip\" (gone)", Run("screen"));
        }

        [Fact]
        public void Rating_SendsTheStarsOfEachCriterion()
        {
            bookRide();
            Run("tap mnu_rate");
            string l_screen = Run("screen");
            Assert.Contains("dialog \"Rate your ride\"", l_screen);
            Assert.Contains("Punctuality", l_screen);
            Run("type rating 4");
            Run("tap btn_send");
            WaitForToast("Rating received for reservation");
            Assert.Contains(Dispatch.Received, r => r.StartsWith("Rating") && r.EndsWith(": 4, 0, 0"));
            WaitForScreen("CallStatusActivity");
        }

        [Fact]
        public void Complaint_IsSentAboutTheRide()
        {
            sendFromStatusScreen("btn_complaint", "txt", "The driver was rude", "btn_send", "Complaint");
        }

        [Fact]
        public void LostObject_IsReportedForTheRide()
        {
            sendFromStatusScreen("btn_lost_object", "txt", "A black umbrella", "btn_send", "Lost object report");
        }

        [Fact]
        public void Sharing_SendsTheTripToAPhone()
        {
            sendFromStatusScreen("mnu_share", "txt_phone", "5145559876", "btn_share", "Trip share");
        }

        [Fact]
        public void AnEmptyComplaintOrPhone_IsRefusedWithoutSending()
        {
            bookRide();
            Run("tap btn_complaint");
            Run("tap btn_send");
            Assert.Contains("#til TextInputLayout error=\"This field is required.\"", Run("screen"));
            Run("tap btn_cancel");
            Run("tap mnu_share");
            Run("tap btn_share");
            Assert.Contains("#til TextInputLayout error=\"Required\"", Run("screen"));
            Assert.DoesNotContain(Dispatch.Received, r => r.StartsWith("Complaint") || r.StartsWith("Trip share"));
        }

        [Fact]
        public void Cancelling_ACallOrSessionTheServerNoLongerKnows_SaysSo()
        {
            bookRide();
            // The server loses its reservations.
            ((IList)typeof(Dispatch).GetField("bookings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dispatch)).Clear();
            Run("tap btn_cancel");
            Run("tap positive");
            WaitForToast("The reservation was not found.");

            registerElsewhere();
            Run("tap btn_cancel");
            Run("tap positive");
            WaitForToast("Your session is no longer valid");
            WaitForScreen("InvalidSessionActivity");
        }
    }
}
