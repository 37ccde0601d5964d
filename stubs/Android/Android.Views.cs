// Stand-in for the Android framework (Mono.Android): Android.Views (+ .Animations, .InputMethods)
// and Android.Webkit as the project calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
    }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    /// <summary>A touch of the user's finger; it carries no coordinates, only the view it aims at.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action, View target) { Action = action; Target = target; }

        public MotionEventActions Action { get; }
        internal View Target { get; }
    }

    /// <summary>
    /// A view with the state the code reads back (Id, Tag, Visibility, Enabled, focus, padding) and
    /// the events the harness raises (PerformClick -> Click, focus -> FocusChange). Nothing is
    /// measured or drawn: sizes and positions are 0.
    /// </summary>
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        bool focused;

        public View(Context context) : this(context, null) { }
        public View(Context context, IAttributeSet attrs) { Context = context; }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public int Id { get; set; } = NoId;
        public Java.Lang.Object Tag { get; set; }
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        /// <summary>
        /// Width, Height and Bottom are always 0 in this stub, while on Android they are the view's
        /// laid-out size and position.
        /// </summary>
        public int Width => 0;
        public int Height => 0;
        public int Bottom => 0;

        /// <summary>The window's root (decor view) this view is in, or the topmost ancestor.</summary>
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public IBinder WindowToken => (RootView as DecorView)?.Token;

        public bool IsFocused => focused;
        public bool HasFocus => FindFocus() != null;
        /// <summary>
        /// A view with no parent counts as shown here as long as it and its ancestors are Visible,
        /// while Android's isShown is false for a view that is not attached to a window.
        /// </summary>
        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal bool HasClickHandler => Click != null;

        /// <summary>Raises Click; true when a handler ran.</summary>
        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Takes the focus from whichever view of the same window had it; both get FocusChange.</summary>
        public bool RequestFocus()
        {
            if (focused) return true;
            // Only IsShown and Enabled are checked here, whereas Android also requires the view to
            // be focusable before requestFocus succeeds.
            if (!IsShown || !Enabled) return false;
            RootView.FindFocus()?.ClearFocus();
            focused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!focused) return;
            focused = false;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        /// <summary>The focused view in this subtree, or null.</summary>
        public virtual View FindFocus() => focused ? this : null;

        /// <summary>A touch reaching this view: the view it aims at takes it (true).</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => e.Target == this;

        internal bool IsAncestorOf(View v)
        {
            for (; v != null; v = v.Parent as View) if (v == this) return true;
            return false;
        }

        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        public View FindViewById(int id) => Find(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewWithTag(Java.Lang.Object tag) => Find(v => v.Tag != null && v.Tag.Equals(tag));

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        /// <summary>
        /// The location is always (0, 0) here, not the view's position on the screen as on Android.
        /// </summary>
        public void GetLocationOnScreen(int[] location) { location[0] = 0; location[1] = 0; }
        /// <summary>
        /// The rectangle is left unchanged here; Android fills it with the visible part of the
        /// window.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect) { }
        /// <summary>
        /// These calls have no effect in this stub.
        /// </summary>
        public void SetBackgroundColor(Color color) { }
        public void SetBackgroundResource(int resid) { }
        public void StartAnimation(Animation animation) { }
        public void ClearAnimation() { }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }

            public bool HasFocus { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : this(context, null) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, -1); }

        public void AddView(View child, int index)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            child.Parent = this;
            child.LayoutParameters ??= GenerateDefaultLayoutParams();
            if (index < 0) children.Add(child); else children.Insert(index, child);
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (View c in children) c.Parent = null;
            children.Clear();
        }

        internal virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public override View FindFocus() => base.FindFocus() ?? children.Select(c => c.FindFocus()).FirstOrDefault(f => f != null);

        internal override View Find(Func<View, bool> match) => base.Find(match) ?? children.Select(c => c.Find(match)).FirstOrDefault(f => f != null);

        /// <summary>Passes the touch down to the visible child that holds the view it aims at.</summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            View child = children.FirstOrDefault(c => c.Visibility == ViewStates.Visible && c.IsAncestorOf(e.Target));
            return child != null ? child.DispatchTouchEvent(e) : base.DispatchTouchEvent(e);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Builds the view tree of Resources/layout/NAME.xml; returns root when attached to it.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => LayoutBuilder.Inflate(this, resource, root, attachToRoot);
    }

    /// <summary>An activity's or dialog's window: its DecorView is the root of the view tree.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { DecorView = new DecorView(context); }

        public View DecorView { get; }

        public void SetContentView(int layoutResID)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            LayoutInflater.From(decor.Context).Inflate(layoutResID, decor, true);
        }

        public void SetContentView(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
        }

        /// <summary>
        /// The window flags, size and soft-input mode are not recorded or applied here.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetLayout(int width, int height) { }
        public void SetSoftInputMode(SoftInput mode) { }
    }

    [Flags]
    public enum GravityFlags { CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80 }

    [Flags]
    public enum SoftInput { StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16 }

    public enum WindowFeatures { NoTitle = 1, LeftIcon = 3 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }
}

namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object { }

    public class AnimationUtils : Java.Lang.Object
    {
        /// <summary>Animations are not played; the object only stands for Resources/anim/NAME.xml.</summary>
        public static Animation LoadAnimation(Context context, int id) => new Loaded();

        sealed class Loaded : Animation { }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    /// <summary>There is no soft keyboard; hiding it always succeeds.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}

namespace Android.Webkit
{
    /// <summary>Pages are not fetched; the last URL or data loaded is kept and OnPageFinished is raised.</summary>
    public class WebView : AbsoluteLayout
    {
        WebViewClient client;

        public WebView(Context context) : this(context, null) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Url { get; private set; }
        internal string Data { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            Data = null;
            WebViewClient c = client;
            if (c != null) MainThread.Post(() => c.OnPageFinished(this, url));
        }

        /// <summary>As on Android: base64 data is decoded; other data is read as a data URL, where '#' starts the fragment and '%' escapes.</summary>
        public void LoadData(string data, string mimeType, string encoding)
        {
            // No OnPageFinished is raised for loaded data here, while LoadUrl does raise it and
            // Android's WebView raises it for loadData too.
            Url = null;
            Data = data == null ? null : encoding == "base64" ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(data))
                : System.Uri.UnescapeDataString(data.Split('#')[0]);
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }
}
