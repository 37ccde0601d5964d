// Stand-in for the taxi company's dispatch server: its state and its answers, computed from each
// request and what earlier requests left (registrations, customers, sessions, bookings, estimates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarteDor.Core.Model;
using Newtonsoft.Json;

namespace GarteDor.Stubs.DispatchServer
{
    /// <summary>
    /// The server's state for one run. Program calls one method per request, one at a time.
    /// </summary>
    public class Dispatch
    {
        const string invalidSession = "Your session is no longer valid; register your cell number again.";

        readonly ReferenceData data;
        readonly Random random = new Random();
        readonly Dictionary<string, RegistrationRequest> registrations = new Dictionary<string, RegistrationRequest>();
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        readonly List<Customer> customers = new List<Customer>();
        readonly List<Booking> bookings = new List<Booking>();
        readonly Dictionary<string, PricedTrip> estimatesByTrip = new Dictionary<string, PricedTrip>();
        readonly Dictionary<Guid, PricedTrip> estimates = new Dictionary<Guid, PricedTrip>();
        int lastVignette = 100;

        /// <summary>
        /// What customers sent that the server only keeps: complaints, ratings, feedback, ...
        /// </summary>
        public readonly List<string> Received = new List<string>();

        /// <summary>
        /// The last customer service-URL lookup, with the position the app sent.
        /// </summary>
        public GetCustomerServiceUrlRequest LastServiceUrlRequest { get; private set; }

        /// <summary>
        /// The reference data, which a test may change (versions, settings, ...).
        /// </summary>
        public ReferenceData Data => data;

        public Dispatch(ReferenceData p_data)
        {
            data = p_data;
        }

        /// <summary>
        /// The code sent by SMS for a registration; null for an unknown one.
        /// </summary>
        public string CodeOf(string p_registration_uid)
        {
            string l_code;
            return codes.TryGetValue(p_registration_uid, out l_code) ? l_code : null;
        }

        public GetCustomerServiceUrlResponse ServiceUrl(GetCustomerServiceUrlRequest p_request, string p_root)
        {
            LastServiceUrlRequest = p_request;
            return new GetCustomerServiceUrlResponse { Status = EnumGetCustomerServiceUrlStatus.Ok, ServiceUrl = p_root + "/svc", WebUrl = p_root,
                Message = string.Format(CultureInfo.InvariantCulture, "Position {0:0.###},{1:0.###} is served by {2}/svc.", p_request.Latitude, p_request.Longitude, p_root) };
        }

        public GetCountriesResponse Countries()
        {
            return new GetCountriesResponse { Status = EnumGetCountriesStatus.Ok, Names = data.Countries.Select(c => c.Name).ToArray(),
                IsoCodes = data.Countries.Select(c => c.IsoCode).ToArray(), Codes = data.Countries.Select(c => c.Code).ToArray() };
        }

        /// <summary>
        /// Checks the form, then sends (prints) a 4-digit code for the registration id it answers.
        /// </summary>
        public RegistrationResponse Register(RegistrationRequest p_request)
        {
            string l_error = missing(p_request.FirstName, "first name") ?? missing(p_request.LastName, "last name") ?? missing(p_request.CellNumber, "cell number");
            if (l_error == null && !p_request.CellNumber.All(char.IsDigit))
                l_error = "The cell number may hold digits only.";
            if (l_error == null && !data.Countries.Any(c => c.Code == p_request.CountryCode))
                l_error = "Unknown country code " + p_request.CountryCode + ".";
            if (l_error != null)
                return new RegistrationResponse { Status = EnumRegistrationStatus.Failed, Message = l_error };

            string l_uid = Guid.NewGuid().ToString();
            registrations[l_uid] = p_request;
            codes[l_uid] = random.Next(10000).ToString("D4");
            Console.WriteLine("code for +{0}{1}: {2}", p_request.CountryCode, p_request.CellNumber, codes[l_uid]);
            return new RegistrationResponse { Status = EnumRegistrationStatus.Success, RegistrationUID = l_uid,
                Message = "A code was sent by SMS to +" + p_request.CountryCode + p_request.CellNumber + "." };
        }

        static string missing(string p_value, string p_name)
        {
            return string.IsNullOrWhiteSpace(p_value) ? "The " + p_name + " is required." : null;
        }

