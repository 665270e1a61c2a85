/*
 * Attaches the store department credentials and a fixed authorization header to outgoing RestSharp
 * requests, so the authenticator, not the caller, supplies the request body for kiosk code
 * creation.
 */
using Clients.Kiosk.Models;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Threading.Tasks;
using Serilog;

namespace Clients.Kiosk.Authorization
{
    class Authenticator : IAuthenticator
    {
        private const string NameHeaderAuth = "Authorization";

        private readonly CreateCodeBody _createBody;
        private readonly string _authToken;
        private readonly ILogger _logger;

        public Authenticator(ILogger logger, string authToken, string storeDepartmentId, string storeDepartmentKey)
        {
            _logger = logger;
            _createBody = new CreateCodeBody { StoreDepartmentId = storeDepartmentId, StoreDepartmentKey = storeDepartmentKey };
            _authToken = authToken;
        }

        /// <summary>
        /// Adds the credentials as the JSON body and sets the header, replacing any existing one; a
        /// null request is left untouched. Failures are logged and returned as a faulted ValueTask
        /// rather than thrown.
        /// </summary>
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            try
            {
                if (request != null)
                {
                    request
                        .AddJsonBody(_createBody)
                        .AddOrUpdateHeader(NameHeaderAuth, _authToken);
                }
                return default;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Authentication failed: {ErrorMessage}", e.Message);
                return new ValueTask(Task.FromException(e));
            }
        }
    }
}
