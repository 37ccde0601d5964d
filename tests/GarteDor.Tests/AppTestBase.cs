using System;
using System.Linq;
using System.Reflection;
using Android.Host;
using GarteDor.Core.Model;
using GarteDor.Droid.BaseClient.Utility;
using GarteDor.Droid.Common;
using GarteDor.Stubs.AndroidDevice;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// Runs the app on the Android stand-in against a fresh dispatch server, through the same
    /// Phone the device runner uses. Each test gets its own HOME (database and preferences);
    /// set Device.* (SIM, GPS, fix...) before Launch. Teardown ends the app and clears the
    /// host's and Core's static state.
    /// </summary>
    public abstract class AppTestBase : ServerTestBase
    {
        protected const int Timeout = 15000;
        protected readonly Phone Phone = new Phone();
        readonly string home = Environment.GetEnvironmentVariable("HOME");

        protected AppTestBase()
        {
            Environment.SetEnvironmentVariable("HOME", Folder);
        }

        /// <summary>Starts the app as a tap on its icon does; returns what was printed.</summary>
        protected string Launch()
        {
            return Phone.Start(Root + "/dispatch");
        }

        /// <summary>Runs a runner command (screen, tap ID, type ID TEXT, back, gps LAT LON, map LAT LON, ...).</summary>
        protected string Run(string p_command)
        {
            return Phone.Execute(p_command);
        }

        /// <summary>Waits until the named activity is on top with no dialog over it; returns the screen.</summary>
        protected string WaitForScreen(string p_activity)
        {
            Assert.True(Device.WaitFor(() => Device.TopActivity?.GetType().Name == p_activity && Device.TopDialog == null, Timeout),
                "expected " + p_activity + ", the screen shows:\n" + Phone.Screen() + "\nlog:\n" + string.Join("\n", Phone.Log));
            return Phone.Screen();
        }

        /// <summary>Waits until the screen shows the text; returns the screen.</summary>
        protected string WaitForText(string p_text)
        {
            Assert.True(Device.WaitFor(() => Phone.Screen().Contains(p_text), Timeout), "expected \"" + p_text + "\" on screen:\n" + Phone.Screen());
            return Phone.Screen();
        }

        /// <summary>Waits until a toast containing the text was shown.</summary>
        protected void WaitForToast(string p_text)
        {
            Assert.True(Device.WaitFor(() => Device.Toasts.Any(t => t.Contains(p_text)), Timeout), "expected toast \"" + p_text + "\"; toasts: " + string.Join(" | ", Device.Toasts));
        }

        /// <summary>
        /// Registers a new customer (Jean Tremblay, +1 514 555-1234) through the registration screen
        /// with the code the server sent, and waits for the terms of use.
        /// </summary>
        protected void RegisterToTerms()
        {
            Launch();
            WaitForScreen("RegisterCellActivity");
            Run("type txt_firstname Jean");
            Run("type txt_lastname Tremblay");
            Run("type txt_cell 5145551234");
            Run("tap btn_send");
            WaitForText("#btn_validate_code");
            string l_registration = Device.Run(() => new MyPreferences(Android.App.Application.Context).GetRegistrationUID());
            Run("type txt_code " + Dispatch.CodeOf(l_registration));
            Run("tap btn_validate_code");
            WaitForScreen("HTTermOfUseActivity");
        }

        /// <summary>
        /// Registers a new customer, accepts the terms and waits for the booking screen after the
        /// data sync; returns the screen.
        /// </summary>
        protected string RegisterAndOpenBooking()
        {
            RegisterToTerms();
            Run("tap chk");
            Run("tap btn_accept");
            return WaitForScreen("CallActivity2");
        }

        public override void Dispose()
        {
            Phone.Stop();
            Cache.ResetAppSettings();
            Cache.Addresses = null;
            Cache.Services.InvalidateServiceUrl();
            Cache.Services.InvalidateServiceDispatchUrl();
            CurrentCallManager.ClearCurrentCall();
            // The cached device fix is a process-wide singleton with no reset of its own.
            typeof(SingletonLastKnownLocation).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Environment.SetEnvironmentVariable("HOME", home);
            base.Dispose();
        }
    }
}
