/*
 * Makes a deep copy by serializing and deserializing with default Json.NET settings; members
 * Json.NET does not serialize are lost in the copy.
 */
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Helper
{
    public static class JsonHelper
    {
        /// <summary>
        /// 经 JSON 深拷贝
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
