using Android.Host;
using Android.Widget;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// The app's first launch on the Android stand-in, driven as the device runner drives it.
    /// </summary>
    public class LaunchTests : AppTestBase
    {
        [Fact]
        public void FirstLaunch_ReachesRegistrationWithTheSimCountry()
        {
            Device.SimCountryIso = "ht";
            Device.Line1Number = "+50937001234";
            Launch();
            string l_screen = WaitForScreen("RegisterCellActivity");
            Assert.Equal(2, Device.Run(() => ((Spinner)Device.FindView("ddl_country")).SelectedItemPosition));
            Assert.Contains("Haiti", l_screen);
            Assert.Contains("#txt_cell TextInputEditText \"37001234\"", l_screen);
        }
    }
}
