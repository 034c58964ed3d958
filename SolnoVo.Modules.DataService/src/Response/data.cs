/*
 * Wraps a reply whose payload arrives as a JSON string under "data", beside a result code, message
 * and request id; the typed Data property parses that string into T on demand.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response
{
    internal class data<T>
    {
        [JsonProperty(PropertyName = "data")]
        public string DataStr { get; set; }

        public T Data
        {
            get
            {
                // A null, empty or whitespace payload yields default(T), such as null for a class,
                // instead of a parse error.
                if (string.IsNullOrWhiteSpace(DataStr))
                {
                    return default(T);
                }
                // Each read parses DataStr again with the HttpHelper settings, so reading Data
                // twice gives two separate objects.
                return JsonConvert.DeserializeObject<T>(DataStr, Helper.HttpHelper.Settings);
            }
        }

        [JsonProperty(PropertyName = "result_code")]
        public string result_code { get; set; }

        [JsonProperty(PropertyName = "result_msg")]
        public string result_msg { get; set; }

        [JsonProperty(PropertyName = "request_id")]
        public string request_id { get; set; }
    }
}
