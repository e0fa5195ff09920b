using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

namespace Utils
{
    /// <summary>
    /// 后台管理与用户的业务操作。返回字符串的方法以空串表示成功，否则为出错信息。
    /// </summary>
    public class ActionHelper
    {
        #region 权限
        /// <summary>
        /// 管理员权限串（如 "{order}{team}"）是否含有某管理范围
        /// </summary>
        /// <returns>有权限时为空串，否则为出错信息</returns>
        public static string System_InUserAuth(string auth, ManagerType type)
        {
            // The braces make the match exact, so "{order}" is not found inside "{orderx}". A null
            // permission string always gets the error message.
            if (auth != null && auth.IndexOf("{" + type + "}") >= 0)
            {
                return string.Empty;
            }
            return "您没有" + type + "管理权限";
        }
        #endregion

        #region 订单
        /// <summary>
        /// 未付款订单改为线下现金付款：订单置为已付款，记流水，累加项目已购数量
        /// </summary>
        public static string Manager_Cash(int orderId, int adminId)
        {
            using (tuanDataBase db = new tuanDataBase(true))
            {
                string res = DBHelper.Auth(db, ManagerType.order, adminId);
                if (res != string.Empty)
                {
                    return res;
                }
                DataRowObject order = db.SqlExecDataRow("select id,state,user_id,team_id,quantity,origin from [order] where id=@id", new SqlParameter[] { new SqlParameter("id", orderId) });
                if (order == null)
                {
                    return "订单不存在";
                }
                // Only 'unpay' passes. Nothing is written until every check has passed, and the
                // single Commit is below.
                if (order["state"] != "unpay")
                {
                    return "只有未付款的订单才能改为现金付款";
                }
                // Money is set to origin, so the recorded payment is the full original amount. The
                // flow row below uses the same value.
                db.SqlExec("update [order] set state='pay',service='cash',money=origin,admin_id=@admin_id,pay_time=@pay_time where id=@id",
                    new SqlParameter[] { new SqlParameter("admin_id", adminId), new SqlParameter("pay_time", DateTime.Now), new SqlParameter("id", orderId) });
                DBHelper.Flow_Insert(db, order.ToInt("user_id"), adminId, orderId.ToString(), string.Empty, Flow_Direction.expense, order.ToDecimal("origin"), Flow_Action.cash);
                // A multi-item order with no detail rows yields no lines, so no team count
                // changes.
                foreach (KeyValuePair<int, int> line in GetOrderLines(db, order))
                {
                    SqlParameter[] p = { new SqlParameter("num", line.Value), new SqlParameter("id", line.Key), new SqlParameter("now", DateTime.Now) };
                    // The count is raised before the next two checks so that they see this order's
                    // quantity. reach_time and close_time are set only once each, and a max_number
                    // of 0 never closes the team.
                    db.SqlExec("update team set now_number=now_number+@num where id=@id", p);
                    db.SqlExec("update team set reach_time=@now where id=@id and reach_time is null and now_number>=min_number", p);
                    db.SqlExec("update team set close_time=@now where id=@id and close_time is null and max_number>0 and now_number>=max_number", p);
                }
                db.Commit();
            }
            return string.Empty;
        }

        /// <summary>
        /// 删除未付款（或已取消）的订单及其明细
        /// </summary>
        public static string Manager_DeleteOrder(int orderId, int adminId)
        {
            using (tuanDataBase db = new tuanDataBase(true))
            {
                string res = DBHelper.Auth(db, ManagerType.order, adminId);
                if (res != string.Empty)
                {
                    return res;
                }
                DataRowObject order = db.SqlExecDataRow("select id,state from [order] where id=@id", new SqlParameter[] { new SqlParameter("id", orderId) });
                if (order == null)
                {
                    return "订单不存在";
                }
                // Every state except 'pay' may be deleted. That covers 'unpay', 'cancel' and any
                // other value.
                if (order["state"] == "pay")
                {
                    return "已付款的订单不能删除";
                }
                // Detail rows are deleted before the order row, within the same commit.
                db.SqlExec("delete from orderdetail where order_id=@id", new SqlParameter[] { new SqlParameter("id", orderId) });
                db.SqlExec("delete from [order] where id=@id", new SqlParameter[] { new SqlParameter("id", orderId) });
                db.Commit();
            }
            return string.Empty;
        }

