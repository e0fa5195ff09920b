using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utils;
using Maticsoft.Web;
using System.Collections.Specialized;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.AjaxPage
{
    /// <summary>
    /// 页面类：ajax_dialog_smssub
    /// </summary>
    public partial class ajax_dialog_smssub :tuanWeb.FBasePage
    {
        protected NameValueCollection city = new NameValueCollection();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // city stays empty until this runs, so markup reading it earlier finds no entries.
            city = Utils.Helper.GetObjectProtery(CurrentCity);
        }

    }
}
