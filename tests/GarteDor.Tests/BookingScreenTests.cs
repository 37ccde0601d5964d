/*
 * Drives the terms, start-up check, data sync and booking screen through the runner commands and
 * the registration helpers of the base class, then checks the screens, Cache, preferences and the
 * stub dispatch server. Most tests first change Dispatch.Data to steer what the server answers,
 * then register or relaunch. relaunch keeps the per-test HOME folder, so the stored session and
 * settings carry over. registerElsewhere calls Core's registration and code check directly,
 * without the app, so the server moves this phone to a new session and the session the app stored
 * becomes unknown.
 */
using System;
using System.Linq;
using Android.Host;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Model;
using GarteDor.Droid.Common;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// The terms of use, the start-up check and data sync, and the booking screen (J4-J8, J20,
    /// J29, J35), driven as the device runner drives them.
    /// </summary>
    public class BookingScreenTests : AppTestBase
    {
        /// <summary>Ends the app and starts it again with the same data (the check then runs at once).</summary>
        void relaunch()
        {
            // Stop ends the app, but the HOME folder the base class set for this test stays, so
            // the database and preferences survive into the next Launch.
            Phone.Stop();
            Launch();
        }

        /// <summary>The same phone registers again elsewhere: the server gives it a new session.</summary>
        void registerElsewhere()
        {
            // The registration callback takes five arguments; only the first, the response, is
            // handed to done, and its UID feeds the code check below.
            string l_registration = Answer<RegistrationResponse>(done => new RegisterCell("Jean", "Tremblay", "1", "5145551234", "en").Start(null, (t, c, n, f, l) => { done(t); return 0; })).RegistrationUID;
            // Validating with the code the stub generated for that registration gives the phone a
            // new session on the server; the app's preferences still hold the old one.
            Answer<VerifyCellNumberResponse>(done => new ValidateCode("1", "5145551234", l_registration, Dispatch.CodeOf(l_registration), "en").Start(null, t => { done(t); return 0; }));
        }

        /// <summary>Whether every vehicle marker is within about 2 km of the position.</summary>
        static bool markersAround(double p_latitude, double p_longitude)
        {
            // An empty marker list counts as false, so a WaitFor on this keeps polling until
            // vehicles are drawn instead of passing at once.
            var l_markers = Device.Markers;
            // 0.02 degrees is about 2.2 km of latitude, and less of longitude at this latitude.
            // Example: a marker at 45.515 against 45.5017 differs by 0.0133 and passes; one at
            // 45.53 differs by 0.0283 and fails the whole check.
            return l_markers.Count > 0 && l_markers.All(m => Math.Abs(m.Position.Latitude - p_latitude) < 0.02 && Math.Abs(m.Position.Longitude - p_longitude) < 0.02);
        }

        [Fact]
        public void J4_AcceptingTheTerms_RecordsItAndOpensTheBookingScreen()
        {
            RegisterToTerms();
            Assert.Equal(Root + "/mobilepages/termsofuse.aspx?lng=en", Device.Run(() => ((Android.Webkit.WebView)Device.FindView("webView")).Url));
            // Before the box is checked the accept button cannot be tapped; the runner reports
            // that instead of tapping.
            Assert.Contains("cannot tap", Run("tap btn_accept"));
            Run("tap chk");
            Run("tap btn_accept");
            WaitForScreen("CallActivity2");
            Assert.Equal(1, Cache.AppSettings.AcceptTerms);

            // The server kept it: its data now says the terms are accepted.
            string l_session = Device.Run(() => new BasePreferences(Android.App.Application.Context).GetSessionUID());
            // Asks the stub for the app data directly with the stored session, so this checks what
            // the server recorded, not the app's cache.
            Assert.Equal(1, Dispatch.ApplicationData(new ApplicationDataRequest(l_session, "HT", "en"), Root).Settings.AcceptTerms);
        }

        [Fact]
        public void J4_RejectingTheTerms_LeadsToTheRejectScreenAndBack()
        {
            RegisterToTerms();
            Run("tap btn_reject");
            WaitForScreen("HTRejectTermsActivity");
            Run("tap btn");
            WaitForScreen("HTTermOfUseActivity");
            // The reject screen's button returns to the terms with a single activity open, so the
            // reject screen is not left underneath.
            Assert.Single(Device.Activities);
            Assert.NotEqual(1, Cache.AppSettings.AcceptTerms);
        }

        [Fact]
        public void J4_AcceptingWithASessionTheServerNoLongerKnows_EndsOnTheInvalidSessionScreen()
        {
            RegisterToTerms();
            registerElsewhere();
            Run("tap chk");
            Run("tap btn_accept");
            WaitForScreen("InvalidSessionActivity");
            WaitForToast("session is no longer valid");
            // A refused accept must not leave the terms marked as accepted locally.
            Assert.NotEqual(1, Cache.AppSettings.AcceptTerms);
        }

        [Fact]
        public void J5_EmailingTheTerms_RefusesAnInvalidAddressThenSends()
        {
            RegisterToTerms();
            Run("tap btn_email");
            Run("type txt jean@");
            Run("tap btn_send");
            Assert.Contains("#til TextInputLayout error=\"Invalid email address.\"", Run("screen"));
            // The malformed address is refused on the device; nothing has reached the server.
            Assert.Empty(Dispatch.Received);

            Run("type txt jean@example.com");
            Run("tap btn_send");
            WaitForToast("e-mail the terms of use received");
            WaitForScreen("HTTermOfUseActivity");
            Assert.Contains(Dispatch.Received, r => r.EndsWith(": jean@example.com"));
        }

        [Fact]
        public void J6_UpToDateSettingsAreNotDownloadedAgainNewerOnesAre()
        {
            // With zero minutes between checks, each launch asks the server for its data.
            Dispatch.Data.Settings.MinutesAfterCheckAppDataFromServer = 0;
            RegisterAndOpenBooking();

            Dispatch.Data.Settings.Message = "Snow tonight: book early";
            relaunch();
            // Only the message changed, not the settings date, so the app keeps its stored
            // settings and still shows the old message.
            Assert.Contains("\"Book a taxi in two taps, day and night\"", WaitForScreen("CallActivity2"));

            // A later settings date is what makes the app download the settings again and show the
            // new message.
            Dispatch.Data.SettingsDate = "2025-01-01 00:00:00";
            relaunch();
            Assert.Contains("\"Snow tonight: book early\"", WaitForScreen("CallActivity2"));
        }

        [Fact]
        public void J6_AnOptionalUpgrade_OffersTheStoreThenOpensTheBookingScreen()
        {
            // Only the current version is raised, so the upgrade is offered but not required.
            Dispatch.Data.CurrentVersion = "2.0";
            RegisterToTerms();
            Run("tap chk");
            Run("tap btn_accept");
            WaitForText("Version 2.0 is available.");
            // Yes opens the store through an external VIEW intent; the booking screen still opens
            // afterwards.
            Assert.Contains("external: android.intent.action.VIEW market://details?id=", Run("tap positive"));
            WaitForScreen("CallActivity2");
        }

        [Fact]
        public void J6_ARequiredUpgrade_IsAskedBeforeAnythingAndNoLeavesTheApp()
        {
            Dispatch.Data.CurrentVersion = Dispatch.Data.MinimumVersion = "2.0";
            RegisterToTerms();
            Run("tap chk");
            Run("tap btn_accept");
            WaitForText("Version 2.0 is available.");
            // A required upgrade is asked on the start-up screen, before the booking screen is
            // reached.
            Assert.Equal("InitActivity", Device.TopActivity.GetType().Name);
            Run("tap negative");
            // No on a required upgrade closes every activity.
            Assert.True(Device.WaitFor(() => Device.Activities.Count == 0, Timeout));
        }

        [Fact]
        public void J6_ASessionTheServerNoLongerKnows_EndsOnTheInvalidSessionScreen()
        {
            Dispatch.Data.Settings.MinutesAfterCheckAppDataFromServer = 0;
            RegisterAndOpenBooking();
            registerElsewhere();

            relaunch();
            WaitForScreen("InvalidSessionActivity");
            WaitForToast("Your session has expired");
            // After the invalid session screen, the next launch starts at registration again.
            relaunch();
            WaitForScreen("RegisterCellActivity");
        }

        [Fact]
        public void J6_NoAnswerFromTheCheck_StillOpensTheBookingScreen()
        {
            Dispatch.Data.Settings.MinutesAfterCheckAppDataFromServer = 0;
            RegisterAndOpenBooking();
            // With this minimum version in place, the test expects the start-up check to get no
            // usable answer, and the app must still open the booking screen.
            Dispatch.Data.MinimumVersion = "?";
            relaunch();
            WaitForScreen("CallActivity2");
        }

        [Fact]
        public void J7_TheBookingScreen_ShowsServicesMessageAndVehiclesAroundTheFix()
        {
            string l_screen = RegisterAndOpenBooking();
            Assert.Contains("#toolbar2 ToolBarV2\n    #lbl_main TextView \"Book a taxi in two taps, day and night\"\n    #lbl_right TextView \"Taxi\"", l_screen);
            // Searching only after the services fragment makes sure the third row (index 2)
            // belongs to the service list.
            Assert.Contains("row 2: ", l_screen.Substring(l_screen.IndexOf("#frgServices")));

            Run("gps 45.5017 -73.5673");
            Assert.True(Device.WaitFor(() => markersAround(45.5017, -73.5673), Timeout), Run("screen"));
            // The pickup shown is the geocoder's name for the GPS fix.
            Assert.Contains("#src TextView \"1 Place Ville Marie, Montréal", Run("screen"));
        }

        [Fact]
        public void J7_AMessageWithoutColours_KeepsTheDefaultOnes()
        {
            Dispatch.Data.Settings.MessageForeColor = "";
            Dispatch.Data.Settings.MessageBgColor = "";
            Assert.Contains("#subToolbar LinearLayout\n      #lbl_main TextView \"Book a taxi in two taps, day and night\"", RegisterAndOpenBooking());
            // Empty colour strings must not crash the screen; the message is still shown under the
            // sub-toolbar.
            Assert.Empty(Device.Crashes);
        }

        [Fact]
        public void J7_VehiclesForASessionTheServerNoLongerKnows_EndOnTheInvalidSessionScreen()
        {
            RegisterAndOpenBooking();
            registerElsewhere();
            // The new fix makes the app ask for vehicles with the session the server no longer
            // knows.
            Run("gps 45.5017 -73.5673");
            WaitForScreen("InvalidSessionActivity");
            WaitForToast("session is no longer valid");
        }

        [Fact]
        public void J8_DraggingTheMapOrMyLocation_SetsThePickupAndRefreshesVehicles()
        {
            RegisterAndOpenBooking();
            Run("gps 45.5017 -73.5673");
            Run("map 45.5085 -73.5668");
            Assert.Contains("#src TextView \"175 Rue Sainte-Catherine O, Montréal", Run("screen"));
            Assert.True(Device.WaitFor(() => markersAround(45.5085, -73.5668), Timeout));
            // Call 1 is the stored call the booking screen edits; it checks the dragged pickup was
            // saved, with latitude compared to 4 decimals.
            CallItem l_call = Operations.LoadCall(1);
            Assert.StartsWith("175 Rue Sainte-Catherine O", l_call.SrcAddress);
            Assert.Equal(45.5085, l_call.SrcLat, 4);

            // The fix goes on into the location cache that the my-location button reads.
            Run("gps 45.5170 -73.5630");
            // The button reads the location cache filled by the last gps fix, not the map's
            // centre.
            Run("mylocation");
            Assert.Contains("#src TextView \"1717 Rue Berri, Montréal", Run("screen"));
            Assert.True(Device.WaitFor(() => markersAround(45.5170, -73.5630), Timeout));

            // A place the geocoder does not know leaves no pickup.
            Run("map 46.8 -71.2");
            WaitForToast("The address of this place could not be found.");
            // An unknown place clears the stored pickup to an empty address.
            Assert.Equal("", Operations.LoadCall(1).SrcAddress);
        }

        [Fact]
        public void J20_ASuggestionFromTheDashboard_ReachesTheServer()
        {
            RegisterAndOpenBooking();
            Run("tap img_more");
            WaitForScreen("HTDashboardActivity");
            Run("tap btn_suggest");
            Run("tap btn_send");
            // Sending with no text is refused and the dialog stays open.
            Assert.Contains("dialog", Run("screen"));
            Run("type txt More cars at night");
            Run("tap btn_send");
            WaitForToast("Suggestion received");
            WaitForScreen("HTDashboardActivity");
            Assert.Contains(Dispatch.Received, r => r.EndsWith(": More cars at night"));
        }

        [Fact]
        public void J29_WithGpsOff_YesOpensTheSettingsNoTheDashboard()
        {
            Device.GpsEnabled = false;
            RegisterToTerms();
            Run("tap chk");
            Run("tap btn_accept");
            WaitForText("Location is turned off.");
            Assert.Contains("external: android.settings.LOCATION_SOURCE_SETTINGS", Run("tap positive"));

            // Choosing a service on the dashboard opens the booking screen again, which asks again.
            Run("tap img_more");
            // Row 0 of the dashboard grid reopens the booking screen, which asks about location
            // again.
            Run("tap recycler_view 0");
            WaitForText("Location is turned off.");
            Run("tap negative");
            // No leaves the booking screen and lands on the dashboard.
            Assert.Contains("#btn_suggest", WaitForScreen("HTDashboardActivity"));
            Assert.Contains("#btn_my_calls", Run("screen"));
        }

        [Fact]
        public void J35_TheCachedFix_IsSentWithTheServiceAddressLookup()
        {
            // The fix is set before launch so it is cached when the app first asks for the service
            // address.
            Device.SetLocation(45.5088, -73.554);
            Launch();
            WaitForScreen("RegisterCellActivity");
            Assert.Equal(45.5088, Dispatch.LastServiceUrlRequest.Latitude);
            Assert.Equal(-73.554, Dispatch.LastServiceUrlRequest.Longitude);
        }

        [Fact]
        public void WithoutPlayServices_TheFallbackBookingScreenShowsVehicles()
        {
            // With this Play Services status the app opens the fallback CallActivity instead of
            // CallActivity2, and vehicles must still be drawn around the fix.
            Device.PlayServicesStatus = 1;
            RegisterToTerms();
            Run("tap chk");
            Run("tap btn_accept");
            WaitForScreen("CallActivity");
            Run("gps 45.5017 -73.5673");
            Assert.True(Device.WaitFor(() => markersAround(45.5017, -73.5673), Timeout));
        }
    }
}
