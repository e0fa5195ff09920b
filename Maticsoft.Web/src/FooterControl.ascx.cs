using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using System.Collections.Generic;

public partial class UserControls_FooterControl : BaseUserControl
{
    protected string abbreviation = string.Empty;
    protected string footlogo = string.Empty;

    protected string icp = string.Empty;
    protected string sitename = string.Empty;
    protected string statcode = string.Empty;
    protected List<Maticsoft.Model.Friendlink> piclinks = new List<Maticsoft.Model.Friendlink>();
    protected List<Maticsoft.Model.Friendlink> textlinks = new List<Maticsoft.Model.Friendlink>();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Without ASSystem every field keeps its empty-string default, so the footer renders blank
        // values instead of throwing.
        if (this.ASSystem != null)
        {
            this.abbreviation = this.ASSystem.abbreviation;
            this.footlogo = this.ASSystem.Footlogo;
            this.sitename = this.ASSystem.sitename;
            this.icp = this.ASSystem.Icp;
            this.statcode = this.ASSystem.Statcode;
            
        }

    }
}
