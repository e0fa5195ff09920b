using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public class Lang
    {
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "Buy", "已购买" },
            { "Price", "原价" },
            { "Discount", "折扣" },
            { "rebate", "折" },
            { "Now_price", "现价" },
            { "Saving", "节省" },
            { "Forusers_saving", "已为用户节省" }
        };

        /// <summary>
        /// 取 key 对应的文字；没有时返回 key
        /// </summary>
        public static string Get(string key)
        {
            string text;
            // An unknown key is returned as-is, so a missing entry shows the key instead of
            // failing. Keys are case-sensitive ("rebate" and "Now_price").
            return _texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
