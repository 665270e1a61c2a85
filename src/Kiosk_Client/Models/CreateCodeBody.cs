/*
 * Request body with the store department id and key, serialized under snake_case JSON names.
 */
using Newtonsoft.Json;

namespace Clients.Kiosk.Models
{
    public class CreateCodeBody
    {
        [JsonProperty("store_department_id")]
        public string StoreDepartmentId { get; set; }
        [JsonProperty("store_department_key")]
        public string StoreDepartmentKey { get; set; }
    }
}
