/*
 * Lets the user pick a vehicle type, a vehicle of that type and fuel options for a CallItem, then
 * saves them onto the call. SetupUI builds one radio button per type from
 * Operations.GetDataForVehicleSelectDialog and preselects the saved type and vehicle. Checking a
 * type reloads the vehicle list into a new MyAdapter and redraws the option checkboxes for it.
 * ActionSave takes the chosen vehicle from that adapter and the flags from the visible checkboxes,
 * writes them to the call and persists it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Droid.Common.Utility;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    public class VehicleSelectDialog : BaseDialog
    {
        /// <summary>
        /// Invoked with no arguments after a save that passes validation, just before the dialog
        /// closes.
        /// </summary>
        Action callback;
        /// <summary>
        /// The call being edited: its fields drive the preselection and are overwritten on save.
        /// </summary>
        CallItem call;
        TextView lbl_error;

        RecyclerView recyclerView;
        /// <summary>
        /// Stays null until a type is checked; each type change replaces it.
        /// </summary>
        MyAdapter adapter;

        public VehicleSelectDialog(Context p_context, CallItem p_call, Action p_callback) :
            base(p_context, Resource.Layout.dialog_vehicle_select)
        {
            callback = p_callback;
            call = p_call;
        }

        public VehicleSelectDialog(Context p_context, int p_theme, CallItem p_call, Action p_callback) :
            base(p_context, p_theme, Resource.Layout.dialog_vehicle_select)
        {
            callback = p_callback;
            call = p_call;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.select_vehilce_types);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Context));

            VehicleSelectDialogData data = Operations.GetDataForVehicleSelectDialog(call, Locale.Default.Language);
            // With no data nothing is listed, and the apply and cancel buttons get no handlers.
            if (data != null)
            {
                List<VehicleType> types = data.VehicleTypes;
                RadioButton rb;
                LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                RadioGroup group = FindViewById<RadioGroup>(Resource.Id.rb_vehicle_types);
                bool selected = false;

                foreach (VehicleType vt in types)
                {
                    rb = createVehicleTypeControl(inflater, group, vt.Name, vt.Id);
                    // Only the first type matching the saved vehicle's type is checked, even if
                    // ids repeat; with no saved vehicle none is.
                    if (!selected && data.SelectedVehicle != null && data.SelectedVehicle.TypeId == vt.Id)
                    {
                        // Setting Checked raises CheckedChange, so ActionVehicleTypeChanged has
                        // already installed this type's list with its first vehicle selected. The
                        // adapter built next replaces it with data.Vehicles and selects the call's
                        // saved vehicle.
                        rb.Checked = true;
                        selected = true;

                        adapter = new MyAdapter(data.Vehicles);
                        // This method takes a vehicle id, not a position; an id not in the list
                        // selects the first row.
                        adapter.SetSelectedPosition(call.VehicleConfigurationID);
                        recyclerView.SetAdapter(adapter);

                        // Options here come from the saved type itself, not from the per-service
                        // lookup used on a later type change.
                        renderCheckBoxes(vt);
                    }
                }

                FindViewById(Resource.Id.btn_apply).Click += ActionSave;
                FindViewById(Resource.Id.btn_cancel).Click += ActionCancel;
            }
        }

        /// <summary>
        /// Also fires for the button being unchecked when another is picked; only the newly checked
        /// one is handled.
        /// </summary>
        void ActionVehicleTypeChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)    //current control is checked!
            {
                RadioButton rb = (RadioButton)sender;
                // The radio button's Id holds the vehicle type id set in createVehicleTypeControl.
                List<VehicleConfiguration> vehicles = loadSelectedVehicleDescriptions(rb.Id);

                //load listview
                adapter = new MyAdapter(vehicles);
                // A newly checked type always starts on its first vehicle. With an empty list,
                // position 0 is out of range, so GetSelectedVehicle returns null and save shows
                // the select-item toast.
                adapter.SetSelectedPosition(0);
                recyclerView.SetAdapter(adapter);

                //load options
                if (vehicles.Count > 0)
                {
                    // Options are looked up for the call's service and the type of the first
                    // vehicle in the list.
                    VehicleType type = Operations.GetOptionsOnServiceVehicleType(call.ServiceId, vehicles[0].TypeId);
                    renderCheckBoxes(type);
                }
            }
        }

        void ActionSave(object sender, EventArgs e)
        {
            // With no type chosen yet there is no adapter, and so no vehicle.
            VehicleConfiguration vc = adapter?.GetSelectedVehicle();
            int count = 0;

            if (vc != null)
            {
                View v = FindViewById(Resource.Id.pnl_check);
                if (v.Visibility != ViewStates.Visible)
                {
                    // Flags are tri-state: 1 for checked, 0 for shown but unchecked, and -1 for
                    // not offered. With the panel hidden all three become -1, and count is set to
                    // 3 so the check below passes.
                    call.IsElectric = call.IsHybrid = call.IsGaz = -1;
                    count = 3;
                }
                else
                {
                    CheckBox chk_hybrid = FindViewById<CheckBox>(Resource.Id.chk_hybrid);
                    CheckBox chk_electric = FindViewById<CheckBox>(Resource.Id.chk_electric);
                    CheckBox chk_gaz = FindViewById<CheckBox>(Resource.Id.chk_gaz);

                    // Each flag comes only from a visible box, and a hidden box gives -1 whatever
                    // its checked state. For example, with gaz and electric shown and only
                    // electric ticked, the result is IsGaz 0, IsHybrid -1, IsElectric 1 and count
                    // 1.
                    if (chk_gaz.Visibility == ViewStates.Visible)
                    {
                        if (chk_gaz.Checked)
                        {
                            count++;
                        }
                        call.IsGaz = chk_gaz.Checked ? 1 : 0;
                    }
                    else
                    {
                        call.IsGaz = -1;
                    }
                    if (chk_hybrid.Visibility == ViewStates.Visible)
                    {
                        if (chk_hybrid.Checked)
                        {
                            count++;
                        }
                        call.IsHybrid = chk_hybrid.Checked ? 1 : 0;
                    }
                    else
                    {
                        call.IsHybrid = -1;
                    }
                    if (chk_electric.Visibility == ViewStates.Visible)
                    {
                        if (chk_electric.Checked)
                        {
                            count++;
                        }
                        call.IsElectric = chk_electric.Checked ? 1 : 0;
                    }
                    else
                    {
                        call.IsElectric = -1;
                    }
                }

                call.VehicleConfigurationID = vc.Id;
                call.VehicleTypeID = vc.TypeId;
                // The call is persisted before the count check. A choice rejected below is
                // therefore still saved on the call, while the dialog stays open showing the
                // error.
                call.Persist();

                // Zero means options were offered but none was ticked.
                if (count == 0)
                {
                    showError(Resource.String.err_validation_vehile_nature);
                    return;
                }

                if (callback != null)
                {
                    callback.Invoke();
                }

                Dismiss();
            }
            else
            {
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.err_select_item), ToastLength.Long).Show();
            }
        }

        void ActionCancel(object sender, EventArgs e)
        {
            Dismiss();
        }

        private RadioButton createVehicleTypeControl(LayoutInflater p_inflater, RadioGroup p_group, string p_type, int p_type_id)
        {
            // Inflating with attachToRoot false returns the button itself rather than the group,
            // so the cast holds; the button is added to the group below.
            RadioButton rb = (RadioButton)p_inflater.Inflate(Resource.Layout.view_radiobutton, p_group, false);
            // Padding values are in pixels.
            rb.SetPadding(0, 25, 0, 25);
            rb.Text = p_type;
            // Using the type id as the view id lets ActionVehicleTypeChanged recover the type from
            // the sender.
            rb.Id = p_type_id;
            rb.CheckedChange += ActionVehicleTypeChanged;

            p_group.AddView(rb);

            return rb;
        }

        private List<VehicleConfiguration> loadSelectedVehicleDescriptions(int p_selected_vehicle_type_id)
        {
            return Operations.GetVehiclesOfType(p_selected_vehicle_type_id, call.ServiceId, Locale.Default.Language);
        }

        private void renderCheckBoxes(VehicleType v)
        {
            View vg = FindViewById(Resource.Id.pnl_check);

            if (v != null)
            {
                // The panel is shown when at least one option is offered; a null type hides it.
                vg.Visibility = (v.ShowElectric || v.ShowHybrid || v.ShowGaz) ? ViewStates.Visible : ViewStates.Gone;

                CheckBox chk_hybrid = FindViewById<CheckBox>(Resource.Id.chk_hybrid);
                CheckBox chk_electric = FindViewById<CheckBox>(Resource.Id.chk_electric);
                CheckBox chk_gaz = FindViewById<CheckBox>(Resource.Id.chk_gaz);

                chk_gaz.Visibility = v.ShowGaz ? ViewStates.Visible : ViewStates.Gone;
                chk_electric.Visibility = v.ShowElectric ? ViewStates.Visible : ViewStates.Gone;
                chk_hybrid.Visibility = v.ShowHybrid ? ViewStates.Visible : ViewStates.Gone;

                if (chk_gaz.Visibility == ViewStates.Visible)
                {
                    // A box starts checked when its flag is 1 or -1, so an option never set before
                    // is ticked by default; only 0 leaves it clear.
                    chk_gaz.Checked = call.IsGaz == 1 || call.IsGaz == -1;
                }
                if (chk_hybrid.Visibility == ViewStates.Visible)
                {
                    chk_hybrid.Checked = call.IsHybrid == 1 || call.IsHybrid == -1;
                }
                if (chk_electric.Visibility == ViewStates.Visible)
                {
                    chk_electric.Checked = call.IsElectric == 1 || call.IsElectric == -1;
                }
            }
            else
            {
                vg.Visibility = ViewStates.Gone;
            }
        }

        //------------------------------------- error control
        void showError(int resId)
        {
            // The label is looked up on first use and cached in lbl_error.
            if (lbl_error == null)
            {
                lbl_error = FindViewById<TextView>(Resource.Id.lbl_error);
            }

            lbl_error.SetText(resId);
            AnimationUtility.FadeInView(lbl_error, ViewStates.Visible);
        }

        void hideError()
        {
            if (lbl_error == null)
            {
                lbl_error = FindViewById<TextView>(Resource.Id.lbl_error);
            }

            // Clears and fades out the label only when it is currently visible.
            if (lbl_error.Visibility == ViewStates.Visible)
            {
                lbl_error.Text = "";
                AnimationUtility.FadeInView(lbl_error, ViewStates.Gone);
            }
        }

        /// <summary>
        /// Single-choice list of vehicle configurations. selectedPosition is an index into
        /// Vehicles, with -1 meaning nothing is selected.
        /// </summary>
        public class MyAdapter : RecyclerView.Adapter
        {
            public List<VehicleConfiguration> Vehicles { get; private set; }
            int selectedPosition;

            public MyAdapter(List<VehicleConfiguration> p_data)
            {
                Vehicles = p_data;
                selectedPosition = -1;
            }

            public override int ItemCount
            {
                get
                {
                    return Vehicles.Count;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var myHolder = holder as MyView;
                // Each bind writes the row position into the view's Tag, so a click reports the
                // row's current position even after the holder is reused.
                myHolder.SetValue(Vehicles[position].Name, position == selectedPosition, position);
                // The click handler is attached once per holder rather than on every bind, so
                // recycled views do not stack handlers.
                if (!myHolder.EventAttached)
                {
                    myHolder.MainView.Click += delegate (object sender, EventArgs e)
                    {
                        int pos = (int)(sender as View).Tag;
                        if (selectedPosition != pos)
                        {
                            int lastSelectedPosition = selectedPosition;
                            selectedPosition = pos;
                            // Rows are redrawn only when there was a previous selection; starting
                            // from -1, the new position is recorded but no row is refreshed.
                            if (lastSelectedPosition != -1)
                            {
                                NotifyItemChanged(lastSelectedPosition);
                                NotifyItemChanged(selectedPosition);
                            }
                        }
                    };
                    myHolder.EventAttached = true;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_radio, parent, false);

                return new MyView(itemView);
            }

            /// <summary>
            /// Returns null when nothing is selected or the index is past the end, such as position
            /// 0 in an empty list.
            /// </summary>
            public VehicleConfiguration GetSelectedVehicle()
            {
                if (selectedPosition == -1 || selectedPosition >= Vehicles.Count)
                {
                    return null;
                }

                return Vehicles[selectedPosition];
            }

            /// <summary>
            /// With vehicle ids 7, 12 and 30, an id of 12 gives position 1. An id of 99 falls back
            /// to position 0, which is out of range only when the list is empty.
            /// </summary>
            public void SetSelectedPosition(int p_vehicle_id)
            {
                int i = 0;
                foreach (VehicleConfiguration vc in Vehicles)
                {
                    if (vc.Id == p_vehicle_id)
                    {
                        selectedPosition = i;
                        return;
                    }

                    i++;
                }

                selectedPosition = 0;
            }

            public class MyView : RecyclerView.ViewHolder
            {
                public View MainView { get; private set; }
                public AppCompatRadioButton Radio { get; private set; }
                public TextView Text { get; private set; }
                /// <summary>
                /// Set by the adapter once the click handler is attached to MainView.
                /// </summary>
                public bool EventAttached;

                public MyView(View view) : base(view)
                {
                    MainView = view;
                    Text = view.FindViewById<TextView>(Resource.Id.txt);
                    Radio = view.FindViewById<AppCompatRadioButton>(Resource.Id.radio);

                    EventAttached = false;
                }

                /// <summary>
                /// The position is stored boxed in Tag and cast back to int by the click handler.
                /// </summary>
                public void SetValue(string p_name, bool p_checked, int p_position)
                {
                    Text.Text = p_name;
                    Radio.Checked = p_checked;
                    MainView.Tag = p_position;
                }
            }
        }
    }
}
