/*
 * Holds one process-wide handle that starts, binds to and stops LocationService. Start launches
 * and binds the service on a background Task and tracks progress in Status, which ServiceConnected
 * sets to Connected and ServiceDisconnected sets to Disconnected. The LocationService property
 * gives the bound instance once the connection has a binder, and null before that. Stop unwinds
 * all of this and returns Status to Stopped, so Start can run again.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Util;

namespace GarteDor.Droid.Common.Services
{
    public sealed class LocationServiceSingleton
    {
        private LocationServiceConnection locationServiceConnection;
        /// <summary>
        /// The field is volatile so that a thread skipping the lock in Instance never sees a
        /// half-built object; syncRoot guards creation.
        /// </summary>
        private static volatile LocationServiceSingleton instance;
        private static object syncRoot = new Object();

        public event EventHandler<ServiceConnectedEventArgs> LocationServiceConnected = null;

        public EnumServiceStatus Status { get; private set; }

        private LocationServiceSingleton() { }

        public static LocationServiceSingleton Instance
        {
            get
            {
                // The check is made twice. The outer test avoids locking once the instance exists,
                // and the inner one stops two threads that both saw null from each creating an
                // instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new LocationServiceSingleton();
                        }
                    }
                }

                return instance;
            }
        }

        public LocationService LocationService
        {
            get
            {
                // Returns null until the connection exists and has received a binder, which
                // includes the time between Start returning and the bind completing.
                if (locationServiceConnection == null || locationServiceConnection.Binder == null)
                {
                    return null;
                }

                return locationServiceConnection.Binder.Service;
            }
        }

        public bool Start()
        {
            // Only Stopped or Invalid allow a start; for example, a second call while Started or
            // Connected returns false and does nothing.
            if (Status != EnumServiceStatus.Stopped && Status != EnumServiceStatus.Invalid)
            {
                return false;
            }

            // Set before the work is scheduled, so a second call returns false at once, and before
            // binding. Connected is set only when ServiceConnected fires.
            Status = EnumServiceStatus.Started;

            Task task = new Task(() =>
            {
                Log.Debug("GarteDor", "Calling StartService");

                Application.Context.StartService(new Intent(Application.Context, typeof(LocationService)));

                // A fresh connection is made on every start. The handlers below run when the
                // system reports the bind, on the main thread.
                locationServiceConnection = new LocationServiceConnection(null);

                locationServiceConnection.ServiceConnected += (object sender, ServiceConnectedEventArgs e) => 
                {
                    Status = EnumServiceStatus.Connected;
                    
                    if(LocationServiceConnected != null)
                    {
                        LocationServiceConnected(this, e);
                    }
                };
                
                locationServiceConnection.ServiceDisconnected += (object sender, EventArgs e) => 
                {
                    Status = EnumServiceStatus.Disconnected;
                };

                Intent locationServiceIntent = new Intent(Application.Context, typeof(LocationService));

                Log.Debug("GarteDor", "Calling service binding");

                //Bind to service
                Application.Context.BindService(locationServiceIntent, locationServiceConnection, Bind.AutoCreate);
            });

            task.Start();
            
            return true;
        }

        public void Stop()
        {
            // Subscribers are dropped first, so a connection that finishes during Stop raises
            // nothing.
            LocationServiceConnected = null;

            //We tried but for some reason we didn't clean the object and we didn't stop the Location Manager updates
            if(Instance.LocationService != null)
            {
                Instance.LocationService.ResetEvents();

                Instance.LocationService.StopLocationUpdates();
            }

            //We tried but for some reason it didn't work
            if(Instance.locationServiceConnection != null)
            {
                Instance.locationServiceConnection.ResetEvents();
                // Unbound, or the binding would keep the service running after StopService.
                Application.Context.UnbindService(Instance.locationServiceConnection);
                Instance.locationServiceConnection = null;
            }

            // StopService comes after unbinding, which lets the system destroy the service; its
            // OnDestroy then removes updates only if they are still registered.
            Application.Context.StopService(new Intent(Application.Context, typeof(LocationService)));

            Status = EnumServiceStatus.Stopped;
        }
    }
}
