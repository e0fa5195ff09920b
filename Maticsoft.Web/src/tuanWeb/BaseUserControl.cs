using System;
using System.Collections.Specialized;
using System.Web;
using Utils;
namespace tuanWeb
{
    /// <summary>
    /// 用户控件基类：站点信息、当前城市、当前项目等取自所在页面的 BasePage
    /// </summary>
    public class BaseUserControl : System.Web.UI.UserControl
    {
        BasePage _basepage = null;
        protected BasePage BasePage
        {
            get
            {
                if (_basepage == null)
                {
                    // A control hosted on a page that is not a BasePage gets a fresh standalone
                    // BasePage, so later members never dereference null. The instance is cached
                    // for the control's lifetime.
                    _basepage = Page as BasePage ?? new BasePage();
                }
                return _basepage;
            }
        }

        public Maticsoft.Model.System ASSystem
        {
            get { return BasePage.ASSystem; }
        }

        public NameValueCollection ASSystemArr
        {
            get { return BasePage.ASSystemArr; }
        }

        public Maticsoft.Model.UserInfo AsUser
        {
            get { return BasePage.AsUser; }
        }

        public Maticsoft.Model.Category CurrentCity
        {
            get { return BasePage.CurrentCity; }
        }

        Maticsoft.Model.Team _currentteam = null;
        public Maticsoft.Model.Team CurrentTeam
        {
            // An assigned team overrides the page's team. Assigning null falls back to the page's
            // current team again.
            get { return _currentteam ?? BasePage.CurrentTeam; }
            set { _currentteam = value; }
        }

        Maticsoft.Model.Partner _currentpartner = null;
        /// <summary>
        /// 当前登录的商户
        /// </summary>
        public Maticsoft.Model.Partner CurrentPartner
        {
            get
            {
                // The lookup runs only for partner sessions, with 0 as the fallback id for the
                // partnerid cookie. A null result is not cached, so the lookup repeats on each
                // access.
                if (_currentpartner == null && BasePage.IsPartner)
                {
                    _currentpartner = new Maticsoft.BLL.Partner().GetModel(Helper.GetInt(BasePage.GetCookie("partnerid"), 0));
                }
                return _currentpartner;
            }
        }

        public string UserName
        {
            get { return BasePage.UserName; }
        }

        public void SetError(string errtext)
        {
            BasePage.SetError(errtext);
        }

        public void SetSuccess(string successtext)
        {
            BasePage.SetSuccess(successtext);
        }
    }
}
