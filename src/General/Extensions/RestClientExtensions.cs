/*
 * Runs a RestSharp request synchronously by blocking on ExecuteAsync, logs an error through the
 * given Serilog logger when the response is unsuccessful, and returns the response either way.
 */
using RestSharp;
using Serilog;

namespace Clients.General.Extensions
{
    public static class RestClientExtensions
    {
        public static RestResponse<T> Execute<T>(this RestClient restClient, RestRequest restRequest, ILogger logger)
        {
            // Blocks the calling thread until the request completes.
            var response = restClient.ExecuteAsync<T>(restRequest).GetAwaiter().GetResult();
            if (!response.IsSuccessful)
            {
                logger.Error(response.ErrorException, "Request to {Resource} failed with status {StatusCode}: {ErrorMessage}",
                    restRequest.Resource, response.StatusCode, response.ErrorMessage);
            }
            return response;
        }
    }
}
