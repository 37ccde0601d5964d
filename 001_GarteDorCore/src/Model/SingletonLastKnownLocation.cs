/*
 * Holds the latest GPS fix for the whole process behind a lazily created singleton. The
 * SetLocation overloads only move the fix forward in time and take syncLoc to replace it, while
 * GetLocation reads without a lock. IsValidLocation treats a coordinate of -1 as unusable.
 */
using System;

namespace GarteDor.Core.Model
{
    public class SingletonLastKnownLocation
    {

        /// <summary>
        /// Declared volatile, so a thread that sees the instance as non-null in the unlocked check
        /// also sees it fully built.
        /// </summary>
        private static volatile SingletonLastKnownLocation instance = null;
        private static object syncRoot = new Object();
        private static object syncLoc = new Object();

        private GpsLocation location = null;

        private SingletonLastKnownLocation()
        {
            location = null;
        }

        public static SingletonLastKnownLocation Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // The second check inside the lock stops two threads that both passed the
                        // first check from each creating an instance.
                        if (instance == null)
                        {
                            instance = new SingletonLastKnownLocation();
                        }
                    }
                }

                return instance;
            }
        }

        public bool IsValidLocation
        {
            get
            {
                // For example, a fix at (45.5, -1) is rejected because its longitude equals -1.
                if (location == null || location.Latitude == -1 || location.Longitude == -1)
                {
                    return false;
                }

                return true;
            }
        }

        public GpsLocation GetLocation()
        {
            return location;
        }

        public void SetLocation(GpsLocation p_location)
        {
            // This takes effect only when a valid fix is already held and p_location is later, and
            // p_location must then be non-null. The time is checked again under the lock because
            // another writer may have replaced the fix in between.
            if (IsValidLocation && p_location.Time > location.Time)
            {
                lock (syncLoc)
                {
                    if (p_location.Time > location.Time)
                    {
                        location = p_location;     
                    }
                }               
            }
        }

        /// <summary>
        /// Creates the first fix, or replaces it with a new object when the new time is later, so a
        /// reader holding the old object never sees half of an update.
        /// </summary>
        public void SetLocation(double p_latitude, double p_longitude, float p_accuracy, float p_speed, long p_time)
        {
            if (location == null)
            {
                lock (syncLoc)
                {
                    if (location == null)
                    {
                        location = new GpsLocation(p_latitude, p_longitude, p_accuracy, p_speed, p_time);    
                    }
                }                  
            }
            else if (p_time > location.Time)
            {
                lock (syncLoc)
                {
                    if (p_time > location.Time)
                    {
                        location = new GpsLocation(p_latitude, p_longitude, p_accuracy, p_speed, p_time);
                    }
                }
            }
        }
    }
}
