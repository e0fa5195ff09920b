using System;
using System.Web;

namespace Utils
{
    /// <summary>
    /// Cookie 读写（值经 URL 编码，可存中文；本次请求写入的值随即可读）
    /// </summary>
    public class CookieHelper
    {
        /// <summary>
        /// 读取 Cookie，不存在时为空串
        /// </summary>
        public static string GetCookieValue(string name)
        {
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = null;
            // Response is checked first so values written earlier in the same request are read
            // back. Indexing Response.Cookies with an absent name would create an empty cookie,
            // hence the AllKeys check.
            if (Array.IndexOf(context.Response.Cookies.AllKeys, name) >= 0)
            {
                cookie = context.Response.Cookies[name];
            }
            else
            {
                cookie = context.Request.Cookies[name];
            }
            if (cookie == null || cookie.Value == null)
            {
                return string.Empty;
            }
            return HttpUtility.UrlDecode(cookie.Value);
        }

        /// <summary>
        /// 写入会话 Cookie
        /// </summary>
        public static void SetCookie(string name, string value)
        {
            SetCookie(name, value, DateTime.MinValue);
        }

        /// <summary>
        /// 写入 Cookie，到 expires 过期（DateTime.MinValue 为会话 Cookie）
        /// </summary>
        public static void SetCookie(string name, string value, DateTime expires)
        {
            // Path "/" shares the cookie across the whole site.
            HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(value ?? string.Empty));
            cookie.Path = "/";
            cookie.Expires = expires;
            // Set replaces any same-name cookie already in the response instead of adding a
            // duplicate.
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 清除 Cookie（置空并设为已过期）
        /// </summary>
        public static void ClearCookie(string name)
        {
            // An expiry in the past makes the browser delete the cookie.
            SetCookie(name, string.Empty, DateTime.Now.AddYears(-1));
        }
    }
}
