using System;
using Utils;

namespace tuanWeb
{
    public class HelpBBasePage : BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Users without the help right are redirected away unless IsSupper is set.
            if (!CheckUserAuth(help) && !IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(WebSiteHelper.GetReferUrl());
                Response.End();
            }
        }

    }
}
