using System.Data;

namespace Module
{
    /// <summary>
    /// 短信模块接口（实现见 ALSAREX.SMSHelper，由 Utils.ModuleHelper.SMSModule 创建）
    /// </summary>
    public interface ISMS
    {
        /// <summary>
        /// 查询余额
        /// </summary>
        decimal GetCredit(string username, string password);

        /// <summary>
        /// 查询发送记录
        /// </summary>
        DataTable GetJournal(string username, string password, int page);

        /// <summary>
        /// 查询单价
        /// </summary>
        decimal GetPrice(string username, string password);

        /// <summary>
        /// 修改密码
        /// </summary>
        bool ModifyPassword(string username, string oldpassword, string newpassword);

        /// <summary>
        /// 发送短信，mobiles 为逗号分隔的手机号
        /// </summary>
        bool SendSMS(string username, string password, string mobiles, string content);
    }
}