        /// <summary>
        /// The right code for the registration's phone makes it a customer (the same one again for
        /// a phone already known) with a new session.
        /// </summary>
        public VerifyCellNumberResponse Verify(VerifyCellNumberRequest p_request)
        {
            RegistrationRequest l_cell;
            if (p_request.RegistrationUID == null || !registrations.TryGetValue(p_request.RegistrationUID, out l_cell))
                return new VerifyCellNumberResponse { Status = EnumVerifyCellStatus.Invalid, Message = "Unknown registration; register your cell number again." };
            if (l_cell.CountryCode != p_request.CountryCode || l_cell.CellNumber != p_request.CellNumber)
                return new VerifyCellNumberResponse { Status = EnumVerifyCellStatus.Failed, Message = "This registration is for another cell number." };
            if (p_request.VerificationCode != codes[p_request.RegistrationUID])
                return new VerifyCellNumberResponse { Status = EnumVerifyCellStatus.Failed, Message = "Wrong code; check the SMS sent to +" + l_cell.CountryCode + l_cell.CellNumber + "." };

            registrations.Remove(p_request.RegistrationUID);
            codes.Remove(p_request.RegistrationUID);
            Customer l_customer = customers.FirstOrDefault(c => c.Cell.CountryCode == l_cell.CountryCode && c.Cell.CellNumber == l_cell.CellNumber);
            if (l_customer == null)
                customers.Add(l_customer = new Customer { Id = Guid.NewGuid() });
            l_customer.Cell = l_cell;
            l_customer.Session = Guid.NewGuid();
            return new VerifyCellNumberResponse { Status = EnumVerifyCellStatus.Success, Message = "Welcome, " + l_cell.FirstName + ".",
                CUID = l_customer.Id.ToString(), SUID = l_customer.Session.ToString() };
        }

        public GetSessionResponse GetSession(Guid p_customer_uid)
        {
            Customer l_customer = customers.FirstOrDefault(c => c.Id == p_customer_uid);
            if (l_customer == null)
                return new GetSessionResponse { Status = EnumGetSessionStatus.Invalid, Message = "Unknown customer " + p_customer_uid + "." };
            return new GetSessionResponse { Status = EnumGetSessionStatus.Success, SessionUID = l_customer.Session };
        }

        /// <summary>
        /// Compares the app's version with the data file's minimum and current ones, and the app's
        /// settings date with the data file's (a different one asks the app to download the data).
        /// </summary>
        public CheckApplicationResponse CheckApplication(CheckApplicationRequest p_request)
        {
            Version l_version;
            if (bySession(p_request.SessionUID) == null)
                return new CheckApplicationResponse { Status = EnumCheckApplicationStatus.InvalidSession, Message = invalidSession };
            if (!Version.TryParse(p_request.AppVersion, out l_version))
                return new CheckApplicationResponse { Status = EnumCheckApplicationStatus.Error, Message = "Unreadable application version " + p_request.AppVersion + "." };

            bool l_stale = p_request.SettingsLastUpdate != data.SettingsDate;
            bool l_old = l_version < Version.Parse(data.CurrentVersion);
            EnumCheckApplicationStatus l_status = l_version < Version.Parse(data.MinimumVersion) ? EnumCheckApplicationStatus.MustAppUpgrade
                : l_old ? (l_stale ? EnumCheckApplicationStatus.AskAppUpgradeAndUpdadeAppSettings : EnumCheckApplicationStatus.AskAppUpgrade)
                : l_stale ? EnumCheckApplicationStatus.UpdateAppSettings : EnumCheckApplicationStatus.None;
            return new CheckApplicationResponse { Status = l_status, SettingsUpdateDate = data.SettingsDate, Message = l_old
                ? "Version " + data.CurrentVersion + " is available." : "Version " + p_request.AppVersion + " is up to date." };
        }

        /// <summary>
        /// The reference data, with this server's site address and whether this customer accepted
        /// the terms.
        /// </summary>
        public ApplicationDataResponse ApplicationData(ApplicationDataRequest p_request, string p_root)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null)
                return new ApplicationDataResponse { Status = EnumApplicationDataStatus.InvalidSession, Message = invalidSession };

