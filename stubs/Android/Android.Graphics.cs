// Stand-in for the Android framework (Mono.Android): Android.Graphics (+ .Drawables) as the project
// calls them. Nothing is drawn.
using System;
using System.Globalization;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public int ToArgb() => argb;

        public static Color DarkGray => new Color(unchecked((int)0xFFA9A9A9));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));

        /// <summary>Parses #RRGGBB or #AARRGGBB; anything else throws, as android.graphics.Color.parseColor.</summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" throw here, though Android's parseColor also accepts a
            // set of named colours.
            if (colorString != null && colorString.Length is 7 or 9 && colorString[0] == '#'
                && uint.TryParse(colorString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
                return new Color(unchecked((int)(colorString.Length == 7 ? v | 0xFF000000 : v)));
            throw new ArgumentException("Unknown color: " + colorString);
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect() { }
    }

    public class Canvas : Java.Lang.Object { }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] p_bytes) { Bytes = p_bytes; }

        internal byte[] Bytes { get; }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        /// <summary>Keeps the encoded bytes; images are never decoded.</summary>
        public static Bitmap DecodeStream(Stream stream)
        {
            using var m = new MemoryStream();
            stream.CopyTo(m);
            return new Bitmap(m.ToArray());
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// This is always 0 here, while on Android a BitmapDrawable reports its bitmap's height.
        /// </summary>
        public int IntrinsicHeight => 0;

        public void Draw(Canvas canvas) { }
        public void SetBounds(int left, int top, int right, int bottom) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }
    }
}
