using System;
using System.Web.Security;
using tuanWeb;

namespace Maticsoft.Web.password
{
    /// <summary>
    /// 后台为用户、商户设置密码：与注册、登录相同的加密方式
    /// </summary>
    public class PassWord
    {
        public static string MD5(string password)
        {
            // PassWordKey is appended before hashing. The result is a 32-character uppercase hex
            // string, matching what registration and login store.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password + BasePage.PassWordKey, "md5");
        }
    }
}
