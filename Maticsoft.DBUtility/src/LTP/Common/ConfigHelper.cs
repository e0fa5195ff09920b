using System.Configuration;

namespace LTP.Common
{
    /// <summary>
    /// web.config 操作类
    /// </summary>
    public sealed class ConfigHelper
    {
        /// <summary>
        /// 得到AppSettings中的配置int信息,缺少或不是整数时为 0
        /// </summary>
        public static int GetConfigInt(string key)
        {
            int result;
            // TryParse leaves 0 on failure, including a null value for a missing key.
            int.TryParse(ConfigurationManager.AppSettings[key], out result);
            return result;
        }
    }
}
