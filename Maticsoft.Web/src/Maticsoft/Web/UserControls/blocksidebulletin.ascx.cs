using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utils;
using Maticsoft.Web;

namespace Maticsoft.Web.UserControls
{
    public class blocksidebulletin : tuanWeb.BaseUserControl
    {
        protected NameValueCollection citynotice = new NameValueCollection();
        protected NameValueCollection city = new NameValueCollection();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                // citynotice stays empty when ASSystem is null, while city is filled from
                // CurrentCity on every load.
                citynotice = WebSiteHelper.BulletinJsonToList(ASSystem.bulletin);
            }
            city = Helper.GetObjectProtery(CurrentCity);
        }
    }
}
