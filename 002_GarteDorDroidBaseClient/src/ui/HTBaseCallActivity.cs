/*
 * Drives the main ride-request screen: after inflation it wires the call-options fragment, the
 * services navigation fragment and the map fragment to this activity, then gathers the pickup and
 * drop addresses picked on the map or in the address dialog into the shared
 * CurrentCallManager.CurrentCall. A new pickup is turned into text with the Android Geocoder,
 * stored through Operations, and triggers a server request for nearby vehicles.
 * OnAvailableVehiclesComplete then draws those vehicles or reacts to a new service URL, an invalid
 * session or an error. Selecting a service reloads ServiceInfoForCall and refreshes both
 * fragments. ActionCall copies device, source and destination coordinates into the call, persists
 * it and asks for confirmation. The fragment and toolbar fields are assigned only in
 * AfterInflateComplete, so every handler that uses them depends on it having run.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using GarteDor.Core.Common.Data;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using GarteDor.Core.Business;
using GarteDor.Droid.BaseClient.Fragments;
using GarteDor.Droid.BaseClient.Utility;
using GarteDor.Droid.Common;
using GarteDor.Droid.Common.Dialogs;
using GarteDor.Droid.Common.Fragments;
using GarteDor.Droid.Common.Utility;
using GarteDor.Droid.Common.UI;
using GarteDor.Droid.Common.Views;
using Android.Gms.Maps.Model;
using Java.Util;
using System.Text;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Locations;
using System.Threading.Tasks;
using GarteDor.Droid.Common.Utility.TouchableWrapper;

namespace GarteDor.Droid.BaseClient.ui
{
    /// <summary>
    /// Abstract base for the call screen; the activity itself is handed to its fragments as
    /// map-action, call-options, vehicle and service listener, so their callbacks all arrive here.
    /// </summary>
    public abstract class HTBaseCallActivity : BaseCallActivity, IOnMapReady, IMapActions, ICallOptions, IApplicationDataListener, IAvailableVehicles, IServiceChangeListener, TouchableWrapper.IUpdateMapAfterUserInteraction
    {
		
        /// <summary>
        /// Looked up through the framework FragmentManager, while the other two fragments come from
        /// SupportFragmentManager.
        /// </summary>
        CallOptionsFragment fragmentCallOption;
        ServicesNavigationFragment fragmentServicesNav;
        ServiceMapFragment fragmentServiceMap;
        
        /// <summary>
        /// Behavior of the bottom_sheet view that holds the call options; set up in
        /// AfterInflateComplete and toggled by OnAction and OnBackPressed.
        /// </summary>
        BottomSheetBehavior mBottomSheetBehavior;

        // components

        ToolBarV2 toolbar;

        // Constants

        private static int doublePressForBack = 2000;

        /// <summary>
        /// Reports only the collapsed state to the map fragment, which resets its call-options
        /// button with false; sliding is ignored.
        /// </summary>
        public class MyBottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
        {
            ServiceMapFragment serviceCall;

            public MyBottomSheetCallback(ServiceMapFragment p_service_call)
            {
                this.serviceCall = p_service_call;
            }

            public override void OnSlide(View bottomSheet, float slideOffset)
            {
                
            }

            public override void OnStateChanged(View bottomSheet, int newState)
            {
                if (newState == BottomSheetBehavior.StateCollapsed)
                {
                    serviceCall.UpdateCallOptionsButtonState(false);

                }
            }
        };

        // Core -----------------------------------------------------------

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Needs fragmentServicesNav, fragmentServiceMap and fragmentCallOption, which are
            // assigned only in AfterInflateComplete.
            loadServiceRelatedData(CurrentCallManager.ServiceInfoForCall.Id);
        }

        protected override void OnResume() {
            base.OnResume();
        }

        /// <summary>
        /// Time of the last Back press that reached the exit check; it starts at 0, so the first
        /// press is always far outside the window.
        /// </summary>
        long timeMillis;
        public override void OnBackPressed() {
            // An expanded sheet is collapsed first, and only a Back press with the sheet not
            // expanded counts toward leaving.
            if (mBottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
            {
                mBottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
            }
            else
            {
                long currentTimeMillis = Java.Lang.JavaSystem.CurrentTimeMillis();
        
                // Two counted presses within 2000 ms exit. For example, presses at 10000 and 11500
                // ms differ by 1500, so Finish runs; presses at 10000 and 12500 differ by 2500, so
                // only the timestamp moves.
                if ((currentTimeMillis - timeMillis) <= doublePressForBack)
                {
                    Finish();
                }
        
                timeMillis = currentTimeMillis;
                
                // The hint toast appears on every counted press, including the one that calls
                // Finish.
                Toast.MakeText(this, Resource.String.back_again_exit, ToastLength.Short).Show();
            }

        }

        /// <summary>
        /// Starts InitActivity from the given context and finishes that context when it is an
        /// activity; it returns true in every case.
        /// </summary>
        public override bool StartHomeActivity(Context p_context, bool p_cause_error) {
            p_context.StartActivity(typeof(ui.InitActivity));
            if (p_context is Activity) {
                ((Activity)p_context).Finish();
            }
            return true;
        }

        protected override bool CheckGPS()
        {
            // The callback handed to the GPS check opens the dashboard with a left-in, right-out
            // animation and reports true.
            return Common.MainModule.CheckIfGpsActivated(this, (p_context, ig) =>
            {
                StartDashboardActivity(this, true, true, Resource.Animation.in_from_left, Resource.Animation.out_to_right);
                return true;
            });
        }

        protected override void StartDashboardActivity(Activity p_activity, bool p_finish_invoker, bool p_apply_anim, int p_anim_enter, int p_anim_exit) {
            // p_finish_invoker is not passed on; Show always receives false in that position.
            HTDashboardActivity.Show(p_activity, false, p_apply_anim, p_anim_enter, p_anim_exit);
        }

        // BaseCallActivity
        protected override int GetActivityLayoutId() {
            return Resource.Layout.activity_call;
        }
        
		// BaseCallActivity
        protected override string GetApplicationId() {
            return HTConsts.ApplicationID;
        }

        // BaseCallActivity
        protected override void AfterInflateComplete() {
            // Kept so updateServerMessage can write the service name into the toolbar.
            toolbar = FindViewById<ToolBarV2>(Resource.Id.toolbar2);

            this.fragmentCallOption = this.FragmentManager.FindFragmentById<CallOptionsFragment>(Resource.Id.frgCallOption);
            // This activity receives the fragment's map actions, vehicle queries and the vehicle,
            // payment and note dialogs.
            fragmentCallOption.MapAction = this;
            fragmentCallOption.AvailableVehiclesInterface = this;
            fragmentCallOption.CallOptionsInterface = this;

            this.fragmentServicesNav = SupportFragmentManager.FindFragmentById(Resource.Id.frgServices) as ServicesNavigationFragment;
            this.fragmentServiceMap = SupportFragmentManager.FindFragmentById(Resource.Id.frgServiceCall) as ServiceMapFragment;

            // The activity fills all four listener parameters of InitMap.
            this.fragmentServiceMap.InitMap(this, this, this, this);

            View bottomSheet = FindViewById(Resource.Id.bottom_sheet);
            mBottomSheetBehavior = BottomSheetBehavior.From(bottomSheet);
            // With a peek height of 0 the collapsed sheet takes no space, so the options panel is
            // either open or hidden.
            mBottomSheetBehavior.PeekHeight = 0;
            // Any collapse, whether from Back or from the AddressesCollapsed action, resets the
            // map fragment's options button through this callback.
            mBottomSheetBehavior.SetBottomSheetCallback(new MyBottomSheetCallback(fragmentServiceMap));

            // Shows the current service name as soon as the toolbar is found.
            updateServerMessage();
        }

        // BaseCallActivity
        protected override void OnDriverNoteChanged(string p_note) {
            // The note goes to both fragments so the options panel and the map show the same text.
            fragmentCallOption.OnDriverNoteChanged(p_note);
            fragmentServiceMap.NoteForDriver = p_note;
        }

        // Call -----------------------------------------------------------
        protected override void ActionCall(object sender, EventArgs e) {

            // A missing pickup opens the address dialog on the source field instead of calling;
            // ActionEstimate passes true as the first argument where this passes false.
            if (string.IsNullOrEmpty(fragmentServiceMap.SourceAddress)) {
                ShowAddressDialog(
                    false,
                    HTConsts.ApplicationID,
                    EnumAddressType.Source,
                    OnAddressSelectedFromDialog);

                return;
            } else if (CurrentCallManager.ServiceInfoForCall.DestinationIsRequired == EnumServiceNeedDestination.YesRequired && string.IsNullOrEmpty(fragmentServiceMap.DestinationAddress)) {
                ShowAddressDialog(
                    false,
                    HTConsts.ApplicationID,
                    EnumAddressType.Destination,
                    OnAddressSelectedFromDialog);
                return;
            }

            CallItem l_call = CurrentCallManager.CurrentCall;

            // With no device fix the call carries -1 for latitude and longitude, and accuracy and
            // speed keep their previous values.
            if (lastKnownLocation != null) {
                l_call.DeviceLat = lastKnownLocation.Latitude;
                l_call.DeviceLon = lastKnownLocation.Longitude;
                l_call.DeviceAccuracy = lastKnownLocation.Accuracy;
                l_call.DeviceSpeed = lastKnownLocation.Speed;
            } else {
                l_call.DeviceLat = -1;
                l_call.DeviceLon = -1;
            }

            l_call.SrcAddress = fragmentServiceMap.SourceAddress;
            if (fragmentServiceMap.SourceLocation != null) {
                l_call.SrcLat = fragmentServiceMap.SourceLocation.Latitude;
                l_call.SrcLon = fragmentServiceMap.SourceLocation.Longitude;
            } else {
                // -1 marks a point without coordinates, the same convention that Operations
                // updates use below.
                l_call.SrcLat = l_call.SrcLon = -1;
            }

            // SkipIt services never send a destination: the address is emptied and the coordinates
            // set to -1 even when the map holds one.
            if (CurrentCallManager.ServiceInfoForCall.DestinationIsRequired != EnumServiceNeedDestination.SkipIt) {
                l_call.DstAddress = fragmentServiceMap.DestinationAddress;
                if (fragmentServiceMap.DestinationLocation != null) {
                    l_call.DstLat = fragmentServiceMap.DestinationLocation.Latitude;
                    l_call.DstLon = fragmentServiceMap.DestinationLocation.Longitude;
                } else {
                    l_call.DstLat = l_call.DstLon = -1;
                }
            } else {
                l_call.DstLat = l_call.DstLon = -1;
                l_call.DstAddress = "";
            }
            // The call is stored with these values before confirmAndCall runs.
            l_call.Persist();

            confirmAndCall();
        }

        /// <summary>
        /// Fills the call the way ActionCall does, but it requires both addresses whatever the
        /// service's destination rule, skips accuracy and speed, and does not persist; it ends by
        /// opening the address dialog with type None and the estimate flag set.
        /// </summary>
        protected override void ActionEstimate(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(fragmentServiceMap.SourceAddress)) {
                ShowAddressDialog(
                    true,
                    HTConsts.ApplicationID,
                    EnumAddressType.Source,
                    OnAddressSelectedFromDialog);
                return;
            } else if (string.IsNullOrEmpty(fragmentServiceMap.DestinationAddress)) {
                ShowAddressDialog(
                    true,
                    HTConsts.ApplicationID,
                    EnumAddressType.Destination,
                    OnAddressSelectedFromDialog);
                return;
            }

            CallItem l_call = CurrentCallManager.CurrentCall;

            if (lastKnownLocation != null) {
                l_call.DeviceLat = lastKnownLocation.Latitude;
                l_call.DeviceLon = lastKnownLocation.Longitude;
            } else {
                l_call.DeviceLat = -1;
                l_call.DeviceLon = -1;
            }

            l_call.SrcAddress = fragmentServiceMap.SourceAddress;
            if (fragmentServiceMap.SourceLocation != null) {
                l_call.SrcLat = fragmentServiceMap.SourceLocation.Latitude;
                l_call.SrcLon = fragmentServiceMap.SourceLocation.Longitude;
            } else {
                l_call.SrcLat = l_call.SrcLon = -1;
            }

            if (CurrentCallManager.ServiceInfoForCall.DestinationIsRequired != EnumServiceNeedDestination.SkipIt) {
                l_call.DstAddress = fragmentServiceMap.DestinationAddress;
                if (fragmentServiceMap.DestinationLocation != null) {
                    l_call.DstLat = fragmentServiceMap.DestinationLocation.Latitude;
                    l_call.DstLon = fragmentServiceMap.DestinationLocation.Longitude;
                } else {
                    l_call.DstLat = l_call.DstLon = -1;
                }
            } else {
                l_call.DstLat = l_call.DstLon = -1;
                l_call.DstAddress = "";
            }

            // show estimate screen
            ShowAddressDialog(
                true,
                HTConsts.ApplicationID,
                EnumAddressType.None,
                OnAddressSelectedFromDialog);
        }

        /// <summary>
        /// Copies each picker into the map's custom marker. A valid pickup also runs
        /// OnPickupChanged with the camera recentred. An invalid pickup only clears the marker, and
        /// an invalid drop also removes the drop marker; the call's stored addresses are not
        /// cleared here.
        /// </summary>
        public override void OnAddressSelectedFromDialog(AddressPickerV2 p_source, AddressPickerV2 p_destination)
        {
            if (p_source.IsValidAddress)
            {
                fragmentServiceMap.CustomMarker.Source = p_source.ReadableAddress;
                fragmentServiceMap.CustomMarker.SourceLocation = p_source.Position;
                OnPickupChanged(p_source.ReadableAddress, p_source.Position, true);

            }
            else
            {
                fragmentServiceMap.CustomMarker.Source = "";
                fragmentServiceMap.CustomMarker.SourceLocation = null;
            }

            if (p_destination.IsValidAddress)
            {
                fragmentServiceMap.CustomMarker.Destination = p_destination.ReadableAddress;
                fragmentServiceMap.CustomMarker.DestinationLocation = p_destination.Position;
                OnDropChanged(p_destination.ReadableAddress, p_destination.Position);

            }
            else
            {
                fragmentServiceMap.CustomMarker.Destination = "";
                fragmentServiceMap.CustomMarker.DestinationLocation = null;

                fragmentServiceMap.RemoveDropMarker();
            }
        }

        // pickup address resolved by address_pick_dialog, entry point
        public override void OnPickupChanged(string p_address, LatLng p_position, bool p_update_camera_position) {
            // An empty address resets the call's source to empty text and -1,-1, but only when it
            // held an address, so repeated empty results cause no extra update.
            CallItem l_call = CurrentCallManager.CurrentCall;

            if (string.IsNullOrEmpty(p_address)) {
                if (l_call.SrcAddress.Length > 0) {
                    Operations.UpdateSrcCallInfo(l_call, "", -1, -1);
                }
            } else {
                // The pickup position comes from the map's SourceLocation, not from p_position;
                // ResolveLocation sets SourceLocation to the same point before calling here.
                fragmentServiceMap.PickupPosition = fragmentServiceMap.SourceLocation;

                // The comparison ignores case, so the call update and vehicle search run only on a
                // real text change; a drag that geocodes "Main St 5" again as "main st 5" sends no
                // new request.
                if (string.Compare(l_call.SrcAddress, p_address, true) != 0) {
                    Operations.UpdateSrcCallInfo(l_call, p_address, p_position.Latitude, p_position.Longitude);
                    GetAvailableVehicles(p_position.Latitude, p_position.Longitude);
                }

                // ResolveLocation passes false after a user drag, so the camera is not pulled back
                // to a point the user just placed.
                if (p_update_camera_position) {
                    fragmentServiceMap.UpdateCameraToCenterPickup();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as OnPickupChanged for the destination, but it also redraws the
        /// drop marker and never searches for vehicles.
        /// </summary>
        public override void OnDropChanged(string p_address, LatLng p_position) {
            CallItem call = CurrentCallManager.CurrentCall;
            if (string.IsNullOrEmpty(p_address)) {
                if (call.DstAddress.Length > 0) {
                    Operations.UpdateDstCallInfo(call, "", -1, -1);
                }
            } else {
                fragmentServiceMap.DropPosition = fragmentServiceMap.DestinationLocation;
                fragmentServiceMap.UpdateDropMarker(p_address);

                if (string.Compare(call.DstAddress, p_address, true) != 0) {
                    Operations.UpdateDstCallInfo(call, p_address, p_position.Latitude, p_position.Longitude);
                }
            }
        }

        // obtain google map format for the given position
        public override async void ResolveLocation(double p_latitude, double p_longitude, bool p_update_map_target) {
            // Asks the Geocoder for at most one address. ContinueWith is given no UI scheduler, so
            // view changes inside it are posted through RunOnUiThread.
            await new Geocoder(this)
                .GetFromLocationAsync(p_latitude, p_longitude, 1)
                .ContinueWith((arg) => {
                    try {
                        // Reading arg.Result rethrows a geocoder failure, which reaches the catch
                        // and shows the same toast as an empty result.
                        if (arg.Result.Any()) {
                            string l_src_address = Common.MainModule.CreateFormattedAddressFromAddress(arg.Result[0]);

                            RunOnUiThread(() => {
                                this.fragmentServiceMap.SourceAddress = l_src_address;

                                var position = new LatLng(p_latitude, p_longitude);
                                this.fragmentServiceMap.SourceLocation = position;
                                // Passing the text to OnPickupChanged is what stores it in the
                                // call and starts the vehicle search.
                                OnPickupChanged(l_src_address, position, p_update_map_target);
                            });
                        } else {
                            // When no address is found, the pickup is cleared both on the map and
                            // in the call (empty text, -1,-1).
                            this.fragmentServiceMap.SourceAddress = "";
                            this.fragmentServiceMap.SourceLocation = null;
                            Operations.UpdateSrcCallInfo(CurrentCallManager.CurrentCall, "", -1, -1);

                            RunOnUiThread(() => {
                                var toast = Toast.MakeText(this, Resource.String.err_geolocate, ToastLength.Short);
                                // The toast is placed at the top of the screen, 50 pixels down.
                                toast.SetGravity(GravityFlags.Top, 0, 50);
                                toast.Show();
                            });
                        }
                    } catch (Exception e) {

                        RunOnUiThread(() => {
                            var toast = Toast.MakeText(this, Resource.String.err_geolocate, ToastLength.Short);
                            toast.SetGravity(GravityFlags.Top, 0, 50);
                            toast.Show();
                        });

                        Log.Error("GarteDor", e.Message);
                    }
                });

        }


        // update ui after address selection from dialog
        void dropChanged() {
            // Reads the destination from the map fragment and updates the call only on a change
            // that ignores case, then draws an arrival marker. An empty destination clears the
            // call and removes the marker only when the call had a destination.
            CallItem call = CurrentCallManager.CurrentCall;
            string l_dst_address = this.fragmentServiceMap.DestinationAddress;
            if (!string.IsNullOrEmpty(l_dst_address)) {
                // update drop address for view purpose
                fragmentServiceMap.DropPosition = this.fragmentServiceMap.DestinationLocation;

                if (string.Compare(call.DstAddress, l_dst_address, true) != 0) {
                    Operations.UpdateDstCallInfo(call, l_dst_address, fragmentServiceMap.DropPosition.Latitude, fragmentServiceMap.DropPosition.Longitude);
                }

                fragmentServiceMap.CreateArrivalMarker(l_dst_address);
            } else {

                if (call.DstAddress.Length > 0) {
                    Operations.UpdateDstCallInfo(call, "", -1, -1);
                    fragmentServiceMap.RemoveArrivalMarker();
                }
            }
        }


        /// <summary>
        /// Callback for the vehicle request. All handling is posted to the UI thread, and the
        /// returned 0 carries no result.
        /// </summary>
        public int OnAvailableVehiclesComplete(Task<AvailableDriversResponse> p_task)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // A faulted task or a null result clears the vehicles and shows a generic
                    // error. Because of the short-circuit, Result is read only after IsFaulted is
                    // false, since reading it on a faulted task throws.
                    if (p_task.IsFaulted || p_task.Result == null)
                    {
                        ShowErrorMessage(this.Resources.GetString(Resource.String.err_invalid_operation));
                        fragmentServiceMap.ClearVehicles();
                        return;
                    }

                    var l_status = p_task.Result.Status;

                    switch (l_status)
                    {
                        case EnumAvailableDriversStatus.Ok:
                            fragmentServiceMap.ShowVehicles(p_task.Result.Vehicles, p_task.Result.MapZoom);
                            break;

                        // When the server points elsewhere, the new URL is stored if it differs
                        // and application data is requested again with this activity as listener.
                        case EnumAvailableDriversStatus.NewServiceUrl:
                            fragmentServiceMap.ClearVehicles();

                            AvailableDriversResponse l_response = p_task.Result;
                            if (!Cache.Services.GetServiceUrl().Equals(l_response.ServiceUrl))
                            {
                                Cache.Services.PersistServiceUrl(l_response.ServiceUrl);
                            }

                            getApplicationData();
                            break;

                        case EnumAvailableDriversStatus.InvalidSession:
                            Common.MainModule.ProcessInvalidSession(this, p_task.Result.Message);
                            break;

                        // Any status not listed here leaves the vehicles on the map as they are.
                        case EnumAvailableDriversStatus.ConfigurationFileNotFound:
                            fragmentServiceMap.ClearVehicles();
                            ShowErrorMessage(p_task.Result.Message);
                            break;

                        case EnumAvailableDriversStatus.Exception:
                            fragmentServiceMap.ClearVehicles();
                            ShowErrorMessage(p_task.Result.Message);
                            break;
                    }
                }
                finally
                {
                    // Hides the searching area shown by GetAvailableVehicles on every path, the
                    // early return included.
                    fragmentServiceMap.HideArea1();
                }
            });

            return 0;
        }

        // IServiceSelectListener

        public void OnServiceSelected(ServiceInfo p_service)
        {
            // The name is shown in the device language. Form types not handled below ask the user
            // to upgrade the application.
            Toast.MakeText(this, p_service.GetName(Locale.Default.Language), ToastLength.Short).Show();

            switch (p_service.Form)
            {
                default:
                    Common.MainModule.AskUpgradeApplication(this);
                    break;

                case EnumFormType.HTTaxi:
                    // The pickup is read before the service switch, and vehicles for the new
                    // service are searched at that same point.
                    LatLng l_source_location = fragmentServiceMap.PickupPosition;
                    CurrentCallManager.ServiceInfoForCall.LoadFrom(p_service);
                    CurrentCallManager.UpdateCurrentCallForServiceChange(p_service);

                    fragmentServiceMap.SetServiceInfo(CurrentCallManager.ServiceInfoForCall, CurrentCallManager.CurrentCall.Note);
                    fragmentCallOption.RefreshUI();
                    updateServerMessage();

                    GetAvailableVehicles(l_source_location.Latitude, l_source_location.Longitude);
                    break;

                case EnumFormType.CallForm:
                    // The dialog gets the selected service; ServiceInfoForCall is not reloaded in
                    // this branch, so it still holds the service of the call.
                    new CallDialog(this, p_service.Id).Show();
                    break;

                case EnumFormType.FeedbackForm:
                    new FeedbackDialog(this, p_service.Id).Show();
                    break;
            }
        }

        /// <summary>
        /// Formats the missing service name into msg_service_not_found; with a null listener, Close
        /// simply dismisses the dialog.
        /// </summary>
        public void OnSelectedServiceNotFound(String p_service_name) {

            AlertDialog.Builder l_dlg = new AlertDialog.Builder(this, Resource.Style.Dialog_GarteDor);
            l_dlg.SetTitle(Resource.String.dlg_title_warning);
            l_dlg.SetMessage(String.Format(this.Resources.GetString(Resource.String.msg_service_not_found), p_service_name));
            l_dlg.SetPositiveButton(Resource.String.close, (IDialogInterfaceOnClickListener)null);
            l_dlg.Show();
        }

        // IMapAction

        public void OnAction(EnumMapActionId p_action) {
            // Routes map-fragment actions: collapse or expand the sheet, show call status, call,
            // estimate, open the dashboard or open the debug screen. Call and Estimate receive
            // null sender and args, which those methods do not read.
            switch (p_action)
            {
                case EnumMapActionId.AddressesCollapsed:
                 mBottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                  break;
                case EnumMapActionId.AddressesExpanded:
                  mBottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
                    break;
                case EnumMapActionId.ShowCallState:
                    ShowCallsStatusActivity();
                    break;
                case EnumMapActionId.Call:
                    ActionCall(null, null);
                    break;
                case EnumMapActionId.Estimate:
                    ActionEstimate(null, null);
                    break;
                case EnumMapActionId.Settings:
                    HTDashboardActivity.Show(this, false, false, Resource.Style.AnimationDialogLeftRight, -1);
                    break;
                case EnumMapActionId.Debug:
                    Intent intent = new Intent(this, typeof(DebugActivity));
                    this.StartActivity(intent);
                    break;
            }
        }

        /// <summary>
        /// Shows the searching area and starts the server request with this activity as callback,
        /// which hides the area in OnAvailableVehiclesComplete. An exception thrown here hides the
        /// area at once.
        /// </summary>
        public void GetAvailableVehicles(double p_latitude, double p_longitude) {
            fragmentServiceMap.ShowArea1(Resource.String.msg_look_for_cars);
            try {
                var current_position = new LatLng(p_latitude, p_longitude);
                ServerProxy.CallServerForAvailableDriversForCurrentConfiguration(
                        this,
                        CurrentCallManager.CurrentCall,
                        HTConsts.ApplicationID,
                        current_position,
                        this);
            } catch (Exception e) {
                fragmentServiceMap.HideArea1();
                Log.Error("GarteDor", e.Message);
            }
        }

        // called when user swipe or scale map interactively

        public void OnUpdateMapAfterUserInteraction()
        {
            // After a drag or zoom the pickup follows the camera centre and is geocoded without
            // moving the camera again.
            fragmentServiceMap.SetPickupAsCameraTarget();
            ResolveLocation(fragmentServiceMap.PickupPosition.Latitude, fragmentServiceMap.PickupPosition.Longitude, false);
        }

        /// <summary>
        /// Fresh application data reloads the services for the current id, which can switch to
        /// another service if that one is gone.
        /// </summary>
        public void OnApplicationDataCompleted(ApplicationDataResponse p_response)
        {
            RunOnUiThread(() =>
            {
                HideProgress();
                this.loadServiceRelatedData(CurrentCallManager.ServiceInfoForCall.Id);
                this.updateServerMessage();
            });
        }


        public void OnRequestFaulted()
        {
            RunOnUiThread(() =>
            {
                HideProgress();
                this.updateServerMessage();
            });
        }

        /// <summary>
        /// Both select dialogs edit CurrentCall and report back through the options fragment's
        /// onVehicleOrPaymentChanged.
        /// </summary>
        void ICallOptions.OnVehicleTypeSelect()
        {
            new VehicleSelectDialog(this, CurrentCallManager.CurrentCall, fragmentCallOption.onVehicleOrPaymentChanged).Show();
        }

        void ICallOptions.OnPaymentMethodSelect()
        {
            new PaymentMethodSelectDialog(this, CurrentCallManager.CurrentCall, fragmentCallOption.onVehicleOrPaymentChanged).Show();
        }

        void ICallOptions.OnDriverNoteEdit(String p_note)
        {
            // The p_note argument is not used; the inherited note dialog is opened instead.
            ShowDriverNoteDialog();
        }

        protected void updateServerMessage()
        {
            // Shows the name of the service held in ServiceInfoForCall; it is called wherever that
            // service may have changed.
            toolbar.RightSubTitle = CurrentCallManager.ServiceInfoForCall.Name;
        }
        protected void getApplicationData()
            {
            // With no stored session UID nothing is requested and no progress appears; otherwise
            // the progress stays up until one of the two listener handlers above calls
            // HideProgress.
            string l_session_uid = new MyPreferences(this).GetSessionUID(); 

            if(String.IsNullOrEmpty(l_session_uid))
            {
               return;
            }

            ApplicationData l_application_data = new ApplicationData(
                l_session_uid,
                this.GetApplicationId(),
                Locale.Default.Language);
            ShowProgress(Resource.String.msg_wait);
            l_application_data.StartAsync(null, this);
        }


        void loadServiceRelatedData(int p_selected_service_id)
        {
            // LoadServicesFromDB returns the id it actually selected. For example, if id 7 is
            // requested but no longer exists and 3 comes back, the call's service info and the
            // call switch to service 3 before both fragments refresh.
            int l_id = this.fragmentServicesNav.LoadServicesFromDB(p_selected_service_id);
            if (l_id != p_selected_service_id)
            {
                // such service does not exist anymore, load the new one and update 
                var l_info = Operations.GetService(l_id);

                CurrentCallManager.ServiceInfoForCall.LoadFrom(l_info);
                CurrentCallManager.UpdateCurrentCallForServiceChange(l_info);
            }

            fragmentServiceMap.SetServiceInfo(CurrentCallManager.ServiceInfoForCall, CurrentCallManager.CurrentCall.Note);
            fragmentCallOption.RefreshUI();
        }

        public void OnMapReady()
        {
            Toast.MakeText(this, "Map Ready", ToastLength.Short).Show();
        }

        protected void ShowCallsStatusActivity() {
            // Opens the shared calls-status screen with this application's id under the "app_id"
            // extra, sliding in from the bottom.
            Intent l_intent = new Intent(this, typeof(GarteDor.Droid.Common.UI.CallsStatusActivityV2));
            l_intent.PutExtra("app_id", HTConsts.ApplicationID);
            AnimationUtility.StartActivityFromBottomToTop(this, l_intent);
        }
    }
}
