using System;
using System.Web;
using System.Xml;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class WebPage_SheZhi_Shengji : tuanWeb.SystemBBasePage
{
    protected string des = string.Empty;
    protected string down = string.Empty;
    protected string newversion = "是";
    protected decimal serverversion = 3.9M;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        if (Session["version"] == null)
        {
        }
        try
        {
            //检测新版
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps external DTDs and entities in the fetched XML from being
            // loaded.
            doc.XmlResolver = null;
            // UpdateUrl comes from appSettings with a fallback host; the running version 3.9 is
            // sent as old.
            doc.Load((System.Configuration.ConfigurationManager.AppSettings["UpdateUrl"] ?? "http://update.example") + "/grade.aspx?old=" + 3.9M);
            // Expected children of /root: [0] latest version, [1] description, [2]
            // semicolon-separated download URLs.
            XmlNodeList l = doc.SelectSingleNode("/root").ChildNodes;
            serverversion = Convert.ToDecimal(l[0].InnerText);
            if (serverversion > 3.9M)
            {
                newversion = "否";
                down = l[2].InnerText;
                string[] dt = down.Split(';');
                down = string.Empty;
                for (int i = 0; i < dt.Length; i++)
                {
                    // The link text is the part after the last '/', e.g. the file name of the URL.
                    down += "<a href=\"" + HttpUtility.HtmlAttributeEncode(dt[i]) + "\">" + HttpUtility.HtmlEncode(dt[i].Substring(dt[i].LastIndexOf("/") + 1)) + "</a><br>";
                }
                // Any failure to fetch or parse leaves the defaults: "是" and no links or
                // description.
                des = HttpUtility.HtmlEncode(l[1].InnerText);
            }
        }
        catch
        {
        }
    }
}
