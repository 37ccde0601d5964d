/*
 * Books rides on the booking screen through runner commands, then checks three places: the screen
 * text, the call stored on the device (Operations.LoadCall(1) and the TableRealCall table), and
 * the calls the stub dispatch server holds for the session. choose, setAddresses and book chain
 * the address dialog, its suggestion list and the two-step Call confirmation, so most tests start
 * with RegisterAndOpenBooking and then use these helpers. Expected messages come from the app's
 * own string resources through text, so the tests follow the resources rather than fixed English.
 * Some tests alter server data, the local service table or the current call directly to reach
 * their cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Host;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.DB;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using GarteDor.Droid.Common;
using Xunit;
using CommonString = GarteDor.Droid.Common.Resource.String;

namespace GarteDor.Tests
{
    /// <summary>
    /// Booking a ride on the booking screen (J9-J19, J30, J31): addresses by typing, the options
    /// sheet, estimate, schedule, booking and service change, driven as the device runner drives
    /// them.
    /// </summary>
    public class BookingTests : AppTestBase
    {
        /// <summary>
        /// Full names the geocoder gives for the two suggestions picked below; the tests compare
        /// them whole against the screen, the stored call and the server's call.
        /// </summary>
        const string PlaceVilleMarie = "1 Place Ville Marie, Montréal, QC H3B 2B6, Canada";
        const string Airport = "Aéroport Montréal-Trudeau, Dorval, QC H4Y 1H1, Canada";

        /// <summary>
        /// Reads a string resource through Device.Run, like the other device reads here, so
        /// assertions match what the app itself shows.
        /// </summary>
        static string text(int p_id) => Device.Run(() => Application.Context.Resources.GetString(p_id));

        /// <summary>
        /// The current call held by CurrentCallManager, in memory; Operations.LoadCall(1) reads the
        /// stored copy instead.
        /// </summary>
        static CallItem current => Device.Run(() => CurrentCallManager.CurrentCall);

        /// <summary>
        /// The session UID saved in the app's preferences, used below to ask the stub for this
        /// phone's calls.
        /// </summary>
        static string sessionUID => Device.Run(() => new BasePreferences(Application.Context).GetSessionUID());

        /// <summary>Types into an address field of the address dialog and picks the first suggestion.</summary>
        void choose(string p_field, string p_typed)
        {
            Run("type " + p_field + "/autocomplete " + p_typed);
            // Waits until the suggestion list has a first row (index 0); tapping before it appears
            // would have nothing to choose.
            WaitForText("suggestions: 0");
            Run("tap " + p_field + "/autocomplete 0");
        }

        /// <summary>Opens the address dialog from the Call button, picks the addresses and saves them.</summary>
        void setAddresses(string p_pickup, string p_drop)
        {
            // Without addresses set, Call opens the address dialog instead of the confirmation.
            Run("tap btn_order");
            WaitForText("dialog \"" + text(CommonString.select_address) + "\"");
            choose("pickup", p_pickup);
            // A null drop-off leaves that field empty, for services that do not need one.
            if (p_drop != null)
                choose("drop", p_drop);
            Run("tap btn_save");
            WaitForScreen("CallActivity2");
        }

        /// <summary>Taps Call and confirms.</summary>
        void book()
        {
            // The first tap is the map's Call, which opens the confirmation; the second is that
            // dialog's own Call button.
            Run("tap btn_order");
            Assert.Contains(text(CommonString.msg_confirm_call), WaitForText("dialog \"Confirmation\""));
            Run("tap btn_order");
        }

        List<Call> serverCalls()
        {
            // Asks the stub server directly, so the check does not depend on the app's own list of
            // calls.
            return Dispatch.MyCalls(new MyCallsRequest { SessionUID = sessionUID, LanguageCode = "en" }).Calls;
        }

        void waitForActivity(string p_name)
        {
            // Unlike WaitForScreen, this only needs the activity on top and allows a dialog over
            // it.
            Assert.True(Device.WaitFor(() => Device.TopActivity?.GetType().Name == p_name, Timeout), "expected " + p_name + ":\n" + Phone.Screen());
        }

        [Fact]
        public void J9_TypedAddresses_ComeFromTheGeocoderAndAreSavedOnTheCall()
        {
            RegisterAndOpenBooking();
            // The fix names the pickup (the central station); a tap on it in the balloon opens the dialog.
            Run("gps 45.4999 -73.5665");
            WaitForText("#src TextView \"Gare Centrale");
            // Tapping the pickup in the balloon opens the address dialog with the current pickup.
            Run("tap src");
            choose("pickup", "Place Ville");
            choose("drop", "trudeau");
            Run("tap btn_save");

            string l_screen = WaitForScreen("CallActivity2");
            Assert.Contains("#src TextView \"" + PlaceVilleMarie + "\"", l_screen);
            Assert.Contains("#dst TextView \"" + Airport + "\"", l_screen);
            CallItem l_call = Operations.LoadCall(1);
            // Comparing one array shows all four values in a single failure message.
            Assert.Equal(new object[] { PlaceVilleMarie, 45.5017, Airport, -73.7497 }, new object[] { l_call.SrcAddress, l_call.SrcLat, l_call.DstAddress, l_call.DstLon });
        }

        [Fact]
        public void J9_AddressDialog_RefusesAnEmptyOrUnchosenPickup()
        {
            RegisterAndOpenBooking();
            Run("tap btn_order");
            Run("tap btn_save");
            Assert.Contains("hint=\"Pickup address\" error=\"" + text(CommonString.msg_empty_address) + "\"", Phone.Screen());

            Run("type pickup/autocomplete Place Ville");
            Run("tap btn_save");
            // Text typed but not picked from the suggestions is refused as an unknown address.
            Assert.Contains("error=\"" + text(CommonString.msg_unknown_address) + "\"", Phone.Screen());

            // A chosen address edited afterwards is no longer one the geocoder named.
            choose("pickup", "Place Ville");
            // Picking a suggestion clears the error on the pickup field.
            Assert.DoesNotContain("error=", Phone.Screen().Split('\n').First(l => l.Contains("Pickup address")));
            // A chosen address cleared afterwards is no address either.
            Run("type pickup/autocomplete");
            Run("tap btn_save");
            Assert.Contains("hint=\"Pickup address\" error=\"" + text(CommonString.msg_empty_address) + "\"", Phone.Screen());
            // The chosen name with extra text appended is no longer a name the geocoder gave, so
            // it is refused.
            Run("type pickup/autocomplete " + PlaceVilleMarie + " 2");
            Run("tap btn_save");
            Assert.Contains("error=\"" + text(CommonString.msg_unknown_address) + "\"", Phone.Screen());
            // None of the refused inputs reached the stored call.
            Assert.Equal("", Operations.LoadCall(1).SrcAddress);
        }

        [Fact]
        public void J10_BookingNow_StoresTheCallSendsItAndOpensItsStatus()
        {
            RegisterAndOpenBooking();
            setAddresses("Place Ville", "trudeau");
            Run("tap pnl_note");
            Run("type txt Door on Rue Cathcart");
            Run("tap btn_save");
            book();

            waitForActivity("CallStatusActivity");
            Call l_booked = Assert.Single(serverCalls());
            Assert.Equal(PlaceVilleMarie, l_booked.From);
            // A ride booked now has no date on the server.
            Assert.Null(l_booked.Date);
            using (var l_cn = DBManager.GetConnection())
            {
                // Booking stores one local row, linked to the server's call by the reservation UID
                // and carrying the driver note.
                TableRealCall l_stored = Assert.Single(l_cn.Table<TableRealCall>().ToList());
                Assert.Equal(l_booked.ReservationUID, l_stored.ReservationUID);
                Assert.Equal("Door on Rue Cathcart", l_stored.Note);
            }
        }

        [Fact]
        public void J10_Booking_AsksForAMandatoryDropOff_AndAnUnknownSessionIsRefused()
        {
            RegisterAndOpenBooking();
            // Row 1 of the services list switches to the limousine; the toast confirms the switch
            // before addresses are set.
            Run("tap frgServices/recycler_view 1");
            WaitForToast("Limousine");
            setAddresses("Place Ville", null);

            // The limousine needs a drop-off: Call opens the address dialog instead of booking.
            Run("tap btn_order");
            // The limousine needs a drop-off, so Call reopens the address dialog with the drop-off
            // field marked empty.
            Assert.Contains("hint=\"Drop-off address\" error=\"" + text(CommonString.msg_empty_address) + "\"", WaitForText("dialog \"" + text(CommonString.select_address) + "\""));
            choose("drop", "trudeau");
            Run("tap btn_save");

            // The same phone registered again elsewhere: the server no longer knows this session.
            RegistrationResponse l_registration = Answer<RegistrationResponse>(done => new RegisterCell("Jean", "Tremblay", "1", "5145551234", "en").Start(null, (t, c, n, f, l) => { done(t); return 0; }));
            Answer<VerifyCellNumberResponse>(done => new ValidateCode("1", "5145551234", l_registration.RegistrationUID, Dispatch.CodeOf(l_registration.RegistrationUID), "en").Start(null, t => { done(t); return 0; }));
            // Booking with the old session goes to the invalid session screen.
            book();

            waitForActivity("InvalidSessionActivity");
            WaitForToast("session is no longer valid");
            using (var l_cn = DBManager.GetConnection())
                Assert.Empty(l_cn.Table<TableRealCall>().ToList());
        }

        [Fact]
        public void J11_Schedule_StaysWithin15DaysRefusesAPastTimeAndIsBooked()
        {
            RegisterAndOpenBooking();
            setAddresses("Place Ville", null);
            Run("tap lbl_schedule");
            Run("tap lbl_date");
            Run("pick " + DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"));
            // The picker limits dates to 15 days ahead. Example: picking today plus 30 days leaves
            // the picker on today plus 15.
            Assert.Contains("DatePicker date=" + DateTime.Today.AddDays(15).ToString("yyyy-MM-dd"), Phone.Screen());
            Run("tap positive");

            // A time already past today is refused and replaced by now.
            Run("tap lbl_date");
            Run("pick " + DateTime.Today.ToString("yyyy-MM-dd"));
            Run("tap positive");
            Run("tap lbl_time");
            // Midnight today is already past, so the app shows the outdated message with today at
            // 00:00.
            Run("pick 0:00");
            Run("tap positive");
            Assert.Contains(string.Format(text(CommonString.msg_reservation_outdated), DateTime.Today.ToString("yyyy-MM-dd HH:mm")), Phone.Screen());
            Run("tap positive");
            // Accepting the message replaces the past time by now, so the schedule date is within
            // the last minute.
            Assert.True(current.ScheduleDate > DateTime.Now.AddMinutes(-1));

            // Two days ahead at 10:30, as picked below.
            DateTime l_date = DateTime.Today.AddDays(2).AddHours(10).AddMinutes(30);
            Run("tap lbl_date");
            Run("pick " + l_date.ToString("yyyy-MM-dd"));
            Run("tap positive");
            Run("tap lbl_time");
            Run("pick 10:30");
            Run("tap positive");
            Assert.Contains("#lbl_time TextView \"10:30\"", Phone.Screen());
            // Choosing a vehicle afterwards keeps the time.
            Run("tap pnl_vehicle_type");
            // Applying a vehicle choice must not reset the schedule date already saved.
            Run("tap btn_apply");
            Assert.Equal(l_date, Operations.LoadCall(1).ScheduleDate);
            book();

            waitForActivity("CallStatusActivity");
            // The server receives the same scheduled date and time that was stored on the call.
            Assert.Equal(l_date, Assert.Single(serverCalls()).Date);
        }

        [Fact]
        public void J12_Estimate_NeedsBothAddresses_WaitsForTheServer_ThenShowsThePrice()
        {
            RegisterAndOpenBooking();
            Run("tap btn_estimate");
            choose("pickup", "Place Ville");
            Run("tap btn_estimate");
            Assert.Contains("hint=\"Drop-off address\" error=\"" + text(CommonString.msg_empty_address) + "\"", Phone.Screen());
            // Without a drop-off the estimate is not asked for and its panel stays hidden.
            Assert.Contains("#pnl_estimate LinearLayout (gone)", Phone.Screen());

            // The server answers Wait first; the dialog asks again and shows the price.
            choose("drop", "trudeau");
            Run("tap btn_estimate");
            // The stub answers Wait first; the dialog asks again by itself, and the price shows
            // only after the second answer.
            WaitForText("#lbl_result TextView \"About 29.60 $ for 14.9 km");
            Run("tap btn_save");

            // From the map with both addresses set the estimate starts as the dialog opens.
            WaitForScreen("CallActivity2");
            Run("tap btn_estimate");
            // With both addresses set, the dialog starts the estimate as soon as it opens.
            WaitForText("About 29.60 $ for 14.9 km");
            Assert.Equal(PlaceVilleMarie, Operations.LoadCall(1).SrcAddress);
        }

        [Fact]
        public void J12_Estimate_KeepsTheActionsLockedWhileItAsksAgain_AndAFailureShowsNoOldPrice()
        {
            RegisterAndOpenBooking();
            Run("tap btn_estimate");
            choose("pickup", "Place Ville");
            choose("drop", "trudeau");
            Run("tap btn_estimate");
            // The server answered Wait; the dialog asks again 2 s later, and the server holds that request here.
            System.Threading.Thread.Sleep(1000);
            lock (Dispatch)
            {
                System.Threading.Thread.Sleep(2000);
                // While the retry waits, Save stays hidden, so the dialog cannot be left with a
                // half-done estimate.
                Assert.Contains("#btn_save Button \"Save\" (gone)", Phone.Screen());
            }
            WaitForText("#lbl_result TextView \"About 29.60 $");

            // With the server stopped the estimate fails, and the error must replace the earlier
            // price, not sit beside it.
            Server.StopAsync().Wait();
            Run("tap btn_estimate");
            Assert.DoesNotContain("About 29.60 $", WaitForText("#lbl_error TextView \"" + text(CommonString.err_internal_error) + "\""));
        }

        [Fact]
        public void J13_VehicleChoice_NeedsAFuelType_AndIsSavedOnTheCall()
        {
            RegisterAndOpenBooking();
            Run("tap pnl_vehicle_type");
            // Row 1 of the vehicle types is the minivan. The fuel boxes toggle, so hybrid tapped
            // twice ends where it started.
            Run("tap rb_vehicle_types 1");
            Run("tap chk_gaz");
            Run("tap chk_hybrid");
            Run("tap btn_apply");
            // With both gas and hybrid toggled, apply is refused with a fuel type error and the
            // sheet stays open.
            Assert.Contains("#lbl_error TextView \"" + text(CommonString.err_validation_vehile_nature) + "\"", Phone.Screen());

            Run("tap chk_hybrid");
            Run("tap btn_apply");
            Assert.Contains("#line2 TextView \"Minivan - Minivan, 6 passengers\"", WaitForScreen("CallActivity2"));
            CallItem l_call = Operations.LoadCall(1);
            // Type 3 and the three fuel flags as stored after the apply; they are compared as
            // stored.
            Assert.Equal(new[] { 3, 0, 1, -1 }, new[] { l_call.VehicleTypeID, l_call.IsGaz, l_call.IsHybrid, l_call.IsElectric });

            // A saved type the service does not list leaves no type chosen, and so no vehicle to apply.
            Device.Run(() => CurrentCallManager.CurrentCall.VehicleTypeID = 99);
            Run("tap pnl_vehicle_type");
            Run("tap btn_apply");
            WaitForToast(text(CommonString.err_select_item));
            // Apply with nothing selected shows a toast instead of crashing.
            Assert.Empty(Device.Crashes);
        }

        [Fact]
        public void J14_PaymentChoice_NeedsOneMethod_AndIsSavedOnTheCall()
        {
            RegisterAndOpenBooking();
            Run("tap pnl_payment_type");
            Run("tap recycler_view 0");
            Run("tap recycler_view 1");
            Run("tap btn_apply");
            // After rows 0 and 1 are tapped the sheet shows the select-payment error on apply.
            WaitForToast(text(CommonString.err_select_payment));

            Run("tap recycler_view 2");
            Run("tap btn_apply");
            Assert.Contains("#line2 TextView \"Debit\"", WaitForScreen("CallActivity2"));
            // PaymentIDs holds zeros for unused slots; filtered out, only the debit method (ID 3)
            // remains.
            Assert.Equal(new[] { 3 }, Operations.LoadCall(1).PaymentIDs.Where(id => id != 0));
        }

        [Fact]
        public void J15_AnimalAndLanguages_AreSavedOnTheCall()
        {
            RegisterAndOpenBooking();
            Run("tap btn_animal");
            Run("tap btn_language");
            Run("tap recycler_view 0");
            Run("tap recycler_view 3");
            Run("tap btn_apply");
            Assert.Contains("#btn_language TextView \"Languages (2)\"", Phone.Screen());
            CallItem l_call = Operations.LoadCall(1);
            Assert.True(l_call.HasAnimal);
            // Rows 0 and 3 chosen give two languages on the stored call.
            Assert.Equal(2, l_call.Languages.Length);

            Run("tap btn_language");
            Run("tap btn_clear_all");
            Run("tap btn_apply");
            Assert.Contains("#btn_language TextView \"Languages (0)\"", Phone.Screen());
            // Clear all stores null, not an empty array.
            Assert.Null(Operations.LoadCall(1).Languages);
        }

        [Fact]
        public void J16_DriverNote_IsShownOnTheSheetAndKeptOnTheCall()
        {
            RegisterAndOpenBooking();
            Run("tap pnl_note");
            Run("type txt Ring twice");
            Run("tap btn_save");
            Assert.Contains("#line2 TextView \"Ring twice\"", WaitForScreen("CallActivity2"));
            Assert.Equal("Ring twice", current.Note);
        }

        [Fact]
        public void J17_ServiceChange_SwitchesTheCallAndClearsWhatTheServiceLacks()
        {
            RegisterAndOpenBooking();
            Run("tap btn_language");
            Run("tap recycler_view 0");
            Run("tap btn_apply");
            Run("tap lbl_schedule");

            // Adapted transport takes no languages and only reservations.
            Run("tap frgServices/recycler_view 2");
            // Row 2 switches to adapted transport; the toast confirms the switch.
            WaitForToast("Adapted transport");
            Assert.Contains("#lbl_right TextView \"Adapted transport\"", Phone.Screen());
            Assert.Equal(3, current.ServiceId);
            // Switching to adapted transport leaves an empty language array on the current call.
            Assert.Empty(current.Languages);
            Run("tap frgServices/recycler_view 0");
            string l_screen = Phone.Screen();
            Assert.Contains("#btn_language TextView \"Languages (0)\"", l_screen);
            // Back on the first service, reservation-only is no longer in force: the reservation
            // panel is hidden and the schedule date cleared.
            Assert.Contains("#pnl_reservation LinearLayout (gone)", l_screen);
            Assert.Null(current.ScheduleDate);

            // The dashboard grid opens the booking screen of the service chosen there.
            Run("tap img_more");
            WaitForScreen("HTDashboardActivity");
            // Row 1 of the dashboard grid opens the booking screen already on the limousine
            // (service 2).
            Run("tap recycler_view 1");
            Assert.Contains("#lbl_right TextView \"Limousine\"", WaitForScreen("CallActivity2"));
            Assert.Equal(2, current.ServiceId);
        }

        [Fact]
        public void J18_PhoneServiceShowsItsNote_AndAnUnknownFormAsksForAnUpgrade()
        {
            // The note carries markup and characters such as % and #; the dialog must show the
            // page unchanged.
            Dispatch.Data.Services.Single(s => s.Id == 4).NoteEn = "<p>Call us at <b>514 555-0100</b>, day and night: 100% #1 in town.</p>";
            RegisterAndOpenBooking();
            // This extra service is written into the local table after the sync, so only the
            // device knows it; the test expects it at row 5 of the dashboard grid.
            TableService.Insert(null, new List<ServiceInfo> { new ServiceInfo { Id = 6, NameEn = "Shuttle", NameFr = "Navette", IsService = true, Form = EnumFormType.Call, Order = 6, Icon = "taxi" } });
            Run("tap img_more");
            WaitForScreen("HTDashboardActivity");
            Run("tap recycler_view 3");
            Assert.Contains("page=\"<p>Call us at <b>514 555-0100</b>, day and night: 100% #1 in town.</p>\"", WaitForText("dialog \"Call us\""));
            Run("tap btn_close");

            Run("tap recycler_view 5");
            Assert.Contains(text(CommonString.msg_new_service), WaitForText("dialog \"" + text(CommonString.dlg_title_new_service) + "\""));
            // Yes on the upgrade dialog opens the store through an external VIEW intent, which the
            // runner logs.
            Run("tap positive");
            Assert.Contains(Phone.Log, l => l.StartsWith("external: android.intent.action.VIEW market://details"));
        }

        [Fact]
        public void J19_FeedbackService_GetsItsLabelsAndSendsTheText()
        {
            RegisterAndOpenBooking();
            Run("tap img_more");
            WaitForScreen("HTDashboardActivity");
            Run("tap recycler_view 4");
            WaitForText("dialog \"Your feedback\"");
            // Spaces alone count as an empty field and are refused.
            Run("type txt    ");
            Run("tap btn_send");
            Assert.Contains("error=\"" + text(CommonString.err_field_required) + "\"", Phone.Screen());

            // Text padded with spaces is sent; the server's record must contain the words.
            Run("type txt  Great driver ");
            Run("tap btn_send");
            WaitForScreen("HTDashboardActivity");
            Assert.Contains(Dispatch.Received, r => r.Contains("Great driver"));
        }

        [Fact]
        public void J30_Back_CollapsesTheSheetFirst_ThenNeedsTwoPresses()
        {
            RegisterAndOpenBooking();
            Run("tap options");
            // With the options sheet expanded, the first back only collapses it and shows no exit
            // toast.
            Run("back");
            Assert.Contains("#options CheckBox \"Options\" unchecked", Phone.Screen());
            Assert.DoesNotContain(text(GarteDor.Droid.BaseClient.Resource.String.back_again_exit), Device.Toasts);

            Run("back");
            // The next back only warns; the screen stays on top.
            WaitForToast(text(GarteDor.Droid.BaseClient.Resource.String.back_again_exit));
            Assert.Equal("CallActivity2", Device.TopActivity?.GetType().Name);
            Run("back");
            // The third back, after the warning, finishes the booking screen.
            Assert.Contains("finished: CallActivity2", Phone.Log);
        }

        [Fact]
        public void J31_DebugScreen_ShowsEachLocationFix()
        {
            RegisterAndOpenBooking();
            // The map's debug button (hidden in this build) raises this action.
            Device.Run(() => ((IMapActions)Device.TopActivity).OnAction(EnumMapActionId.Debug));
            WaitForScreen("DebugActivity");
            Run("gps 45.5017 -73.5673");
            // Each GPS fix raises the fix count, and the screen shows the fix's latitude and
            // longitude.
            string l_screen = WaitForText("Fixes: 1");
            Assert.Contains("#lat TextView \"Latitude: 45.5017\"", l_screen);
            Assert.Contains("#longx TextView \"Longitude: -73.5673\"", l_screen);
            Run("back");
            Run("gps 45.5 -73.5");
            // After back, a new fix must not bring the debug screen back over the booking screen.
            Assert.Equal("CallActivity2", Device.TopActivity?.GetType().Name);
        }
    }
}
