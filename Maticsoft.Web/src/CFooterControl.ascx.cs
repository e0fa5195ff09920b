using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
using Maticsoft.Model;
using Maticsoft.BLL;
public class UserControls_CFooterControl : tuanWeb.BaseUserControl
{
    protected string abbreviation = string.Empty;
    protected string footlogo = string.Empty;
    protected string sitename = string.Empty;
    protected string icp= string.Empty;
    protected string statcode = string.Empty;
    protected List<Maticsoft.Model.Friendlink> textlinks = new List<Maticsoft.Model.Friendlink>();
    protected List<Maticsoft.Model.Friendlink> piclinks = new List<Maticsoft.Model.Friendlink>();
    /// <summary>
    /// Fields keep their empty defaults when ASSystem is null, so the footer renders blank text
    /// instead of failing.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (ASSystem != null)
        {
            abbreviation = ASSystem.abbreviation;
            footlogo = ASSystem.Footlogo;
            sitename = ASSystem.sitename;
            icp = ASSystem.Icp;
            statcode= ASSystem.Statcode;
        }
        Maticsoft.BLL.Friendlink bll = new Maticsoft.BLL.Friendlink();
        // Friendlink rows are split on Logo: rows with a null or empty logo are text links, the
        // rest are picture links. Both lists use the same order, highest sort_order first, then
        // id.
        textlinks = bll.DataTableToList(DbHelperSQL.SelectByFilter("*", "(Logo is null or logo='')", "sort_order desc,id asc", "Friendlink"));
        piclinks = bll.DataTableToList(DbHelperSQL.SelectByFilter("*", "(Logo is not null and logo<>'')", "sort_order desc,id asc", "Friendlink"));
    }
}
