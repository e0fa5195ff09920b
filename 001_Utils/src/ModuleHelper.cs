using System;
using System.Configuration;

namespace Utils
{
    /// <summary>
    /// 按名称创建可替换的模块（模块程序集引用 Utils，故不能在此直接引用）
    /// </summary>
    public class ModuleHelper
    {
        /// <summary>
        /// 短信模块的类型名，可由 appSettings["SMSModule"] 指定
        /// </summary>
        private const string DefaultSMSModule = "ALSAREX.SMSHelper, ALSAREX";

        /// <summary>
        /// 短信模块；找不到模块时为 null
        /// </summary>
        public static Module.ISMS SMSModule
        {
            get
            {
                string name = ConfigurationManager.AppSettings["SMSModule"];
                if (string.IsNullOrEmpty(name))
                {
                    name = DefaultSMSModule;
                }
                Type type = Type.GetType(name, false);
                if (type == null)
                {
                    return null;
                }
                return Activator.CreateInstance(type) as Module.ISMS;
            }
        }
    }
}
