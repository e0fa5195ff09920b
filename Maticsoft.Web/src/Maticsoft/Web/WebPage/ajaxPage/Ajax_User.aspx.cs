using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Model;
namespace Maticsoft.Web.WebPage.ajaxPage
{
    public partial class Ajax_user : tuanWeb.SystemBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //初始化USER
            if (Request.QueryString["Id"] != null)
            {
                // int.Parse throws when Id is not an integer.
                setContent(int.Parse(Request.QueryString["Id"].ToString()));
            }

            //添加记录
            if (Request.HttpMethod == "POST")
            {
                string inputmoney = Request["inputmoeny"].ToString();

                // A value that fails the digit check gets a second chance through
                // Convert.ToDecimal, so "12.5" is accepted; only text that both reject ends with
                // the error and a redirect back.
                if (!IsNumeric(inputmoney))
                {
                    try
                    {
                        Convert.ToDecimal(inputmoney);

                    }
                    catch
                    {
                        SetError("充值失败！输入的不是数值");
                        Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
                        Response.End();
                        return;
                    }

                }

                decimal money = Utils.Helper.GetDecimal(Request["inputmoeny"],0);
    
                // The target user comes from the hidden user_Id field, which setContent fills only
                // when the query string has an Id.
                inputMoney(int.Parse(user_Id.Value), Convert.ToDecimal(money));
            }
        }


        /// <summary>
        /// Accepts only ASCII digits after the first character is dropped whenever a '-' appears
        /// anywhere. "-12" passes, "1-2" becomes "-2" and fails, and "1.5", "" and null fail.
        /// Non-ASCII characters encode as '?' and fail.
        /// </summary>
        public bool IsNumeric(string str)
        {
            if (str == null || str.Length == 0)    //验证这个参数是否为空
                return false;                           //是，就返回False
            if (str.IndexOf('-') >= 0)//验证是否有负数
            {
                str = str.Substring(1);
            }
            var ascii = new System.Text.ASCIIEncoding();//new ASCIIEncoding 的实例

            byte[] bytestr = ascii.GetBytes(str);         //把string类型的参数保存到数组里

            foreach (byte c in bytestr)                   //遍历这个数组里的内容
            {
                if (c < 48 || c>57)                          //判断是否为数字
                {
                    return false;                              //不是，就返回False
                }
            }
            return true;                                        //是，就返回True
        }
         private Maticsoft.BLL.UserInfo userInfos = new Maticsoft.BLL.UserInfo();
        /// <summary>
        /// The count and the sum both use expense flow rows for this user. For two rows of 10 and
        /// 5.5, user_constcount shows 2 and user_cost shows 15.5.
        /// </summary>
        private void setContent(int id)
         {
             Maticsoft.BLL.UserInfo userInfos = new Maticsoft.BLL.UserInfo();
             Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
             Maticsoft.BLL.Flow flow = new Maticsoft.BLL.Flow();
             user = userInfos.GetModel(id);

             user_Id.Value = user.Id.ToString();
             user_email.InnerText = user.Email;
             user_username.InnerText = user.Username;
             user_realname.InnerText = user.Realname;
             user_mobile.InnerText = user.Mobile;
             user_zipcode.InnerText = user.Zipcode;
             user_address.InnerText = user.Address;
             user_ip.InnerText = user.IP;
             user_money.InnerText = user.Money.ToString();
             user_score.InnerText = user.Score.ToString();
             user_constcount.InnerText=flow.GetModelList("User_id="+id+" and Direction='expense'").Count.ToString();
             decimal money=new decimal(0);
             foreach (var item in flow.GetModelList("User_id=" + id + " and Direction='expense'"))
             {
                 money+=Convert.ToDecimal(item.Money);
             }
             user_cost.InnerText=money.ToString();

           

         }

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <param name="money">金额</param>
        private void inputMoney(int uid, decimal money)
        {
            //修改账户金额
            Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
            // The balance is written first and the flow row second, both with the same signed
            // amount. A negative amount lowers the balance and is still recorded with Direction
            // "income".
            user = userInfos.GetModel(uid);
            user.Money += money;
            userInfos.Update(user);
            //写入流水账
            Maticsoft.BLL.Flow flow = new Maticsoft.BLL.Flow();

            Maticsoft.Model.Flow model = new Maticsoft.Model.Flow();
            model.Action = "store";
            model.Admin_id = ASUser.Id;
            model.Create_time = System.DateTime.Now;
            model.Detail_id = "0";
            model.Direction = "income";
            model.Money = money;
            model.User_id = uid;

            flow.Add(model);

            //显示
            
            if (money.ToString().IndexOf('-') >= 0)
            {
                money = decimal.Parse(money.ToString().Substring(1));
                SetSuccess(user.Username + "减去金额成功！减去金额为" + ASSystemArr["Currency"] + money);
            }
            else
            { 
                SetSuccess(user.Username + "充值成功！充值金额为" + ASSystemArr["Currency"] + money);
            }
            Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
            Response.End();
        }
    }
}
