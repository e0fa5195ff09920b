/*
 * Runs the SQL for a group-buying site's tables: user questions, shipping prices, freight cities
 * and templates, and money-flow records. It also checks admin permissions and whether a team item
 * can be bought. Most methods take a tuanDataBase owned by the caller and work through its
 * SqlExec, SqlExecDataRow and SqlExecDatatable calls. They read new keys back through @@IDENTITY.
 * IsAllowBuy and GetTeamTotalPrice instead open and dispose their own connection. Rows come back
 * as DataRowObject values, read through ToInt, ToDecimal and ToDateTime, and the enums at the end
 * supply argument types such as those of Flow_Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Web;

namespace Utils
{
    /// <summary>
    /// Has only static methods and no fields, so each call depends only on its arguments and on the
    /// database passed in or opened.
    /// </summary>
    public class DBHelper
    {
        #region 用户咨询及回复

        /// <summary>
        /// 问题反馈
        /// </summary>
        /// <param name="db">DataBase</param>
        /// <param name="userid">用户ID</param>
        /// <param name="teamid">项目ID</param>
        /// <param name="cityid">城市ID</param>
        /// <param name="content">问题反馈内容</param>
        /// <returns>主键</returns>
        public static int Ask_Insert(tuanDataBase db, int userid, int teamid, int cityid, string content)
        {
            // create_time is stamped from the web server's local clock, not the database server's.
            SqlParameter[] p = { 
                                   new SqlParameter("user_id",userid),
                                   new SqlParameter("team_id",teamid),
                                   new SqlParameter("city_id",cityid),
                                   new SqlParameter("content",content),
                                   new SqlParameter("create_time",DateTime.Now)
                               };
            string s = "insert into [ask](user_id,team_id,city_id,content,create_time)values(@user_id,@team_id,@city_id,@content,@create_time)";
            db.SqlExec(s, p);

            // The new key is read by a second call after the insert, so this line must stay right
            // after the SqlExec on the same db object. isnull turns a missing identity into 0,
            // which the caller gets as the key.
            return db.SqlExecDataRow("select isnull(@@IDENTITY,0) as id").ToInt("id");
        }

        #endregion

        #region 管理员服务
        /// <summary>
        /// 判断后台管理员操作权限
        /// </summary>
        /// <param name="db">DataBase</param>
        /// <param name="managertype">操作的管理范围</param>
        /// <param name="adminid">管理员ID</param>
        /// <returns>权限</returns>
        public static string Auth(tuanDataBase db, ManagerType managertype, int adminid)
        {
            // An empty string is the pass value: it is returned for id 1 and whenever a scope
            // check comes back empty. Any other text explains the refusal.
            string res = string.Empty;
            // The lookup runs before the id 1 shortcut, so even id 1 gets the "no such
            // administrator" text if its user row is missing.
            DataRowObject dr = db.SqlExecDataRow("select * from [user] where id=" + adminid);
            if (dr == null)
            {
                res = "不存在ID为" + adminid + "的管理员";
            }
            else
            {
                // Once its row exists, id 1 skips every auth-string check.
                if (adminid == 1)
                {
                    return res;
                }
                string auth = dr["auth"];
                // The admin scope is checked first, and an empty result there grants every
                // managertype without a second check.
                res = ActionHelper.System_InUserAuth(auth, ManagerType.admin);
                if (res == string.Empty)
                {
                    return res;
                }
                // Otherwise the result of checking the requested scope is returned as it is.
                res = ActionHelper.System_InUserAuth(auth, managertype);

            }
            return res;
        }
        #endregion

        #region 快递费
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="expressid">快递公司Id</param>
        /// <param name="oneprice">首重价格</param>
        /// <param name="twoprice">续重价格</param>
        public static void ExpressPrice_Edit(tuanDataBase asdb, int expressid, decimal oneprice, decimal twoprice)
        {
            string sql = @"update expressprice set oneprice=@oneprice,twoprice=@twoprice where expressid=@expressid";
            SqlParameter[] p = { 
                                   new SqlParameter("oneprice",oneprice),
                                   new SqlParameter("twoprice",twoprice), 
                                   new SqlParameter("expressid",expressid)
                               };

            // The update runs first, and only when it reports zero affected rows does the same
            // parameter array go to an insert. Repeated calls for one expressid therefore update
            // the row rather than add new ones.
            if (asdb.SqlExec(sql, p) == 0)
            {
                sql = @"insert into  expressprice(oneprice,twoprice,expressid)values(@oneprice,@twoprice,@expressid)";
                asdb.SqlExec(sql, p);
            }


        }

        #endregion

        #region 运费城市表操作

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="pid">所属上级栏目</param>
        /// <param name="cityname">城市名称</param>
        /// <returns>主键</returns>
        public static int FareCitys_Add(tuanDataBase asdb, int pid, string cityname)
        {
            // The insert and the identity select run as one batch, so the returned row carries the
            // new id, or 0 when there is none.
            string sql = "insert into farecitys(pid,name)values(@pid,@name);select isnull(@@identity,0) as id";
            SqlParameter[] sps = { 
                                   new SqlParameter("name",cityname),
                                   new SqlParameter("pid",pid) 
                               };
            return asdb.SqlExecDataRow(sql, sps).ToInt("id");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="id">栏目ID</param>
        public static void FareCitys_Del(tuanDataBase asdb, int id)
        {
            // The row itself is removed first, but its children still carry pid = id, so the child
            // search below still finds them.
            string sql = "delete from farecitys where id=@id";
            SqlParameter[] sps = { new SqlParameter("id", id) };
            asdb.SqlExec(sql, sps);

            // sql is rebuilt from empty as a chain of delete statements, each starting with a
            // semicolon.
            sql = string.Empty;
            //删除所有下级栏目
            string strtopid = id.ToString();
            //查询是否存在子栏目
            while (Utils.Helper.GetInt(asdb.SqlExecDatatable("select count(*) as num from farecitys where pid in(" + strtopid + ")").Rows[0]["num"], 0) > 0)
            {
                // Each pass puts a delete for the current level in front of the chain and wraps
                // strtopid into a nested subquery one level deeper. Example: id 5 with child 7 and
                // grandchild 9. Pass one queues the delete of rows with pid 5 (that is, 7). Pass
                // two puts the delete of 9, reached through a subquery via 7, ahead of it. The
                // third count finds no children of 9 and ends the loop.
                sql = ";delete from farecitys where pid in(" + strtopid + ")" + sql;
                strtopid = "select id from farecitys where pid in(" + strtopid + ")";
            }
            sql = sql + ";delete from farecitys where id=" + id;
            // Removes the semicolon that starts the first queued statement.
            if (sql.Length > 0) sql = sql.Substring(1);
            // The deepest level runs first because each subquery walks down through the parent
            // rows. Deleting a middle level first would hide every row below it.
            asdb.SqlExec(sql);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="dro">栏目实体</param>
        /// <returns>无</returns>
        public static void FareCitys_Edit(tuanDataBase asdb, DataRowObject dro)
        {
            // name and pid are overwritten on the row whose key is dro's id. Changing pid moves
            // the city under another parent.
            string sql = @"update farecitys set name=@name,pid=@pid where id=@id";
            SqlParameter[] p = {
                                   new SqlParameter("name",dro["name"]),
                                   new SqlParameter("pid",dro.ToDecimal("pid")),
                                   new SqlParameter("id",dro.ToInt("id"))
                               };

            asdb.SqlExec(sql, p);
        }
        #endregion

        #region 运费模板
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="name">模板名称</param>
        /// <param name="value">模板值 0-不包邮1-包邮</param>
        /// <returns>模板ID</returns>
        public static int FareTemplate_add(tuanDataBase asdb, string name, string value)
        {
            // Uses the same insert-and-read batch as FareCitys_Add. value is stored as the string
            // given, such as "0" or "1".
            string sql = @"insert into faretemplate(name,value)values(@name,@value);select isnull(@@identity,0) as id";
            SqlParameter[] p = { 
                                   new SqlParameter("name",name),
                                   new SqlParameter("value",value)
                               };

            return asdb.SqlExecDataRow(sql, p).ToInt("id");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="id">模板ID</param>
        public static void FareTemplate_del(tuanDataBase asdb, int id)
        {
            //模板删除
            string sql = "delete from faretemplate where id=" + id;
            // Only the template row is deleted here; faretemplate_details rows with this
            // templateid are left as they are.
            asdb.SqlExec(sql);

        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="id">模板ID</param>
        /// <param name="name">名称</param>
        /// <param name="value">值</param>
        public static void FareTemplate_edit(tuanDataBase asdb, int id, string name, string value)
        {
            string sql = @"update faretemplate set name=@name,value=@value where id=@id";
            SqlParameter[] p = { 
                                   new SqlParameter("name",name),
                                   new SqlParameter("value",value),
                                   new SqlParameter("id",id)};

            asdb.SqlExec(sql, p);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="templateid">模板ID</param>
        /// <param name="cityname">城市名称</param>
        /// <param name="onefare">首重</param>
        /// <param name="number">重量</param>
        /// <param name="fareadd">续重</param>
        /// <returns>主键</returns>
        public static int FareTemplate_details_add(tuanDataBase asdb, int templateid, string cityname, decimal onefare, int number, decimal fareadd)
        {
            // A detail row ties a city name to its templateid with a first-weight fare, a number
            // and an add-on fare. The new id comes back from the same batch.
            string sql = "insert into faretemplate_details(templateid,cityname,onefare,number,fareadd)values(@templateid,@cityname,@onefare,@number,@fareadd);select isnull(@@identity,0) as id";
            SqlParameter[] sps = { 
                                   new SqlParameter("templateid",templateid),
                                   new SqlParameter("cityname",cityname),
                                   new SqlParameter("onefare",onefare),
                                   new SqlParameter("number",number),
                                   new SqlParameter("fareadd",fareadd)
                               };
            return asdb.SqlExecDataRow(sql, sps).ToInt("id");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="id">明细ID</param>
        public static void FareTemplate_details_del(tuanDataBase asdb, int id)
        {
            string sql = "delete from faretemplate_details where id=@id";
            SqlParameter[] sps = { new SqlParameter("id", id) };
            asdb.SqlExec(sql, sps);

        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="asdb">DataBase</param>
        /// <param name="dro">实体</param>
        public static void FareTemplate_details_edit(tuanDataBase asdb, DataRowObject dro)
        {
            // templateid is not in the SET list, so an edit never moves a detail row to another
            // template.
            string sql = @"update faretemplate_details set cityname=@cityname,onefare=@onefare,number=@number,fareadd=@fareadd where id=@id";
            SqlParameter[] p = {
                                   new SqlParameter("cityname",dro["cityname"]),
                                   new SqlParameter("onefare",dro.ToDecimal("onefare")),
                                   new SqlParameter("number",dro.ToInt("number")),
                                   new SqlParameter("fareadd",dro.ToDecimal("fareadd")),
                                   new SqlParameter("id",dro.ToInt("id"))
                               };

            asdb.SqlExec(sql, p);
        }

        #endregion

        #region 定金支付相关
        /// <summary>
        /// 增加交易记录
        /// </summary>
        /// <param name="user_id">用户ID</param>
        /// <param name="admin_id">操作人ID,0为前台</param>
        /// <param name="detail_id">详细ID</param>
        /// <param name="detail">详细信息</param>
        /// <param name="direction">流入流出类型</param>
        /// <param name="money">金额</param>
        /// <param name="action">操作类型</param>
        /// <returns>主键ID</returns>
        public static int Flow_Insert(tuanDataBase db, int user_id, int admin_id, string detail_id, string detail, Flow_Direction direction, decimal money, Flow_Action action)
        {
            // The enums are written to [flow] as lowercase text, not as numbers. A value outside
            // the listed cases leaves the string null.
            string async = null;
            switch (direction)
            {
                case Flow_Direction.income:
                    async = "income";
                    break;
                case Flow_Direction.expense:
                    async = "expense";
                    break;
                default:
                    break;
            }

            string asyncaction = null;
            // Every Flow_Action member has a case, so only a cast from an undefined number reaches
            // default.
            switch (action)
            {
                case Flow_Action.buy:
                    asyncaction = "buy";
                    break;
                case Flow_Action.charge:
                    asyncaction = "charge";
                    break;
                case Flow_Action.coupon:
                    asyncaction = "coupon";
                    break;
                case Flow_Action.invite:
                    asyncaction = "invite";
                    break;
                case Flow_Action.store:
                    asyncaction = "store";
                    break;
                case Flow_Action.withdraw:
                    asyncaction = "withdraw";
                    break;
                case Flow_Action.cash:
                    asyncaction = "cash";
                    break;
                case Flow_Action.refund:
                    asyncaction = "refund";
                    break;
                default:
                    break;
            }

            SqlParameter[] sps ={
                               new SqlParameter("user_id",user_id),
                               new SqlParameter("admin_id",admin_id),
                               new SqlParameter("detail_id",detail_id),
                               new SqlParameter("detail",detail),
                               new SqlParameter("Direction",async),
                               new SqlParameter("money",money),
                               new SqlParameter("action",asyncaction),
                               new SqlParameter("Create_time",DateTime.Now)
                               };
            db.SqlExec("insert into [flow](user_id,admin_id,Detail_id,Detail,Direction,Money,Action,Create_time)values(@user_id,@admin_id,@Detail_id,@Detail,@Direction,@Money,@Action,@Create_time);", sps);
            // As in Ask_Insert, the key is read by a separate call after the insert.
            return db.SqlExecDataRow("select isnull(@@IDENTITY,0) as id").ToInt("id");
        }
        /// <summary>
        /// 判断合买项目是否允许购买
        /// </summary>
        /// <param name="teamid">项目id</param>
        /// <param name="number">购买数量</param>
        /// <returns>消息</returns>
        public static string IsAllowBuy(int teamid, int number,out bool express)
        {
            // An empty return means the purchase may go ahead. Any other text is a refusal or a
            // shortfall notice.
            string msg = string.Empty;
            DataRowObject dr = null;
            // express starts as true and stays true when the item does not exist.
            express = true;
            // Opens and disposes its own connection; only the row is kept after the block.
            using (tuanDataBase db = new tuanDataBase(false))
            {
                dr = db.SqlExecDataRow("select id,Max_number,Now_number,Begin_time,End_time,Delivery from team where id=" + teamid);
            }
            if (dr == null)
            {
                return "不存在此项目";
            }
            // Delivery is tested before the time and stock checks, so express is already set when
            // any of those messages is returned.
            if (dr["Delivery"] == "coupon")
            {
                express = false;
            }
            if (dr.ToDateTime("Begin_time") > DateTime.Now)
            {
                return "项目还没有开始";
            }
            // An End_time equal to now already counts as ended.
            if (dr.ToDateTime("End_time") <= DateTime.Now)
            {
                return "项目已结束";
            }
            // A Max_number of 0 or less means no stock cap and skips both stock checks.
            if (dr.ToInt("Max_number") > 0)
            {
                if (dr.ToInt("Now_number") >= dr.ToInt("Max_number"))
                {
                    return "项目已卖光";
                }
                // A shortfall only sets the message and does not return early. Example: Max 10,
                // Now 8, number 3 gives 10 − 8 = 2 < 3, so the text reports 2 left.
                if (dr.ToInt("Max_number") - dr.ToInt("Now_number") < number)
                {
                    msg = "当前项目只剩下" + (dr.ToInt("Max_number") - dr.ToInt("Now_number")) + "份";
                }
            }
            return msg;
        }
        /// <summary>
        /// 根据订单号获取该订单中所有团购商品的总价
        /// </summary>
        /// <param name="orderid">订单号</param>
        /// <returns>总价</returns>
        public static decimal GetTeamTotalPrice(int orderid)
        {
            decimal totalprice = 0;

            // The left join gives one row per orderdetail line, and isnull falls back to the
            // order's own quantity, price and Card for null columns. An order with no detail lines
            // gives one row built from the order fields. An unknown orderid gives no rows and a
            // total of 0.
            string sql = "select isnull(num,quantity) as num , isnull(teamprice,price) as price,ISNULL([orderdetail].Credit,Card) as cardprice from [order] left join [orderdetail] on([order].id=[orderdetail].order_id) where [order].id=" + orderid;
            DataTable dt = new DataTable();
            // The connection is opened here and disposed before the rows are summed.
            using (tuanDataBase db = new tuanDataBase(false))
            {
                dt = db.SqlExecDatatable(sql);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRowObject dr = new DataRowObject(dt.Rows[i]);
                // Each line is num times price, minus its card or credit amount, floored at 0. For
                // example, 3 × 20.00 − 70 gives 0, not −10. The deduction is read as a decimal, so
                // any fraction is kept.
                totalprice += Math.Max(dr.ToInt("num") * dr.ToDecimal("price") - dr.ToDecimal("cardprice"), 0);
            }
            return totalprice;
        }
        #endregion
    }

    /// <summary>
    /// Members are numbered from 0 in the order declared, so alipay is 0 and none is 7. Inserting a
    /// member shifts every later value.
    /// </summary>
    public enum PayType
    {
        alipay,
        yeepay,
        tenpay,
        chinamobilepay,
        chinabank,
        credit,
        cash,
        none
    }
    /// <summary>
    /// Flow_Insert turns these into the strings "income" and "expense" before storing.
    /// </summary>
    public enum Flow_Direction
    {
        income = 1,
        expense = 2,
    }
    /// <summary>
    /// Each member maps to exactly one lowercase action string that Flow_Insert stores.
    /// </summary>
    public enum Flow_Action
    {
        buy = 1,
        charge = 2,
        coupon = 3,
        invite = 4,
        store = 5,
        withdraw = 6,
        cash = 7,
        refund = 8
    }
}
