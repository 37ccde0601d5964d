/*
 * Holds the application identifier string for the base client as a shared static value.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;



namespace GarteDor.Droid.BaseClient
{
    public static class HTConsts
    {
        public static string ApplicationID = "HT";



    }



}
