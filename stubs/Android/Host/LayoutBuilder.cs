// Stand-in for the Android framework (Mono.Android): the layout inflater's XML reader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// Builds view trees from Resources/layout/NAME.xml. An element names a framework view by its
    /// short name (looked up in Android.Widget, Android.Views, Android.Webkit) or any view by its
    /// full type name (case-insensitive, so Java-style lower-case packages work too); the view is
    /// made through its (Context, IAttributeSet) constructor. &lt;fragment android:name="Type"&gt;
    /// places a fragment in the hosting activity, &lt;include layout="@layout/x"/&gt; and a &lt;merge&gt;
    /// root work as on Android. Attributes applied: android:id, text, hint, visibility, checked,
    /// enabled, tag, orientation; a custom view reads its app: attributes through
    /// Theme.ObtainStyledAttributes.
    /// </summary>
    internal static class LayoutBuilder
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static Dictionary<string, Type> types;

        internal static void Reset() { lock (typeof(LayoutBuilder)) types = null; }

        internal static View Inflate(LayoutInflater inflater, int resource, ViewGroup root, bool attachToRoot)
        {
            ResourceTable.TryName(resource, out string kind, out _);
            string path = kind == "layout" ? ResourceTable.FilePath(resource) : null;
            if (path == null) throw new Android.Content.Res.Resources.NotFoundException("layout resource ID #0x" + resource.ToString("x8") + " (" + ResourceTable.NameOf(resource) + ")");
            XElement e = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            if (e.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException(path, e, "<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(inflater, path, e, root);
                return root;
            }
            View v = Create(inflater, path, e, root);
            // Unlike Android's LayoutInflater, which asks a non-null root to generate layout
            // parameters for the view even when attachToRoot is false, this stub takes none from
            // root and reads no layout_ attributes.
            if (root != null && attachToRoot) { root.AddView(v); return root; }
            return v;
        }

        static void AddChildren(LayoutInflater inflater, string path, XElement e, ViewGroup parent)
        {
            foreach (XElement c in e.Elements())
            {
                // Android calls requestFocus on the enclosing view for this tag, but this stub
                // drops the element.
                if (c.Name.LocalName == "requestFocus") continue;
                if (c.Name.LocalName == "include")
                {
                    View inc = inflater.Inflate(ResourceTable.Reference((string)c.Attribute("layout")), parent, false);
                    if (inc == null) continue;
                    // Android's include copies only the id, visibility and layout_ attributes onto
                    // the included root, but this stub applies every attribute Apply knows, text
                    // and tag included.
                    Apply(inc, c);
                    parent.AddView(inc);
                }
                else parent.AddView(Create(inflater, path, c, parent));
            }
        }

        static View Create(LayoutInflater inflater, string path, XElement e, ViewGroup parent)
        {
            if (e.Name.LocalName == "fragment") return Fragment(inflater, path, e, parent);
            string name = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            Type t = Resolve(name);
            if (t == null || !typeof(View).IsAssignableFrom(t)) throw new InflateException(path, e, "Error inflating class " + name);
            View v;
            try
            {
                ConstructorInfo ctor = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                // Android requires the (Context, IAttributeSet) constructor and fails inflation
                // without it, but this stub falls back to a (Context) constructor.
                v = (View)(ctor != null ? ctor.Invoke(new object[] { inflater.Context, new AttributeSet(e) })
                    : t.GetConstructor(new[] { typeof(Context) }).Invoke(new object[] { inflater.Context }));
            }
            catch (TargetInvocationException x) { throw new InflateException(path, e, "Error inflating class " + name, x.InnerException); }
            Apply(v, e);
            if (v is ViewGroup g) AddChildren(inflater, path, e, g);
            return v;
        }

        /// <summary>Creates the fragment, attaches it to its activity's fragment manager and returns its view.</summary>
        static View Fragment(LayoutInflater inflater, string path, XElement e, ViewGroup parent)
        {
            string name = (string)e.Attribute(android + "name") ?? (string)e.Attribute("class");
            Type t = Resolve(name);
            if (!(inflater.Context is Activity host) || t == null || !typeof(HostedFragment).IsAssignableFrom(t)
                || typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(t) && !(host is Android.Support.V4.App.FragmentActivity))
                throw new InflateException(path, e, "Error inflating fragment " + name);
            int id = ResourceTable.Reference((string)e.Attribute(android + "id"));
            var f = (HostedFragment)Activator.CreateInstance(t);
            // Android throws an IllegalStateException when a layout fragment creates no view, but
            // this stub puts an empty FrameLayout in its place.
            View v = host.AddFragment(f, id, (string)e.Attribute(android + "tag"), inflater, parent) ?? new FrameLayout(inflater.Context);
            if (v.Id == View.NoId) v.Id = id;
            return v;
        }

        static void Apply(View v, XElement e)
        {
            foreach (XAttribute a in e.Attributes().Where(a => a.Name.Namespace == android))
            {
                string value = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": v.Id = ResourceTable.Reference(value); break;
                    case "tag": v.Tag = ResourceTable.Resolve(value); break;
                    case "enabled": v.Enabled = bool.Parse(value); break;
                    case "visibility": v.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), value, true); break;
                    case "text" when v is TextView tv: tv.Text = ResourceTable.Resolve(value); break;
                    case "hint" when v is TextView tv: tv.Hint = ResourceTable.Resolve(value); break;
                    case "hint" when v is Android.Support.Design.Widget.TextInputLayout til: til.Hint = ResourceTable.Resolve(value); break;
                    case "checked" when v is CompoundButton cb: cb.Checked = bool.Parse(value); break;
                    case "orientation" when v is LinearLayout ll: ll.Orientation = (Orientation)Enum.Parse(typeof(Orientation), value, true); break;
                }
            }
        }

        /// <summary>A short framework name or a full type name (case-insensitive) among the app's assemblies.</summary>
        internal static Type Resolve(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (typeof(LayoutBuilder))
            {
                types ??= AllTypes();
                if (!name.Contains('.'))
                    foreach (string ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
                        if (types.TryGetValue((ns + name).ToLowerInvariant(), out Type t)) return t;
                return types.TryGetValue(name.ToLowerInvariant(), out Type f) ? f
                    : name.StartsWith("com.google.") && types.TryGetValue(name.Substring(11).ToLowerInvariant(), out f) ? f : null;
            }
        }

        static Dictionary<string, Type> AllTypes()
        {
            var d = new Dictionary<string, Type>();
            foreach (Assembly a in ResourceTable.AppAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException x) { ts = x.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in ts.Where(t => t.IsPublic || t.IsNestedPublic))
                    d[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
            }
            return d;
        }
    }

    /// <summary>The attributes of one layout element.</summary>
    internal sealed class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XAttribute[] attributes;

        internal AttributeSet(XElement e) { attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray(); }

        public int AttributeCount => attributes.Length;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) => (string)attributes.FirstOrDefault(a => a.Name == XName.Get(name, namespaceUri ?? ""));

        /// <summary>The value of an attribute by local name, an app (non-android) one first.</summary>
        internal string Find(string name) =>
            (attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName != "http://schemas.android.com/apk/res/android")
             ?? attributes.FirstOrDefault(a => a.Name.LocalName == name))?.Value;
    }

    /// <summary>The root view of an activity's or dialog's window.</summary>
    internal sealed class DecorView : FrameLayout
    {
        internal DecorView(Context context) : base(context) { Id = global::Android.Resource.Id.Content; }

        internal Android.OS.Binder Token { get; } = new Android.OS.Binder();
    }
}

namespace Android.Views
{
    public class InflateException : Exception
    {
        internal InflateException(string path, XElement e, string message, Exception inner = null)
            : base("Binary XML file " + System.IO.Path.GetFileName(path) + " line #" + ((IXmlLineInfo)e).LineNumber + ": " + message, inner) { }
    }
}
