using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Maticsoft.BLL;
using Maticsoft.Model;

public class WebPage_Youhui_XinjianDaijin : tuanWeb.SystemBBasePage
{
    protected UserControls_FooterControl FooterControl1;
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected string time;
    protected tuan.Web.WebPage.UserControls.Youhui Youhui1;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));



        HeaderControl1.Select = "youhuiquan";

        if (!IsPostBack)
        {

            time = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + "_AS";
        }

        if (Request.Form["commit"] != null && Request.Form["partner_id"] != null)
        {
            // A missing or non-numeric quantity throws here, outside the try below. Zero or a
            // negative count passes the limit check and adds no cards.
            int i = int.Parse(Request.Form["quantity"].ToString());

            if (i > 1000)
            {
                SetError("代金券每次只能生产1-1000张");
                return;
            }

            Maticsoft.Model.Card card = new Maticsoft.Model.Card();
            Maticsoft.BLL.Card bll = new Maticsoft.BLL.Card();

            for (int j = 0; j < i; j++)
            {

                card.Partner_id = int.Parse(Request.Form["partner_id"].ToString());

                card.Credit = int.Parse(Request.Form["money"].ToString());
                
                try
                {
                    // The date checks run on the first pass, so a missing begin or end time stops
                    // the page before any card is added.
                    if (Request.Form["begin_time"] != null && Request.Form["begin_time"].ToString() != ""){
                        card.Begin_time = Convert.ToDateTime(Request.Form["begin_time"].ToString());
                    }else{
                        SetError("您没有设置开始时间");
                        return;
                    }
                    if (Request.Form["end_time"] != null && Request.Form["end_time"].ToString() != ""){
                        card.End_time = Convert.ToDateTime(Request.Form["end_time"].ToString());
                    }else{
                        SetError("您没有设置结束时间");
                        return;
                    }

                    card.Code = Request.Form["code"].ToString();

                    card.Order_id = 0;

                    // The same card object is reused on every pass, and only this new 16-character
                    // random Id separates one added row from the next.
                    card.Id = Utils.Helper.GetRandomString(16);

                    card.Team_id = Convert.ToInt32(Request["team_id"]);

                    card.consume = "N";

                    bll.Add(card);

                    SetSuccess(i + "张代金券生成成功");
                }
                catch (Exception)
                {
                    // Any exception in the block, including one from Add, ends up under this
                    // date-format message, and the loop goes on to the next card.
                    SetError("您设置的时间格式不正确");
                }

            }

        }
    }
}
