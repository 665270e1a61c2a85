/*
 * Requests a kiosk connection code by POSTing to a fixed path. The constructor picks the base URL
 * and token from the release type. Each CreateCode call builds and disposes its own RestClient,
 * whose Authenticator injects the body and header, so the request itself carries only the path and
 * method.
 */
using Clients.General.Extensions;
using Clients.Kiosk.Authorization;
using Clients.Kiosk.Interfaces;
using Clients.Kiosk.Models;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;
using System.Net;

namespace Clients.Kiosk.Clients
{
    public class KioskClient : IKioskClient
    {
        private const string CreateCodePath = "kiosk/create-code/";
        private readonly string _baseUrl;
        private readonly string _authToken;
        private readonly ILogger _logger;

        public KioskClient(ILogger logger,string releaseType)
        {
            // Process-wide setting that disables Nagle for connections created afterwards, not
            // just for this client.
            ServicePointManager.UseNagleAlgorithm = false;
            // Only "test" and "dev" get a URL and token; any other value, including null, leaves
            // both empty.
            if(releaseType == "test" || releaseType == "dev")
            {
                _baseUrl = Environment.GetEnvironmentVariable("KIOSK_SERVICE_URL") ?? "https://dev.kiosk-service.example";
                _authToken = "Bearer YOUR_API_TOKEN";
            }else
            {
                _baseUrl = "";
                _authToken = "";
            }
           
            _logger = logger;
        }

        public RestResponse<CreateCodeResponse> CreateCode(string storeDepartmentId, string storeDepartmentKey)
        {
            try
            {
                // A new client per call lets each call's store department values reach its
                // authenticator.
                using (var restClient = GetRestClient(storeDepartmentId, storeDepartmentKey))
                {
                    RestRequest restRequest = new RestRequest { Resource = CreateCodePath, Method = Method.Post};
                    return restClient.Execute<CreateCodeResponse>(restRequest, _logger);
                }
            }
            catch (Exception e)
            {
                // Exceptions from building or executing the client become an error response, so
                // callers check ErrorException instead of catching.
                _logger.Error(e, "An error occurred while creating kiosk connection code: {ErrorMessage}", e.Message);
                return new RestResponse<CreateCodeResponse>
                {
                    ErrorException = e,
                    ErrorMessage = e.Message
                };
            }
        }

        private RestClient GetRestClient(string storeDepartmentId, string storeDepartmentKey)
        {
            // The timeout is 3 seconds, i.e. 3000 ms; with ThrowOnDeserializationError off, a
            // malformed response body does not throw.
            var restClientOptions = new RestClientOptions
            {
                BaseUrl = new Uri(_baseUrl),
                MaxTimeout = (int)TimeSpan.FromSeconds(3).TotalMilliseconds,
                ThrowOnDeserializationError = false
            };

            RestClient restClient = new RestClient(restClientOptions)
            {
                Authenticator = new Authenticator(_logger, _authToken, storeDepartmentId, storeDepartmentKey)
            };

            // Newtonsoft serialization makes the JsonProperty names on the model classes apply.
            return restClient.UseNewtonsoftJson();
        }
    }
}
