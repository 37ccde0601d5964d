// Stand-in for the taxi company's dispatch server (not a rebuild of it): routes each call of
// MobileClientProxy to Dispatch, reading and writing Core's own request and response classes with
// Json.NET, so the wire format is the app's. Loopback only, state in memory.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace GarteDor.Stubs.DispatchServer
{
    public static class Program
    {
        /// <summary>
        /// Start with: dotnet run --project stubs/DispatchServer -- --urls http://127.0.0.1:5080
        /// </summary>
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds a server with fresh state on the address given by --urls. The state is registered
        /// as the Dispatch service, where a test reads the codes it issued.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder l_builder = WebApplication.CreateBuilder(args);
            l_builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            Dispatch l_dispatch = new Dispatch(ReferenceData.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
            l_builder.Services.AddSingleton(l_dispatch);
            WebApplication l_app = l_builder.Build();
            JsonSerializer l_reader = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new RequestResolver() });

            // Each POST body is read into the request class T; the answer gets the request, the raw
            // body and this server's root address ("http://host:port").
            void post<T>(string p_route, Func<T, JToken, string, object> p_answer) =>
                l_app.MapPost(p_route, async (HttpContext p_context) =>
                {
                    string l_text = await new StreamReader(p_context.Request.Body).ReadToEndAsync();
                    JToken l_body = JToken.ReadFrom(new JsonTextReader(new StringReader(l_text)) { DateParseHandling = DateParseHandling.None });
                    object l_answer;
                    lock (l_dispatch)
                        l_answer = p_answer(l_body.ToObject<T>(l_reader), l_body, p_context.Request.Scheme + "://" + p_context.Request.Host);
                    return json(l_answer);
                });
            void svc<T>(string p_code, Func<T, JToken, string, object> p_answer) => post("/svc/" + p_code, p_answer);

            post<GetCustomerServiceUrlRequest>("/dispatch/" + MobileClientProxy.ServiceAction_GetCustomerDispatchUrl, (r, _, root) => l_dispatch.ServiceUrl(r, root));
            l_app.MapGet("/svc/" + MobileClientProxy.ServiceAction_GetCountries, () => { lock (l_dispatch) return json(l_dispatch.Countries()); });
            svc<RegistrationRequest>(MobileClientProxy.ServiceAction_PostRegistration, (r, _, _) => l_dispatch.Register(r));
            svc<VerifyCellNumberRequest>(MobileClientProxy.ServiceAction_VerifyCellNumber, (r, _, _) => l_dispatch.Verify(r));
            svc<CallRequest>(MobileClientProxy.ServiceAction_Estimate, (r, _, _) => l_dispatch.Estimate(r));
            svc<EstimateRideRetryRequest>(MobileClientProxy.ServiceAction_EstimateRideRetry, (r, _, _) => l_dispatch.EstimateRetry(r));
            svc<CheckApplicationRequest>(MobileClientProxy.ServiceAction_CheckApplication, (r, _, _) => l_dispatch.CheckApplication(r));
            svc<ApplicationDataRequest>(MobileClientProxy.ServiceAction_GetApplicationData, (r, _, root) => l_dispatch.ApplicationData(r, root));
            svc<CallRequest>(MobileClientProxy.ServiceAction_GetAvailableDrivers, (r, _, _) => l_dispatch.AvailableDrivers(r));
            // The schedule date travels only as the formatted "p", which CallRequest never reads back.
            svc<CallRequest>(MobileClientProxy.ServiceAction_StartCall, (r, body, _) => l_dispatch.StartCall(r, (string)body["p"]));
            svc<GetCallRequest>(MobileClientProxy.ServiceAction_GetCall, (r, _, _) => l_dispatch.GetCall(r));
            svc<MyCallsRequest>(MobileClientProxy.ServiceAction_GetMyCalls, (r, _, _) => l_dispatch.MyCalls(r));
            svc<GetCallStatusRequest>(MobileClientProxy.ServiceAction_GetSingleCallStatus, (r, _, _) => l_dispatch.CallStatus(r));
            svc<CancelCallRequest>(MobileClientProxy.ServiceAction_CancelCall, (r, _, _) => l_dispatch.Cancel(r));
            svc<ShareTripRequest>(MobileClientProxy.ServiceAction_ShareTrip, (r, _, _) => l_dispatch.ShareTrip(r));
            svc<SuggestionsRequest>(MobileClientProxy.ServiceAction_Suggestions, (r, _, _) => l_dispatch.Suggestions(r));
            svc<Guid>(MobileClientProxy.ServiceAction_GetSession, (r, _, _) => l_dispatch.GetSession(r));
            svc<SendLastLocationRequest>(MobileClientProxy.ServiceAction_SendLastLocation, (r, _, _) => l_dispatch.SendLastLocation(r));
            svc<EmailTermsOfUseRequest>(MobileClientProxy.ServiceAction_EmailTermsOfUse, (r, _, _) => l_dispatch.EmailTermsOfUse(r));
            svc<AcceptTermsAndConditionsRequest>(MobileClientProxy.ServiceAction_AcceptTermsAndConditions, (r, _, _) => l_dispatch.AcceptTerms(r));
            svc<GetFeedbackServiceFormTypeLabelsRequest>(MobileClientProxy.ServiceAction_GetFeedbackServiceFormTypeLabels, (r, _, _) => l_dispatch.FeedbackLabels(r));
            svc<SendFeedbackRequest>(MobileClientProxy.ServiceAction_SendFeedback, (r, _, _) => l_dispatch.SendFeedback(r));
            svc<RegisterComplaintRequest>(MobileClientProxy.ServiceAction_RegisterComplaint, (r, _, _) => l_dispatch.Complaint(r));
            svc<SetEvaluationOnReservationRequest>(MobileClientProxy.ServiceAction_SetEvaluationOnReservation, (r, _, _) => l_dispatch.Rating(r));
            svc<RegisterLostObjectRequest>(MobileClientProxy.ServiceAction_RegisterLostObject, (r, _, _) => l_dispatch.LostObject(r));

            // The information page the registration screen shows in its web view.
            l_app.MapGet("/mobilepages/registercell.aspx", () => Results.Content(
                "<html><body><p>Enter your cell number: we send you a 4-digit code by SMS to confirm it.</p></body></html>", "text/html"));

            // The terms of use the terms screen shows.
            l_app.MapGet("/mobilepages/termsofuse.aspx", () => Results.Content(
                "<html><body><h1>Terms of use</h1><p>Rides are booked with the operator's licensed drivers and paid to them.</p></body></html>", "text/html"));

            return l_app;
        }

        static IResult json(object p_answer)
        {
            return Results.Content(JsonConvert.SerializeObject(p_answer), "application/json");
        }

        /// <summary>
        /// Core's request classes have only constructors that take the values (CallRequest's even
        /// takes a CallItem); these are made empty here and filled through their members.
        /// </summary>
        class RequestResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type p_type)
            {
                JsonObjectContract l_contract = base.CreateObjectContract(p_type);
                if (l_contract.DefaultCreator == null)
                    l_contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(p_type);
                return l_contract;
            }
        }
    }
}
