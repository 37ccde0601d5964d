// Stand-in for the Android framework (Mono.Android): Android.Widget as the project calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>Text with watchers: every set of Text runs ITextWatcher callbacks and AfterTextChanged, as setText does.</summary>
    public class TextView : View
    {
        string text = "";
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public string Hint { get; set; }

        public string Text
        {
            get => text;
            set
            {
                string old = text, v = value ?? "";
                foreach (ITextWatcher w in watchers.ToArray()) w.BeforeTextChanged(new TextSnapshot(old), 0, old.Length, v.Length);
                text = v;
                var now = new TextSnapshot(v);
                foreach (ITextWatcher w in watchers.ToArray()) w.OnTextChanged(now, 0, old.Length, v.Length);
                foreach (ITextWatcher w in watchers.ToArray()) w.AfterTextChanged(now);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(now));
                OnTextSet();
            }
        }

        internal virtual void OnTextSet() { }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        /// <summary>The keyboard's action key (Send, Done...): raises EditorAction; true when handled.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            var e = new EditorActionEventArgs(actionCode);
            EditorAction?.Invoke(this, e);
            return e.Handled;
        }

        public void SetText(int resid) => Text = Context.GetString(resid);
        /// <summary>
        /// These appearance setters do nothing in this stub.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId) { ActionId = actionId; }

            public ImeAction ActionId { get; }
            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        public void SetSelection(int index) => SetSelection(index, index);
        /// <summary>
        /// Both indexes are stored without a range check, while Android's EditText throws
        /// IndexOutOfBoundsException when they fall outside the text.
        /// </summary>
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
    }

    /// <summary>
    /// Setting Text filters the adapter (when it is IFilterable and the text reaches Threshold);
    /// PerformCompletion takes the item at ListSelection as a tap on the drop-down does.
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        bool blockCompletion;

        public AutoCompleteTextView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public IListAdapter Adapter { get; set; }
        /// <summary>
        /// A Threshold of 0 or less is stored as given here, while Android's setThreshold raises it
        /// to 1.
        /// </summary>
        public int Threshold { get; set; } = 2;
        public int ListSelection { get; set; } = -1;
        public bool IsPopupShowing { get; private set; }
        internal string CompletionHint { get; private set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void SetCompletionHint(string hint) => CompletionHint = hint;
        public void DismissDropDown() => IsPopupShowing = false;

        internal override void OnTextSet()
        {
            if (blockCompletion) return;
            if (Adapter is IFilterable f && Text.Length >= Threshold)
                f.Filter.InvokeFilter(Text, () => IsPopupShowing = Adapter.Count > 0);
            else IsPopupShowing = false;
        }

        /// <summary>Replaces the text with the filter's string for the selected item, then raises ItemClick.</summary>
        public void PerformCompletion()
        {
            int position = ListSelection;
            if (Adapter == null || position < 0 || position >= Adapter.Count) return;
            Java.Lang.Object item = Adapter.GetItem(position);
            blockCompletion = true;
            try { Text = Adapter is IFilterable f ? f.Filter.ConvertResultToString(item) : item?.ToString(); }
            finally { blockCompletion = false; }
            DismissDropDown();
            // The event args have a null Parent and View here, while Android passes the drop-down
            // list and the chosen row to the listener.
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    /// <summary>Setting Checked raises CheckedChange when it changes; a RadioButton checked in a RadioGroup unchecks the others.</summary>
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup g) g.OnChildChecked(this);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            // Always returns true here, while Android's CompoundButton.performClick returns true
            // only when a click listener ran.
            Toggle();
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : this(context, null) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Orientation Orientation { get; set; }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        internal void OnChildChecked(CompoundButton button)
        {
            foreach (RadioButton r in Enumerable.Range(0, ChildCount).Select(GetChildAt).OfType<RadioButton>())
                if (r != button) r.Checked = false;
        }
    }

    public enum LayoutRules { Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : this(context, null) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// Rules are stored but no view is ever positioned by them in this stub.
            /// </summary>
            public void AddRule(LayoutRules verb, int subject) => rules[verb] = subject;
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : this(context, null) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        /// <summary>
        /// The image and colour filter are ignored here.
        /// </summary>
        public void SetImageResource(int resId) { }
        public void SetColorFilter(Color color) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class RatingBar : ProgressBar
    {
        float rating;

        public RatingBar(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        /// <summary>A change raises RatingBarChange (FromUser false), as setRating does.</summary>
        public float Rating
        {
            get => rating;
            // The value is kept exactly as given, while Android's setRating rounds it to the step
            // size and keeps it within the number of stars.
            set { if (rating == value) return; rating = value; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false)); }
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }

            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        long minDate = long.MinValue, maxDate = long.MaxValue;
        /// <summary>Epoch milliseconds; as on Android, the shown date is kept within MinDate..MaxDate (by day).</summary>
        public long MinDate { get => minDate; set { minDate = value; UpdateDate(Year, Month, DayOfMonth); } }
        public long MaxDate { get => maxDate; set { maxDate = value; UpdateDate(Year, Month, DayOfMonth); } }
        /// <summary>
        /// Year, Month and DayOfMonth are 0 until UpdateDate is called, while Android's DatePicker
        /// starts on the current date.
        /// </summary>
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        /// <summary>Months count from 0, as on Android.</summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            if (year == 0) return;
            DateTime d = new DateTime(year, month + 1, dayOfMonth);
            DateTime min = day(minDate), max = day(maxDate);
            d = d < min ? min : d > max ? max : d;
            Year = d.Year; Month = d.Month - 1; DayOfMonth = d.Day;
        }

        static DateTime day(long millis) => millis == long.MinValue ? DateTime.MinValue : millis == long.MaxValue ? DateTime.MaxValue.Date
            : DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Date;
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        /// <summary>
        /// Hour and Minute start at 0, not at the current time as on Android, and setting them
        /// raises no time-changed event.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter() { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        /// <summary>The list views showing this adapter rebuild their rows.</summary>
        public void NotifyDataSetChanged() => DataSetChanged?.Invoke();

        internal event Action DataSetChanged;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? new Java.Lang.Object { boxed = this[position] };
    }

    /// <summary>Items shown through a row layout whose TextView (the row itself, or android:id/text1) gets item.ToString().</summary>
    public abstract class ArrayAdapter : BaseAdapter
    {
        readonly int resource;

        internal ArrayAdapter(Context context, int textViewResourceId) { Context = context; resource = textViewResourceId; }

        public Context Context { get; }

        internal abstract object Item(int position);

        public override Java.Lang.Object GetItem(int position) => Item(position) as Java.Lang.Object ?? new Java.Lang.Object { boxed = Item(position) };
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
            ((v as TextView) ?? v.FindViewById<TextView>(Resource.Id.Text1)).Text = Item(position)?.ToString();
            return v;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        readonly List<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId) { this.objects = new List<T>(objects); }

        public override int Count => objects.Count;
        public new T GetItem(int position) => objects[position];
        internal override object Item(int position) => objects[position];

        public void AddAll(ICollection<T> items) { objects.AddRange(items); NotifyDataSetChanged(); }
        public void Clear() { objects.Clear(); NotifyDataSetChanged(); }
    }

    /// <summary>Filters on a worker thread, then publishes on the main thread, as android.widget.Filter does.</summary>
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public virtual string ConvertResultToString(Java.Lang.Object resultValue) => resultValue?.ToString() ?? "";

        public void InvokeFilter(string constraint) => InvokeFilter(constraint, null);

        internal void InvokeFilter(string constraint, Action published)
        {
            object work = MainThread.BeginWork();
            var cs = new TextSnapshot(constraint);
            Task.Run(() =>
            {
                FilterResults r = null;
                try { r = PerformFiltering(cs); }
                catch (Exception e) { Device.ReportCrash(e); }
                MainThread.Post(() => { PublishResults(cs, r ?? new FilterResults()); published?.Invoke(); });
                MainThread.EndWork(work);
            });
        }

        public class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }
            public Java.Lang.Object Values { get; set; }
        }
    }

    /// <summary>A list bound to an adapter: its children are the adapter's rows (GetView), rebuilt on change.</summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        IAdapter adapter;

        protected AdapterView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;

        internal IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter o) o.DataSetChanged -= Rebuild;
                adapter = value;
                if (adapter is BaseAdapter n) n.DataSetChanged += Rebuild;
                SelectedItemPosition = adapter != null && adapter.Count > 0 ? 0 : InvalidPosition;
                Rebuild();
            }
        }

        internal virtual void Rebuild()
        {
            RemoveAllViews();
            // Every row of the adapter is built at once with no recycled convertView, while
            // Android's lists build only the visible rows and reuse views.
            for (int i = 0; adapter != null && i < adapter.Count; i++) AddView(adapter.GetView(i, null, this));
        }

        /// <summary>Raises ItemClick for the row; true when a handler ran.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal void Select(int position)
        {
            SelectedItemPosition = position;
            Rebuild();
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public IListAdapter Adapter { get => (IListAdapter)RawAdapter; set => RawAdapter = value; }
    }

    public abstract class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context, IAttributeSet attrs = null) : base(context, attrs) { }
    }

    /// <summary>Shows the selected row only; SetSelection changes it.</summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs = null) : base(context, attrs) { }

        public ISpinnerAdapter Adapter { get => (ISpinnerAdapter)RawAdapter; set => RawAdapter = value; }

        public void SetSelection(int position)
        {
            if (RawAdapter != null && position >= 0 && position < RawAdapter.Count) Select(position);
        }

        internal override void Rebuild()
        {
            RemoveAllViews();
            if (RawAdapter != null && SelectedItemPosition >= 0 && SelectedItemPosition < RawAdapter.Count)
                AddView(RawAdapter.GetView(SelectedItemPosition, null, this));
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Show() records the text (Device.Toasts, Device.ToastShown); a custom view's texts when it has one.</summary>
    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context) { }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public ToastLength Duration { get; set; }
        public View View { get; set; }

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

        public virtual void Show() => AppHost.ShowToast(text ?? string.Join(" ", Texts(View)));
        public virtual void Cancel() { }

        static IEnumerable<string> Texts(View v)
        {
            if (v is TextView t && t.Text.Length > 0) yield return t.Text;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (string s in Texts(g.GetChildAt(i))) yield return s;
        }
    }
}
