// Stand-in for the Android framework (Mono.Android): the Android Support libraries (V4, V7,
// Design) as the project calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>A support fragment.</summary>
    public class Fragment : HostedFragment
    {
        public Fragment() { }

        public FragmentActivity Activity => (FragmentActivity)host;
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    /// <summary>Finds the support fragments of its activity.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity host;

        internal FragmentManager(FragmentActivity p_host) { host = p_host; }

        public Fragment FindFragmentById(int id) => host.fragments.OfType<Fragment>().LastOrDefault(f => f.Id == id);
    }

    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        /// <summary>Every permission is granted already (CheckSelfPermission), so nothing is asked.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) { }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        /// <summary>
        /// Any id gives a drawable here, even one that names no resource, where Android throws
        /// Resources.NotFoundException.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) => new ResourceDrawable(id);

        sealed class ResourceDrawable : Drawable
        {
            internal ResourceDrawable(int p_id) { ResourceId = p_id; }
            internal int ResourceId { get; }
        }
    }
}

namespace Android.Support.V4.View
{
    /// <summary>Support helpers for views; two project files import this namespace, no type of it.</summary>
    public static class ViewCompat { }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>The toolbar is drawn by nobody; it only takes the action bar's place.</summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }

    public class AlertDialog : AppCompatDialog
    {
        internal AlertParams P;

        protected AlertDialog(Context context) : base(context) { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            P?.Build(this);
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertParams p;

            public Builder(Context context) { p = new AlertParams(context); }
            /// <summary>
            /// The theme is ignored here.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Builder SetTitle(int titleId) { p.Title = p.Text(titleId); return this; }
            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetMessage(int messageId) { p.Message = p.Text(messageId); return this; }
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { p.Button(-1, p.Text(textId), handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { p.Button(-2, p.Text(textId), handler); return this; }

            public AlertDialog Create() => new AlertDialog(p.Context) { P = p };

            public AlertDialog Show()
            {
                AlertDialog d = Create();
                d.Show();
                return d;
            }
        }
    }
}

namespace Android.Support.V7.Widget
{
    /// <summary>
    /// Binds for real: SetAdapter and NotifyDataSetChanged create a holder per item
    /// (OnCreateViewHolder(this, GetItemViewType(i))), bind it (OnBindViewHolder) and keep the
    /// holders' item views as the children; NotifyItemChanged rebinds one holder.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        Adapter adapter;
        readonly List<ViewHolder> holders = new List<ViewHolder>();

        public RecyclerView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public bool HasFixedSize { get; set; }

        /// <summary>
        /// The layout manager, animator and decorations are kept nowhere here, so orientation,
        /// spans, item offsets and scrolling have no effect. Android uses them to lay out, animate
        /// and draw items.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }
        public void SetItemAnimator(ItemAnimator animator) { }
        public void AddItemDecoration(ItemDecoration decor) { }
        public void SmoothScrollToPosition(int position) { }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.view = null;
            this.adapter = adapter;
            if (adapter != null) adapter.view = this;
            Rebuild();
        }

        /// <summary>
        /// Every item has a holder here, so any position in range finds one, while Android gives
        /// null for items that are not laid out.
        /// </summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        internal void Rebuild()
        {
            foreach (ViewHolder h in holders) h.position = NoPosition;
            holders.Clear();
            RemoveAllViews();
            // Every rebuild makes a fresh holder for each item, and none is recycled as Android
            // would.
            for (int i = 0; adapter != null && i < adapter.ItemCount; i++)
            {
                ViewHolder h = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                h.position = i;
                holders.Add(h);
                AddView(h.ItemView);
                adapter.OnBindViewHolder(h, i);
            }
        }

        internal void Rebind(int position)
        {
            if (position >= 0 && position < holders.Count) adapter.OnBindViewHolder(holders[position], position);
        }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView view;

            protected Adapter() { }

            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;

            /// <summary>
            /// The rebuild happens at once here, while Android rebinds on its next layout pass.
            /// </summary>
            public void NotifyDataSetChanged() => view?.Rebuild();
            public void NotifyItemChanged(int position) => view?.Rebind(position);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int position = NoPosition;

            public ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }

            public View ItemView { get; }
            public int AdapterPosition => position;
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }

            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object { }

        public abstract class LayoutManager : Java.Lang.Object { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        public class State : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator { }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : this(context, null) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : this(context, null) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        string error;
        bool errorEnabled;
        /// <summary>As on Android: a non-empty error turns the error on; turning it off clears the error.</summary>
        public string Error { get => errorEnabled ? error : null; set { if (!string.IsNullOrEmpty(value)) errorEnabled = true; error = value; } }
        public bool ErrorEnabled { get => errorEnabled; set { errorEnabled = value; if (!value) error = null; } }
        public string Hint { get; set; }
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    /// <summary>The bottom-sheet state of a view; setting State calls the callback's OnStateChanged.</summary>
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;

        static readonly ConditionalWeakTable<View, BottomSheetBehavior> behaviors = new ConditionalWeakTable<View, BottomSheetBehavior>();
        View sheet;
        BottomSheetCallback callback;
        int state = StateCollapsed;

        /// <summary>
        /// Any view gets a behavior here, made on the first call and kept for that view. Android
        /// throws IllegalArgumentException unless the view's CoordinatorLayout params carry a
        /// BottomSheetBehavior.
        /// </summary>
        public static BottomSheetBehavior From(View view) => behaviors.GetValue(view, v => new BottomSheetBehavior { sheet = v });

        public int PeekHeight { get; set; }

        public int State
        {
            get => state;
            // The callback hears only the new state, at once, and OnSlide is never called. Android
            // passes a laid-out sheet through a settling state and reports slides while it
            // animates.
            set { if (state == value) return; state = value; callback?.OnStateChanged(sheet, value); }
        }

        public void SetBottomSheetCallback(BottomSheetCallback callback) => this.callback = callback;

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            protected BottomSheetCallback() { }

            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}
