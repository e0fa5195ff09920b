using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    public class Ajax_user1 : SystemBBasePage
    {
        protected HtmlGenericControl user_address;
        protected HtmlGenericControl user_constcount;
        protected HtmlGenericControl user_cost;
        protected HtmlGenericControl user_email;
        protected HtmlInputHidden user_Id;
        protected HtmlGenericControl user_ip;
        protected HtmlGenericControl user_mobile;
        protected HtmlGenericControl user_money;
        protected HtmlGenericControl user_realname;
        protected HtmlGenericControl user_score;
        protected HtmlGenericControl user_username;
        protected HtmlGenericControl user_zipcode;

        private Maticsoft.BLL.UserInfo userInfos = new Maticsoft.BLL.UserInfo();

        /// <summary>
        /// Adds the amount to the user's balance, and a negative amount deducts. Each change is
        /// logged as a flow row with the current admin. Direction is always income, so the sign of
        /// Money tells deposits from deductions.
        /// </summary>
        private void inputMoney(int uid, decimal money)
        {
            Maticsoft.Model.UserInfo muser = new Maticsoft.Model.UserInfo();
            muser = userInfos.GetModel(uid);
            muser.Money = muser.Money + money;
            userInfos.Update(muser);
            //更新记录表
            Maticsoft.BLL.Flow bllflow = new Maticsoft.BLL.Flow();
            Maticsoft.Model.Flow mflow = new Maticsoft.Model.Flow();
            mflow.Action = "store";
            mflow.Admin_id = ASUser.Id;
            mflow.Create_time = DateTime.Now;
            mflow.Detail_id = "0";
            mflow.Direction = "income";
            mflow.Money = money;
            mflow.User_id = uid;
            bllflow.Add(mflow);

            // A minus sign in the text marks a deduction. The message then shows the amount
            // without its sign, e.g. -25.50 is shown as 25.50.
            if (money.ToString().IndexOf('-') < 0)
            {
                SetSuccess(muser.Username + "充值成功！充值金额为" + ASSystemArr["Currency"] + money);
            }
            else
            {
                money = decimal.Parse(money.ToString().Substring(1));
                SetSuccess(muser.Username + "减去金额成功！减去金额为" + ASSystemArr["Currency"] + money);
            }
            Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
            Response.End();
        }

        /// <summary>
        /// True only for an optional leading minus followed by ASCII digits, e.g. "-120". "12.5"
        /// fails on the dot, and null or empty input returns false.
        /// </summary>
        public bool IsNumeric(string str)
        {
            if (str == null || str.Length == 0)    //验证这个参数是否为空
                return false; //是，就返回False
            if (str.IndexOf('-') >= 0)
            {
                str = str.Substring(1);
            }
            ASCIIEncoding ascii = new ASCIIEncoding();//new ASCIIEncoding 的实例
            byte[] bytestr = ascii.GetBytes(str); //把string类型的参数保存到数组里

            foreach (byte c in bytestr)   //遍历这个数组里的内容
            {
                // 48 to 57 are the ASCII codes of '0' to '9'.
                if (c < 48 || c > 57) //判断是否为数字
                {
                    return false;//不是，就返回False
                }
            }
            return true;//是，就返回True
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The query-string Id fills the user details and the hidden user Id field, which the
            // POST branch below reads.
            if (Request.QueryString["Id"] != null)
            {

                setContent(int.Parse(Request.QueryString["Id"].ToString()));
            }
            if (Request.HttpMethod == "POST")
            {
                string ss = Request["inputmoeny"].ToString();
                decimal my = 0;
                // Input that is not a plain integer, such as "12.5", still passes if
                // Convert.ToDecimal accepts it. Only text that fails both checks is rejected with
                // a redirect.
                if (!IsNumeric(ss))
                {
                    try
                    {
                        my = Convert.ToDecimal(ss);

                    }
                    catch
                    {
                       
                            SetError("充值失败！输入的不是数值");
                            Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
                            Response.End();
                            return;
                       
                    }

                }
                decimal money = Utils.Helper.GetDecimal(Request["inputmoeny"], 0);

                // The target user comes from the hidden field, not from the query string.
                inputMoney(int.Parse(user_Id.Value),Convert.ToDecimal(money));
               
            }
        }

        private void setContent(int id)
        {
            Maticsoft.BLL.UserInfo muserInfo = new Maticsoft.BLL.UserInfo();
            Maticsoft.Model.UserInfo model = new Maticsoft.Model.UserInfo();
            Maticsoft.BLL.Flow bllFlow = new Maticsoft.BLL.Flow();
            model = muserInfo.GetModel(id);
            user_Id.Value = model.Id.ToString();
            user_email.InnerText = model.Email;
            user_username.InnerText = model.Username;
            user_realname.InnerText = model.Realname;
            user_mobile.InnerText = model.Mobile;
            user_zipcode.InnerText = model.Zipcode;
            user_address.InnerText = model.Address;
            user_ip.InnerText = model.IP;
            user_money.InnerText = model.Money.ToString();
            user_score.InnerText = model.Score.ToString();
            // Only flows marked expense are counted and summed here.
            user_constcount.InnerText = bllFlow.GetModelList("User_id=" + id + " and Direction='expense'").Count.ToString();

            decimal sumconst = 0;
            // Total spent is the sum of the expense amounts, e.g. 30 and 15.5 give 45.5.
            foreach (Maticsoft.Model.Flow mf in bllFlow.GetModelList("User_id=" + id + " and Direction='expense'"))
            {
                sumconst += Convert.ToDecimal(mf.Money);
            }

            user_cost.InnerText = sumconst.ToString();
        }
    }
}
