using System;
using System.Web;
using System.Web.Caching;

namespace LTP.Common
{
    /// <summary>
    /// 缓存相关的操作类(ASP.NET 应用程序缓存)
    /// </summary>
    public class DataCache
    {
        /// <summary>
        /// 获取当前应用程序指定CacheKey的Cache值
        /// </summary>
        public static object GetCache(string CacheKey)
        {
            // Null when the key is missing or the entry has expired or been removed.
            return HttpRuntime.Cache[CacheKey];
        }

        /// <summary>
        /// 设置当前应用程序指定CacheKey的Cache值
        /// </summary>
        public static void SetCache(string CacheKey, object objObject, DateTime absoluteExpiration, TimeSpan slidingExpiration)
        {
            // Replaces any existing entry. One of the two expirations must be
            // Cache.NoAbsoluteExpiration or Cache.NoSlidingExpiration, or Insert throws.
            HttpRuntime.Cache.Insert(CacheKey, objObject, null, absoluteExpiration, slidingExpiration);
        }
    }
}
