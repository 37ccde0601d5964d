/*
 * Drives the app's start screens through text commands and compares what they show and store with
 * the dispatch server's state. Run takes commands such as "type <view id> <text>" and "tap <view
 * id>". Screen and log dumps are read as text, and preferences and tables are read directly.
 * register and relaunch reuse one data set across app restarts. launchAgainst replaces the server
 * with one that answers only the chosen routes, to test failures.
 */
using System.Linq;
using Android.Host;
using Android.Webkit;
using GarteDor.Core.Common;
using GarteDor.Core.DB;
using GarteDor.Core.Model;
using GarteDor.Droid.BaseClient.Utility;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// The start path (J0-J3) as MainApp and MainActivity run it on the phone stand-in against the
    /// server stand-in: first launch, service address and countries, registration with the code
    /// the server sent, and the launch of a registered customer.
    /// </summary>
    public class StartPathTests : AppTestBase
    {
        static bool shown(string p_id)
        {
            // A view that is not found counts as not shown, because the null result is compared
            // with true.
            return Device.Run(() => Device.FindView(p_id)?.IsShown == true);
        }

        static string preference(System.Func<MyPreferences, string> p_get)
        {
            // Preferences are read through the top activity of the running app.
            return Device.Run(() => p_get(new MyPreferences(Device.TopActivity)));
        }

        /// <summary>
        /// First launch with a Canadian SIM, names typed, form sent (the first half of
        /// RegisterToTerms); returns the code the server issued for the registration id the screen
        /// stored.
        /// </summary>
        string register()
        {
            // The SIM number gives country code 1, and the rest fills the cell field.
            Device.Line1Number = "+15145550000";
            Launch();
            WaitForScreen("RegisterCellActivity");
            Run("type txt_firstname Jo");
            Run("type txt_lastname Doe");
            Run("tap btn_send");
            // The code panel appearing means the server accepted the form. The screen dump becomes
            // the failure message.
            Assert.True(Device.WaitFor(() => shown("pnl_validate_code"), Timeout), Phone.Screen());
            // The registration id the screen stored is the key for the code the server issued.
            return Dispatch.CodeOf(preference(p => p.GetRegistrationUID()));
        }

        /// <summary>Ends the app and starts it again on the same data.</summary>
        string relaunch()
        {
            Phone.Stop();
            return Launch();
        }

        [Fact]
        public void J0_RegisteredCustomer_GoesStraightToTheStartupCheck()
        {
            RegisterToTerms();
            // Launch returns the log; only the "activity: " lines are kept, in start order.
            string[] l_started = relaunch().Split('\n').Where(l => l.StartsWith("activity: ")).ToArray();
            Assert.Equal(new[] { "activity: MainActivity", "activity: InitActivity" }, l_started.Take(2));
            Assert.DoesNotContain("activity: RegisterCellActivity", l_started);
        }

        [Fact]
        public void J1J2_FirstLaunch_StoresServiceUrlAndCountries_AndOpensRegistrationFromTheSim()
        {
            Device.SimCountryIso = "ht";
            // The SIM country "ht" picks Haiti (509), and the rest of the number after 509,
            // "37001234", fills the cell field.
            Device.Line1Number = "+50937001234";
            Launch();
            string l_screen = WaitForScreen("RegisterCellActivity");
            Assert.Equal(Root + "/svc", TableKeyValue.GetServiceUrl());
            Assert.Equal(Dispatch.Countries().Names.Length, DBManager.GetCountries().Count);
            Assert.Contains("#text TextView \"Haiti (509)\"", l_screen);
            Assert.Contains("#txt_cell TextInputEditText \"37001234\"", l_screen);
            // The registration page address is built from the website root, the device language,
            // the OS and the app version.
            Assert.Equal(Root + "/mobilepages/registercell.aspx?lng=" + Java.Util.Locale.Default.Language + "&os=android&app=1.0",
                Device.Run(() => ((WebView)Device.FindView("webview")).Url));
        }

        /// <summary>Starts the app against a server with only the routes p_map maps, then runs p_check.</summary>
        void launchAgainst(System.Action<WebApplication> p_map, System.Action p_check)
        {
            // Port 0 lets the system choose a free port. The address is read from Urls after
            // StartAsync.
            WebApplication l_server = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
            p_map(l_server);
            l_server.StartAsync().Wait();
            try
            {
                Phone.Start(l_server.Urls.Single() + "/dispatch");
                p_check();
            }
            finally
            {
                // The phone and the server stop even when the check fails, so the next test starts
                // clean.
                Phone.Stop();
                l_server.StopAsync().Wait();
            }
        }

        /// <summary>The app asked for its service address and closed, with no crash and no registration.</summary>
        void closed()
        {
            // No top activity means the app has closed.
            Assert.True(Device.WaitFor(() => Device.TopActivity == null, Timeout), Phone.Screen());
            Assert.DoesNotContain("activity: RegisterCellActivity", Phone.Log);
            Assert.Empty(Device.Crashes);
        }

        [Fact]
        public void J1_ServiceUrlNotOk_ClosesTheApp()
        {
            // The service address answer is well-formed but not Ok, and carries a message.
            launchAgainst(s => s.MapPost("/dispatch/customer", () => Results.Content("{\"s\":-10,\"msg\":\"No server here.\"}", "application/json")), closed);
        }

        [Fact]
        public void J1_ServiceUrlNotAnswered_ClosesTheApp()
        {
            // The request fails with HTTP 500, so no answer can be read.
            launchAgainst(s => s.MapPost("/dispatch/customer", () => Results.StatusCode(500)), closed);
        }

        [Fact]
        public void J2_CountriesNotAnswered_LeavesTheStartScreenOpen()
        {
            launchAgainst(s =>
            {
                // The address answer is built from the request's host, so the service address
                // points back at this same server.
                s.MapPost("/dispatch/customer", (HttpContext c) => Results.Content(Newtonsoft.Json.JsonConvert.SerializeObject(new GetCustomerServiceUrlResponse {
                    Status = EnumGetCustomerServiceUrlStatus.Ok, ServiceUrl = "http://" + c.Request.Host + "/svc", WebUrl = "http://" + c.Request.Host }), "application/json"));
                // The countries route answers 200 with an empty body, so no country list can be
                // read.
                s.MapGet("/svc/" + MobileClientProxy.ServiceAction_GetCountries, () => Results.Ok());
            }, () =>
            {
                // Once the app is idle, it has not crashed and still shows MainActivity.
                Assert.True(Device.WaitIdle(Timeout));
                Assert.Empty(Device.Crashes);
                Assert.Equal("MainActivity", Device.TopActivity?.GetType().Name);
            });
        }

        [Fact]
        public void J3_RegisterThenVerifyTheIssuedCode_ReachesTheTerms()
        {
            RegisterToTerms();
            // After a successful validation the customer and session ids are stored and the
            // registration id is cleared.
            Assert.NotEmpty(preference(p => p.GetCustomerUID()));
            Assert.NotEmpty(preference(p => p.GetSessionUID()));
            Assert.Empty(preference(p => p.GetRegistrationUID()));
        }

        [Fact]
        public void RegisterForm_EmptyFirstName_IsRefusedBeforeSending()
        {
            Device.Line1Number = "+15145550000";
            Launch();
            WaitForScreen("RegisterCellActivity");
            Run("type txt_lastname Doe");
            string l_sent = Run("tap btn_send");
            // No ProgressDialog in the tap's output means nothing was sent.
            Assert.DoesNotContain("ProgressDialog", l_sent);
            Assert.Contains("#til_firstname TextInputLayout error=\"Please enter your first name.\"", Phone.Screen());
            Assert.True(shown("pnl_register"));
            Run("type txt_firstname Jo");
            // Typing a first name removes the error.
            Assert.DoesNotContain("error=", Phone.Screen());
        }

        [Fact]
        public void CodePanel_RefusesA3DigitCode_ShowsTheServersMessage_AndComesBackAfterARelaunch()
        {
            string l_code = register();
            Run("type txt_code 123");
            // A 3-digit code is refused on the screen with "Required", before anything is sent.
            Assert.DoesNotContain("ProgressDialog", Run("tap btn_validate_code"));
            Assert.Contains("#til_code TextInputLayout error=\"Required\"", Phone.Screen());

            // Picks a 4-digit code that cannot match the issued one.
            Run("type txt_code " + (l_code == "0000" ? "1111" : "0000"));
            Run("tap btn_validate_code");
            WaitForToast("Wrong code");
            Assert.True(shown("pnl_validate_code"));

            // Back shows the form again, with a button that returns to the code panel.
            Run("tap btn_back");
            Assert.True(shown("pnl_register") && shown("btn_have_code"));
            Run("tap btn_have_code");
            Assert.True(shown("pnl_validate_code"));

            // The pending registration survives the restart, so the screen opens on the code panel
            // again.
            relaunch();
            WaitForScreen("RegisterCellActivity");
            Assert.True(shown("pnl_validate_code"));
        }
    }
}
