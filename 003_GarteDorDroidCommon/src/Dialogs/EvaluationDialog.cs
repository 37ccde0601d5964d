/*
 * Lets the user rate a reservation on several criteria and submits the ratings with
 * SetEvaluationOnReservation. SetupUI builds one row per entry of the rate_titles resource array,
 * each starting at rating 0. MyAdapter writes rating-bar changes back into those RowData objects.
 * On send, the ratings are read from adapter.Data in row order, the form crossfades to a progress
 * view, and the request starts with the session id, reservation id and device language. The
 * completion handler restores the form and shows the server's message; only on success does it
 * call back and close.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Utility;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Android.Widget.RatingBar;

namespace GarteDor.Droid.Common.Dialogs
{
    public class EvaluationDialog : BaseDialog
    {
        private Activity activity;

        private View loadingArea;
        private View mainArea;
        private RecyclerView recyclerView;
        private MyAdapter adapter;

        private Action<Task<SetEvaluationOnReservationResponse>> callback;        
        /// <summary>
        /// The reservation id is sent with the evaluation. The string constructors parse it with
        /// new Guid, which throws FormatException for text that is not a GUID, so a bad id fails at
        /// construction.
        /// </summary>
        private Guid reservationUID;

        public EvaluationDialog(Context p_context, Guid p_reservation_uid, Action<Task<SetEvaluationOnReservationResponse>> p_callback) : base(p_context, Resource.Layout.dialog_evaluation)
        {
            callback = p_callback;
            // The cast throws InvalidCastException unless the context is an Activity; the activity
            // is needed for resources, UI-thread dispatch and session handling.
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }

        public EvaluationDialog(Context p_context, string p_reservation_uid, Action<Task<SetEvaluationOnReservationResponse>> p_callback) : base(p_context, Resource.Layout.dialog_evaluation)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            reservationUID = new Guid(p_reservation_uid);
        }

        public EvaluationDialog(Context p_context, int p_theme, Guid p_reservation_uid, Action<Task<SetEvaluationOnReservationResponse>> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_evaluation)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            reservationUID = p_reservation_uid;
        }

        public EvaluationDialog(Context p_context, int p_theme, String p_reservation_uid, Action<Task<SetEvaluationOnReservationResponse>> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_evaluation)
        {
            callback = p_callback;
            activity = (Activity)p_context;
            reservationUID = new Guid(p_reservation_uid);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.dlg_title_rate);

            base.OnCreate(savedInstanceState);

            loadingArea = FindViewById(Resource.Id.progress);
            mainArea = FindViewById(Resource.Id.main_area);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_send).Click += delegate
            {
                sendEvaluation();
            };

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            // Rows are laid out in a single vertical, non-reversed list.
            recyclerView.SetLayoutManager(new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false));

            List<RowData> lst = new List<RowData>();
            String[] titles = activity.Resources.GetStringArray(Resource.Array.rate_titles);
            String[] descriptions = activity.Resources.GetStringArray(Resource.Array.rate_descriptions);
            // Titles drive the row count, so rate_descriptions must have at least as many entries
            // or descriptions[i] throws IndexOutOfRangeException. For example, three titles give
            // three rows, each with Rate 0.
            for (int i = 0; i < titles.Length; i++)
            {
                RowData rd = new RowData(titles[i], descriptions[i], 0);
                lst.Add(rd);
            }

            // The adapter keeps this very list, so ratings changed in the rows are read back from
            // adapter.Data when sending.
            adapter = new MyAdapter(lst);
            recyclerView.SetAdapter(adapter);
        }

        private bool sendEvaluation()
        {
            AnimationUtility.CrossfadeViews(mainArea, loadingArea, Consts.ShortAnimationDuration);
            try
            {
                BasePreferences pref = new BasePreferences(Context);
                String sessionUid = pref.GetSessionUID();

                // Ratings are sent in row order, which is the order of rate_titles. Rows rated 4,
                // untouched and 5 produce [4, 0, 5].
                List<int> rates = new List<int>();
                foreach(RowData row in adapter.Data)
                {
                    rates.Add(row.Rate);
                }

                // new Guid throws if the stored session id is missing or malformed; the catch then
                // restores the form and says nothing was sent.
                new SetEvaluationOnReservation(new Guid(sessionUid), reservationUID, Locale.Default.Language, rates.ToArray()).Start(null, OnSetEvaluationComplete);
                return true;
            }
            catch
            {
                // Restores the form and shows a generic toast when building or starting the
                // request throws, such as the Guid parse described above.
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_invalid_operation), ToastLength.Short).Show();
                return false;
            }
        }

        private void OnSetEvaluationComplete(Task<SetEvaluationOnReservationResponse> p_task)
        {
            activity.RunOnUiThread(delegate ()
            {
                AnimationUtility.CrossfadeViews(loadingArea, mainArea, Consts.ShortAnimationDuration);

                if (p_task == null || p_task.IsFaulted || p_task.Result == null)
                {
                    Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_internal_error), ToastLength.Short).Show();
                    return;
                }

                var result = p_task.Result;
                switch (result.Status)
                {
                    // On an error message the dialog stays open with its ratings intact, so the
                    // user can send again.
                    case EnumSetEvaluationOnReservation.ErrorMessage:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();
                        break;

                    // Only success reaches the caller's callback, and only after the message is
                    // shown; errors and invalid sessions never call it.
                    case EnumSetEvaluationOnReservation.OK:
                        Toast.MakeText(Context, result.Message, ToastLength.Short).Show();

                        if (callback != null)
                            callback(p_task);

                        Dismiss();
                        break;

                    // A session problem goes to shared handling, and the dialog is not dismissed
                    // here.
                    case EnumSetEvaluationOnReservation.InvalidSession:
                        MainModule.ProcessInvalidSession(activity, result.Message);
                        break;
                }
            });
        }

        /// <summary>
        /// Holds one criterion: Title and Description are fixed at construction, and Rate is the
        /// only value the rating bar changes.
        /// </summary>
        public class RowData
        {
            public String Title { get; private set; }
            public String Description { get; private set; }            
            public int Rate { get; set; }

            public RowData(String p_title, String p_description, int p_rate)
            {
                Title = p_title;
                Description = p_description;
                Rate = p_rate;
            }
        }

        /// <summary>
        /// Binds RowData rows to row_rate_driver views. Data is the list given to the constructor,
        /// so changes made here are visible to the dialog.
        /// </summary>
        public class MyAdapter : RecyclerView.Adapter
        {
            public List<RowData> Data { get; private set; }

            public MyAdapter(List<RowData> p_data)
            {
                Data = p_data;
            }
            
            public override int ItemCount
            {
                get
                {
                    return Data.Count;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                MyView myHolder = holder as MyView;
                myHolder.Title.Text = Data[position].Title;
                myHolder.Description.Text = Data[position].Description;
                myHolder.Rate.Rating = Data[position].Rate;
                // The tag stores the index of the row this holder now shows. Holders are recycled,
                // so the listener reads the tag when the rating changes instead of relying on the
                // position from the bind that attached it.
                myHolder.Rate.Tag = position;


                // EventAttached gives each holder a single listener, even though OnBindViewHolder
                // runs again every time the holder is recycled.
                if (!myHolder.EventAttached)
                {
                    myHolder.Rate.RatingBarChange += (sender, e) =>
                    {
                        RatingBar rb = sender as RatingBar;
                        position = (int)rb.Tag;
                        // The float rating is truncated to an int, so 3.5 stars is stored as 3.
                        Data[position].Rate = (Int32)rb.Rating;
                    };

                    myHolder.EventAttached = true;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // attachToRoot is false because the RecyclerView adds the row view to the parent
                // itself.
                return new MyView(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_rate_driver, parent, false));
            }

            public class MyView : RecyclerView.ViewHolder
            {
                /// <summary>
                /// Set once the rating listener is attached, so rebinding does not stack further
                /// handlers.
                /// </summary>
                public bool EventAttached;
                public View MainView { get; private set; }
                public TextView Title { get; private set; }
                public TextView Description { get; private set; }
                public RatingBar Rate { get; private set; }

                public MyView(View view) : base(view)
                {
                    MainView = view;
                    Title = view.FindViewById<TextView>(Resource.Id.lbl_title);
                    Description = view.FindViewById<TextView>(Resource.Id.lbl_description);
                    Rate = view.FindViewById<RatingBar>(Resource.Id.rating);

                    EventAttached = false;
                }
            }
        }
    }
}
