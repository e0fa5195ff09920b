using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Specialized;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    public partial class YouqingLianjie : tuanWeb.HelpBBasePage
    {
        Maticsoft.Model.Friendlink frd = new Maticsoft.Model.Friendlink();
        Maticsoft.BLL.Friendlink friendLink = new Maticsoft.BLL.Friendlink();
        protected int id = 0;
        protected string tit = "新建";
        protected System.Collections.Specialized.NameValueCollection links = new System.Collections.Specialized.NameValueCollection();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A missing or unparsable id gives 0, which means a new link is created.
            id = Utils.Helper.GetInt(Request["id"], 0);
            if (!IsPostBack)
            {
                // Saving happens only on a POST whose buttontype is 确定. Any other request loads
                // the row for display.
                if (Request.HttpMethod == "POST" && Request["buttontype"] == "确定")
                {
                    frd.Title = Utils.Helper.GetString(Request["title"], string.Empty);
                    frd.url = Utils.Helper.GetString(Request["url"], string.Empty);
                    frd.Logo = Utils.Helper.GetString(Request["logo"], string.Empty);
                    frd.Sort_order = Utils.Helper.GetInt(Request["sort_order"],0);



                    if (id == 0)
                    {
                        // A message and redirect follow only when Add returns a positive value.
                        // Otherwise the request just ends with no message.
                        if (friendLink.Add(frd) > 0)
                        {
                            SetSuccess("添加友情链接成功!");
                            Response.Redirect(Request.UrlReferrer.AbsoluteUri);
                            Response.End();
                        }
                    }
                    else
                    {

                        frd.Id = id;
                        friendLink.Update(frd);
                        SetSuccess("更新友情链接成功！");
                        Response.Redirect(Request.UrlReferrer.AbsoluteUri);
                        Response.End();
                    }
                }
                else
                {
                    // If more than one row matched, the last row's fields would end up in links.
                    List<Maticsoft.Model.Friendlink> list = friendLink.GetModelList("Id=" + id);
                    foreach (Maticsoft.Model.Friendlink li in list)
                    {
                        links= Utils.Helper.GetObjectProtery(li);
                    }
                }
            }

        }

    }
}
