using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Specialized;

public partial class WebPage_SheZhi_XuanXiang : tuanWeb.SystemBBasePage
{
    private NameValueCollection _system = null;
    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    #region 流量统计

    public string check1 = "";
    public string check2 = "";
    #endregion
    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();

    /// <summary>
    /// Saves the page: the yes/no lists go to the single System record with Id 1, and the named
    /// values go through sysmodel. Each CreateSystemByNameCollection call receives every key added
    /// to _system so far, not only the key added just before it.
    /// </summary>
    protected void commit_Click(object sender, EventArgs e)
    {
        
        Maticsoft.Model.System model = new Maticsoft.Model.System();
        // All settings share the single record with Id 1. The object created just above is
        // replaced by the loaded one, so fields not set here keep their stored values.
        model = systems.GetModel(1);
        // viewSystem fills every list with values "1" and "0", so each of these parses to 1 or 0.
        model.Navpartner = int.Parse(navpartner.SelectedItem.Value);
        model.Navseconds = int.Parse(navseconds.SelectedItem.Value);
        model.Navgoods = int.Parse(navgoods.SelectedItem.Value);
        model.navforum = int.Parse(navforum.SelectedItem.Value);
        model.Displayfailure = int.Parse(displayfailure.SelectedItem.Value);
        model.Teamask = int.Parse(teamask.SelectedItem.Value);
        model.Creditseconds = int.Parse(creditseconds.SelectedItem.Value);
        model.Smssubscribe = int.Parse(smssubscribe.SelectedItem.Value);
        model.Trsimple = int.Parse(trsimple.SelectedItem.Value);
        model.Moneysave = int.Parse(moneysave.SelectedItem.Value);
        model.teamwhole = int.Parse(teamwhole.SelectedItem.Value);
        model.cateteam = int.Parse(cateteam.SelectedItem.Value);
        model.Catepartner = int.Parse(catepartner.SelectedItem.Value);
        model.Citypartner = int.Parse(citypartner.SelectedItem.Value);
        model.Cateseconds = int.Parse(cateseconds.SelectedItem.Value);
        model.Categoods = int.Parse(categoods.SelectedItem.Value);
        model.Emailverify = int.Parse(emailverify.SelectedItem.Value);
        model.Needmobile = int.Parse(needmobile.SelectedItem.Value);
        model.GouwuChe = int.Parse(gouwuChe.SelectedItem.Value);
        // A new collection is built on each save, so keys from an earlier request are never
        // carried over.
        _system = new NameValueCollection();
        //增加隐藏网站标题
        _system.Add("displayTitle", displayTitle.SelectedValue);
        sysmodel.CreateSystemByNameCollection(_system);    
        //增加推荐人置顶
        _system.Add("displayInvite_Top", displayInvite_Top.SelectedValue);
        sysmodel.CreateSystemByNameCollection(_system);
        //开启购物车模式
        _system.Add("shop", shoppar.SelectedValue);
        sysmodel.CreateSystemByNameCollection(_system);
        _system.Add("displayCoupon", coupon.SelectedValue);
        _system.Add("navUserreview", navUserreview.SelectedValue);
        //判断是否开启点评功能
        _system.Add("UserreviewYN", UserreviewYesOrNo.SelectedValue);
        //买家在30天内，填写点评会获得的返利值
        string DMstr = Request.Form["DetailMoney"].ToString();
        // When DetailMoney is posted empty, the userreview_rebate key is not added, so this save
        // passes no rebate.
        if (Request.Form["DetailMoney"] != null && Request.Form["DetailMoney"].ToString() != "")
        {            
            try
            {
                // A positive whole number is stored as typed, so "5" is kept as "5". Zero,
                // negatives and text that does not convert are all stored as "0".
                if(Convert.ToInt32(Request.Form["DetailMoney"].ToString())>0)
                {
                    _system.Add("userreview_rebate", Request.Form["DetailMoney"].ToString());
                }
                else
                {
                    _system.Add("userreview_rebate", "0");
                }
                
            }
            catch (Exception)
            {
                _system.Add("userreview_rebate", "0");
            }
        }
        sysmodel.CreateSystemByNameCollection(_system);

        // The conversion only checks that couponDay holds a whole number; the original text is
        // stored. For example, "7" is saved, while "abc" adds no displayCouponDay key and sets an
        // error message.
        try
        {
            int b = 0;
            b = Convert.ToInt32(couponDay.Value);
            _system.Add("displayCouponDay", couponDay.Value);
        }
        catch (Exception)
        {
            SetError("友情提示:你设置的到期提醒日期格式不正确，请重新填写");
        }
        sysmodel.CreateSystemByNameCollection(_system);
        
        try
        {
            // If txtshu is missing or not an integer, Guowushu keeps the value loaded from record
            // 1, and the error message is set.
            model.Guowushu =int.Parse(Request["txtshu"]);
        }
        catch (Exception)
        {
            SetError("友情提示:你设置的到期提醒日期格式不正确，请重新填写");
        }
        systems.Update(model);
        SetSuccess("设置成功");
        // The redirect makes the next request a fresh, non-postback load, so viewSystem rebuilds
        // every list from the values just saved.
        Response.Redirect("~/webpage/SheZhi_XuanXiang.aspx");
        Response.End();
    }

    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        HeaderControl1.Select = "shezhi";

