// Stand-in for the Android framework (Mono.Android): the app's resource table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.Host
{
    /// <summary>
    /// Maps resource names to numbers through the app's Resource designer classes (every loaded
    /// class named Resource with nested kind classes; the numbers agree across the app's parts) and
    /// reads values from the XML files under the Resources folder beside the app
    /// (values/*.xml overlaid by values-LANG/*.xml, layout/NAME.xml, drawable/, anim/, raw/).
    /// </summary>
    internal static class ResourceTable
    {
        static readonly object sync = new object();
        static Dictionary<(string, string), int> ids;           // (type, name) -> number
        static Dictionary<int, (string type, string name)> names;
        static Dictionary<string, int[]> styleables;
        static Dictionary<(string, string), object> values;      // (type, name) -> string or string[]
        static int nextId = 0x7e000001;

        /// <summary>Framework resources the project names (Android.Resource.String).</summary>
        static readonly Dictionary<int, string> frameworkStrings = new Dictionary<int, string>
        {
            [global::Android.Resource.String.Ok] = "OK",
            [global::Android.Resource.String.Cancel] = "Cancel",
        };

        internal static string Root => Device.ResourceRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Reset()
        {
            lock (sync) { ids = null; names = null; styleables = null; values = null; }
        }

        /// <summary>Designer kind class name -> resource type as written in XML references.</summary>
        static string TypeOf(string kind) => kind switch
        {
            "Dimension" => "dimen",
            "Animation" => "anim",
            "Attribute" => "attr",
            "Boolean" => "bool",
            _ => kind.ToLowerInvariant(),
        };

        static void EnsureLoaded()
        {
            lock (sync)
            {
                if (ids != null) return;
                ids = new Dictionary<(string, string), int>();
                names = new Dictionary<int, (string, string)>();
                styleables = new Dictionary<string, int[]>();
                foreach (Assembly a in AppAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type res in types.Where(t => t.Name == "Resource" && t.DeclaringType == null && t.Assembly != typeof(ResourceTable).Assembly))
                        foreach (Type kind in res.GetNestedTypes())
                            foreach (FieldInfo f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                            {
                                if (f.FieldType == typeof(int[])) styleables[f.Name] = (int[])f.GetValue(null);
                                else if (f.FieldType == typeof(int) && kind.Name != "Styleable")
                                {
                                    int v = (int)f.GetValue(null);
                                    ids[(TypeOf(kind.Name), f.Name)] = v;
                                    names[v] = (TypeOf(kind.Name), f.Name);
                                }
                            }
                }
                foreach (FieldInfo f in typeof(global::Android.Resource.Id).GetFields())
                    names[(int)f.GetValue(null)] = ("id", f.Name.ToLowerInvariant());
                values = new Dictionary<(string, string), object>();
                LoadValues(Path.Combine(Root, "values"));
                // Only a language folder overlays the defaults here, while Android also picks
                // among region, density, orientation and other qualified folders.
                LoadValues(Path.Combine(Root, "values-" + Java.Util.Locale.Default.Language));
            }
        }

        /// <summary>The app's assemblies: those loaded, plus what the app's assembly references, transitively.</summary>
        internal static IEnumerable<Assembly> AppAssemblies()
        {
            var seen = new Dictionary<string, Assembly>();
            var todo = new Stack<Assembly>(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic));
            if (Device.AppAssembly != null) todo.Push(Device.AppAssembly);
            while (todo.Count > 0)
            {
                Assembly a = todo.Pop();
                string n = a.GetName().Name;
                if (seen.ContainsKey(n) || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib") continue;
                seen[n] = a;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    if (!seen.ContainsKey(r.Name))
                        try { todo.Push(Assembly.Load(r)); } catch (IOException) { }
            }
            return seen.Values;
        }

        static void LoadValues(string dir)
        {
            if (!Directory.Exists(dir)) return;
            foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                foreach (XElement e in XDocument.Load(file).Root.Elements())
                {
                    string name = (string)e.Attribute("name");
                    if (name == null) continue;
                    name = name.Replace('.', '_');
                    string tag = e.Name.LocalName;
                    if (tag.EndsWith("array")) values[("array", name)] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                    else if (tag == "item") values[((string)e.Attribute("type"), name)] = Unescape(e.Value);
                    else if (tag != "style" && tag != "declare-styleable") values[(tag, name)] = Unescape(e.Value);
                }
        }

        /// <summary>aapt's unescaping: surrounding quotes dropped, \n \t \' \" \\ \@ decoded.</summary>
        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
        }

        /// <summary>The number of a resource; an id first met in a layout gets a fresh number.</summary>
        internal static int Id(string type, string name, bool create = false)
        {
            EnsureLoaded();
            name = name.Replace('.', '_');
            lock (sync)
            {
                if (ids.TryGetValue((type, name), out int v)) return v;
                if (!create) return 0;
                // Android assigns every id at build time, but this stub numbers an id first seen
                // in an @+id reference here, counting up from the initial value of nextId.
                v = nextId++;
                ids[(type, name)] = v;
                names[v] = (type, name);
                return v;
            }
        }

        internal static bool TryName(int id, out string type, out string name)
        {
            EnsureLoaded();
            lock (sync)
            {
                bool found = names.TryGetValue(id, out var n);
                (type, name) = n;
                return found;
            }
        }

        internal static int[] Styleable(string name) { EnsureLoaded(); return styleables.TryGetValue(name, out int[] v) ? v : null; }

        /// <summary>A resource's name, or its number in hex when it has none.</summary>
        internal static string NameOf(int id) => TryName(id, out _, out string n) ? n : "0x" + id.ToString("x8");

        static object Value(int id, string type)
        {
            // The two framework strings are fixed English text here, whereas Android returns them
            // in the device's language.
            if (type == "string" && frameworkStrings.TryGetValue(id, out string fs)) return fs;
            EnsureLoaded();
            if (TryName(id, out string t, out string n) && t == type && values.TryGetValue((t, n), out object v))
                return v is string s ? Resolve(s) : v;
            throw new Android.Content.Res.Resources.NotFoundException(type + " resource ID #0x" + id.ToString("x8") + " (" + NameOf(id) + ")");
        }

        internal static string String(int id, string type = "string") => (string)Value(id, type);

        internal static string[] StringArray(int id) => ((string[])Value(id, "array")).Select(Resolve).ToArray();

        /// <summary>Follows a reference such as @string/name to its value; other text is returned as it is.</summary>
        internal static string Resolve(string value)
        {
            for (int depth = 0; depth < 8 && value != null && value.StartsWith("@") && !value.StartsWith("@+"); depth++)
            {
                int slash = value.IndexOf('/');
                if (slash < 0) break;
                string type = value.Substring(1, slash - 1), name = value.Substring(slash + 1).Replace('.', '_');
                EnsureLoaded();
                if (!values.TryGetValue((type, name), out object v) || !(v is string s)) break;
                value = s;
            }
            return value;
        }

        /// <summary>The number an XML reference (@+id/x, @id/x, @layout/x, @drawable/x...) stands for; 0 if none.</summary>
        internal static int Reference(string value)
        {
            if (value == null || !value.StartsWith("@")) return 0;
            int slash = value.IndexOf('/');
            if (slash < 0) return 0;
            bool plus = value.StartsWith("@+");
            return Id(value.Substring(plus ? 2 : 1, slash - (plus ? 2 : 1)), value.Substring(slash + 1), plus);
        }

        /// <summary>The file of a file-based resource (layout/NAME.xml, drawable/NAME.png, ...), or null.</summary>
        internal static string FilePath(int id)
        {
            if (!TryName(id, out string type, out string name)) return null;
            string dir = Path.Combine(Root, type);
            // Android picks among qualified folders such as drawable-hdpi by configuration, but
            // this stub reads only the unqualified folder and takes the first file named NAME with
            // any extension.
            return Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
        }
    }
}
