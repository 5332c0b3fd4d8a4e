using Newtonsoft.Json;

namespace QuaviNex.Common
{
    /// <summary>
    /// Turns objects into JSON text and back (a Dictionary&lt;string, string&gt; gives a flat JSON object).
    /// </summary>
    public static class JsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
