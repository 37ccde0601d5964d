/*
 * Reusable Android views for a call-setup screen, each built on CardView or LinearLayout. Both
 * constructors of every view go through a private init that inflates a layout resource into the
 * view itself, looks up the child controls and applies any XML attributes. Most properties are
 * write-through setters onto those child controls. The schedule, animal/language, note and toolbar
 * views share state through the static CurrentCallManager.CurrentCall and Cache.AppSettings: they
 * read them to draw themselves and write them back when the user makes a choice.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content.Res;
using GarteDor.Core.Common;
using GarteDor.Core.Common.Data;
using GarteDor.Droid.Common.Utility;

namespace GarteDor.Droid.Common.Views
{
    /// <summary>
    /// A card with a main label, an optional sub-label and an image, configured from the
    /// PanelTextImage styleable attributes text, show_image and image_drawable_id.
    /// </summary>
    public class PanelTextImage : CardView
    {
        /// <summary>
        /// Inflate is called with attachToRoot true, so it returns the root it was given, and this
        /// field ends up holding the card itself.
        /// </summary>
        View view;

        TextView lbl;
        TextView lbl_sub;
        ImageView img;

        public string Text { set { lbl.Text = value; } }
        /// <summary>
        /// An empty string hides the sub-label with Gone so it takes no space, and any later
        /// non-empty value makes it visible again. For example, "" hides it and a following "abc"
        /// shows it.
        /// </summary>
        public string SubText { set {
                lbl_sub.Text = value;
                if (value.Length == 0) { lbl_sub.Visibility = ViewStates.Gone;return; }
                if (lbl_sub.Visibility == ViewStates.Gone) { lbl_sub.Visibility = ViewStates.Visible; }
            }
        }
        /// <summary>
        /// The drawable is set as the image view's background rather than its image source.
        /// </summary>
        public int ImgResId { set { 
                img.SetBackgroundResource(value);
            }
        }

        /// <summary>
        /// The getter reports true only for Visible, so an image set to Invisible elsewhere reads
        /// as false. The setter uses Gone, so a hidden image frees its space in the layout.
        /// </summary>
        public bool ShowImage
        {
            get
            {
                return this.img.Visibility == ViewStates.Visible;
            }
            set
            {
                img.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public PanelTextImage(Context p_context) : base(p_context) { init(p_context, null); }

        public PanelTextImage(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        /// <summary>
        /// Values are collected first and applied only after inflation, because the property
        /// setters dereference child controls that exist only once the layout is inflated.
        /// </summary>
        void init(Context p_context, IAttributeSet p_attrs)
        {

            string str_text; int drawable_id = 0; bool showImage;
            if (p_attrs != null)
            {
                // Default style attribute and style resource are both 0, so values come only from
                // the XML attributes and the theme.
                var arr = p_context.Theme.ObtainStyledAttributes(p_attrs, Resource.Styleable.PanelTextImage, 0, 0);
                try
                {
                    // get strings
                    str_text = arr.GetString(Resource.Styleable.PanelTextImage_text);
                    // When the XML omits an attribute, the image is shown and falls back to the
                    // arrow_detail drawable.
                    showImage = arr.GetBoolean(Resource.Styleable.PanelTextImage_show_image, true);
                    drawable_id = arr.GetResourceId(Resource.Styleable.PanelTextImage_image_drawable_id, Resource.Drawable.arrow_detail);
                }
                finally
                {
                    arr.Recycle(); // write back to the TypeArray to avoid future -reuse problem
                }
            }
            else
            {
                // When the view is built from code, drawable_id keeps its initial 0.
                str_text = "";
                showImage = false;
            }
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            view = linflater.Inflate(Resource.Layout.view_text_img, this, true);
            // SetPadding takes raw pixels, not dp, so the padding looks different on screens of
            // different density.
            this.view.SetPadding(5, 10, 5, 10);

            // retrieve controls
            lbl = view.FindViewById<TextView>(Resource.Id.lbl);
            lbl_sub = view.FindViewById<TextView>(Resource.Id.lbl_sub);
            
            img = view.FindViewById<ImageView>(Resource.Id.img); 
            
            Text = str_text;
            ShowImage = showImage;

            // With no attributes this passes 0, and SetBackgroundResource(0) clears the image's
            // background.
            ImgResId = drawable_id;
        }
    }

    /// <summary>
    /// A label stacked above a progress bar. No XML attributes are read.
    /// </summary>
    public class TextProgressView : LinearLayout
    {
        TextView txt;
        ProgressBar progress;

        public string Text { set { txt.Text = value; } get { return txt.Text; } }
        /// <summary>
        /// Unlike the other views here, hiding uses Invisible, so the bar keeps its space and the
        /// text does not shift when it appears or disappears.
        /// </summary>
        public bool ShowProgress { set { progress.Visibility = value ? ViewStates.Visible : ViewStates.Invisible; } 
            get { return progress.Visibility == ViewStates.Visible; }
        }

        public TextProgressView(Context p_context): base(p_context)
        {
            init(p_context, null);
        }

        public TextProgressView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {
            LayoutInflater linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // With attachToRoot true, Inflate returns this LinearLayout, so the cast succeeds and
            // the padding and orientation that follow apply to this view.
            var ll = linflater.Inflate(Resource.Layout.view_message_progress, this, true) as LinearLayout;
            ll.SetPadding(0, 0, 0, 0);
            ll.Orientation = Orientation.Vertical;
            // retrive controls
            txt = ll.FindViewById<TextView>(Resource.Id.txt);
            progress = ll.FindViewById<ProgressBar>(Resource.Id.progress);
        }
    }

    /// <summary>
    /// A vertical container that holds an AppCompat Toolbar and a message strip (subToolbar) below
    /// it. The strip's text and colours come from Cache.AppSettings.
    /// </summary>
    public class ToolBar : LinearLayout
    {
        View view;
        TextView mainSubTitle;
        TextView rightSubTitle;
        Android.Support.V7.Widget.Toolbar toolbar; 

        public string MainSubTitle { set { mainSubTitle.Text = value; } }
        public string RightSubTitle { set { rightSubTitle.Text = value; } }

        public ToolBar(Context p_context) : base(p_context) { init(p_context, null); }

        public ToolBar(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {
            // vertical orientation
            Orientation = Orientation.Vertical;
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // Orientation is set before inflating, so the inflated toolbar and strip stack
            // vertically.
            this.view  = linflater.Inflate(Resource.Layout.view_toolbar, this, true);

            // retrive controls
            toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar_internal);
            mainSubTitle = view.FindViewById<TextView>(Resource.Id.lbl_main);
            rightSubTitle = view.FindViewById<TextView>(Resource.Id.lbl_right);
        }

        /// <summary>
        /// Same as the two-argument overload, with the message strip enabled.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.App.AppCompatActivity p_activity)
        {
            SetSupportActionBar(p_activity, true);
        }

        /// <summary>
        /// Registers the inner Toolbar as the activity's support action bar. The strip is visible
        /// only when p_show_sub is true and the cached message has text; in every other case it is
        /// Gone.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.App.AppCompatActivity p_activity, bool p_show_sub)
        {
            // This local looks up the same id as the toolbar field and shadows it inside this
            // method.
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar_internal);
            p_activity.SetSupportActionBar(toolbar);
            // The lookup runs on this view, so the strip must be part of the inflated view_toolbar
            // layout.
            var subToolbar = FindViewById(Resource.Id.subToolbar);
            if (p_show_sub)
            {
                // A message of only whitespace counts as absent. For example, "  " hides the strip
                // just like null does.
                if (!string.IsNullOrWhiteSpace(GarteDor.Core.Model.Cache.AppSettings.Message))
                {
                    MainSubTitle = GarteDor.Core.Model.Cache.AppSettings.Message;
                    // Size is in scaled pixels; both colours go through Color.ParseColor, which
                    // throws on a string it cannot parse, so a missing colour leaves the default.
                    mainSubTitle.SetTextSize(ComplexUnitType.Sp, GarteDor.Core.Model.Cache.AppSettings.MessageSize);
                    // An empty colour string skips the colour call, so the label keeps its layout
                    // colour.
                    if (!string.IsNullOrEmpty(GarteDor.Core.Model.Cache.AppSettings.MessageForeColor))
                        mainSubTitle.SetTextColor(Android.Graphics.Color.ParseColor(GarteDor.Core.Model.Cache.AppSettings.MessageForeColor));
                    if (!string.IsNullOrEmpty(GarteDor.Core.Model.Cache.AppSettings.MessageBgColor))
                        subToolbar.SetBackgroundColor(Android.Graphics.Color.ParseColor(GarteDor.Core.Model.Cache.AppSettings.MessageBgColor));
                    // The strip becomes visible only after its text, size and colours are applied.
                    subToolbar.Visibility = ViewStates.Visible;
                }
                else
                {
                    subToolbar.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                subToolbar.Visibility = ViewStates.Gone;
            }
        }
    }

    /// <summary>
    /// A row with two text lines, an image and a bottom separator line, configured from the
    /// CallOptionSimpleItem styleable attributes.
    /// </summary>
    public class CallOptionSimpleItem : LinearLayout
    {
        TextView line1;

        TextView line2;
        ImageView img;
        View bottomLine;

        public string Line1 { set { line1.Text = value; } }
        /// <summary>
        /// Follows the same rule as PanelTextImage.SubText: an empty value hides the second line
        /// with Gone, and a non-empty value shows it again.
        /// </summary>
        public string Line2 { set {
                line2.Text = value;
                if (value.Length == 0) { line2.Visibility = ViewStates.Gone; return; }
                if (line2.Visibility == ViewStates.Gone) { line2.Visibility = ViewStates.Visible; }
            }
        }

        public int ImgResId { set { img.SetBackgroundResource(value); } }

        public bool ShowImage { get { return img.Visibility == ViewStates.Visible;  }
            set {
                img.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// The separator is removed from the layout when hidden. The getter is true only while it
        /// is Visible.
        /// </summary>
        public bool ShowBottomLine
        {
            get
            {
                return bottomLine.Visibility == ViewStates.Visible;
            }
            set
            {
                bottomLine.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public CallOptionSimpleItem(Context p_context) : base(p_context) { init(p_context, null); }

        public CallOptionSimpleItem(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {

            // The flags start false. showImage is assigned on both branches below, so it is always
            // set before use.
            string str_line1, str_line2; int drawable_id = 0; bool showImage; bool showBottomLine = false;
            if (p_attrs != null)
            {
                var arr = p_context.Theme.ObtainStyledAttributes(p_attrs, Resource.Styleable.CallOptionSimpleItem, 0, 0);
                try
                {
                    // get strings
                    str_line1 = arr.GetString(Resource.Styleable.CallOptionSimpleItem_line1);
                    str_line2 = arr.GetString(Resource.Styleable.CallOptionSimpleItem_line2);

                    // When the XML omits them, the image is shown using the right drawable and the
                    // separator stays hidden.
                    showImage = arr.GetBoolean(Resource.Styleable.CallOptionSimpleItem_show_drawable, true);
                    drawable_id = arr.GetResourceId(Resource.Styleable.CallOptionSimpleItem_drawable_id, Resource.Drawable.right);

                    showBottomLine = arr.GetBoolean(Resource.Styleable.CallOptionSimpleItem_show_bottom_line, false);
                }
                finally
                {
                    arr.Recycle(); // write back to the TypeArray to avoid future -reuse problem
                }
            }
            else
            {
                // When built from code, the image and separator are hidden and drawable_id stays
                // 0, so the image background is cleared at the end of init.
                str_line1 = "";
                showImage = false; showBottomLine = false;
            }
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            var ll = linflater.Inflate(Resource.Layout.view_callOptionSimpleItem, this, true) as LinearLayout;
            ll.Orientation = Orientation.Vertical;
            // retrive controls
            line1 = ll.FindViewById<TextView>(Resource.Id.line1);
            line2 = ll.FindViewById<TextView>(Resource.Id.line2);
            img = ll.FindViewById<ImageView>(Resource.Id.img);
            bottomLine = ll.FindViewById(Resource.Id.bottomLineSep);

            Line1 = str_line1;
            ShowImage = showImage;
            ShowBottomLine = showBottomLine;
            // The image resource is applied after visibility, so it is set even when the image is
            // hidden.
            ImgResId = drawable_id;
        }
    }

    /// <summary>
    /// Lets the user pick between booking the call now and scheduling it for a chosen date and
    /// time. The pnl_immediate and pnl_reservation panels are swapped by visibility. IsNow and
    /// SelectedDate hold the choice locally, and persistCall copies them into
    /// CurrentCall.ScheduleDate and persists the call after each user change.
    /// </summary>
    public class CallOptionScheduleItem : LinearLayout
    {
        // controls
        View pnl_immediate;
        /// <summary>
        /// pnl_immediate and pnl_reservation are never both visible after updateNowOrScheduleUI
        /// runs. lbl_validation is hidden again every time the date, time or mode changes.
        /// </summary>
        View pnl_reservation;
        TextView lbl_time;
        TextView lbl_date;
        View bottomLine;
        TextView lbl_schedule;
        TextView lbl_now;
        TextView lbl_validation;


        /// <summary>
        /// Meaningful only when IsNow is false. Its default is DateTime.MinValue until it is set
        /// from the call or from a picker.
        /// </summary>
        public DateTime SelectedDate { get; set; }
        public bool IsNow { get; set; }

        // propeties

        public bool ShowBottomLine
        {
            get
            {
                return bottomLine.Visibility == ViewStates.Visible;
            }
            set
            {
                bottomLine.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }


        /// <summary>
        /// Both constructors leave IsNow true until UpdateUI reads the current call's schedule.
        /// </summary>
        public CallOptionScheduleItem(Context p_context) : base(p_context) { init(p_context, null); }

        public CallOptionScheduleItem(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {
            // now is the default value
            IsNow = true;
            // vertical linear layout
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // The cast works because Inflate with attachToRoot true returns this LinearLayout.
            var ll = linflater.Inflate(Resource.Layout.view_callOptionScheduleItem, this, true) as LinearLayout;
            ll.Orientation = Orientation.Vertical;
            // retrive controls

            pnl_immediate = ll.FindViewById(Resource.Id.pnl_immediate);
            lbl_schedule = ll.FindViewById<TextView>(Resource.Id.lbl_schedule);
            bottomLine = ll.FindViewById(Resource.Id.bottomLineSep);

            pnl_reservation = ll.FindViewById(Resource.Id.pnl_reservation);
            lbl_date = ll.FindViewById<TextView>(Resource.Id.lbl_date);
            lbl_time = ll.FindViewById<TextView>(Resource.Id.lbl_time);
            lbl_now = ll.FindViewById<TextView>(Resource.Id.lbl_now);
            lbl_validation = ll.FindViewById<TextView>(Resource.Id.lbl_validation);

            // update UI
            UpdateUI();
            // connect events, events
            lbl_schedule.Click += onScheduleClick;
            // The date and time handlers are lambdas, so they cannot be detached later; every call
            // to init adds a new subscription.
            lbl_now.Click += onNowClick;
            // The picker opens on today when IsNow is true and on SelectedDate otherwise. The
            // month is reduced by one because Android date pickers count months from zero.
            lbl_date.Click += (object sender, EventArgs e) => { DateTime vSchedule = IsNow ? DateTime.Now : SelectedDate;
                DatePickerDialog dlg = new DatePickerDialog(base.Context,Resource.Style.Dialog_GarteDor_NoTitle, this.onDatePickerCallback, vSchedule.Year, vSchedule.Month - 1, vSchedule.Day);
                DatePicker dp = dlg.DatePicker;
                // Java Date().Time is the current time in epoch milliseconds. The minimum sits one
                // second before it, so earlier days cannot be picked.
                dp.MinDate = new Java.Util.Date().Time - 1000;
                DateTime d = DateTime.Today.AddDays(15);
                // The deprecated Java Date constructor counts years from 1900 and months from
                // zero, which is why 1900 and 1 are subtracted. The result is local midnight 15
                // days ahead, which becomes the last selectable date.
                dp.MaxDate = new Java.Util.Date(d.Year - 1900, d.Month - 1, d.Day).Time;
                dlg.Show();
            };
            // Seeded the same way as the date picker, and shown in 24-hour mode because the last
            // argument is true.
            lbl_time.Click += (object sender, EventArgs e) => { DateTime vSchedule = IsNow ? DateTime.Now : SelectedDate;
                Android.App.Dialog dlg =
       new TimePickerDialog(base.Context, Resource.Style.Dialog_GarteDor_NoTitle, this.onTimePickerCallback,
        vSchedule.Hour,
        vSchedule.Minute,
        true);
                dlg.SetTitle("");
                dlg.Show();
            };
        }

        // reset the UI
        public void UpdateUI()
        {
            // date, time and showing
            if (CurrentCallManager.CurrentCall.ScheduleDate.HasValue)
            {
                // A stored schedule date switches the view to scheduled mode. With no schedule
                // date, SelectedDate keeps whatever value it had before.
                SelectedDate = CurrentCallManager.CurrentCall.ScheduleDate.Value;
                IsNow = false;
            }
            else
            {
                IsNow = true;
            }
            // Labels are refreshed before the panels are swapped. Both steps hide the validation
            // message.
            updateDateTime();
            updateNowOrScheduleUI();
        }

        /// <summary>
        /// Adapts the control to the call time option. Ignored only hides the view and leaves the
        /// current call unchanged. The other three options also clear CurrentCall.ScheduleDate in
        /// memory, without calling persistCall.
        /// </summary>
        public void ApplyCallTimeOption(Core.Model.EnumCallTimeOption p_enum)
        {
            if (p_enum == GarteDor.Core.Model.EnumCallTimeOption.Ignored)
            {
                this.Visibility = ViewStates.Gone;
                return;
            }

            // The control is hidden, and the call is forced to "now" by clearing the schedule.
            if (p_enum == GarteDor.Core.Model.EnumCallTimeOption.NowOnly)
            {
                this.Visibility = ViewStates.Gone;
                CurrentCallManager.CurrentCall.ScheduleDate = null;
                IsNow = true;
                return;
            }

            // Cross-fades to the reservation panel only when it is not already the one on screen,
            // then removes the "now" choice. ScheduleDate stays null until the user picks a date
            // or time, which triggers persistCall.
            if (p_enum == GarteDor.Core.Model.EnumCallTimeOption.ScheduleOnly)
            {
                this.Visibility = ViewStates.Visible;
                // Show only schedule, hide now
                if (pnl_reservation.Visibility == ViewStates.Gone || pnl_immediate.Visibility == ViewStates.Visible)
                {
                    // page crossfading
                    AnimationUtility.CrossfadeViews(pnl_immediate, pnl_reservation, Consts.ShortAnimationDuration);
                }
                lbl_now.Visibility = ViewStates.Gone;
                IsNow = false;
                CurrentCallManager.CurrentCall.ScheduleDate = null;
                return;
            }

            // Both choices are offered. Because ScheduleDate has just been cleared, the following
            // UpdateUI always resets the view to "now".
            if (p_enum == GarteDor.Core.Model.EnumCallTimeOption.NowOrSchedule)
            {
                this.Visibility = ViewStates.Visible;
                lbl_schedule.Visibility = ViewStates.Visible;
                lbl_now.Visibility = ViewStates.Visible;
                CurrentCallManager.CurrentCall.ScheduleDate = null;
                UpdateUI();
                return;
            }
        }

        // changing now option
        void onNowClick(object sender, EventArgs e)
        {
            // Only the mode flips to now. SelectedDate is kept, so switching back to schedule
            // restores the earlier choice unless it is already past.
            IsNow = true;
            updateNowOrScheduleUI();
            persistCall();
        }

        // changing schedule option
        public void onScheduleClick(object sender, EventArgs e)
        {
            // A SelectedDate in the past, including the default MinValue, is moved to the current
            // time before saving. For example, the first switch on a new call shows and stores the
            // current time.
            IsNow = false;
            updateNowOrScheduleUI();
            if (this.SelectedDate < DateTime.Now)
            {
                SelectedDate = DateTime.Now;
                updateDateTime();
            }
            persistCall();
        }

        /// <summary>
        /// Keeps the date part of SelectedDate and replaces the time. For example, a SelectedDate
        /// of 14:30 with 09:05 picked gives the same day at 09:05. If that moment has already
        /// passed, an alert is shown and the value is reset to the current time.
        /// </summary>
        void onTimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            SelectedDate = this.SelectedDate.Date;
            SelectedDate = SelectedDate.Add(new TimeSpan(e.HourOfDay, e.Minute, 0));

            if (SelectedDate < DateTime.Now)
            {
                Android.App.AlertDialog.Builder alertpopup = new Android.App.AlertDialog.Builder(base.Context, Resource.Style.Dialog_GarteDor_NoTitle);
                // The outdated-reservation message is formatted with the rejected date, formatted
                // by MainModule.GetDateForDisplay.
                alertpopup.SetMessage(string.Format(this.Resources.GetString(Resource.String.msg_reservation_outdated), MainModule.GetDateForDisplay(SelectedDate)));
                alertpopup.SetCancelable(true);
                alertpopup.SetPositiveButton(Android.Resource.String.Ok, delegate (object c, DialogClickEventArgs ev) { });
                alertpopup.Show();
                // The alert does not block, so the reset and the persist that follows run straight
                // away, and the stored value is the current time.
                SelectedDate = DateTime.Now;
            }
            updateDateTime();
            persistCall();
        }

        void onDatePickerCallback(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The time of day is captured before SelectedDate is overwritten. For example, with
            // 18:00 selected, picking another day gives that day at 18:00.
            TimeSpan ts = SelectedDate.TimeOfDay;
            SelectedDate = e.Date;
            SelectedDate = this.SelectedDate.Add(ts);
            // This can happen when today is picked with a time that has already passed. The value
            // is then moved to the current time.
            if (SelectedDate < DateTime.Now)
            {
                SelectedDate = DateTime.Now;
            }
            updateDateTime();
            persistCall();
        }

        /// <summary>
        /// Writes placeholder prompts while in "now" mode and the formatted date and time
        /// otherwise. The validation message is cleared first.
        /// </summary>
        void updateDateTime()
        {
            hideValidationMessage();
            string str_time, str_date;
            if (IsNow)
            {
                str_time = "Tape to select time";
                str_date = "tape to select date";
            }
            else
            {
                str_time = SelectedDate.ToString("HH:mm");
                // MMM is a culture-dependent abbreviated month name, so the label follows the
                // device culture.
                str_date = SelectedDate.ToString("dd MMM yyyy");
            }
            lbl_time.Text = str_time;
            lbl_date.Text = str_date;
        }

        // persist in database
        public int persistCall()
        {
            // "Now" is stored as a null ScheduleDate. The result of CurrentCall.Persist() is
            // returned, but the callers in this class ignore it.
            if (IsNow)
            {
                CurrentCallManager.CurrentCall.ScheduleDate = default(DateTime?);
            }
            else
            {
                CurrentCallManager.CurrentCall.ScheduleDate = SelectedDate;
            }
            return CurrentCallManager.CurrentCall.Persist();
        }

        /// <summary>
        /// Swaps the panels instantly, unlike the cross-fade in the ScheduleOnly branch of
        /// ApplyCallTimeOption.
        /// </summary>
        void updateNowOrScheduleUI()
        {
            if (IsNow)
            {
                pnl_reservation.Visibility = ViewStates.Gone;
                pnl_immediate.Visibility = ViewStates.Visible;
            }
            else
            {
                pnl_immediate.Visibility = ViewStates.Gone;
                pnl_reservation.Visibility = ViewStates.Visible;
            }
            hideValidationMessage();
        }

        /// <summary>
        /// The message stays visible until updateDateTime or updateNowOrScheduleUI runs, since both
        /// hide it.
        /// </summary>
        public void ShowValidationMessage(string p_message)
        {
            lbl_validation.Text = p_message;
            lbl_validation.Visibility = ViewStates.Visible;
        }

        public void hideValidationMessage()
        {
            lbl_validation.Text = "";
            lbl_validation.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    /// Two optional buttons for the current call. The animal button toggles CurrentCall.HasAnimal
    /// and saves it through Operations. The language button opens LanguagesDialog and saves the
    /// chosen languages through Operations.
    /// </summary>
    public class CallOptionAnimalAndLanguages : LinearLayout
    {
        // controls
        TextView btn_animal;
        TextView btn_language;
        /// <summary>
        /// Set by UpdateUI. At construction they decide whether click handlers are attached at all.
        /// </summary>
        bool showAnimalOption;
        bool showLanguageOption;

        /// <summary>
        /// The colour for the animal button when no animal is set. Having an animal switches it to
        /// dark green.
        /// </summary>
        Android.Graphics.Color defaultColor = Android.Graphics.Color.DarkGray;

        public CallOptionAnimalAndLanguages(Context p_context) : base(p_context) { init(p_context, null); }

        public CallOptionAnimalAndLanguages(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            var ll = linflater.Inflate(Resource.Layout.view_callOptionAnimalAndLanguages, this, true) as LinearLayout;
            ll.Orientation = Orientation.Vertical;      
            btn_animal = FindViewById<TextView>(Resource.Id.btn_animal);          
            btn_language = FindViewById<TextView>(Resource.Id.btn_language);
            // The layout's initial visibility decides the flags, and handlers are attached only
            // once, here. A later UpdateUI that reveals a button does not attach a handler to it.
            UpdateUI(btn_animal.Visibility == ViewStates.Visible, btn_language.Visibility == ViewStates.Visible);
            this.attachEventForAnimalOption();
            this.attachEventForLanguageOption();
        }

        // update UI
        public void UpdateUI(bool p_show_animal_option, bool p_show_languages_option)
        {
            btn_animal.Visibility = p_show_animal_option ? ViewStates.Visible : ViewStates.Gone;
            btn_language.Visibility = p_show_languages_option ? ViewStates.Visible : ViewStates.Gone;
            this.showAnimalOption = p_show_animal_option;
            this.showLanguageOption = p_show_languages_option;
            // A service change may have cleared the animal and the languages.
            updateAnimalButton();
            // A null Languages array counts as 0. For example, two languages produce "<language
            // label> (2)".
            btn_language.Text = string.Format("{0} ({1})", base.Context.Resources.GetString(Resource.String.language), CurrentCallManager.CurrentCall.Languages?.Length ?? 0);

            // The whole control is removed from the layout when neither option applies.
            if (showAnimalOption || showLanguageOption)
            {
                this.Visibility = ViewStates.Visible;
            }
            else
            {
                this.Visibility = ViewStates.Gone; return;
            }
        }

        void attachEventForAnimalOption()
        {
            if (showAnimalOption)
            {
                btn_animal.SetTextColor(defaultColor);

                updateAnimalButton();

                btn_animal.Click += (object sender, EventArgs e) => {
                    // The flag is flipped and the icon redrawn before saving. When the update
                    // reports 0 or fewer rows, a toast is shown, but the in-memory flag and icon
                    // keep the new value.
                    CurrentCallManager.CurrentCall.HasAnimal = !CurrentCallManager.CurrentCall.HasAnimal;
                    updateAnimalButton();
                    // update animal in database
                    int updated = GarteDor.Core.Business.Operations.UpdateAnimalCallInfo(CurrentCallManager.CurrentCall, CurrentCallManager.CurrentCall.HasAnimal);
                    if (updated <= 0)
                    {
                        Toast.MakeText(base.Context, Resource.String.err_call_animal_update, ToastLength.Short).Show();
                    }
                };
            }       
        }

        void attachEventForLanguageOption()
        {
            if (showLanguageOption)
            {
                string[] langs = CurrentCallManager.CurrentCall.Languages;
                btn_language.Text = string.Format("{0} ({1})", base.Context.Resources.GetString(Resource.String.language), langs == null ? 0 : langs.Length);

                btn_language.Click += (object sender, EventArgs e) =>
                {
                    // The dialog receives onLanguagesChange, which saves the selection and
                    // refreshes the count.
                    Dialogs.LanguagesDialog dlg = new Dialogs.LanguagesDialog(Context, CurrentCallManager.CurrentCall, onLanguagesChange);
                    dlg.Show();
                };
            }
        }

        /// <summary>
        /// In SetCompoundDrawablesWithIntrinsicBounds the arguments are left, top, right and
        /// bottom, and 0 means no drawable. Only the right-hand icon changes.
        /// </summary>
        void updateAnimalButton()
        {
            int id; Android.Graphics.Color col;
            if (CurrentCallManager.CurrentCall.HasAnimal)
            {
                id = Resource.Drawable.animal_yes; col = Android.Graphics.Color.DarkGreen;
            }
            else
            {
                id = Resource.Drawable.animal_no; col = defaultColor;
            }
            btn_animal.SetCompoundDrawablesWithIntrinsicBounds(0, 0, id, 0);
            btn_animal.SetTextColor(col);
        }

        /// <summary>
        /// The label count comes from p_languages_ids and is updated only when the save reports at
        /// least one row. p_languages is not used.
        /// </summary>
        void onLanguagesChange(string[] p_languages_ids, string p_languages)
        {
            int updated = GarteDor.Core.Business.Operations.UpdateLanguagesCallInfo(CurrentCallManager.CurrentCall, p_languages_ids);
            if (updated > 0)
            {
                btn_language.Text = string.Format("{0} ({1})", base.Context.Resources.GetString(Resource.String.language), p_languages_ids.Length);
            }
            else
            {
                Toast.MakeText(Context, Resource.String.err_call_language_update, ToastLength.Short).Show();
            }
            
        }
    }

    /// <summary>
    /// Shows the current call's note, or a placeholder prompt when the call has no note.
    /// </summary>
    public class CallOptionNote : LinearLayout
    {
        // controls
        TextView line2;
        /// <summary>
        /// Both null and empty notes display the press_for_note string resource instead.
        /// </summary>
        public string Line2 { set { if (string.IsNullOrEmpty(value))
                {
                    line2.Text = this.Resources.GetString(Resource.String.press_for_note);
                }
                else
                {
                    line2.Text = value;
                }
            } }

        public CallOptionNote(Context p_context) : base(p_context) { init(p_context, null); }

        public CallOptionNote(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {

           
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            var ll = linflater.Inflate(Resource.Layout.view_callOptionNote, this, true) as LinearLayout;
            ll.Orientation = Orientation.Vertical;
            // retrive controls
            line2 = ll.FindViewById<TextView>(Resource.Id.line2);

        }

        /// <summary>
        /// The note is re-read from CurrentCall each time the view is shown. Hiding it leaves the
        /// label text unchanged.
        /// </summary>
        public void UpdateUI(bool p_show_note)
        {
            if (p_show_note)
            {
                this.Visibility = ViewStates.Visible;
                Line2 = CurrentCallManager.CurrentCall.Note;
            }
            else
            {
                this.Visibility = ViewStates.Gone;
            }
        }
    }

    /// <summary>
    /// A vertical message bar styled once at construction from Cache.AppSettings: the message text,
    /// background colour, text colour and text size. Unlike ToolBar, it contains no AppCompat
    /// Toolbar.
    /// </summary>
    public class ToolBarV2 : LinearLayout
    {
        View view;
        TextView mainSubTitle;
        TextView rightSubTitle;

        public string MainSubTitle { set { mainSubTitle.Text = value; } }
        public string RightSubTitle { set { rightSubTitle.Text = value; } }

        public ToolBarV2(Context p_context) : base(p_context) { init(p_context, null); }

        public ToolBarV2(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
        {
            init(p_context, p_attrs);
        }

        void init(Context p_context, IAttributeSet p_attrs)
        {
            // vertical orientation
            Orientation = Orientation.Vertical;
            var linflater = p_context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            this.view = linflater.Inflate(Resource.Layout.view_toolbar_v2, this, true);

            // vertical orientation
            Orientation = Orientation.Vertical;

            // retrive controls
            mainSubTitle = view.FindViewById<TextView>(Resource.Id.lbl_main);
            rightSubTitle = view.FindViewById<TextView>(Resource.Id.lbl_right);

            // Without cached settings, the labels and background keep the layout's defaults.
            if(GarteDor.Core.Model.Cache.AppSettings != null)
            {
                mainSubTitle.Text = GarteDor.Core.Model.Cache.AppSettings.Message;

                var bgcol = GarteDor.Core.Model.Cache.AppSettings.MessageBgColor;
                if (!string.IsNullOrEmpty(bgcol))
                {
                    // view is this bar itself, because attachToRoot is true, so the whole bar gets
                    // the background colour.
                    view.SetBackgroundColor(Android.Graphics.Color.ParseColor(bgcol));
                }

                var forecol = GarteDor.Core.Model.Cache.AppSettings.MessageForeColor;
                if (!string.IsNullOrEmpty(forecol))
                {
                    // The same foreground colour is applied to both labels.
                    mainSubTitle.SetTextColor(Android.Graphics.Color.ParseColor(forecol));
                    rightSubTitle.SetTextColor(Android.Graphics.Color.ParseColor(forecol));
                }

                // Any exception while reading or applying the size is swallowed, and the layout's
                // default size stays. A size of 0 or less is likewise left unapplied.
                try
                {
                    var size = GarteDor.Core.Model.Cache.AppSettings.MessageSize;
                    if(size > 0)
                    {
                        mainSubTitle.SetTextSize(ComplexUnitType.Sp, size);
                        rightSubTitle.SetTextSize(ComplexUnitType.Sp, size);
                    }
                }
                catch
                {

                }
            }

        }
    }
}
