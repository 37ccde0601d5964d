/*
 * Schedules an Android component to be started by the AlarmManager, either once after a fixed
 * delay or repeatedly, and cancels that schedule. Each public method builds an Intent aimed at the
 * stored class type and has a subclass wrap it through getPendingIntent. The base version of that
 * method throws, so any subclass must override it before calling SetRepeating, Set or CancelAlarm.
 * Timing uses elapsed time since boot, not wall-clock time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace GarteDor.Droid.BaseClient.Managers
{
    internal class BaseAlarm
    {
        private Type classType;

        private int intervalMillisecond;
        
        internal BaseAlarm(Type p_class_type, int p_interval_millisecond)
        {
            classType = p_class_type;
            intervalMillisecond = p_interval_millisecond;
        }

        /// <summary>
        /// All three public methods go through this hook, so the subclass decides the PendingIntent
        /// kind and its flags.
        /// </summary>
        protected virtual PendingIntent getPendingIntent(Context p_context, Intent p_intent)
        {
            throw new NotImplementedException("You have to override this method : BaseAlarm.getPendingIntent");
        }
        
        public void SetRepeating(Context p_context)
        {
            PendingIntent pendingIntent = null;

            AlarmManager alarmMgr = (AlarmManager)p_context.GetSystemService(Context.AlarmService);
            Intent intent = new Intent(p_context, classType);
            pendingIntent = getPendingIntent(p_context, intent);

            // A trigger time of 0 since boot is already past, so the first run comes right away
            // and then repeats every intervalMillisecond.
            alarmMgr.SetRepeating(AlarmType.ElapsedRealtime, 0, intervalMillisecond, pendingIntent);
        }

        public void Set(Context p_context)
        {
            PendingIntent pendingIntent = null;

            AlarmManager alarmMgr = (AlarmManager)p_context.GetSystemService(Context.AlarmService);
            Intent intent = new Intent(p_context, classType);
            pendingIntent = getPendingIntent(p_context, intent);

            // For example, 5000 ms since boot plus an interval of 30000 gives a single run at
            // 35000.
            alarmMgr.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + intervalMillisecond, pendingIntent);
        }
        
        public void CancelAlarm(Context p_context)
        {
            // The Intent is rebuilt the same way as when scheduling, so the PendingIntent matches
            // the scheduled one and Cancel removes that alarm.
            PendingIntent pendingIntent = IsAlarmSet(p_context);

            if (pendingIntent != null)
            {
                AlarmManager alarmMgr = (AlarmManager)p_context.GetSystemService(Context.AlarmService);
                alarmMgr.Cancel(pendingIntent);
            }
        }

        private PendingIntent IsAlarmSet(Context p_context)
        {
            Intent intent = new Intent(p_context, classType);
            return getPendingIntent(p_context, intent);
        }
    }
}
