using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using tuanWeb;
using Utils;
using Maticsoft.Model;
using System.Text;
using Maticsoft.BLL;

namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Bianji : SystemBBasePage
    {
        Maticsoft.Model.vote_question vq = new Maticsoft.Model.vote_question();
        Maticsoft.BLL.vote_question vqu = new Maticsoft.BLL.vote_question();

        /// <summary>
        /// Builds the edit form for the question with this id. No matching row leaves all five
        /// literals empty. Several rows would repeat every field.
        /// </summary>
        private void getBianji(int id)
        {
            StringBuilder title = new StringBuilder();
            StringBuilder dtype = new StringBuilder();
            StringBuilder is_show = new StringBuilder();
            StringBuilder order = new StringBuilder();
            StringBuilder hid = new StringBuilder();
            foreach (Maticsoft.Model.vote_question vque in vqu.GetModelList("id=" + id))
            {
                // The title is HtmlEncoded because it sits inside a single-quoted attribute value.
                title.Append("<input type='text' size='30' name='title' class='f-input' value='"+System.Web.HttpUtility.HtmlEncode(vque.Title)+"'/>");
                // Any type other than radio or checkbox preselects 单选.
                if (vque.Type == "radio")
                {
                    dtype.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    dtype.Append("<input type='radio' name='type' value='checkbox' />多选");
                }
                else if (vque.Type == "checkbox")
                {
                    dtype.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    dtype.Append("<input type='radio' name='type' value='checkbox' checked />多选");
                }
                else
                {
                    dtype.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    dtype.Append("<input type='radio' name='type' value='checkbox' />多选");
                }
                // is_show values other than 0 and 1 are shown as 显示.
                if (vque.is_show == 1)
                {
                    is_show.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                    is_show.Append("<input type='radio' name='is_show' value='0' />隐藏");
                }
                else if (vque.is_show == 0)
                {
                    is_show.Append(" <input type='radio' name='is_show' value='1' />显示");
                    is_show.Append("<input type='radio' name='is_show' value='0' checked />隐藏");
                }
                else 
                {
                    is_show.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                    is_show.Append("<input type='radio' name='is_show' value='0' />隐藏");
                }
                order.Append("<input type='text' size='30' name='order' class='number' value='"+vque.order+"'/>");
                // The posted id is what sends the submit to the update branch of OnLoad.
                hid.Append("<input type='hidden' name='id' value='" + vque.id + "'/>");
            }

            this.Literal1.Text = dtype.ToString();
            this.Literal2.Text = is_show.ToString();
            this.Literal3.Text = title.ToString();
            this.Literal4.Text = order.ToString();
            this.Literal5.Text = hid.ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The bianji query string takes priority over a posted form. int.Parse throws on a
            // non-numeric value.
            if (Request.QueryString["bianji"] != null)
            {
                getBianji(int.Parse(Request.QueryString["bianji"].ToString()));
            }
            else if (Request.Form["id"] != null)
            {
                // Every field is read unconditionally. A missing title, type, is_show or order
                // throws on ToString, and non-numeric numbers throw in int.Parse.
                vq.id = int.Parse(Request.Form["id"].ToString());
                vq.Title = Request.Form["title"].ToString();
                vq.Type = Request.Form["type"].ToString();
                vq.is_show = int.Parse(Request.Form["is_show"].ToString());
                vq.order = int.Parse(Request.Form["order"].ToString());
                // Update receives all five fields together, so an empty title or type is written
                // as-is.
                vqu.Update(vq);
                SetSuccess("更新成功！");
            }
        }

    }
}
