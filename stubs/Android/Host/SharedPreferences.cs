// Stand-in for the Android framework (Mono.Android): SharedPreferences kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

namespace Android.Host
{
    /// <summary>
    /// A preferences file as Android keeps it (the app's files folder, Personal, /shared_prefs/NAME.xml:
    /// a map of string entries), loaded on first use and written on Apply/Commit. The folder is read
    /// when the file is opened, so each test's own HOME gets its own preferences.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, string> map = new Dictionary<string, string>();

        SharedPreferences(string p_path)
        {
            path = p_path;
            if (File.Exists(path))
                foreach (XElement e in XDocument.Load(path).Root.Elements("string"))
                    map[(string)e.Attribute("name")] = e.Value;
        }

        internal static ISharedPreferences Open(string name)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify), "shared_prefs", name + ".xml");
            lock (open)
            {
                if (!open.TryGetValue(file, out SharedPreferences p)) open[file] = p = new SharedPreferences(file);
                return p;
            }
        }

        internal static void Reset() { lock (open) open.Clear(); }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public string GetString(string key, string defValue) { lock (map) return map.TryGetValue(key, out string v) ? v : defValue; }

        void Save()
        {
            XElement root;
            lock (map) root = new XElement("map", map.Select(kv => new XElement("string", new XAttribute("name", kv.Key), kv.Value)));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            root.Save(path);
        }

        /// <summary>Collects changes; Apply/Commit clears first when asked, then puts and removes.</summary>
        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();
            bool clear;

            internal Editor(SharedPreferences p_prefs) { prefs = p_prefs; }

            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { changes[key] = null; return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }

            public bool Commit()
            {
                lock (prefs.map)
                {
                    if (clear) prefs.map.Clear();
                    foreach (var kv in changes)
                        if (kv.Value == null) prefs.map.Remove(kv.Key); else prefs.map[kv.Key] = kv.Value;
                }
                prefs.Save();
                return true;
            }

            public void Apply() => Commit();
        }
    }
}
