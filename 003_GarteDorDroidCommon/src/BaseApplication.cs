/*
 * Starts location retrieval, then initializes the database under the personal folder with the
 * dispatch URL and upgrades it when the Android application is created.
 */
using System;
using Android.App;

using Android.Runtime;
using GarteDor.Core.Business;
using GarteDor.Core.DB;
using GarteDor.Droid.Common.Utility;
using Java.Lang;
using Environment = System.Environment;

namespace GarteDor.Droid.Common
{
    public class BaseApplication : global::Android.App.Application
    {
        /// <summary>
        /// Read once in OnCreate, so a derived class must assign it beforehand, such as in its
        /// constructor.
        /// </summary>
        protected string ServiceDispatchUrl;

        public BaseApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            ServiceProxy.StartServiceToRetrieveLastKnownLocation(this);

            var dbDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Operations.InitDatabase(dbDir, ServiceDispatchUrl);
            DBManager.UpgradeDatabase();

            new global::Android.Content.ContextWrapper(this);
        }
    }
}