        /// <summary>
        /// 用户取消自己的未付款订单
        /// </summary>
        public static void User_CancelOrder(Maticsoft.Model.Order order, int teamId)
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                // The user_id and state conditions turn this into a silent no-op for another
                // user's order or an order that is not unpaid. teamId is not used.
                db.SqlExec("update [order] set state='cancel' where id=@id and user_id=@user_id and state='unpay'",
                    new SqlParameter[] { new SqlParameter("id", order.Id), new SqlParameter("user_id", order.User_id) });
            }
        }

        /// <summary>
        /// 给订单追加管理员备注，记为 "时间|管理员|内容"，多条以 "^" 连接
        /// </summary>
        public static void Manager_AddReMark(int adminId, string content, int orderId)
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                DataRowObject admin = db.SqlExecDataRow("select username from [user] where id=@id", new SqlParameter[] { new SqlParameter("id", adminId) });
                string name = admin == null ? adminId.ToString() : admin["username"];
                // Clean strips the '|' and '^' separators from the name and content so the stored
                // "time|admin|content^..." text still splits correctly. The timestamp format
                // contains neither separator.
                string remark = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|" + Clean(name) + "|" + Clean(content);
                // The first remark gets no leading '^'. A null or empty column is treated as
                // having no remarks.
                db.SqlExec("update [order] set adminremark=case when isnull(adminremark,'')='' then @remark else adminremark+'^'+@remark end where id=@id",
                    new SqlParameter[] { new SqlParameter("remark", remark), new SqlParameter("id", orderId) });
            }
        }

        private static string Clean(string s)
        {
            // Both separators become spaces. For example, "a|b^c" becomes "a b c".
            return s.Replace("|", " ").Replace("^", " ");
        }

        /// <summary>
        /// 订单各项目及数量：单项目订单取订单本身，多项目订单（team_id=0）取明细
        /// </summary>
        private static List<KeyValuePair<int, int>> GetOrderLines(tuanDataBase db, DataRowObject order)
        {
            List<KeyValuePair<int, int>> lines = new List<KeyValuePair<int, int>>();
            // A team_id greater than 0 means a single-item order, and its quantity column is the
            // count. Otherwise the lines come from orderdetail.
            if (order.ToInt("team_id") > 0)
            {
                lines.Add(new KeyValuePair<int, int>(order.ToInt("team_id"), order.ToInt("quantity")));
                return lines;
            }
            DataTable dt = db.SqlExecDatatable("select teamid,num from orderdetail where order_id=@id", new SqlParameter[] { new SqlParameter("id", order.ToInt("id")) });
            foreach (DataRow row in dt.Rows)
            {
                DataRowObject dr = new DataRowObject(row);
                lines.Add(new KeyValuePair<int, int>(dr.ToInt("teamid"), dr.ToInt("num")));
            }
            return lines;
        }
        #endregion

        #region 运费
        /// <summary>
        /// 删除运费模板及其明细；有项目在用时不能删除
        /// </summary>
        public static string Manager_DeletefareTemplate(int id, int adminId)
        {
            using (tuanDataBase db = new tuanDataBase(true))
            {
                string res = DBHelper.Auth(db, ManagerType.logistics, adminId);
                if (res != string.Empty)
                {
                    return res;
                }
                SqlParameter[] p = { new SqlParameter("id", id) };
                // The template cannot be deleted while any team references it through freighttype.
                if (db.SqlExecDataRow("select count(*) as num from team where freighttype=@id", p).ToInt("num") > 0)
                {
                    return "有项目正在使用此运费模板，不能删除";
                }
                db.SqlExec("delete from faretemplate_details where templateid=@id", new SqlParameter[] { new SqlParameter("id", id) });
                DBHelper.FareTemplate_del(db, id);
                db.Commit();
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置快递公司不配送的城市：add 为 true 时加入，否则移出（expressnocitys.nocitys 为逗号分隔的城市ID）
        /// </summary>
        public static void Manager_SetNoCitys(int cityId, int expressId, bool add)
        {
            using (tuanDataBase db = new tuanDataBase(true))
            {
                DataRowObject row = db.SqlExecDataRow("select nocitys from expressnocitys where expressid=@expressid", new SqlParameter[] { new SqlParameter("expressid", expressId) });
                List<string> citys = new List<string>();
                if (row != null)
                {
                    citys.AddRange(row["nocitys"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                // The id is removed before it is added, so it appears at most once. For example,
                // "3,5" with add=true for 5 stays "3,5", and with add=false for 3 it becomes "5".
                citys.Remove(cityId.ToString());
                if (add)
                {
                    citys.Add(cityId.ToString());
                }
                SqlParameter[] p = { new SqlParameter("nocitys", string.Join(",", citys.ToArray())), new SqlParameter("expressid", expressId) };
                // When no row was updated, the express company has no entry yet, so one is
                // inserted. Removing the last city leaves a row with an empty list.
                if (db.SqlExec("update expressnocitys set nocitys=@nocitys where expressid=@expressid", p) == 0)
                {
                    db.SqlExec("insert into expressnocitys(expressid,nocitys)values(@expressid,@nocitys)", p);
                }
                db.Commit();
            }
        }

        /// <summary>
        /// 订单运费。每个项目：有运费模板（team.freighttype）且有该省的明细时，首 number 件 onefare、
        /// 之后每件 fareadd；否则选了快递公司且有其默认运费时，首件 oneprice、之后每件 twoprice；
        /// 否则为项目运费 fare，买满 farefree 件（大于 0）免运费。优惠券项目不收运费。
        /// 多个项目时，系统设置 computemode=2 为相加，其余取最高的一项。
        /// </summary>
        public static decimal System_GetFare(int orderId, NameValueCollection system, string province, int expressId)
        {
            decimal total = 0;
            bool sum = system != null && system["computemode"] == "2";
            using (tuanDataBase db = new tuanDataBase(false))
            {
                DataRowObject order = db.SqlExecDataRow("select id,team_id,quantity from [order] where id=@id", new SqlParameter[] { new SqlParameter("id", orderId) });
                if (order == null)
                {
                    // An unknown order has no fare.
                    return 0;
                }
                DataRowObject express = expressId > 0 ? db.SqlExecDataRow("select oneprice,twoprice from expressprice where expressid=@id", new SqlParameter[] { new SqlParameter("id", expressId) }) : null;
                foreach (KeyValuePair<int, int> line in GetOrderLines(db, order))
                {
                    DataRowObject team = db.SqlExecDataRow("select delivery,fare,farefree,freighttype from team where id=@id", new SqlParameter[] { new SqlParameter("id", line.Key) });
                    if (team == null || team["delivery"] == "coupon")
                    {
                        continue;
                    }
                    int num = line.Value;
                    decimal fare;
                    DataRowObject detail = null;
                    // An empty province skips the template lookup and falls through to the express
                    // price or the team fare.
                    if (team.ToInt("freighttype") > 0 && province != string.Empty)
                    {
                        detail = db.SqlExecDataRow("select onefare,number,fareadd from faretemplate_details where templateid=@id and cityname=@cityname",
                            new SqlParameter[] { new SqlParameter("id", team.ToInt("freighttype")), new SqlParameter("cityname", province) });
                    }
                    if (detail != null)
                    {
                        // number values of 0 or less count as 1. Example: onefare 10, number 2,
                        // fareadd 3 and 5 items give 10 + (5-2)*3 = 19.
                        fare = detail.ToDecimal("onefare") + Math.Max(0, num - Math.Max(1, detail.ToInt("number"))) * detail.ToDecimal("fareadd");
                    }
                    else if (express != null)
                    {
                        // Example: oneprice 8, twoprice 2 and 3 items give 8 + 2*2 = 12.
                        fare = express.ToDecimal("oneprice") + Math.Max(0, num - 1) * express.ToDecimal("twoprice");
                    }
                    else
                    {
                        // farefree 3 with 3 or more items gives 0. A farefree of 0 or less always
                        // charges the fare.
                        fare = (team.ToInt("farefree") > 0 && num >= team.ToInt("farefree")) ? 0 : team.ToDecimal("fare");
                    }
                    // With fares of 5 and 8, computemode=2 gives 13. Any other mode gives 8.
                    total = sum ? total + fare : Math.Max(total, fare);
                }
            }
            return total;
        }
        #endregion

        #region 评论
        /// <summary>
        /// 用户评论已购买（已付款）的项目，每个项目一次；返利金额待管理员审核后发放
        /// </summary>
        public static string User_ReView(int invitecredit, string content, int userId, int teamId, NameValueCollection system)
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                SqlParameter[] p = { new SqlParameter("user_id", userId), new SqlParameter("team_id", teamId) };
                // Both single-item orders and multi-item orders, matched through orderdetail,
                // count as a purchase. Only paid orders count.
                string bought = "select count(*) as num from [order] where user_id=@user_id and state='pay' and (team_id=@team_id or id in(select order_id from orderdetail where teamid=@team_id))";
                if (db.SqlExecDataRow(bought, p).ToInt("num") == 0)
                {
                    return "您没有购买过此项目，不能评论";
                }
                p = new SqlParameter[] { new SqlParameter("user_id", userId), new SqlParameter("team_id", teamId) };
                if (db.SqlExecDataRow("select count(*) as num from userreview where user_id=@user_id and team_id=@team_id", p).ToInt("num") > 0)
                {
                    return "您已经评论过此项目";
                }
                // State 0 means pending review. invitecredit is stored as the rebate and is paid
                // out only when the review is approved.
                db.SqlExec("insert into userreview(user_id,team_id,admin_id,comment,create_time,state,rebate_price)values(@user_id,@team_id,0,@comment,@create_time,0,@rebate_price)",
                    new SqlParameter[] {
                        new SqlParameter("user_id", userId), new SqlParameter("team_id", teamId), new SqlParameter("comment", content),
                        new SqlParameter("create_time", DateTime.Now), new SqlParameter("rebate_price", invitecredit) });
            }
            return string.Empty;
        }

        /// <summary>
        /// 审核通过评论，把返利记入用户余额并记流水；只处理未审核的评论
        /// </summary>
        public static string Manager_SetValidUserReview(int reviewId, NameValueCollection system, int adminId)
        {
            using (tuanDataBase db = new tuanDataBase(true))
            {
                string res = DBHelper.Auth(db, ManagerType.market, adminId);
                if (res != string.Empty)
                {
                    return res;
                }
                DataRowObject review = db.SqlExecDataRow("select id,user_id,state,rebate_price from userreview where id=@id", new SqlParameter[] { new SqlParameter("id", reviewId) });
                if (review == null)
                {
                    return "评论不存在";
                }
                // Only pending reviews pass, so approving the same review twice cannot credit the
                // rebate twice.
                if (review.ToInt("state") != 0)
                {
                    return "评论已经处理过";
                }
                db.SqlExec("update userreview set state=1,admin_id=@admin_id where id=@id", new SqlParameter[] { new SqlParameter("admin_id", adminId), new SqlParameter("id", reviewId) });
                decimal rebate = review.ToDecimal("rebate_price");
                // A rebate of 0 or less marks the review approved without touching the balance or
                // writing a flow row.
                if (rebate > 0)
                {
                    db.SqlExec("update [user] set money=money+@money where id=@id", new SqlParameter[] { new SqlParameter("money", rebate), new SqlParameter("id", review.ToInt("user_id")) });
                    DBHelper.Flow_Insert(db, review.ToInt("user_id"), adminId, reviewId.ToString(), "评论返利", Flow_Direction.income, rebate, Flow_Action.coupon);
                }
                db.Commit();
            }
            return string.Empty;
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        public static string Manager_DeleteUserReview(int reviewId, int adminId)
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                string res = DBHelper.Auth(db, ManagerType.market, adminId);
                if (res != string.Empty)
                {
                    return res;
                }
                // The review is deleted whatever its state. A rebate already credited for it stays
                // in the user's balance.
                db.SqlExec("delete from userreview where id=@id", new SqlParameter[] { new SqlParameter("id", reviewId) });
            }
            return string.Empty;
        }
        #endregion
    }
}
