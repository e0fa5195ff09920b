using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Utils;
using tuanWeb;
using Maticsoft.Model;
using Maticsoft.BLL;


public partial class UserControls_HeaderControl : BaseUserControl
{
    private string _Select;
    /// <summary>
    /// Pages set this in their own OnLoad, which runs before this control's OnLoad.
    /// </summary>
    public string Select { set { _Select = value; } get { return _Select; } }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Only the first matching nav item gets class 'dangqian'; a null or unknown value marks
        // none.
        if (_Select == "index")
        {
            index.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "program")
        {
            program.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "order")
        {
            order.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "youhuiquan")
        {
            youhuiquan.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "user")
        {
            user.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "shanghu")
        {
            shanghu.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "yingxiao")
        {
            yingxiao.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "leibie")
        {
            leibie.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "diaocha")
        {
            diaocha.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "shezhi")
        {
            shezhi.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "tongji")
        {
            tongji.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "fuwu")
        {
            fuwu.Attributes.Add("class", "dangqian");
        }
        
        
    }
}
