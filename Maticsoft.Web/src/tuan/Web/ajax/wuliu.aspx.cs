using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Text;
using Utils;
using System.Collections.Specialized;

namespace tuan.Web.ajax
{
    public partial class wuliu : tuanWeb.BasePage
    {
       /// <summary>
       /// Builds an HTML table holding only the first data entry: the first child node as the time
       /// and the second as the content.
       /// </summary>
       public string Getkuai(string code, string kuaidi) {
           StringBuilder sb = new StringBuilder();
           sb.Append("<table>");
           try
           {
               XmlDocument doc = new XmlDocument();
               doc.XmlResolver = null;
               doc.Load((System.Configuration.ConfigurationManager.AppSettings["KuaidiUrl"] ?? "http://api.kuaidi100.com/apione") + "?com=" + code+ "&nu=" + kuaidi + "&show=1");
               XmlNode root = doc.SelectSingleNode("/xml/data");
               sb.Append("<tr><td width='30%'>时间</td><td>内容</td></tr>");
               sb.Append("<tr><td>" + HttpUtility.HtmlEncode(root.ChildNodes[0].InnerText)+ "</td><td>"+ HttpUtility.HtmlEncode(root.ChildNodes[1].InnerText)+ "</td></tr>");
           }
           catch
           {
               // Any load or parse failure ends up here, including a missing /xml/data node or one
               // with fewer than two children.
               sb.Append("<tr><td>查询无结果</td></tr>");
           }
           sb.Append("</table>");

           return sb.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both parameters must be non-empty. Otherwise the page renders its normal markup.
            if (Request["id"] != null && Request["kuai"] != null && Request["id"] != "" && Request["kuai"] != "")
            {
                string resultstr=Getkuai(Request["id"],Request["kuai"]);
                // Cleared so the response holds only the JSON. OrderedDictionary keeps html before
                // id.
                Response.Clear();
                OrderedDictionary sortedValues = new OrderedDictionary ();
                sortedValues.Add("html", resultstr);
                sortedValues.Add("id", "wu");
                Response.Write(WebSiteHelper.GetJson(sortedValues, "updater"));
                Response.End();
            }
        }
    }
}
