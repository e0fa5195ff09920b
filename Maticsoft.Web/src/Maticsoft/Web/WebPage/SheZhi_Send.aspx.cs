using System;
using Utils;
using tuanWeb;
using System.Collections.Specialized;

namespace Maticsoft.Web.WebPage
{
    public class SheZhi_Send : SystemBBasePage
    {
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected tuan.Web.WebPage.UserControls.print logistics1;

        public SystemConfig sysmodel = new SystemConfig();
        NameValueCollection _system = new NameValueCollection();
        public string sendname = "";
        public string mobile = "";
        public string address = "";
        public string remark = "";
        public string zipcode = "";
        public string danwei = "";
        public string tuosu = "";
        public string kefu = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            logistics1.SetType(1);
            HeaderControl1.Select = "fuwu";
            // The save branch runs before GetSend, so the page shows the values it has just
            // stored. This branch runs only when the posted "commit" value is exactly the literal
            // save-button text.
            if (Request["commit"] == "保存")
            {
                UpdateSend();
            }

            GetSend();
        }

        public void GetSend()
        {
            _system = sysmodel.GetSystem();
            // If GetSystem returns null, every field keeps its empty-string default.
            if (_system != null)
            {
                sendname = _system["sendname"];
                mobile = _system["mobile"];
                address = _system["address"];
                remark = _system["remark"];
                zipcode = _system["zipcode"];
                danwei = _system["danwei"];
                tuosu = _system["tuosu"];
                kefu = _system["kefu"];
            }
        }


        public void UpdateSend()
        {
            //修改投递管理信息
            string name = Request["sendname"];

            // UpdateSend runs before GetSend replaces _system, so these keys go into the field's
            // fresh, empty collection. A form field that is absent is added with a null value.
            _system.Add("sendname", Request["sendname"]);
            _system.Add("mobile", Request["mobile"]);
            _system.Add("address", Request["address"]);
            _system.Add("zipcode", Request["zipcode"]);
            _system.Add("remark", Request["remark"]);
            _system.Add("danwei", Request["danwei"]);
            _system.Add("tuosu", Request["tuosu"]);
            _system.Add("kefu", Request["kefu"]);

            sysmodel.CreateSystemByNameCollection(_system);

            SetSuccess("友情提示：修改成功");
        }
    }
}
