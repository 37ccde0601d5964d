/*
 * Builds the address for each ride-hailing service endpoint, sends the request body as JSON over
 * HTTP, and deserializes the JSON reply into the matching response type. Every public method
 * appends a short action code to a base URL, which comes from Services.GetServiceUrl() or, for the
 * two dispatch lookups, Services.GetServiceDispatchUrl(). It then hands the URL to one of the
 * generic GET or POST helpers at the bottom. Those helpers all send through one static HttpClient
 * shared by every instance. Any exception they catch goes to the logger callback given to the
 * constructor and is then rethrown. Sync variants block the calling thread on the task's Result,
 * and the sync POST helper treats a non-success status differently from the async one.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using static GarteDor.Core.Model.Cache;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Threading.Tasks;

namespace GarteDor.Core.Common
{
    public class MobileClientProxy
    {
        /// <summary>
        /// Every helper passes each exception it catches to this callback before rethrowing it. It
        /// may be null, in which case ?.Invoke skips logging but the exception still reaches the
        /// caller.
        /// </summary>
        readonly Action<Exception> loggerAction;

        /// <summary>
        /// Each code becomes the last path segment of an endpoint URL and has to match what the
        /// server expects. Changing a code moves every method that uses it, such as both
        /// StartCallAsync and StartCallSync for "h".
        /// </summary>
        public const string ServiceAction_PostRegistration = "a";
        public const string ServiceAction_VerifyCellNumber = "b";
        public const string ServiceAction_Estimate = "c";
        public const string ServiceAction_EstimateRideRetry = "d";
        public const string ServiceAction_CheckApplication = "e";
        public const string ServiceAction_GetApplicationData = "f";
        public const string ServiceAction_GetAvailableDrivers = "g";
        public const string ServiceAction_GetServices = "f1";

        public const string ServiceAction_StartCall = "h";
        public const string ServiceAction_GetCall = "i";
        public const string ServiceAction_GetMyCalls = "j";
        /// <summary>
        /// This is a separate endpoint from "j". GetMyCallsV2Async sends the same MyCallsRequest
        /// but reads the reply as MyCallsResponseV2.
        /// </summary>
        public const string ServiceAction_GetMyCallsV2 = "j2";
        public const string ServiceAction_GetSingleCallStatus = "k";
        public const string ServiceAction_CancelCall = "l";
        public const string ServiceAction_Suggestions = "n";
        public const string ServiceAction_GetSession = "q";
        public const string ServiceAction_GetPhoneCountryCode = "r";
        public const string ServiceAction_GetCountries = "s";
        public const string ServiceAction_EmailTermsOfUse = "u";
        public const string ServiceAction_AcceptTermsAndConditions = "v";
        public const string ServiceAction_SetEvaluationOnReservation = "y";
        public const string ServiceAction_RegisterComplaint = "x";
        public const string ServiceAction_RegisterLostObject = "z";
        public const string ServiceAction_ShareTrip = "m";
        public const string ServiceAction_SendLastLocation = "t";

        /// <summary>
        /// "w" and "w2" are distinct segments, used by GetFeedbackServiceFormTypeLabels and
        /// SendFeedback respectively.
        /// </summary>
        public const string ServiceAction_GetFeedbackServiceFormTypeLabels = "w";
        public const string ServiceAction_SendFeedback = "w2";
        public const string ServiceAction_HE_Login = "a1";
        public const string ServiceAction_Heartbeat = "a2";

        /// <summary>
        /// These two codes are joined to Services.GetServiceDispatchUrl() rather than
        /// GetServiceUrl(), so they resolve against a different base address.
        /// </summary>
        public const string ServiceAction_GetCustomerDispatchUrl = "customer";
        public const string ServiceAction_GetEnterpriseDispatchUrl = "enterprise";

        /// <summary>
        /// The proxy holds no per-instance state besides the logger, so instances differ only in
        /// where their exceptions are reported.
        /// </summary>
        public MobileClientProxy(Action<Exception> loggerAction)
        {
            this.loggerAction = loggerAction;
        }

        /// <summary>
        /// The URL is rebuilt on every call, so a new value from GetServiceUrl() takes effect on
        /// the next request. string.Format adds no trimming: a base "X" gives "X/a", while a base
        /// ending in "/" gives "X//a".
        /// </summary>
        public async Task<RegistrationResponse> RegisterUserAsync(RegistrationRequest p_request_data)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_PostRegistration);
            return await PostGenericAsync<RegistrationResponse, RegistrationRequest>(l_request_url, p_request_data);
        }

        public async Task<VerifyCellNumberResponse> VerifyCellNumberAsync(VerifyCellNumberRequest p_request_data)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_VerifyCellNumber);
            return await PostGenericAsync<VerifyCellNumberResponse, VerifyCellNumberRequest>(l_request_url, p_request_data);
        }

        /// <summary>
        /// This goes through PostGenericSync, which returns default(T) (null here) on a non-2xx
        /// status instead of throwing. Callers must check for null.
        /// </summary>
        public CheckApplicationResponse CheckApplicationSync(CheckApplicationRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_CheckApplication);
            return PostGenericSync<CheckApplicationResponse, CheckApplicationRequest>(l_request_url, p_request);
        }

        public async Task<ApplicationDataResponse> GetApplicationDataAsync(ApplicationDataRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetApplicationData);
            return await PostGenericAsync<ApplicationDataResponse, ApplicationDataRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// This hits the same endpoint as GetApplicationDataAsync but fails differently. The async
        /// version throws on anything but 200, while this one returns null on a non-success status
        /// and throws only on transport or JSON errors.
        /// </summary>
        public ApplicationDataResponse GetApplicationDataSync(ApplicationDataRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetApplicationData);
            return PostGenericSync<ApplicationDataResponse, ApplicationDataRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// GetAvailableDriversAsync, EstimateAsync and StartCallAsync all post a CallRequest; only
        /// the action code decides which operation the server performs.
        /// </summary>
        public async Task<AvailableDriversResponse> GetAvailableDriversAsync(CallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetAvailableDrivers);
            return await PostGenericAsync<AvailableDriversResponse, CallRequest>(l_request_url, p_request);
        }

        public async Task<EstimationResponse> EstimateAsync(CallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_Estimate);
            return await PostGenericAsync<EstimationResponse, CallRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// The retry sends its own request type to "d" but reads the same EstimationResponse as
        /// EstimateAsync.
        /// </summary>
        public async Task<EstimationResponse> EstimateRetryAsync(EstimateRideRetryRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_EstimateRideRetry);
            return await PostGenericAsync<EstimationResponse, EstimateRideRetryRequest>(l_request_url, p_request);
        }

        public async Task<CallResponse> StartCallAsync(CallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_StartCall);
            return await PostGenericAsync<CallResponse, CallRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// This blocks until the server replies. A failed status yields null rather than an
        /// exception.
        /// </summary>
        public CallResponse StartCallSync(CallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_StartCall);
            return PostGenericSync<CallResponse, CallRequest>(l_request_url, p_request);
        }

        public async Task<GetCallResponse> GetCallAsync(GetCallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetCall);
            return await PostGenericAsync<GetCallResponse, GetCallRequest>(l_request_url, p_request);
        }

        public async Task<GetCallStatusResponse> GetCallStatusAsync(GetCallStatusRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetSingleCallStatus);
            return await PostGenericAsync<GetCallStatusResponse, GetCallStatusRequest>(l_request_url, p_request);
        }

        public GetCallStatusResponse GetCallStatusSync(GetCallStatusRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetSingleCallStatus);
            return PostGenericSync<GetCallStatusResponse, GetCallStatusRequest>(l_request_url, p_request);
        }

        public async Task<CancelCallResponse> CancelCallAsync(CancelCallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_CancelCall);
            return await PostGenericAsync<CancelCallResponse, CancelCallRequest>(l_request_url, p_request);
        }

        public CancelCallResponse CancelCallSync(CancelCallRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_CancelCall);
            return PostGenericSync<CancelCallResponse, CancelCallRequest>(l_request_url, p_request);
        }

        public async Task<MyCallsResponse> GetMyCallsAsync(MyCallsRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetMyCalls);
            return await PostGenericAsync<MyCallsResponse, MyCallsRequest>(l_request_url, p_request);
        }

        public async Task<MyCallsResponseV2> GetMyCallsV2Async(MyCallsRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetMyCallsV2);
            return await PostGenericAsync<MyCallsResponseV2, MyCallsRequest>(l_request_url, p_request);
        }

        public async Task<SuggestionsResponse> SuggestionsAsync(SuggestionsRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_Suggestions);
            return await PostGenericAsync<SuggestionsResponse, SuggestionsRequest>(l_request_url, p_request);
        }

        public async Task<EmailTermsOfUseResponse> EmailTermsOfUseAsync(EmailTermsOfUseRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_EmailTermsOfUse);
            return await PostGenericAsync<EmailTermsOfUseResponse, EmailTermsOfUseRequest>(l_request_url, p_request);
        }

        public async Task<AcceptTermsAndConditionsResponse> AcceptTermsAndConditionsAsync(AcceptTermsAndConditionsRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_AcceptTermsAndConditions);
            return await PostGenericAsync<AcceptTermsAndConditionsResponse, AcceptTermsAndConditionsRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// The body is a bare Guid, which JsonConvert writes as a quoted JSON string rather than an
        /// object with named fields.
        /// </summary>
        public GetSessionResponse GetSessionSync(Guid p_cell_uid)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetSession);
            return PostGenericSync<GetSessionResponse, Guid>(l_request_url, p_cell_uid);
        }

        public async Task<GetPhoneCountryCodeResponse> GetPhoneCountryCodeAsync(GetPhoneCountryCodeRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetPhoneCountryCode);
            return await PostGenericAsync<GetPhoneCountryCodeResponse, GetPhoneCountryCodeRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// This is the only call here that uses GET. The URL carries no query, so the request sends
        /// nothing but the path.
        /// </summary>
        public GetCountriesResponse GetCountriesSync()
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_GetCountries);
            return GetGenericSync<GetCountriesResponse>(l_request_url);
        }

        public async Task<SetEvaluationOnReservationResponse> SetEvaluationOnReservationAsync(SetEvaluationOnReservationRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_SetEvaluationOnReservation);
            return await PostGenericAsync<SetEvaluationOnReservationResponse, SetEvaluationOnReservationRequest>(l_request_url, p_request);
        }
            
        public async Task<RegisterComplaintResponse> RegisterComplaintAsync(RegisterComplaintRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_RegisterComplaint);
            return await PostGenericAsync<RegisterComplaintResponse, RegisterComplaintRequest>(l_request_url, p_request);
        }

        public async Task<RegisterLostObjectResponse> RegisterLostObjectAsync(RegisterLostObjectRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_RegisterLostObject);
            return await PostGenericAsync<RegisterLostObjectResponse, RegisterLostObjectRequest>(l_request_url, p_request);
        }

        public async Task<ShareTripResponse> ShareTripAsync(ShareTripRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_ShareTrip);
            return await PostGenericAsync<ShareTripResponse, ShareTripRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// The reply body must be a JSON number, for example "3" deserializes to 3. A body that
        /// cannot be read as an int makes JsonConvert throw, which is logged and rethrown.
        /// </summary>
        public async Task<int> SendLastLocationAsync(SendLastLocationRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_SendLastLocation);
            return await PostGenericAsync<int, SendLastLocationRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// Despite the missing Async suffix, this returns a Task and must be awaited like the other
        /// async calls.
        /// </summary>
        public async Task<GetFeedbackServiceFormTypeLabelsResponse> GetFeedbackServiceFormTypeLabels (GetFeedbackServiceFormTypeLabelsRequest p_request)
        {
            string l_request_url = string.Format ("{0}/{1}", Services.GetServiceUrl (), ServiceAction_GetFeedbackServiceFormTypeLabels);
            return await PostGenericAsync<GetFeedbackServiceFormTypeLabelsResponse, GetFeedbackServiceFormTypeLabelsRequest> (l_request_url, p_request);
        }

        public async Task<SendFeedbackResponse> SendFeedback (SendFeedbackRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), ServiceAction_SendFeedback);
            return await PostGenericAsync<SendFeedbackResponse, SendFeedbackRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// The customer dispatch lookup uses the dispatch base URL with the "customer" segment.
        /// </summary>
        public async Task<GetCustomerServiceUrlResponse> GetCustomerServiceUrlAsync(GetCustomerServiceUrlRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceDispatchUrl(), MobileClientProxy.ServiceAction_GetCustomerDispatchUrl);
            return await PostGenericAsync<GetCustomerServiceUrlResponse, GetCustomerServiceUrlRequest>(l_request_url, p_request);
        }

        public GetCustomerServiceUrlResponse GetCustomerServiceUrlSync(GetCustomerServiceUrlRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceDispatchUrl(), MobileClientProxy.ServiceAction_GetCustomerDispatchUrl);
            return PostGenericSync<GetCustomerServiceUrlResponse, GetCustomerServiceUrlRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// The enterprise lookup reuses the customer request and response types; only the path
        /// segment differs from GetCustomerServiceUrlSync.
        /// </summary>
        public GetCustomerServiceUrlResponse GetEnterpriseServiceUrlSync(GetCustomerServiceUrlRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceDispatchUrl(), MobileClientProxy.ServiceAction_GetEnterpriseDispatchUrl);
            return PostGenericSync<GetCustomerServiceUrlResponse, GetCustomerServiceUrlRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// Async and sync login share the "a1" endpoint. The async form throws on a non-200 status,
        /// while LoginSync returns null on a non-success status.
        /// </summary>
        public async Task<LoginResponse> LoginAsync(LoginRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), MobileClientProxy.ServiceAction_HE_Login);
            return await PostGenericAsync<LoginResponse, LoginRequest>(l_request_url, p_request);
        }

        public LoginResponse LoginSync(LoginRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), MobileClientProxy.ServiceAction_HE_Login);
            return PostGenericSync<LoginResponse, LoginRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// This exists only in sync form, so a non-success reply shows up as a null
        /// HeartbeatResponse, not an exception.
        /// </summary>
        public HeartbeatResponse HeartbeatSync(HeartbeatRequest p_request)
        {
            string l_request_url = string.Format("{0}/{1}", Services.GetServiceUrl(), MobileClientProxy.ServiceAction_Heartbeat);
            return PostGenericSync<HeartbeatResponse, HeartbeatRequest>(l_request_url, p_request);
        }

        /// <summary>
        /// One HttpClient serves every request of every proxy, so its connections are pooled and
        /// reused instead of piling up; no headers or other client settings are set on it. In debug
        /// builds, traffic also passes through LoggingHandler.
        /// </summary>
        static readonly HttpClient sharedHttpClient = Utility.IsDebug
            ? new HttpClient(new LoggingHandler(new HttpClientHandler()))
            : new HttpClient();

        /// <summary>
        /// This returns the static client, so every proxy instance sends through the same
        /// connection pool. Changing headers or timeout on it would affect all instances at once.
        /// </summary>
        HttpClient HttpClientInstance
        {
            get
            {
                return sharedHttpClient;
            }
        }
        #region Private Helpers

        /// <summary>
        /// This GETs the URL, requires status 200 exactly, and deserializes the body into T. Any
        /// failure is logged and rethrown, so the default(T) set up front is returned only if the
        /// body itself deserializes to it.
        /// </summary>
        public async Task<T> GetGenericAsync<T>(string p_request_url)
        {
            T l_result = default(T);

            try
            {
                HttpResponseMessage l_http_response = await this.HttpClientInstance.GetAsync(p_request_url);

                // Any status other than 200 throws, including other 2xx codes such as 201 or 204.
                // The throw lands in the catch below, where it is logged and rethrown.
                if (l_http_response == null || l_http_response.StatusCode !=
                    System.Net.HttpStatusCode.OK)
                {
                    throw new Exception("HttpClient Response Error");
                }

                // Only a 200 response gets here, and IsSuccessStatusCode accepts it, so the body
                // is always deserialized.
                if (l_http_response.IsSuccessStatusCode)
                {
                    l_result = JsonConvert.DeserializeObject<T>(await l_http_response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception exc)
            {
                // The bare throw rethrows the same exception object with its stack trace after the
                // logger has seen it.
                this.loggerAction?.Invoke(exc);
                throw;
            }

            return l_result;
        }

        /// <summary>
        /// This is the blocking form of GetGenericAsync. Waiting on Result wraps task failures in
        /// an AggregateException, which is what both the logger and the caller receive.
        /// </summary>
        public T GetGenericSync<T>(string p_request_url)
        {
            T l_result = default(T);

            try
            {
                HttpResponseMessage l_http_response = this.HttpClientInstance.GetAsync(p_request_url).Result;

                if (l_http_response == null || l_http_response.StatusCode !=
                    System.Net.HttpStatusCode.OK)
                {
                    // Unlike the async helpers, this throws an exception with the default message
                    // rather than "HttpClient Response Error".
                    throw new Exception();
                }

                if (l_http_response.IsSuccessStatusCode)
                {
                    l_result = JsonConvert.DeserializeObject<T>(l_http_response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception exc)
            {
                this.loggerAction?.Invoke(exc);
                throw;
            }

            return l_result;
        }

        /// <summary>
        /// This POST variant uses PostAsJsonAsync from System.Net.Http.Formatting, so the body is
        /// serialized by that library's JSON formatter rather than by JsonConvert. It requires
        /// status 200 and returns the deserialized body directly.
        /// </summary>
        public async Task<T> PostGenericAsync__<T, K>(string p_request_url, K p_request_body)
        {
            try
            {
                HttpResponseMessage l_http_response = await this.HttpClientInstance.PostAsJsonAsync(p_request_url, p_request_body);

                if (l_http_response == null || l_http_response.StatusCode !=
                    System.Net.HttpStatusCode.OK)
                {
                    throw new Exception("HttpClient Response Error");
                }

                return JsonConvert.DeserializeObject<T>(await l_http_response.Content.ReadAsStringAsync());
            }
            catch (Exception exc)
            {
                this.loggerAction?.Invoke(exc);
                throw;
            }
        }

        /// <summary>
        /// Every async endpoint method goes through this helper. It serializes the body with
        /// JsonConvert, POSTs it, requires status 200, and deserializes the reply with JsonConvert
        /// again.
        /// </summary>
        public async Task<T> PostGenericAsync<T, K>(string p_request_url, K p_request_body)
        {
            T l_result = default(T);

            try
            {
                // The body is sent as UTF-8 text with the application/json content type,
                // serialized by the same JsonConvert used to read the reply.
                StringContent l_content = new StringContent(
                    JsonConvert.SerializeObject(p_request_body), Encoding.UTF8, "application/json");

                HttpResponseMessage l_http_response = await this.HttpClientInstance.PostAsync(p_request_url, l_content);

                // As in the GET helper, only status 200 passes. A 204 with an empty body, for
                // example, throws here instead of returning default(T).
                if (l_http_response == null || l_http_response.StatusCode !=
                    System.Net.HttpStatusCode.OK)
                {
                    throw new Exception("HttpClient Response Error");
                }

                // Only a 200 response gets here, so deserialization always runs.
                if (l_http_response.IsSuccessStatusCode)
                {
                    l_result = JsonConvert.DeserializeObject<T>(await l_http_response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception exc)
            {
                // Every failure, whether from the send, the status check or the JSON parse,
                // reaches the logger before going back to the caller.
                this.loggerAction?.Invoke(exc);
                throw;
            }

            return l_result;
        }

        /// <summary>
        /// This is the blocking counterpart of PostGenericAsync__. Waiting on Result surfaces any
        /// send failure as an AggregateException.
        /// </summary>
        public T PostGenericSync__<T, K>(string p_request_url, K p_request_body)
        {
            try
            {
                HttpResponseMessage l_http_response = this.HttpClientInstance.PostAsJsonAsync(p_request_url, p_request_body).Result;

                if (l_http_response == null || l_http_response.StatusCode !=
                    System.Net.HttpStatusCode.OK)
                {
                    throw new Exception("HttpClient Response Error");
                }

                return JsonConvert.DeserializeObject<T>(l_http_response.Content.ReadAsStringAsync().Result);
            }
            catch (Exception exc)
            {
                this.loggerAction?.Invoke(exc);
                throw;
            }
        }

        /// <summary>
        /// Every sync POST wrapper uses this helper, and it has no 200-only check. A 500 reply, for
        /// example, skips deserialization and returns default(T): null for response classes, or 0
        /// for a value type. Nothing is logged in that case, so only transport and JSON exceptions
        /// reach the logger.
        /// </summary>
        public T PostGenericSync<T, K>(string p_request_url, K p_request_body)
        {
            T l_result = default(T);
            try
            {
                StringContent l_content = new StringContent(
                    JsonConvert.SerializeObject(p_request_body), Encoding.UTF8, "application/json");

                // This blocks the calling thread until the response arrives. Connection failures
                // come out of Result wrapped in an AggregateException.
                HttpResponseMessage l_http_response = this.HttpClientInstance.PostAsync(p_request_url, l_content).Result;

                // Any 2xx status, not only 200, is deserialized here; other statuses leave
                // l_result at its default.
                if (l_http_response.IsSuccessStatusCode)
                {
                    l_result = JsonConvert.DeserializeObject<T>(l_http_response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and rethrown unchanged, so sync callers still see it.
                this.loggerAction?.Invoke(exc);
                throw;
            }

            return l_result;
        }
        #endregion
       
    }
}
