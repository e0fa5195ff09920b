namespace Module
{
    /// <summary>
    /// 短信模块接口（实现见 ALSAREX.SMSHelper，由 Utils.ModuleHelper.SMSModule 创建）
    /// </summary>
    public interface ISMS
    {
        /// <summary>
        /// 发送短信，mobiles 为逗号分隔的手机号
        /// </summary>
        bool SendSMS(string username, string password, string mobiles, string content);
    }
}
