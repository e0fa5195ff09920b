using System;

namespace Utils
{
    /// <summary>
    /// 按名称创建可替换的模块（模块程序集引用 Utils，故不能在此直接引用）
    /// </summary>
    public class ModuleHelper
    {
        /// <summary>
        /// 短信模块（ALSAREX.SMSHelper）；找不到模块时为 null
        /// </summary>
        public static Module.ISMS SMSModule
        {
            get
            {
                // throwOnError is false, so a missing assembly or type gives null instead of an
                // exception.
                Type type = Type.GetType("ALSAREX.SMSHelper, ALSAREX", false);
                if (type == null)
                {
                    return null;
                }
                // The as-cast gives null when the type does not implement ISMS; each access
                // creates a new instance.
                return Activator.CreateInstance(type) as Module.ISMS;
            }
        }
    }
}
