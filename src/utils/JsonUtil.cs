/*
 * Wraps Newtonsoft.Json: toJson serializes with default settings, and toObj parses text into the
 * requested type.
 */
using Newtonsoft.Json;
using System;

namespace printtransfer.utils
{
    public class JsonUtil
    {
        public static string toJson(Object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T toObj<T>(string jsonStr)
        {
            // JSON properties with no matching member are skipped rather than raising an error, so
            // extra server fields don't break parsing.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                MissingMemberHandling = MissingMemberHandling.Ignore // ✅ 忽略缺失字段
            };


            return JsonConvert.DeserializeObject<T>(jsonStr, settings);
        }
    }
}
