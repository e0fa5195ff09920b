/*
 * Applies a voucher code to the signed-in user's order and decides whether the voucher entry block
 * appears for an order. On a postback from the voucher form, OnLoad loads the order, checks that
 * the current user owns it, and checks the posted card: it must exist, match the order's partner
 * and team, fall inside its validity window and not already be consumed. A passing card lowers the
 * order's amount and is marked as consumed. Every outcome redirects back to the same URL with a
 * message. UpdateView fills the order and team collections and hides the control unless the team
 * allows vouchers and the order has none yet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using tuanWeb;

namespace Maticsoft.Web.UserControls
{
    public partial class blockcard : tuanWeb.BaseUserControl
    {
        /// <summary>
        /// Name/value views filled from Helper.GetObjectProtery: system in OnLoad, and order and
        /// team in UpdateView.
        /// </summary>
        protected NameValueCollection system = new NameValueCollection();
        protected NameValueCollection order = new NameValueCollection();
        protected NameValueCollection team = new NameValueCollection();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            system = Helper.GetObjectProtery(ASSystem);
            // Runs only when the posted submit value matches the button text and both an order id
            // and a card code are present.
            if (Request["submit"] == "确认使用" && Request.Form["order_id"] != null && Request["cardcode"] != null)
            {
                int orderid = Helper.GetInt(Request.Form["order_id"], 0);

                decimal ordercard = Helper.GetDecimal(system["card"], 0);
                string cardcode = Helper.GetString(Request["cardcode"], string.Empty);
                Maticsoft.BLL.Order b_order = new Maticsoft.BLL.Order();
                Maticsoft.Model.Order m_order = new Maticsoft.Model.Order();

                Maticsoft.BLL.Card b_card = new Maticsoft.BLL.Card();
                Maticsoft.Model.Card m_card = new Maticsoft.Model.Card();
                m_card = b_card.GetModel(Request["cardcode"].ToString());
                m_order = b_order.GetModel(orderid);
                // Only the order's owner may apply a voucher, so a mismatched or missing user
                // falls through without changing anything.
                if (m_order != null && AsUser != null && m_order.User_id == AsUser.Id)
                {
                    // Allows one voucher per order: any stored card amount above zero blocks a
                    // second one.
                    if (m_order.Card > 0)
                    {
                        SetError("您已经使用过代金券了");
                        // Each branch redirects to the same URL so the message set just before it
                        // shows on a fresh request.
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    Maticsoft.BLL.Team b_team = new Maticsoft.BLL.Team();
                    Maticsoft.Model.Team m_team = new Maticsoft.Model.Team();
                    m_team = b_team.GetModel(m_order.Team_id);
                 
                    Maticsoft.BLL.Card mb_card = new Maticsoft.BLL.Card();
                    Maticsoft.Model.Card mm_card = new Maticsoft.Model.Card();

                    mm_card = mb_card.GetModel(cardcode);
                    if (mm_card == null)
                    {
                        SetError("您输入的代金券不存在");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    else if (mm_card.Partner_id != m_team.Partner_id && mm_card.Partner_id > 0)
                    {
                        SetError("您输入的代金券不存在");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    else if (mm_card.Team_id != m_team.Id && mm_card.Team_id > 0)
                    {
                        SetError("您输入的代金券不存在");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    else if (mm_card.Begin_time > DateTime.Now || mm_card.End_time < DateTime.Now)
                    {
                        SetError("您输入的代金券已过期");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    else if (mm_card.consume != "Y")
                    {
                        // The discount is capped by the team's per-order voucher limit. Credit 50
                        // with team Card 30 gives 30, so Origin 100 becomes 70, while Origin 20
                        // drops to 0 instead of going negative.
                        decimal price = Math.Min(mm_card.Credit, m_team.Card);
                        m_order.Card = price;
                        if (m_order.Card >= m_order.Origin)
                            m_order.Origin=0;
                        else
                            m_order.Origin -= m_order.Card;

                        m_order.Card_id = Request["cardcode"].ToString();

                        b_order.Update(m_order);

                        // Ties the card to this team, partner and order, and flags it "Y" so later
                        // lookups report it as used.
                        m_card.Team_id = m_team.Id;
                        m_card.Partner_id = m_team.Partner_id;
                        m_card.Order_id = m_order.Id;
                        m_card.consume = "Y";
                        b_card.Update(m_card);


                        SetSuccess("代金券使用成功");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                    else
                    {
                        SetError("您输入的代金券已被使用，请输入其他代金券");
                        Response.Redirect(Request.Url.AbsoluteUri);
                        Response.End();
                        return;
                    }
                }
            }

        }

        public void UpdateView(int orderid)
        {
            Maticsoft.BLL.Order b_order = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order m_order = b_order.GetModel(orderid);
            int teamid = 0;
            if (m_order != null)
            {
                teamid = m_order.Team_id;
            }
            order = Helper.GetObjectProtery(m_order);

            Maticsoft.BLL.Team b_team = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team m_team = new Maticsoft.Model.Team();
            m_team = b_team.GetModel(teamid);
            if (m_team != null)
            {
                // Hides the block when the team allows no voucher or the order already carries
                // one.
                if (m_team.Card <= 0 || m_order.Card > 0)
                    this.Visible = false;
                else
                    this.Visible = true;
            }
            else
                this.Visible = false;
            team = Helper.GetObjectProtery(m_team);
        }
    }
}