            AppSettings l_settings = JsonConvert.DeserializeObject<AppSettings>(JsonConvert.SerializeObject(data.Settings));
            l_settings.WebSiteUrl = p_root;
            l_settings.AcceptTerms = l_customer.AcceptedTerms ? 1 : 0;
            return new ApplicationDataResponse { Status = EnumApplicationDataStatus.Ok, Message = data.Services.Count + " services.",
                VehicleTypes = data.VehicleTypes, Vehicles = data.Vehicles, Payments = data.Payments, Services = data.Services,
                ServiceVehicleTypes = data.ServiceVehicleTypes, Languages = data.Languages, ServiceDefaultCalls = data.ServiceDefaultCalls,
                Settings = l_settings, Addresses = data.Addresses };
        }

        /// <summary>
        /// A few free vehicles of the service's types around the pickup sent.
        /// </summary>
        public AvailableDriversResponse AvailableDrivers(CallRequest p_request)
        {
            if (bySession(p_request.SUID) == null)
                return new AvailableDriversResponse { Status = EnumAvailableDriversStatus.InvalidSession, Message = invalidSession };
            ServiceInfo l_service = service(p_request.ServiceId);
            string l_error = l_service == null ? "Unknown service " + p_request.ServiceId + "." : !isSet(p_request.SrcLat, p_request.SrcLon) ? "No pickup position was sent." : null;
            if (l_error != null)
                return new AvailableDriversResponse { Status = EnumAvailableDriversStatus.Error, Message = l_error };

            List<int> l_types = data.ServiceVehicleTypes.Where(t => t.ServiceId == l_service.Id).Select(t => t.VehicleTypeId).ToList();
            List<VehicleInfoForMap> l_vehicles = Enumerable.Range(0, l_types.Count == 0 ? 0 : 3)
                .Select(i => vehicleNear(p_request.SrcLat, p_request.SrcLon, l_types[i % l_types.Count], p_request.Language)).ToList();
            return new AvailableDriversResponse { Status = EnumAvailableDriversStatus.Ok, Vehicles = l_vehicles, MapZoom = l_service.MapZoom,
                Message = l_vehicles.Count + " vehicles near " + p_request.SrcAddress + "." };
        }

        /// <summary>
        /// A new vehicle within about a kilometre of the position, with its minutes away at 30 km/h.
        /// </summary>
        VehicleInfoForMap vehicleNear(double p_lat, double p_lon, int p_type, string p_language)
        {
            double l_lat = p_lat + (random.NextDouble() - 0.5) * 0.02, l_lon = p_lon + (random.NextDouble() - 0.5) * 0.02;
            int l_minutes = 1 + (int)(km(p_lat, p_lon, l_lat, l_lon) * 2);
            VehicleTypeInfo l_type = data.VehicleTypes.FirstOrDefault(t => t.Id == p_type);
            return new VehicleInfoForMap((++lastVignette).ToString(), l_lat, l_lon, l_type == null ? "Vehicle" : l_type.GetName(p_language ?? "en"), l_minutes + " min", (short)p_type);
        }

        /// <summary>
        /// The first estimate of a trip answers Wait with a request id; asking again (retry with
        /// that id) gives the fare, from the straight-line distance.
        /// </summary>
        public EstimationResponse Estimate(CallRequest p_request)
        {
            if (bySession(p_request.SUID) == null)
                return new EstimationResponse { Status = EnumEstimationStatus.InvalidSession, Message = invalidSession };
            if (!isSet(p_request.SrcLat, p_request.SrcLon) || !isSet(p_request.DstLat, p_request.DstLon))
                return new EstimationResponse { Status = EnumEstimationStatus.Error, Message = "An estimate needs the pickup and the drop-off." };

            string l_trip = string.Format(CultureInfo.InvariantCulture, "{0}:{1:F5},{2:F5}>{3:F5},{4:F5}", p_request.ServiceId, p_request.SrcLat, p_request.SrcLon, p_request.DstLat, p_request.DstLon);
            PricedTrip l_estimate;
            if (!estimatesByTrip.TryGetValue(l_trip, out l_estimate))
            {
                double l_km = km(p_request.SrcLat, p_request.SrcLon, p_request.DstLat, p_request.DstLon);
                l_estimate = new PricedTrip { Id = Guid.NewGuid(), Text = string.Format(CultureInfo.InvariantCulture,
                    "About {0:0.00} $ for {1:0.0} km (priced from the straight-line distance between the pickup and the drop-off).", data.BaseFare + data.FarePerKm * l_km, l_km) };
                estimatesByTrip[l_trip] = estimates[l_estimate.Id] = l_estimate;
            }
            return answer(l_estimate);
        }

        public EstimationResponse EstimateRetry(EstimateRideRetryRequest p_request)
        {
            Guid l_id;
            PricedTrip l_estimate;
            if (bySession(p_request.SessionUID) == null)
                return new EstimationResponse { Status = EnumEstimationStatus.InvalidSession, Message = invalidSession };
            if (!Guid.TryParse(p_request.DistanceRequestUID, out l_id) || !estimates.TryGetValue(l_id, out l_estimate))
                return new EstimationResponse { Status = EnumEstimationStatus.Error, Message = "Unknown estimate request " + p_request.DistanceRequestUID + "." };
            l_estimate.Ready = true;
            return answer(l_estimate);
        }

        static EstimationResponse answer(PricedTrip p_estimate)
        {
            return new EstimationResponse { Status = p_estimate.Ready ? EnumEstimationStatus.Ok : EnumEstimationStatus.Wait, RequestUID = p_estimate.Id,
                Message = p_estimate.Ready ? p_estimate.Text : "The estimate is being computed." };
        }

        /// <summary>
        /// Books the call for its customer; p_schedule is the "yyyyMMddHHmm" date, null for now.
        /// </summary>
        public CallResponse StartCall(CallRequest p_request, string p_schedule)
        {
            DateTime l_date;
            Customer l_customer = bySession(p_request.SUID);
            if (l_customer == null)
                return new CallResponse { Status = EnumStartCallStatus.InvalidSession, Message = invalidSession };
            ServiceInfo l_service = service(p_request.ServiceId);
            string l_error = l_service == null ? "Unknown service " + p_request.ServiceId + "."
                : !isSet(p_request.SrcLat, p_request.SrcLon) || string.IsNullOrWhiteSpace(p_request.SrcAddress) ? "A pickup address is required."
                : l_service.DestinationIsRequired == EnumServiceNeedDestination.Mandatory && !isSet(p_request.DstLat, p_request.DstLon) ? l_service.NameEn + " needs a drop-off address."
                : p_schedule != null && !DateTime.TryParseExact(p_schedule, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out l_date) ? "Unreadable date " + p_schedule + "."
                : null;
            if (l_error != null)
                return new CallResponse { Status = EnumStartCallStatus.Error, Message = l_error };

            Booking l_booking = new Booking { Id = Guid.NewGuid(), Customer = l_customer, Request = p_request,
                ScheduleDate = p_schedule == null ? (DateTime?)null : DateTime.ParseExact(p_schedule, "yyyyMMddHHmm", CultureInfo.InvariantCulture) };
            bookings.Add(l_booking);
            return new CallResponse { Status = EnumStartCallStatus.Ok, ReservationUID = l_booking.Id.ToString(),
                Message = l_service.GetName(p_request.Language ?? "en") + " booked from " + p_request.SrcAddress + "." };
        }

        /// <summary>
        /// The booking as it was sent.
        /// </summary>
        public GetCallResponse GetCall(GetCallRequest p_request)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null)
                return new GetCallResponse { Status = EnumGetCallResponseStatus.InvalidSession, Message = invalidSession };
            Booking l_booking = booking(l_customer, p_request.ReservationUID);
            if (l_booking == null)
                return new GetCallResponse { Status = EnumGetCallResponseStatus.Error, Message = "Reservation " + p_request.ReservationUID + " not found." };

            CallRequest l_call = l_booking.Request;
            return new GetCallResponse { Status = EnumGetCallResponseStatus.Ok, Call = new CallDetails {
                ReservationUID = l_booking.Id.ToString(), ServiceId = l_call.ServiceId, Name = l_call.Name, ScheduleDate = l_booking.ScheduleDate,
                SrcLat = l_call.SrcLat, SrcLon = l_call.SrcLon, SrcAddress = l_call.SrcAddress, DstLat = l_call.DstLat, DstLon = l_call.DstLon, DstAddress = l_call.DstAddress,
                PaymentIDs = l_call.PaymentIDs, VehicleTypeID = l_call.VehicleTypeID, VehicleConfigurationID = l_call.VehicleConfigurationID, HasAnimal = l_call.HasAnimal ? 1 : 0,
                Languages = l_call.Languages, DeviceLat = l_call.DeviceLat, DeviceLon = l_call.DeviceLon, Distance = l_call.Distance, Duration = l_call.Duration,
                IsGaz = l_call.IsGaz, IsHybrid = l_call.IsHybrid, IsElectric = l_call.IsElectric } };
        }

        public MyCallsResponse MyCalls(MyCallsRequest p_request)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null)
                return new MyCallsResponse { Status = EnumMyCallsStatus.InvalidSession, Message = invalidSession };
            return new MyCallsResponse { Status = EnumMyCallsStatus.Ok, Calls = bookings.Where(b => b.Customer == l_customer).Select(b => new Call {
                ReservationUID = b.Id.ToString(), Date = b.ScheduleDate, Service = service(b.Request.ServiceId).GetName(p_request.LanguageCode ?? "en"),
                From = b.Request.SrcAddress ?? "", Status = statusText(b) }).ToList() };
        }

        /// <summary>
        /// Each poll moves the call one step: a vehicle assigned 3, 2 and 1 minutes away, at the
        /// pickup, the ride started, then completed.
        /// </summary>
        public GetCallStatusResponse CallStatus(GetCallStatusRequest p_request)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null)
                return new GetCallStatusResponse { Status = EnumGetCallStatus.InvalidSession, Message = invalidSession, ReservationUID = p_request.ReservationUID };
            Booking l_booking = booking(l_customer, p_request.ReservationUID);
            if (l_booking == null)
                return new GetCallStatusResponse { Status = EnumGetCallStatus.Error, Message = "Reservation " + p_request.ReservationUID + " not found.", ReservationUID = p_request.ReservationUID };

            CallRequest l_call = l_booking.Request;
            if (!l_booking.Cancelled && l_booking.Step < 6)
            {
                l_booking.Step++;
                if (l_booking.Vehicle == null)
                {
                    l_booking.Vehicle = vehicleNear(l_call.SrcLat, l_call.SrcLon, l_call.VehicleTypeID, l_call.Language);
                    l_booking.StartLat = l_booking.Vehicle.Latitude;
                    l_booking.StartLon = l_booking.Vehicle.Longitude;
                }
                // Towards the pickup while assigned, then towards the drop-off (if any) during the ride.
                bool l_to_drop = l_booking.Step > 4 && isSet(l_call.DstLat, l_call.DstLon);
                double l_part = l_booking.Step <= 4 ? l_booking.MinutesAway / 3.0 : l_booking.Step == 5 ? 0.5 : 1;
                l_booking.Vehicle.Latitude = l_booking.Step <= 4 ? between(l_call.SrcLat, l_booking.StartLat, l_part) : l_to_drop ? between(l_call.SrcLat, l_call.DstLat, l_part) : l_call.SrcLat;
                l_booking.Vehicle.Longitude = l_booking.Step <= 4 ? between(l_call.SrcLon, l_booking.StartLon, l_part) : l_to_drop ? between(l_call.SrcLon, l_call.DstLon, l_part) : l_call.SrcLon;
                l_booking.Vehicle.InfoSubTitle = statusText(l_booking);
            }
            return new GetCallStatusResponse { Status = l_booking.Status, Message = statusText(l_booking), ReservationUID = l_booking.Id.ToString(),
                Vehicle = l_booking.Cancelled ? null : l_booking.Vehicle, MinutesAway = l_booking.MinutesAway };
        }

        static string statusText(Booking p_booking)
        {
            switch (p_booking.Status)
            {
                case EnumGetCallStatus.Canceled: return "Cancelled";
                case EnumGetCallStatus.None: return p_booking.ScheduleDate.HasValue ? "Booked for " + p_booking.ScheduleDate.Value.ToString("yyyy-MM-dd HH:mm") : "Looking for a vehicle";
                case EnumGetCallStatus.Started: return "Ride in progress";
                case EnumGetCallStatus.Completed: return "Completed";
                default: return p_booking.MinutesAway > 0 ? "Vehicle " + p_booking.Vehicle.Vignette + " is " + p_booking.MinutesAway + " min away"
                        : "Vehicle " + p_booking.Vehicle.Vignette + " is at the pickup";
            }
        }

        public CancelCallResponse Cancel(CancelCallRequest p_request)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null)
                return new CancelCallResponse { Status = EnumCancelCallStatus.InvalidSession, Message = invalidSession };
            Booking l_booking = booking(l_customer, p_request.ReservationUID);
            if (l_booking == null)
                return new CancelCallResponse { Status = EnumCancelCallStatus.ReservationNotFound, Message = "Reservation " + p_request.ReservationUID + " not found." };
            if (l_booking.Step >= 5)
                return new CancelCallResponse { Status = EnumCancelCallStatus.Error, Message = "The ride has started; it can no longer be cancelled." };
            l_booking.Cancelled = true;
            return new CancelCallResponse { Status = EnumCancelCallStatus.Ok, Message = "Reservation cancelled." };
        }

        public int SendLastLocation(SendLastLocationRequest p_request)
        {
            Customer l_customer = bySession(p_request.SessionUID);
            if (l_customer == null || p_request.Location == null)
                return -1;
            l_customer.LastLocation = p_request.Location;
            return 0;
        }

        public AcceptTermsAndConditionsResponse AcceptTerms(AcceptTermsAndConditionsRequest p_request)
        {
            AcceptTermsAndConditionsResponse l_response = keep<AcceptTermsAndConditionsResponse, EnumAcceptTermsAndConditionsStatus>(p_request.SessionUID, null,
                "version " + p_request.AppVersion + " on " + p_request.Os + " " + p_request.OsVersion, "Acceptance of the terms of use");
            if (l_response.Status == EnumAcceptTermsAndConditionsStatus.Ok)
                bySession(p_request.SessionUID).AcceptedTerms = true;
            return l_response;
        }

        public EmailTermsOfUseResponse EmailTermsOfUse(EmailTermsOfUseRequest p_request)
        {
            if (p_request.Email == null || !p_request.Email.Contains('@'))
                return new EmailTermsOfUseResponse { Status = EnumEmailTermsOfUseStatus.Error, Message = "Invalid e-mail address " + p_request.Email + "." };
            return keep<EmailTermsOfUseResponse, EnumEmailTermsOfUseStatus>(p_request.SessionUID, null, p_request.Email, "Request to e-mail the terms of use");
        }

        public GetFeedbackServiceFormTypeLabelsResponse FeedbackLabels(GetFeedbackServiceFormTypeLabelsRequest p_request)
        {
            if (bySession(p_request.SessionUID) == null)
                return new GetFeedbackServiceFormTypeLabelsResponse { Status = EnumGetFeedbackServiceFormTypeLabels.InvalidSession, Message = invalidSession };
            ServiceInfo l_service = service(p_request.ServiceId);
            if (l_service == null || l_service.Form != EnumFormType.DialogFeedback)
                return new GetFeedbackServiceFormTypeLabelsResponse { Status = EnumGetFeedbackServiceFormTypeLabels.Error, Message = "Service " + p_request.ServiceId + " takes no feedback." };
            GetFeedbackServiceFormTypeLabelsResponse l_labels = data.FeedbackLabels;
            return new GetFeedbackServiceFormTypeLabelsResponse { Status = EnumGetFeedbackServiceFormTypeLabels.Ok, Title = l_service.GetName(p_request.Language ?? "en"),
                Description = l_labels.Description, Hint = l_labels.Hint, DefaultValue = l_labels.DefaultValue };
        }

        public SendFeedbackResponse SendFeedback(SendFeedbackRequest p_request)
        {
            ServiceInfo l_service = service(p_request.ServiceId);
            return keep<SendFeedbackResponse, EnumSendFeedback>(p_request.SessionUID, null, p_request.Feedback, "Feedback on " + (l_service == null ? "service " + p_request.ServiceId : l_service.NameEn));
        }

        public SuggestionsResponse Suggestions(SuggestionsRequest p_request)
        {
            return keep<SuggestionsResponse, EnumSuggestionsStatus>(p_request.SessionUID, null, p_request.Suggestion, "Suggestion");
        }

        public RegisterComplaintResponse Complaint(RegisterComplaintRequest p_request)
        {
            return keep<RegisterComplaintResponse, EnumRegisterComplaint>(p_request.SessionUID.ToString(), p_request.ReservationUID, p_request.Complaint, "Complaint");
        }

        public RegisterLostObjectResponse LostObject(RegisterLostObjectRequest p_request)
        {
            return keep<RegisterLostObjectResponse, EnumRegisterLostObject>(p_request.SessionUID.ToString(), p_request.ReservationUID, p_request.Content, "Lost object report");
        }

        public SetEvaluationOnReservationResponse Rating(SetEvaluationOnReservationRequest p_request)
        {
            return keep<SetEvaluationOnReservationResponse, EnumSetEvaluationOnReservation>(p_request.SessionUID.ToString(), p_request.ReservationUID,
                string.Join(", ", p_request.Evaluations ?? new int[0]), "Rating");
        }

        public ShareTripResponse ShareTrip(ShareTripRequest p_request)
        {
            return keep<ShareTripResponse, EnumShareTripStatus>(p_request.SessionUID.ToString(), p_request.ReservationUID, p_request.Phone, "Trip share");
        }

        /// <summary>
        /// Keeps what a customer sent (about one of his reservations, when one is given) and answers
        /// Ok (0) naming what was received; the status enums all share Ok, InvalidSession and Error.
        /// </summary>
        TResponse keep<TResponse, TStatus>(string p_session_uid, Guid? p_reservation_uid, string p_text, string p_what)
            where TResponse : BaseResponse<TStatus>, new() where TStatus : struct, Enum
        {
            Customer l_customer = bySession(p_session_uid);
            string l_about = p_reservation_uid == null ? "" : " for reservation " + p_reservation_uid;
            string l_error = l_customer == null ? invalidSession
                : p_reservation_uid != null && booking(l_customer, p_reservation_uid.ToString()) == null ? "Reservation " + p_reservation_uid + " not found."
                : string.IsNullOrWhiteSpace(p_text) ? p_what + ": nothing was sent." : null;
            if (l_error != null)
                return new TResponse { Status = Enum.Parse<TStatus>(l_customer == null ? "InvalidSession" : "Error"), Message = l_error };

            Received.Add(p_what + " from +" + l_customer.Cell.CountryCode + l_customer.Cell.CellNumber + l_about + ": " + p_text);
            return new TResponse { Status = default(TStatus), Message = p_what + " received" + l_about + ": \"" + p_text + "\"" };
        }

        Customer bySession(string p_session_uid)
        {
            Guid l_session;
            return Guid.TryParse(p_session_uid, out l_session) ? customers.FirstOrDefault(c => c.Session == l_session) : null;
        }

        Booking booking(Customer p_customer, string p_reservation_uid)
        {
            Guid l_id;
            return Guid.TryParse(p_reservation_uid, out l_id) ? bookings.FirstOrDefault(b => b.Customer == p_customer && b.Id == l_id) : null;
        }

        ServiceInfo service(int p_service_id)
        {
            return data.Services.FirstOrDefault(s => s.Id == p_service_id);
        }

        /// <summary>
        /// The app sends -1 for both coordinates of a position it does not have.
        /// </summary>
        static bool isSet(double p_lat, double p_lon)
        {
            return !(p_lat == -1 && p_lon == -1);
        }

        static double between(double p_from, double p_to, double p_part)
        {
            return p_from + (p_to - p_from) * p_part;
        }

        /// <summary>
        /// Straight-line (haversine) distance in kilometres.
        /// </summary>
        static double km(double p_lat1, double p_lon1, double p_lat2, double p_lon2)
        {
            double l_rad = Math.PI / 180, l_dlat = (p_lat2 - p_lat1) * l_rad, l_dlon = (p_lon2 - p_lon1) * l_rad;
            double l_a = Math.Pow(Math.Sin(l_dlat / 2), 2) + Math.Cos(p_lat1 * l_rad) * Math.Cos(p_lat2 * l_rad) * Math.Pow(Math.Sin(l_dlon / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(l_a));
        }

        class Customer
        {
            public Guid Id;
            public Guid Session;
            public RegistrationRequest Cell;
            public bool AcceptedTerms;
            public GpsLocation LastLocation;
        }

        class Booking
        {
            public Guid Id;
            public Customer Customer;
            public CallRequest Request;
            public DateTime? ScheduleDate;
            public bool Cancelled;
            /// <summary>Polls answered, up to 6: 1-3 assigned, 4 at the pickup, 5 started, 6 completed.</summary>
            public int Step;
            public VehicleInfoForMap Vehicle;
            public double StartLat;
            public double StartLon;

            public int MinutesAway => Step >= 1 && Step <= 3 ? 4 - Step : 0;

            public EnumGetCallStatus Status => Cancelled ? EnumGetCallStatus.Canceled : Step == 0 ? EnumGetCallStatus.None
                : Step <= 4 ? EnumGetCallStatus.Assigned : Step == 5 ? EnumGetCallStatus.Started : EnumGetCallStatus.Completed;
        }

        class PricedTrip
        {
            public Guid Id;
            public string Text;
            public bool Ready;
        }
    }
}