        // The lists are filled only on the first load. On postback their items and selection come
        // back from view state, which is what commit_Click reads through SelectedItem.
        if (!IsPostBack)
        {
            viewSystem();
        }
    }
    /// <summary>
    /// 数据库绑定
    /// </summary>
    private void viewSystem()
    {
        
        // Each dropdown gets its own pair of ListItem objects. Selected is stored on the item
        // itself, so sharing one instance between lists would tie their selections together.
        ListItem listItem = new ListItem();
        listItem.Text="是";
        listItem.Value = "1";
        ListItem listItem2 = new ListItem();
        listItem2.Text="否";
        listItem2.Value = "0";

        ListItem listItem3 = new ListItem();
        listItem3.Text="是";
        listItem3.Value = "1";
        ListItem listItem4 = new ListItem();
        listItem4.Text="否";
        listItem4.Value = "0";

        ListItem listItem5 = new ListItem();
        listItem5.Text="是";
        listItem5.Value = "1";
        ListItem listItem6 = new ListItem();
        listItem6.Text="否";
        listItem6.Value = "0";

        ListItem listItem9 = new ListItem();
        listItem9.Text="是";
        listItem9.Value = "1";
        ListItem listItem10 = new ListItem();
        listItem10.Text="否";
        listItem10.Value = "0";

        ListItem listItem11 = new ListItem();
        listItem11.Text="是";
        listItem11.Value = "1";
        ListItem listItem12 = new ListItem();
        listItem12.Text="否";
        listItem12.Value = "0";

        ListItem listItem13 = new ListItem();
        listItem13.Text="是";
        listItem13.Value = "1";
        ListItem listItem14 = new ListItem();
        listItem14.Text="否";
        listItem14.Value = "0";

        ListItem listItem15 = new ListItem();
        listItem15.Text="是";
        listItem15.Value = "1";
        ListItem listItem16 = new ListItem();
        listItem16.Text="否";
        listItem16.Value = "0";

        ListItem listItem17 = new ListItem();
        listItem17.Text="是";
        listItem17.Value = "1";
        ListItem listItem18 = new ListItem();
        listItem18.Text="否";
        listItem18.Value = "0";

        ListItem listItem19 = new ListItem();
        listItem19.Text="是";
        listItem19.Value = "1";
        ListItem listItem20 = new ListItem();
        listItem20.Text="否";
        listItem20.Value = "0";

        ListItem listItem21 = new ListItem();
        listItem21.Text="是";
        listItem21.Value = "1";
        ListItem listItem22 = new ListItem();
        listItem22.Text="否";
        listItem22.Value = "0";

        ListItem listItem23 = new ListItem();
        listItem23.Text="是";
        listItem23.Value = "1";
        ListItem listItem24 = new ListItem();
        listItem24.Text="否";
        listItem24.Value = "0";

        ListItem listItem25 = new ListItem();
        listItem25.Text="是";
        listItem25.Value = "1";
        ListItem listItem26 = new ListItem();
        listItem26.Text="否";
        listItem26.Value = "0";

        ListItem listItem27 = new ListItem();
        listItem27.Text="是";
        listItem27.Value = "1";
        ListItem listItem28 = new ListItem();
        listItem28.Text="否";
        listItem28.Value = "0";

        ListItem listItem35 = new ListItem();
        listItem35.Text="是";
        listItem35.Value = "1";
        ListItem listItem36 = new ListItem();
        listItem36.Text="否";
        listItem36.Value = "0";

        ListItem listItem37 = new ListItem();
        listItem37.Text="是";
        listItem37.Value = "1";
        ListItem listItem38 = new ListItem();
        listItem38.Text="否";
        listItem38.Value = "0";

        ListItem listItem39 = new ListItem();
        listItem39.Text="是";
        listItem39.Value = "1";
        ListItem listItem40 = new ListItem();
        listItem40.Text="否";
        listItem40.Value = "0";

        ListItem listItem45 = new ListItem();
        listItem45.Text = "是";
        listItem45.Value = "1";
        ListItem listItem46 = new ListItem();
        listItem46.Text = "否";
        listItem46.Value = "0";

        ListItem listItem47 = new ListItem();
        listItem47.Text = "是";
        listItem47.Value = "1";
        ListItem listItem48 = new ListItem();
        listItem48.Text = "否";
        listItem48.Value = "0";

        ListItem listItem49 = new ListItem();
        listItem49.Text = "是";
        listItem49.Value = "1";
        ListItem listItem50 = new ListItem();
        listItem50.Text = "否";
        listItem50.Value = "0";

        ListItem listItem51 = new ListItem();
        listItem51.Text = "是";
        listItem51.Value = "1";
        ListItem listItem52 = new ListItem();
        listItem52.Text = "否";
        listItem52.Value = "0";

        ListItem listItem53 = new ListItem();
        listItem53.Text = "是";
        listItem53.Value = "1";
        ListItem listItem54 = new ListItem();
        listItem54.Text = "否";
        listItem54.Value = "0";

        ListItem listItem55 = new ListItem();
        listItem55.Text = "是";
        listItem55.Value = "1";
        ListItem listItem56 = new ListItem();
        listItem56.Text = "否";
        listItem56.Value = "0";

        ListItem listItem57 = new ListItem();
        listItem57.Text = "是";
        listItem57.Value = "1";
        ListItem listItem58 = new ListItem();
        listItem58.Text = "否";
        listItem58.Value = "0";

        ListItem listItem41 = new ListItem();
        listItem41.Text="是";
        listItem41.Value = "1";
        ListItem listItem42 = new ListItem();
        listItem42.Text="否";
        listItem42.Value = "0";

        // These two items are the reverse of every other pair: "否" carries value "1" and "是"
        // carries "0", so a stored UserreviewYN of "1" selects the item shown as 否.
        ListItem listItem43 = new ListItem();
        listItem43.Text = "否";
        listItem43.Value = "1";
        ListItem listItem44 = new ListItem();
        listItem44.Text = "是";
        listItem44.Value = "0";

        // The options shown in these lists come from sysmodel's name/value settings rather than
        // the System record. When cc is null, no item in these lists is marked, so each one shows
        // its first item, 是.
        NameValueCollection cc=new NameValueCollection();
        cc=sysmodel.GetSystem();
        if(cc!=null)
        {
            //增加是否隐藏LOGO栏目
            if (cc["displayTitle"] == "1")
            {
                listItem35.Selected = true;
            }
            else
            {
                listItem36.Selected = true;
            }
            //增加购买页面是否显示推荐人
            if (cc["displayInvite_Top"] == "1")
            {
                listItem39.Selected = true;
            }
            else
            {
                listItem40.Selected = true;
            }
            //增加购物车
            if (cc["shop"] == "1")
            {
                listItem5.Selected = true;
            }
            else
            {
                listItem6.Selected = true;
            }

            // Any stored value other than "1", including a missing key, selects 否 (value "0"). The
            // same rule applies to the other yes/no settings below.
            if (cc["displayCoupon"] == "1")
            {
               listItem37.Selected = true;
            }
            else
            {
               listItem38.Selected = true;

            }
            // A missing or empty displayCouponDay is shown as 0.
            if (cc["displayCouponDay"] != "" && cc["displayCouponDay"] != null)
            {
                couponDay.Value = cc["displayCouponDay"];
            }
            else
            {
                couponDay.Value = "0";
            }

            if (cc["navUserreview"] == "1")
            {
                listItem41.Selected = true;
            }
            else
            {
                listItem42.Selected = true;
            }

            if (cc["UserreviewYN"] == "1")
            {
                listItem43.Selected = true;
            }
            else
            {
                listItem44.Selected = true;
            }

            // Convert.ToInt32 throws on text that is not numeric. The save path above only stores
            // text that converted to a positive integer, or "0".
            if (cc["userreview_rebate"] != null && cc["userreview_rebate"].ToString().Trim() != "")
            {
                DetailMoney = Convert.ToInt32(cc["userreview_rebate"].ToString());
            }
            else
            {
                DetailMoney = 0;
            }
        }

        // The navigation, category and registration options come from record Id 1. If that record
        // is missing, the loop does not run and those lists also fall back to their first item, 是.
        IList<Maticsoft.Model.System> s = systems.GetModelList("Id=1");
        foreach (Maticsoft.Model.System sm in s)
        {
            //合作商导航栏
            if (sm.Navpartner == 1)
                listItem.Selected = true;
            else
                listItem2.Selected = true;
            //秒约导航栏
            if (sm.Navseconds == 1)
                listItem9.Selected = true;
            else
                listItem10.Selected = true;
            //商品导航栏
            if (sm.Navgoods == 1)
                listItem11.Selected = true;
            else
                listItem12.Selected = true;
            //论坛导航栏
            if (sm.navforum == 1)
                listItem13.Selected = true;
            else
                listItem14.Selected = true;
            //客户端购物车
            if (sm.GouwuChe == 1)
                listItem3.Selected = true;
            else
                listItem4.Selected = true;
            //客户端显示失败原因
            if (sm.Displayfailure == 1)
                listItem15.Selected = true;
            else
                listItem16.Selected = true;
            //客户端团队任务
            if (sm.Teamask == 1)
                listItem17.Selected = true;
            else
                listItem18.Selected = true;
            //到期积分
            if (sm.Creditseconds == 1)
                listItem19.Selected = true;
            else
                listItem20.Selected = true;
            //客户端短信订阅
            if (sm.Smssubscribe == 1)
                listItem21.Selected = true;
            else
                listItem22.Selected = true;
            //客户端签到
            if (sm.Trsimple == 1)
                listItem23.Selected = true;
            else
                listItem24.Selected = true;
            //客户端储蓄管理
            if (sm.Moneysave == 1)
                listItem25.Selected = true;
            else
                listItem26.Selected = true;
            //合作商管理界面是否显示团队到期的团购
            if (sm.teamwhole == 1)
                listItem27.Selected = true;
            else
                listItem28.Selected = true;
            //后台更新团购分类
            if (sm.cateteam == 1)
                listItem45.Selected = true;
            else
                listItem46.Selected = true;
            //后台更新合作商分类
            if (sm.Catepartner == 1)
                listItem47.Selected = true;
            else
                listItem48.Selected = true;
            //后台更新合作商的城市区域
            if (sm.Citypartner == 1)
                listItem49.Selected = true;
            else
                listItem50.Selected = true;
            //后台更新秒约的分类
            if (sm.Cateseconds == 1)
                listItem51.Selected = true;
            else
                listItem52.Selected = true;
            //后台更新商品的分类
            if (sm.Categoods == 1)
                listItem53.Selected = true;
            else
                listItem54.Selected = true;
            //注册后是否验证邮箱
            if (sm.Emailverify == 1)
                listItem55.Selected = true;
            else
                listItem56.Selected = true;
            //注册后是否验证手机号
            if (sm.Needmobile == 1)
                listItem57.Selected = true;
            else
                listItem58.Selected = true;
        }
        // Each list gets its 是 item first and 否 item second, which is the order the user sees. The
        // selection was already set on the items above.
        navpartner.Items.Add(listItem);
        navpartner.Items.Add(listItem2);
        shoppar.Items.Add(listItem5);
        shoppar.Items.Add(listItem6);
        navseconds.Items.Add(listItem9);
        navseconds.Items.Add(listItem10);
        navgoods.Items.Add(listItem11);
        navgoods.Items.Add(listItem12);
        navforum.Items.Add(listItem13);
        navforum.Items.Add(listItem14);
        displayfailure.Items.Add(listItem15);
        displayfailure.Items.Add(listItem16);
        teamask.Items.Add(listItem17);
        teamask.Items.Add(listItem18);
        creditseconds.Items.Add(listItem19);
        creditseconds.Items.Add(listItem20);
        smssubscribe.Items.Add(listItem21);
        smssubscribe.Items.Add(listItem22);
        trsimple.Items.Add(listItem23);
        trsimple.Items.Add(listItem24);
        moneysave.Items.Add(listItem25);
        moneysave.Items.Add(listItem26);
        teamwhole.Items.Add(listItem27);
        teamwhole.Items.Add(listItem28);
        cateteam.Items.Add(listItem45);
        cateteam.Items.Add(listItem46);
        catepartner.Items.Add(listItem47);
        catepartner.Items.Add(listItem48);
        citypartner.Items.Add(listItem49);
        citypartner.Items.Add(listItem50);
        cateseconds.Items.Add(listItem51);
        cateseconds.Items.Add(listItem52);
        categoods.Items.Add(listItem53);
        categoods.Items.Add(listItem54);
        emailverify.Items.Add(listItem55);
        emailverify.Items.Add(listItem56);
        needmobile.Items.Add(listItem57);
        needmobile.Items.Add(listItem58);
        gouwuChe.Items.Add(listItem3);
        gouwuChe.Items.Add(listItem4);

        displayTitle.Items.Add(listItem35);
        displayTitle.Items.Add(listItem36);
        displayInvite_Top.Items.Add(listItem39);
        displayInvite_Top.Items.Add(listItem40);
        coupon.Items.Add(listItem37);
        coupon.Items.Add(listItem38);

        navUserreview.Items.Add(listItem41);
        navUserreview.Items.Add(listItem42);

        UserreviewYesOrNo.Items.Add(listItem43);
        UserreviewYesOrNo.Items.Add(listItem44);


        shoppar.DataBind();
        navpartner.DataBind();
        navseconds.DataBind();
        navgoods.DataBind();
        navforum.DataBind();
        displayfailure.DataBind();
        teamask.DataBind();
        creditseconds.DataBind();
        smssubscribe.DataBind();
        trsimple.DataBind();
        moneysave.DataBind();
        teamwhole.DataBind();
        cateteam.DataBind();
        catepartner.DataBind();
        citypartner.DataBind();
        cateseconds.DataBind();
        categoods.DataBind();
        emailverify.DataBind();
        needmobile.DataBind();
        gouwuChe.DataBind();
        displayTitle.DataBind();
        displayInvite_Top.DataBind();
        coupon.DataBind();
        navUserreview.DataBind();
        UserreviewYesOrNo.DataBind();

    }
    /// <summary>
    /// This is filled from userreview_rebate on the first load, and 0 when the setting is absent.
    /// The save reads the posted form field with the same name.
    /// </summary>
    public int DetailMoney;
}
