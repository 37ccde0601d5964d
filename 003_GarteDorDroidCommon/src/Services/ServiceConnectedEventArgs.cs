/*
 * Carries the IBinder that a service connection received, for ServiceConnected subscribers.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;

namespace GarteDor.Droid.Common.Services
{
    public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
