/*
 * Business layer for Flow records, each holding a user id, an operator (admin) id, a detail id,
 * detail text, a direction, an amount, an action code and a creation time. The Basic methods
 * forward to one Maticsoft.DAL.Flow instance. GetModelByCache adds a timed cache, and
 * DataTableToList turns query results into models. The static helpers render an HTML listing:
 * GetHead writes the header row for an action, and GetContent writes one data row for that same
 * action by looking up users, orders, teams and order details. GetflowPageStr writes the page
 * links that go under the table.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
using Maticsoft.DAL;
using System.Text;
using Maticsoft.DBUtility;
namespace Maticsoft.BLL
{
    /// <summary>
    /// 业务逻辑类Flow 的摘要说明。
    /// </summary>
    public class Flow
    {
        /// <summary>
        /// Each Flow instance owns its own data-access object; every Basic method delegates to it
        /// and the class keeps no other state.
        /// </summary>
        private readonly Maticsoft.DAL.Flow dal = new Maticsoft.DAL.Flow();
        public Flow()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Maticsoft.Model.Flow model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Maticsoft.Model.Flow model)
        {
            dal.Update(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int Id)
        {

            dal.Delete(Id);
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            return dal.Exists(Id);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Maticsoft.Model.Flow GetModel(int Id)
        {

            return dal.GetModel(Id);
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Maticsoft.Model.Flow GetModelByCache(int Id)
        {

            // The key joins a fixed prefix to the id, so id 7 is cached under "FlowModel-7", apart
            // from the Location, Pay and vote_feedback_input caches, which use their own prefixes.
            string CacheKey = "FlowModel-" + Id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // Only a miss reaches the database; a hit returns the cached object as it was stored.
            if (objModel == null)
            {
                // An exception while loading or caching is dropped: a failed load returns null,
                // while a failed SetCache still returns the loaded model, uncached.
                try
                {
                    objModel = dal.GetModel(Id);
                    // Null results are not cached, so asking for a missing id queries the database
                    // on every call.
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        // The entry expires at an absolute time ModelCache minutes from now, where
                        // ModelCache is the integer read from configuration; TimeSpan.Zero is
                        // passed as the sliding window.
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            return (Maticsoft.Model.Flow)objModel;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Flow> GetModelList(string strWhere)
        {
            // Expects the returned DataSet to hold at least one table; only the first table is
            // converted.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Flow> DataTableToList(DataTable dt)
        {
            // Returns an empty list, not null, when the table has no rows.
            List<Maticsoft.Model.Flow> modelList = new List<Maticsoft.Model.Flow>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Maticsoft.Model.Flow model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Maticsoft.Model.Flow();
                    // A database NULL arrives as DBNull, whose ToString is empty, so numeric and
                    // date columns are parsed only when non-empty and otherwise keep the model's
                    // default. A non-numeric value makes int.Parse throw FormatException, and
                    // every named column must exist or the DataRow indexer throws.
                    if (dt.Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(dt.Rows[n]["Id"].ToString());
                    }
                    if (dt.Rows[n]["User_id"].ToString() != "")
                    {
                        model.User_id = int.Parse(dt.Rows[n]["User_id"].ToString());
                    }
                    if (dt.Rows[n]["Admin_id"].ToString() != "")
                    {
                        model.Admin_id = int.Parse(dt.Rows[n]["Admin_id"].ToString());
                    }
                    // Text columns are copied directly, so a NULL becomes an empty string rather
                    // than null.
                    model.Detail_id = dt.Rows[n]["Detail_id"].ToString();
                    model.Detail = dt.Rows[n]["Detail"].ToString();
                    model.Direction = dt.Rows[n]["Direction"].ToString();
                    if (dt.Rows[n]["Money"].ToString() != "")
                    {
                        // decimal.Parse and DateTime.Parse use the current culture, so the stored
                        // text must match its number and date formats.
                        model.Money = decimal.Parse(dt.Rows[n]["Money"].ToString());
                    }
                    model.Action = dt.Rows[n]["Action"].ToString();
                    if (dt.Rows[n]["Create_time"].ToString() != "")
                    {
                        model.Create_time = DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Maticsoft.Model.Flow> GetList(int PageSize, int PageIndex, string strWhere)
        {
            // Paging is done by the data layer; the first table of its result goes through
            // DataTableToList.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// Returns the data layer's list as is; count is filled by the data layer as its out value.
        /// </summary>
        public List<Maticsoft.Model.Flow> SearchFlow(int pageSize, int currentPage, string fields,
          string orderString, string whereString, out int count)
        {
            List<Maticsoft.Model.Flow> model = new List<Maticsoft.Model.Flow>();
            return (dal.SearchFlow(pageSize, currentPage, fields, orderString, whereString, out count));
        }
        #endregion  BasicMethod
        /// <summary>
        /// Each action gets its own column set: "store" and "charge" have five columns, while
        /// "cash" and "refund" have six, with a project-name column first. Any other action,
        /// including codes GetAction knows such as "buy", yields a row with no cells. Pass the same
        /// action to GetContent so the data cells line up under these headers.
        /// </summary>
        public static StringBuilder GetHead(string action)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr >");
            switch (action)
            {
                case "store":
                    sb.Append("<th width='200'>Email/用户名</th>");
                    sb.Append("<th width='100'>动作</th>");
                    sb.Append("<th width='160'>金额</th>");
                    sb.Append("<th width='200'>操作员</th>");
                    sb.Append("<th width='200'>线下充值时间</th>");
                    break;
                // Same as "store" except the fourth column is the payment method instead of the
                // operator.
                case "charge":
                    sb.Append("<th width='200'>Email/用户名</th>");
                    sb.Append("<th width='100'>动作</th>");
                    sb.Append("<th width='160'>金额</th>");

                    sb.Append("<th width='200'>支付方式</th>");
                    sb.Append("<th width='200'>时间</th>");
                    break;
                case "cash":
                    sb.Append("<th width='200'>项目名称</th>");
                    sb.Append("<th width='200'>Email/用户名</th>");

                    sb.Append("<th width='100'>动作</th>");
                    sb.Append("<th width='160'>金额</th>");

                    sb.Append("<th width='200'>操作员</th>");
                    sb.Append("<th width='200'>订单时间</th>");
                    break;
                case "refund":
                    sb.Append("<th width='200'>项目名称</th>");
                    sb.Append("<th width='200'>Email/用户名</th>");

                    sb.Append("<th width='100'>动作</th>");
                    sb.Append("<th width='160'>金额</th>");

                    sb.Append("<th width='200'>操作员</th>");
                    sb.Append("<th width='200'>退款时间</th>");
                    break;

            }
            sb.Append("</tr>");
            return sb;
        }
        /// <summary>
        /// Maps an action code to its Chinese display label, for example "store" to the offline
        /// top-up label; unknown codes, and null, return an empty string.
        /// </summary>
        public static string GetAction(string action)
        {
            switch (action)
            {
                case "buy":
                    return "购买";
                case "charge":
                    return "在线充值";
                case "coupon":
                    return "优惠券返利";
                case "invite":
                    return "邀请好友";
                case "store":
                    return "线下充值";
                case "cash":
                    return "现金支付";
                case "refund":
                    return "退款";

            }
            return "";
        }
        /// <summary>
        /// Null becomes an empty string; anything else is converted with ToString and HTML-encoded,
        /// so characters such as &lt; and &amp; in names or titles show as text in the table.
        /// </summary>
        private static string HtmlText(object value)
        {
            return value == null ? string.Empty : global::System.Net.WebUtility.HtmlEncode(value.ToString());
        }
        /// <summary>
        /// Builds one data row, emitting cells for each action in the order GetHead uses for it.
        /// The user is loaded once from userid and shown as Email/Username, or as an empty cell
        /// when not found. i picks the row style: odd i gives a plain row and even i the "alt"
        /// class, so i = 3 is plain and i = 4 is alt. Money and createtime are written with their
        /// default ToString.
        /// </summary>
        public static StringBuilder GetContent(int userid, string action, decimal money, int adminid, DateTime createtime, string orderid,int i)
        {
            Maticsoft.Model.UserInfo model = new Maticsoft.Model.UserInfo();
            UserInfo bll = new UserInfo();
            Maticsoft.Model.Order b2 = new Maticsoft.Model.Order();
            Order bll1 = new Order();
            Maticsoft.Model.Team model1 = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team bll0 = new Maticsoft.BLL.Team();
            List<Maticsoft.Model.orderdetail> r = new List<Maticsoft.Model.orderdetail>();
            Maticsoft.BLL.orderdetail r1 = new Maticsoft.BLL.orderdetail();
            model = bll.GetModel(userid);

            StringBuilder sb = new StringBuilder();
            if (i % 2 != 0)
            {
                sb.Append("<tr>");
            }
            else
            {
                sb.Append("<tr class='alt'>");
            }
            // An unknown action matches no case, leaving only the opening and closing row tags.
            switch (action)
            {
                case "store":
                    sb.Append(model != null ? "<td width='200'>" + HtmlText(model.Email) + "/" + HtmlText(model.Username) + "</td>" : "<td></td>");
                    sb.Append("<td width='100'>" + GetAction(action) + "</td>");
                    sb.Append("<td width='160'>" + money + "</td>");
                    // The operator is looked up by adminid in the same user table; an unknown id
                    // gives an empty cell.
                    sb.Append(bll.GetModel(adminid) != null ? "<td width='200'>" + HtmlText(bll.GetModel(adminid).Username) + "</td>" : "<td width='200'></td>");
                    sb.Append("<td width='200'>" + createtime + "</td>");
                    break;
                case "charge":
                    sb.Append(model != null ? "<td width='200'>" + HtmlText(model.Email) + "/" + HtmlText(model.Username) + "</td>" : "<td></td>");
                    sb.Append("<td width='100'>" + GetAction(action) + "</td>");
                    sb.Append("<td width='160'>" + money + "</td>");
                    // The payment method comes from the order found by orderid: WebSiteHelper maps
                    // its Service value to a pay type, then to a display name. No matching order
                    // leaves the cell empty.
                    sb.Append(bll1.GetOrderid(orderid) != null ? "<td width='200'>" + Utils.WebSiteHelper.GetPayCnName(Utils.WebSiteHelper.GetPayType(bll1.GetOrderid(orderid).Service)) + "</td>" : "<td width='200'></td>");
                    sb.Append("<td width='200'>" + createtime + "</td>");
                    break;
                case "cash":
                    // The project cell comes either from the order found by GetOrderid or, when
                    // that finds none, from reading the [order] table directly with orderid taken
                    // as a numeric Id.
                    if (bll1.GetOrderid(orderid) != null)
                    {
                        // An order whose Team_id resolves to a team gets a single cell with the
                        // linked team title.
                        if (bll0.GetModel(bll1.GetOrderid(orderid).Team_id) != null)
                        {
                            sb.Append("<td width='200'><a class='deal-title' href='../team.aspx?id=" + bll0.GetModel(bll1.GetOrderid(orderid).Team_id).Id + "' target='_blank'> " + HtmlText(bll0.GetModel(bll1.GetOrderid(orderid).Team_id).Title) + "</td>");
                        }
                        else
                        {
                            // Otherwise the order's detail lines share one cell, numbered from 1,
                            // so two lines render as "(1:title)" and "(2:title)", each followed by
                            // a line break; a Teamid with no team leaves only the number.
                            r = r1.Searchorderdetail(Convert.ToInt32(bll1.GetOrderid(orderid).Id));
                            sb.Append("<td>&nbsp;");
                            int z = 0;
                            foreach (Maticsoft.Model.orderdetail item in r)
                            {
                                Maticsoft.Model.orderdetail md = item;
                                z++;
                                sb.Append("(<a class='deal-title' href='../team.aspx?id=" + md.Teamid + "' target='_blank'>" + z + ":");
                                sb.Append(bll0.GetModel(Convert.ToInt32(md.Teamid)) == null ? "" : HtmlText(bll0.GetModel(Convert.ToInt32(md.Teamid)).Title));
                                sb.Append("</a>)<br>");
                            }
                            sb.Append("</td>");
                        }
                    }
                    else
                    {
                        int oid = 0;
                        try
                        {
                            // A non-numeric orderid makes Convert.ToInt32 throw FormatException,
                            // which the catch below passes on.
                            oid = Convert.ToInt32(orderid);
                            // Asks for Id and team_Id of [order] rows whose Id equals the parsed
                            // number; one project cell is appended for each row returned.
                            Pagers ps = DbHelperSQL.SelectByPager("Id,team_Id", "Id='" + oid + "' ", "Id", 1, 100, "[order]", "", "");
                            if (ps.MyData.Rows.Count > 0)
                            {
                                for (int i1 = 0; i1 < ps.MyData.Rows.Count; i1++)
                                {
                                    DataRow dr = ps.MyData.Rows[i1];
                                    int order_id = Convert.ToInt32(dr["Id"].ToString());
                                    // Three cases by team id. A non-zero id shows that team's
                                    // linked title. Zero falls back to the orderdetail rows for
                                    // this order. An empty value, which is how a database NULL
                                    // reads through ToString, gives an empty cell.
                                    if (dr["team_Id"] != null && dr["team_id"].ToString() != "" && Convert.ToInt32(dr["team_id"].ToString()) != 0)
                                    {
                                        model1 = bll0.GetModel(Convert.ToInt32(dr["team_id"].ToString()));
                                        if (model1 != null)
                                        {
                                            // A team with an empty title gets an empty cell
                                            // instead of a link.
                                            if (model1.Title != "")
                                            {
                                                sb.Append("<td width='200'><a class='deal-title' href='../team.aspx?id=" + HtmlText(dr["team_id"]) + "' target='_blank'> " + HtmlText(model1.Title) + "</td>");
                                            }
                                            else
                                            {
                                                sb.Append("<td width='200'></td>");
                                            }
                                        }
                                        else
                                        {
                                            sb.Append("<td width='200'></td>");
                                        }

                                    }
                                    else if (dr["team_Id"] != null && dr["team_id"].ToString() != "" && Convert.ToInt32(dr["team_id"].ToString()) == 0)
                                    {
                                        // Reads Teamid from this order's orderdetail rows, highest
                                        // Id first, and writes them all into one cell, each linked
                                        // title followed by a line break; a Teamid with no team
                                        // leaves just the break.
                                        DataTable da = DbHelperSQL.SelectByFilter("Teamid", "Order_id=" + order_id + " order by Id desc ", "", "orderdetail");
                                       
                                        sb.Append("<td width='200'>");
                                        if (da.Rows.Count > 0)
                                        {
                                            for (int j = 0; j < da.Rows.Count; j++)
                                            {
                                                model1 = bll0.GetModel(Convert.ToInt32(da.Rows[j]["Teamid"].ToString())); 
                                                if (model1 != null)
                                                {
                                                    sb.Append("<a class='deal-title' href='../team.aspx?id=" + model1.Id + "' target='_blank'> " + HtmlText(model1.Title) + "<br/>");
                                                }
                                                else { sb.Append("<br/>"); }
                                            }
                                        }
                                        sb.Append("</td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td width='200'></td>");
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {

                            // throw without an argument rethrows the same exception with its
                            // original stack trace.
                            throw;
                        }
                    }
       
                    // After the project cell the rest follows the "store" layout: user, action
                    // label, amount, operator and time.
                    sb.Append(model != null ? "<td width='200'>" + HtmlText(model.Email) + "/" + HtmlText(model.Username) + "</td>" : "<td></td>");
                    sb.Append("<td width='100'>" + GetAction(action) + "</td>");
                    sb.Append("<td width='160'>" + money + "</td>");
                    sb.Append(bll.GetModel(adminid) != null ? "<td width='200'>" + HtmlText(bll.GetModel(adminid).Username) + "</td>" : "<td width='200'></td>");
                    sb.Append("<td width='200'>" + createtime + "</td>");
                    break;
                case "refund":
                    // The order, its team and the operator are each loaded once here and reused
                    // below.
                    Maticsoft.Model.Order r3 = bll1.GetOrderid(orderid);
                    Maticsoft.Model.Team r2 = null;
                    Maticsoft.Model.UserInfo r4 = null;
                    if (r3 != null)
                    {
                        r2 = bll0.GetModel(r3.Team_id);
                    }
                    // The operator is fetched only for a positive adminid; zero or a negative id
                    // leaves the name empty without a lookup.
                    if (adminid > 0)
                    {
                        r4 = bll.GetModel(adminid);
                    }
                    string username = r4 == null ? string.Empty : r4.Username;
                    // A resolved team gives one linked title. Failing that, an order found by
                    // orderid lists its detail lines numbered from 1 as in the "cash" case, and
                    // with no order the cell is empty.
                    if (r2 == null)
                    {
                        if (r3 != null)
                        {
                            r = r1.Searchorderdetail(r3.Id);
                            sb.Append("<td width='200'>&nbsp;");
                            int z = 0;
                            foreach (Maticsoft.Model.orderdetail item in r)
                            {
                                Maticsoft.Model.orderdetail mo = item;
                                z++;
                                sb.Append("(<a class='deal-title' href='../team.aspx?id=" + mo.Teamid + "' target='_blank'>" + z + ":");
                                sb.Append(bll0.GetModel(Convert.ToInt32(mo.Teamid)) == null ? "" : HtmlText(bll0.GetModel(Convert.ToInt32(mo.Teamid)).Title));
                                sb.Append("</a>)<br>");
                            }
                            sb.Append("</td>");
                        }
                        else
                        {
                            sb.Append("<td width='200'></td>");
                        }
                    }
                    else
                    {
                        sb.Append("<td width='200'><a class='deal-title' href='../team.aspx?id=" + r2.Id + "' target='_blank'>" + HtmlText(r2.Title)+"</a></td>");
                    }

                    sb.Append(model != null ? "<td width='100'>" + HtmlText(model.Email) + "/" + HtmlText(model.Username) + "</td>" : "<td></td>");
                    sb.Append("<td width='100'>" + GetAction(action) + "</td>");
                    sb.Append("<td width='100'>" + money + "</td>");

                    sb.Append("<td width='50'>" + HtmlText(username) + "</td>");
                    sb.Append("<td width='200'>" + createtime + "</td>");
                    break;
            }
            sb.Append("</tr>");
            return sb;

        }
        /// <summary>
        /// Renders page links for count items shown acinum per page, marking pagenum as current.
        /// The page count is count / acinum rounded up: count 25 with acinum 10 gives 2 with
        /// remainder 5, so 3 pages, while count 20 gives exactly 2. Count 0 writes no page items, a
        /// pagenum outside 1..p marks none, and acinum 0 throws DivideByZeroException.
        /// </summary>
        public string GetflowPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder sb = new StringBuilder();
            int p = count / acinum;
            int p2 = count % acinum;
            if (p2 > 0)
            {
                p++;
            }

            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= p; i++)
            {
                if (i == pagenum)
                {
                    // The current page keeps its link but gets the current class and a font
                    // wrapper around the number.
                    sb.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "'><font>"+i+"</font></a></li>");
                }
                else
                {
                    sb.Append("<LI><a href='index.aspx?pgnum=" + (i) + "'>" + i + "</a></li>");
                }
            }
            // The trailing >> link points to '#' and is written after the page items whatever the
            // page count.
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

    }
}
