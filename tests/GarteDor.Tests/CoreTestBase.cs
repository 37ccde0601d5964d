/*
 * Each test instance gets its own temporary folder, named with a new Guid, and Core is initialised
 * in it. Cache is reset before InitDatabase so that values left in memory by an earlier test
 * cannot leak in. Subclasses may pass another dispatch address.
 */
using System;
using System.IO;
using GarteDor.Core.Business;
using GarteDor.Core.Model;

namespace GarteDor.Tests
{
    /// <summary>
    /// Gives each test a fresh data folder with an initialised database and empty Core caches.
    /// </summary>
    public abstract class CoreTestBase : IDisposable
    {
        protected const string DispatchUrl = "http://127.0.0.1:5080/dispatch";
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "gartedor-test-" + Guid.NewGuid().ToString("N"));

        protected CoreTestBase(string p_dispatch_url = DispatchUrl)
        {
            Directory.CreateDirectory(Folder);
            Cache.ResetAppSettings();
            Cache.Addresses = null;
            Cache.Services.InvalidateServiceUrl();
            Cache.Services.InvalidateServiceDispatchUrl();
            Operations.InitDatabase(Folder, p_dispatch_url);
        }

        public virtual void Dispose()
        {
            // Deletes recursively, database included.
            Directory.Delete(Folder, true);
        }
    }
}
