/*
 * Wraps MemoryCache.Default as a read-through cache with absolute expiry and optional eviction
 * when files change.
 */
using System;
using System.Runtime.Caching;

namespace MyCmn
{
    /// <summary>
    /// 进程内缓存
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// 取缓存, 没有时由 Factory 生成并缓存 Seconds 秒; Dependency 为缓存依赖的文件(可为空)
        /// </summary>
        public static T Get<T>(string Key, int Seconds, string[] Dependency, Func<T> Factory)
        {
            var cache = MemoryCache.Default;
            var value = cache.Get(Key);
            // A cached value of another type counts as a miss, and the Set below replaces it.
            if (value is T) return (T)value;
            var ret = Factory();
            // Null results are never cached, so Factory runs again on the next call.
            if (ret == null) return ret;
            var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(Seconds) };
            if (Dependency != null && Dependency.Length > 0) policy.ChangeMonitors.Add(new HostFileChangeMonitor(Dependency));
            cache.Set(Key, ret, policy);
            return ret;
        }
    }
}
