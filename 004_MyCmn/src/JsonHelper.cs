/*
 * Wraps Json.NET serialization and sends dictionary targets to MyAutoMapper instead.
 */
using System.Collections;
using Newtonsoft.Json;

namespace MyCmn
{
    public static class JsonHelper
    {
        public static string ToJson(this object Value, JsonSerializerSettings Setting = null)
        {
            // A null Setting falls back to default Json.NET settings.
            return JsonConvert.SerializeObject(Value, Setting ?? new JsonSerializerSettings());
        }

        /// <summary>
        /// 字典类型由 MyAutoMapper 读取, 下级对象也是同一字典类型; 其它类型由 Json.Net 读取.
        /// </summary>
        public static T FromJson<T>(this string Json)
        {
            // Any T that implements the non-generic IDictionary takes this path, including
            // Dictionary<TKey,TValue>.
            if (typeof(IDictionary).IsAssignableFrom(typeof(T)))
                return (T)MyAutoMapper.ToMyDict(Json, typeof(T));
            return JsonConvert.DeserializeObject<T>(Json);
        }
    }

    /// <summary>
    /// 一行数据
    /// </summary>
    public class RowData : MapModel
    {
    }
}
