using System;
using Android.Content;
using Android.OS;

namespace GarteDor.Droid.Common.Services
{
    /// <summary>
    /// Connection to LocationService. It keeps the binder it is given and reports the connect and
    /// the disconnect through its two events.
    /// </summary>
    public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected;
        public event EventHandler ServiceDisconnected;

        /// <summary>
        /// Null until the service is connected, unless one was passed to the constructor.
        /// </summary>
        public LocationServiceBinder Binder { get; private set; }

        public LocationServiceConnection(LocationServiceBinder p_binder)
        {
            Binder = p_binder;
        }

        public void OnServiceConnected(ComponentName p_name, IBinder p_service)
        {
            Binder = p_service as LocationServiceBinder;
            if (Binder != null)
            {
                Binder.IsBound = true;
                ServiceConnected?.Invoke(this, new ServiceConnectedEventArgs { Binder = p_service });
            }
        }

        public void OnServiceDisconnected(ComponentName p_name)
        {
            if (Binder != null)
            {
                Binder.IsBound = false;
            }
            ServiceDisconnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Drops all subscribers, so no callback reaches a caller that has stopped listening.
        /// </summary>
        public void ResetEvents()
        {
            ServiceConnected = null;
            ServiceDisconnected = null;
        }
    }
}
