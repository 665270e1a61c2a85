/*
 * Response payload carrying the code, plus error code and detail fields, mapped from snake_case
 * JSON names.
 */
using Newtonsoft.Json;

namespace Clients.Kiosk.Models
{
    public class CreateCodeResponse
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("error_code")]
        public string ErrorCode { get; set; }
        [JsonProperty("detail")]
        public string Detail { get; set; }
    }
}
