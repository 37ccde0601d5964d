using System;
using Android.App;
using Android.Content;
using GarteDor.Core.Business;
using GarteDor.Droid.BaseClient.Utility;
using GarteDor.Droid.Common;
using GarteDor.Droid.Common.Receivers;
using GarteDor.Droid.Common.UI;
using GarteDor.Droid.Common.Utility;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Android.Views;
using Android.Content.PM;
using GarteDor.Core.DB;
using GarteDor.Core.Model;

namespace GarteDor.Droid.BaseClient.ui
{
	/// <summary>
	/// Entry screen: registered customers go on to InitActivity, and everyone else goes through
	/// country loading into registration.
	/// </summary>
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class StartupActivity : BaseActivity
	{
		private MyServiceListenerReceiver receiver;

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			SetContentView(Resource.Layout.activity_startup);
			receiver = new MyServiceListenerReceiver();

			MyPreferences preferences = new MyPreferences(this);
			// An empty or whitespace customer UID means registration has not been completed.
			if (preferences.GetCustomerUID().Trim().Length == 0)
				startRegistration();
			else
				InitActivity.Show(this, true, false, -1, -1);
		}

		protected override void OnResume()
		{
			base.OnResume();

			if (receiver != null)
			{
				receiver.RegisterForServiceUrlCompletedCallback(ServiceUrlComplete);
				receiver.RegisterForGetCountriesCompletedCallback(GetCountriesCompleted);


				RegisterReceiver(receiver, new IntentFilter("GarteDor.MyServiceListenerReceiver.CustomerServiceUrlCompleted"));
				RegisterReceiver(receiver, new IntentFilter("GarteDor.MyServiceListenerReceiver.CountriesCompleted"));
			}
		}

		protected override void OnPause()
		{
			base.OnPause();

			if (receiver != null)
			{
				receiver.UnRegisterAllCallbacks();
				UnregisterReceiver(receiver);
			}
		}

		void startRegistration()
		{
			bool started = ServiceProxy.StartServiceToRetrieveCustomerServiceUrl(this, HTConsts.ApplicationID);

			// If the URL service was not started, local country data decides the next step: load
			// countries when the table is empty, otherwise open registration directly.
			if (!started)
			{
				if (DBManager.IsCountryEmpty())
				{
					//complete registration from Country data in DB
					ServiceProxy.StartServiceToRetrieveCountries(this);
				}
				else
				{
					StartActivity(typeof(RegisterCellActivity));
					Finish();
				}
				return;
			}
		}

		/// <summary>
		/// A status other than Ok, or failing to start the country request, closes the screen
		/// without a message.
		/// </summary>
		private void ServiceUrlComplete(int p_status)
		{
			//complete registration from Country data from Server
			if (p_status == (int)EnumGetCustomerServiceUrlStatus.Ok)
			{
				// if call countries from server data return false
				if (!ServiceProxy.StartServiceToRetrieveCountries(this))
				{
					Finish();
				}
			}
			else
			{
				Finish();
			}
		}


		void GetCountriesCompleted(int p_status)
		{
			// A status other than Ok leaves the screen open with no further action.
			if (p_status == (int)EnumGetCountriesStatus.Ok)
			{
				StartActivity(typeof(RegisterCellActivity));
				Finish();
			}
		}
	}
}
