// Stand-in for the phone (the device runner): starts the app on the Android stand-in against a
// dispatch server and reads commands from standard input, one a line (see Phone.Commands).
using System;
using GarteDor.Stubs.AndroidDevice;

string l_url = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GARTEDOR_DISPATCH_URL") ?? Phone.DefaultDispatchUrl;
// The SIM (country and number) the app reads to fill the registration form.
Android.Host.Device.SimCountryIso = Environment.GetEnvironmentVariable("GARTEDOR_SIM_COUNTRY") ?? Android.Host.Device.SimCountryIso;
Android.Host.Device.Line1Number = Environment.GetEnvironmentVariable("GARTEDOR_SIM_NUMBER") ?? Android.Host.Device.Line1Number;
// The status code Play services answer (ConnectionResult; 0, available, by default).
Android.Host.Device.PlayServicesStatus = int.Parse(Environment.GetEnvironmentVariable("GARTEDOR_PLAY_SERVICES") ?? "0");
Phone l_phone = new Phone(Console.Out);
Console.WriteLine("dispatch: " + l_url + "\ncommands: " + Phone.Commands);
l_phone.Start(l_url);
string l_line;
while ((l_line = Console.ReadLine()) != null && l_line.Trim() != "quit")
    l_phone.Execute(l_line);
l_phone.Stop();
