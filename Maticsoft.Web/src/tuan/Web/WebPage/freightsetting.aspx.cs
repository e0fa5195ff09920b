using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace tuan.Web.WebPage
{
    public partial class freightsetting : tuanWeb.SystemBBasePage
    {
        protected System.Collections.Specialized.NameValueCollection _system = new System.Collections.Specialized.NameValueCollection();
        public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            logistics1.SetType(5);
            HeaderControl1.Select = "fuwu";
            
            _system = sysmodel.GetSystem();
            // Values are written only when buttontype is "保存"; otherwise the settings are just
            // loaded.
            if (Request["buttontype"] == "保存")
            {
                // Each field has its own fallback: 0 for the four span fields, 1 for computemode
                // and 2 for payselectexpress.
                _system["spanprojectems"] = Helper.GetInt(Request["spanprojectems"], 0).ToString();
                _system["samefreight_spanprojectems"] = Helper.GetInt(Request["samefreight_spanprojectems"], 0).ToString();
                _system["sameseller_spanprojectems"] = Helper.GetInt(Request["sameseller_spanprojectems"], 0).ToString();
                _system["samenumber_spanprojectems"] = Helper.GetInt(Request["samenumber_spanprojectems"], 0).ToString();
                _system["computemode"] = Helper.GetInt(Request["computemode"], 1).ToString();
                _system["payselectexpress"] = Helper.GetInt(Request["payselectexpress"], 2).ToString();
                // The whole collection is written back, including keys not edited here, because
                // _system was loaded first.
                sysmodel.CreateSystemByNameCollection(_system);
                this.SetSuccess("更新成功");
            }
        }
    }
}
