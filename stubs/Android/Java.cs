// Stand-in for the Android framework (Mono.Android): java.lang, java.util, java.io, java.net and
// Android.Runtime as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Java.Lang
{
    /// <summary>
    /// Root of every framework object. It boxes plain values so that a View.Tag set from an int
    /// or a string reads back through the explicit casts the project's adapters use.
    /// </summary>
    public class Object : IDisposable
    {
        internal object boxed;

        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

        public static implicit operator Object(int value) => new Object { boxed = value };
        public static implicit operator Object(string value) => value == null ? null : new Object { boxed = value };
        public static implicit operator Object(bool value) => new Object { boxed = value };
        public static explicit operator int(Object value) => (int)value.boxed;
        public static explicit operator string(Object value) => value?.boxed as string ?? value?.ToString();
        public static explicit operator bool(Object value) => (bool)value.boxed;

        public override string ToString() => boxed != null ? boxed.ToString() : base.ToString();
        public override bool Equals(object obj) => boxed != null && obj is Object o ? Equals(boxed, o.boxed) : base.Equals(obj);
        public override int GetHashCode() => boxed != null ? boxed.GetHashCode() : base.GetHashCode();

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }

    /// <summary>java.lang.CharSequence: text handed to text watchers and filters.</summary>
    public interface ICharSequence
    {
        int Length();
    }

    public class JavaSystem : Object
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public class Thread : Object
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Java.Util
{
    /// <summary>
    /// The device locale; Default follows the culture of the process, as Android follows the
    /// phone's language setting.
    /// </summary>
    public class Locale : Java.Lang.Object
    {
        readonly CultureInfo culture;

        public Locale(string language) { culture = new CultureInfo(language); }
        Locale(CultureInfo p_culture) { culture = p_culture; }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        /// <summary>Two-letter ISO 639 code, "en" for the invariant culture.</summary>
        public string Language
        {
            get
            {
                string l = culture.TwoLetterISOLanguageName;
                return (string.IsNullOrEmpty(l) || l == "iv") ? "en" : l;
            }
        }
    }

    /// <summary>java.util.Date: Time is milliseconds since the epoch; the 3-int form is local time, years from 1900, months from 0.</summary>
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { Time = time; }
        public Date(int year, int month, int date)
            : this(new DateTimeOffset(new DateTime(year + 1900, 1, 1).AddMonths(month).AddDays(date - 1)).ToUnixTimeMilliseconds()) { }

        public long Time { get; set; }
    }
}

namespace Java.Util.Regex
{
    public class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex whole;

        Pattern(string p_regex) { whole = new System.Text.RegularExpressions.Regex(@"\A(?:" + p_regex + @")\z"); }

        public static Pattern Compile(string regex) => new Pattern(regex);

        public Matcher Matcher(string input) => new Matcher(whole, input);
    }

    public class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex whole;
        readonly string input;

        internal Matcher(System.Text.RegularExpressions.Regex p_whole, string p_input) { whole = p_whole; input = p_input; }

        /// <summary>True when the whole input matches, as java.util.regex.Matcher.matches().</summary>
        public bool Matches() => whole.IsMatch(input);
    }
}

namespace Java.IO
{
    /// <summary>java.io.File over System.IO.</summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = System.IO.Path.GetFullPath(pathname); }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }

        public string AbsolutePath { get; }
        public bool IsDirectory => System.IO.Directory.Exists(AbsolutePath);

        public bool Delete()
        {
            if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; }
            if (!IsDirectory || System.IO.Directory.EnumerateFileSystemEntries(AbsolutePath).Any()) return false;
            System.IO.Directory.Delete(AbsolutePath);
            return true;
        }

        public File[] ListFiles() => IsDirectory
            ? System.IO.Directory.GetFileSystemEntries(AbsolutePath).Select(p => new File(p)).ToArray()
            : null;
    }
}

namespace Java.Net
{
    /// <summary>java.net.URI; Core's DBManager imports java.net without naming a type from it.</summary>
    public class URI : Java.Lang.Object
    {
        readonly Uri uri;

        public URI(string str) { uri = new Uri(str, UriKind.RelativeOrAbsolute); }

        public override string ToString() => uri.OriginalString;
    }
}

namespace Android.Runtime
{
    /// <summary>How a JNI handle passed to a managed peer is owned; unused by the stand-in.</summary>
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    /// <summary>Called by Resource.designer.cs; the stand-in's ids are the designer's numbers already.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public class JavaList : Java.Lang.Object { }

    /// <summary>A java.util.List peer; here a list in managed memory.</summary>
    public class JavaList<T> : JavaList, IList<T>
    {
        readonly List<T> items;

        public JavaList() { items = new List<T>(); }
        public JavaList(IEnumerable<T> p_items) { items = new List<T>(p_items); }

        public T this[int index] { get => items[index]; set => items[index] = value; }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) => items.Remove(item);
        public void RemoveAt(int index) => items.RemoveAt(index);
    }
}
