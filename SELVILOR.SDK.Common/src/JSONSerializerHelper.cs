using Newtonsoft.Json;

namespace SELVILOR.SDK.Common
{
    public static class JSONSerializerHelper
    {
        /// <summary>
        /// Reads a service reply. Every reply is an ApiResult wrapper, which isWrappedInApiResult
        /// states; an empty reply gives default(T).
        /// </summary>
        public static T Deserialize<T>(string json, bool isWrappedInApiResult)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeToString<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
