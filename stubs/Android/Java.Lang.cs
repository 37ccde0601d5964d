// Stand-in for the Android framework (Mono.Android): java.lang as the project calls it.
using System;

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
}

namespace Android.Runtime
{
    /// <summary>How a JNI handle passed to a managed peer is owned; unused by the stand-in.</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
