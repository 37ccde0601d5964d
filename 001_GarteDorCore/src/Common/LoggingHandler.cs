using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace GarteDor.Core.Common
{
    /// <summary>
    /// Writes every request and response, with their bodies, to the debug output before passing
    /// them on unchanged.
    /// </summary>
    public class LoggingHandler : DelegatingHandler
    {
        public LoggingHandler(HttpMessageHandler p_inner_handler) : base(p_inner_handler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Debug.WriteLine("Request: " + request);
            if (request.Content != null)
                Debug.WriteLine(await request.Content.ReadAsStringAsync());

            HttpResponseMessage l_response = await base.SendAsync(request, cancellationToken);

            // Reading the body buffers it, so the caller can still read it afterwards.
            Debug.WriteLine("Response: " + l_response);
            if (l_response.Content != null)
                Debug.WriteLine(await l_response.Content.ReadAsStringAsync());

            return l_response;
        }
    }
}
