using Android.App;
using Android.OS;
using Android.Views;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using GarteDor.Droid.Common;
using GarteDor.Droid.Common.Views;
using Java.Util;

namespace GarteDor.Droid.BaseClient.Fragments
{
    /// <summary>
    /// The call options in the bottom sheet of the booking screen: vehicle, payment, time, animal
    /// and languages, and the note for the driver. Taps are passed to CallOptionsInterface, which
    /// opens the matching dialog.
    /// </summary>
    public class CallOptionsFragment : Fragment
    {
        CallOptionSimpleItem pnlVehicleType;
        CallOptionSimpleItem pnlPaymentType;
        CallOptionScheduleItem callScheduleView;
        CallOptionAnimalAndLanguages pnlOthers;
        CallOptionNote pnlNote;

        public IMapActions MapAction { get; set; }
        public IAvailableVehicles AvailableVehiclesInterface { get; set; }
        public ICallOptions CallOptionsInterface { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_call_options, container, false);
            pnlVehicleType = view.FindViewById<CallOptionSimpleItem>(Resource.Id.pnl_vehicle_type);
            pnlPaymentType = view.FindViewById<CallOptionSimpleItem>(Resource.Id.pnl_payment_type);
            callScheduleView = view.FindViewById<CallOptionScheduleItem>(Resource.Id.call_schedule_view);
            pnlOthers = view.FindViewById<CallOptionAnimalAndLanguages>(Resource.Id.others);
            pnlNote = view.FindViewById<CallOptionNote>(Resource.Id.pnl_note);

            pnlVehicleType.Click += (sender, e) => CallOptionsInterface.OnVehicleTypeSelect();
            pnlPaymentType.Click += (sender, e) => CallOptionsInterface.OnPaymentMethodSelect();
            pnlNote.Click += (sender, e) => CallOptionsInterface.OnDriverNoteEdit(CurrentCallManager.CurrentCall.Note);

            return view;
        }

        /// <summary>
        /// Shows the current call's choices and only the options its service offers. Run when the
        /// service is loaded or changed: the time option goes back to the service's rule.
        /// </summary>
        public void RefreshUI()
        {
            ServiceInfo l_service = Operations.GetService(CurrentCallManager.CurrentCall.ServiceId);

            onVehicleOrPaymentChanged();
            callScheduleView.ApplyCallTimeOption(l_service.CallTime);
            pnlOthers.UpdateUI(l_service.ShowAnimalOption, l_service.NeedLanguage);
            pnlNote.UpdateUI(l_service.ShowDriverNote);
        }

        public void OnDriverNoteChanged(string p_note)
        {
            pnlNote.Line2 = p_note;
        }

        /// <summary>
        /// Called back by the vehicle and payment dialogs once they have saved the call; the other
        /// choices (a scheduled time) stay as they are.
        /// </summary>
        public void onVehicleOrPaymentChanged()
        {
            VehicleAndPayments l_labels = Operations.GetVehicleAndPaymentLabels(CurrentCallManager.CurrentCall, ", ", Locale.Default.Language);

            pnlVehicleType.Line2 = l_labels.Vehicle;
            pnlPaymentType.Line2 = l_labels.Payment;
        }
    }
}
