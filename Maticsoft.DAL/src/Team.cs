using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Collections.Generic;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Team
	/// </summary>
	public class Team
	{
		/// <summary>
		/// Each method reads or writes the Team table through DbHelperSQL, or through
		/// DBSQLHelper.Current for the static and paged queries. The models returned are new
		/// objects filled from DataSet rows.
		/// </summary>
		public Team()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Team model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Team(");
			strSql.Append("User_id,Title,Summary,City_id,Group_id,Partner_id,System,Team_price,Market_price,Product,Per_number,Min_number,Max_number,Now_number,Manualupdate,Image,Image1,Image2,Flv,Mobile,Credit,Card,Fare,Farefree,Bonus,Address,Detail,Systemreview,Userreview,Notice,Express,Delivery,State,Conduser,Buyonce,Team_type,Sort_order,Expire_time,Begin_time,End_time,Reach_time,Close_time,Time_state,Update_value,Time_interval,Bulletin,autolimit,start_time,freighttype)");
			strSql.Append(" values (");
			strSql.Append("@User_id,@Title,@Summary,@City_id,@Group_id,@Partner_id,@System,@Team_price,@Market_price,@Product,@Per_number,@Min_number,@Max_number,@Now_number,@Manualupdate,@Image,@Image1,@Image2,@Flv,@Mobile,@Credit,@Card,@Fare,@Farefree,@Bonus,@Address,@Detail,@Systemreview,@Userreview,@Notice,@Express,@Delivery,@State,@Conduser,@Buyonce,@Team_type,@Sort_order,@Expire_time,@Begin_time,@End_time,@Reach_time,@Close_time,@Time_state,@Update_value,@Time_interval,@Bulletin,@autolimit,@start_time,@freighttype)");
			// The insert and the identity query run as one batch, so GetSingle returns the new Id.
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.VarChar,128),
					new SqlParameter("@Summary", SqlDbType.Text),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Group_id", SqlDbType.Int,4),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@System", SqlDbType.VarChar,1),
					new SqlParameter("@Team_price", SqlDbType.Decimal,9),
					new SqlParameter("@Market_price", SqlDbType.Decimal,9),
					new SqlParameter("@Product", SqlDbType.VarChar,128),
					new SqlParameter("@Per_number", SqlDbType.Int,4),
					new SqlParameter("@Min_number", SqlDbType.Int,4),
					new SqlParameter("@Max_number", SqlDbType.Int,4),
					new SqlParameter("@Now_number", SqlDbType.Int,4),
					new SqlParameter("@Manualupdate", SqlDbType.Int,4),
					new SqlParameter("@Image", SqlDbType.VarChar,128),
					new SqlParameter("@Image1", SqlDbType.VarChar,128),
					new SqlParameter("@Image2", SqlDbType.VarChar,128),
					new SqlParameter("@Flv", SqlDbType.VarChar,128),
					new SqlParameter("@Mobile", SqlDbType.VarChar,16),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Card", SqlDbType.Int,4),
					new SqlParameter("@Fare", SqlDbType.Int,4),
					new SqlParameter("@Farefree", SqlDbType.Int,4),
					new SqlParameter("@Bonus", SqlDbType.Int,4),
					new SqlParameter("@Address", SqlDbType.VarChar,128),
					new SqlParameter("@Detail", SqlDbType.Text),
					new SqlParameter("@Systemreview", SqlDbType.Text),
					new SqlParameter("@Userreview", SqlDbType.Text),
					new SqlParameter("@Notice", SqlDbType.Text),
					new SqlParameter("@Express", SqlDbType.Text),
					new SqlParameter("@Delivery", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.VarChar,10),
					new SqlParameter("@Conduser", SqlDbType.VarChar,1),
					new SqlParameter("@Buyonce", SqlDbType.VarChar,1),
					new SqlParameter("@Team_type", SqlDbType.VarChar,20),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Begin_time", SqlDbType.DateTime),
					new SqlParameter("@End_time", SqlDbType.DateTime),
					new SqlParameter("@Reach_time", SqlDbType.DateTime),
					new SqlParameter("@Close_time", SqlDbType.DateTime),
					new SqlParameter("@Time_state", SqlDbType.Int),
					new SqlParameter("@Update_value", SqlDbType.Int),
					new SqlParameter("@Time_interval", SqlDbType.Int),
					new SqlParameter("@Bulletin", SqlDbType.Text),
					new SqlParameter("@autolimit",SqlDbType.Int),
					new SqlParameter("@start_time",SqlDbType.DateTime),
                    new SqlParameter("@freighttype",SqlDbType.Int)

          };
			// Each index here must match the position of the same-named parameter in the array
			// above. Adding a column means adding it to the column list, the values list, the
			// array and this block, all in the same position.
			parameters[0].Value = model.User_id;
			parameters[1].Value = model.Title;
			parameters[2].Value = model.Summary;
			parameters[3].Value = model.City_id;
			parameters[4].Value = model.Group_id;
			parameters[5].Value = model.Partner_id;
			parameters[6].Value = model.System;
			parameters[7].Value = model.Team_price;
			parameters[8].Value = model.Market_price;
			parameters[9].Value = model.Product;
			parameters[10].Value = model.Per_number;
			parameters[11].Value = model.Min_number;
			parameters[12].Value = model.Max_number;
			parameters[13].Value = model.Now_number;
			parameters[14].Value = model.Manualupdate;
			parameters[15].Value = model.Image;
			parameters[16].Value = model.Image1;
			parameters[17].Value = model.Image2;
			parameters[18].Value = model.Flv;
			parameters[19].Value = model.Mobile;
			parameters[20].Value = model.Credit;
			parameters[21].Value = model.Card;
			parameters[22].Value = model.Fare;
			parameters[23].Value = model.Farefree;
			parameters[24].Value = model.Bonus;
			parameters[25].Value = model.Address;
			parameters[26].Value = model.Detail;
			parameters[27].Value = model.Systemreview;
			parameters[28].Value = model.Userreview;
			parameters[29].Value = model.Notice;
			parameters[30].Value = model.Express;
			parameters[31].Value = model.Delivery;
			parameters[32].Value = model.State;
			parameters[33].Value = model.Conduser;
			parameters[34].Value = model.Buyonce;
			parameters[35].Value = model.Team_type;
			parameters[36].Value = model.Sort_order;
			parameters[37].Value = model.Expire_time;
			parameters[38].Value = model.Begin_time;
			parameters[39].Value = model.End_time;
			parameters[40].Value = model.Reach_time;
			parameters[41].Value = model.Close_time;
			parameters[42].Value = model.Time_state;
			parameters[43].Value = model.Update_value;
			parameters[44].Value = model.Time_interval;
			parameters[45].Value = model.Bulletin;
            parameters[46].Value = model.Autolimit;
            parameters[47].Value = model.Start_time;
            parameters[48].Value = model.FreightType;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				// A null scalar gives 1 rather than a new identity value.
				return 1;
			}
			else
			{
				// @@IDENTITY comes back as a numeric value rather than an int, so it is converted
				// here. It is the last identity made on this connection, which is the row just
				// inserted in the same batch.
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public void Delete(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Team ");
            strSql.Append(" where Id=@Id ");
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;

            // Deleting an Id that does not exist affects no rows and raises no error.
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Team");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			// The count query returns a single row, which Exists turns into a bool.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 获取某用户的对该团购的购买总数
        /// </summary>
        public int GetBuyCount(int userid, int teamid)
        {
            int num = 0;
            int num2 = 0;
            // SUM over no matching rows gives NULL, which ToString turns into "". TryParse then
            // fails and leaves num at 0, so a user with no orders counts as 0. This count includes
            // only orders in the 'pay' state.
            int.TryParse(DbHelperSQL.Query("select sum(quantity) as n1 from [order] where user_id=" + userid + " and team_id=" + teamid + " and state='pay'").Tables[0].Rows[0][0].ToString(), out num);
            // This sum joins order details to their orders for the same user and team and applies
            // no state filter. A NULL result again leaves num2 at 0.
            int.TryParse(DbHelperSQL.Query("select sum(num)as n2 from [orderdetail] inner join [order] on(orderdetail.order_id=[order].id) where [order].user_id=" + userid + " and teamid=" + teamid).Tables[0].Rows[0][0].ToString(), out num2);
            // The result is the paid order quantity plus the detail quantity. For example, 2 paid
            // units and 3 detail units give 5.
            return num + num2;
        }
        /// <summary>
		/// 执行求和
		/// </summary>
		public string GetCount(string strCount,string strWhere)
		{
            string result = "0";
			StringBuilder strSql=new StringBuilder();
            // strCount is placed as raw SQL and must be a single expression, for example
            // "sum(Now_number)". Its result is read back through the alias num.
            strSql.Append("select " + strCount + " as num ");
			strSql.Append(" FROM Team ");
			// strWhere must not be null, because Trim would throw. An empty or blank string means
			// no filter. Otherwise the text is appended after "where" as written, so it must not
			// include the keyword.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            DataSet ds = DbHelperSQL.Query(strSql.ToString());

            if (ds.Tables.Count == 0) return result;
            if (ds.Tables[0].Rows.Count == 0) return result;
            // DBNull.ToString() gives "", so a NULL aggregate, such as SUM over no rows, returns
            // "0" just like an empty result set.
            if (ds.Tables[0].Rows[0]["num"] == null || ds.Tables[0].Rows[0]["num"].ToString() == "") return "0";
            return ds.Tables[0].Rows[0]["num"].ToString();
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select *");
			strSql.Append(" FROM Team ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A PageSize of 0 or less drops the TOP clause and returns all matching rows.
			if(PageSize>0)
			{
				strSql.Append(" top "+PageSize);
			}
			strSql.Append(" * ");
			strSql.Append(" FROM Team ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Ties on Sort_order are broken by the latest End_time first.
			strSql.Append(" order by Sort_order desc,End_time desc");
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // Top of 0 or less returns every matching row.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM Team ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // filedOrder is appended after "order by" as written. It must be a non-empty column
            // list, or the statement will not parse.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "Team"); 
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Team GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from Team ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			Maticsoft.Model.Team model=new Maticsoft.Model.Team();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// GetModel returns null when no row has this Id. Otherwise it returns a model built
			// from the single row that TOP 1 allows.
			if(ds.Tables[0].Rows.Count>0)
			{
                
                // An empty string here means the column was DBNull. The property then keeps the
                // default set by the model constructor instead of failing in the parse.
                if (ds.Tables[0].Rows[0]["Id"].ToString() != "")
				{
					model.Id=int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
				}
				if (ds.Tables[0].Rows[0]["User_id"].ToString() != "")
				{
					model.User_id=int.Parse(ds.Tables[0].Rows[0]["User_id"].ToString());
				}
				// String columns are copied without a null check, because DBNull becomes "" rather
				// than null.
				model.Title=ds.Tables[0].Rows[0]["Title"].ToString();
				model.Summary=ds.Tables[0].Rows[0]["Summary"].ToString();
				if (ds.Tables[0].Rows[0]["City_id"].ToString() != "")
				{
					model.City_id=int.Parse(ds.Tables[0].Rows[0]["City_id"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Group_id"].ToString() != "")
				{
					model.Group_id=int.Parse(ds.Tables[0].Rows[0]["Group_id"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Partner_id"].ToString() != "")
				{
					model.Partner_id=int.Parse(ds.Tables[0].Rows[0]["Partner_id"].ToString());
				}
				model.System=ds.Tables[0].Rows[0]["System"].ToString();
				if (ds.Tables[0].Rows[0]["Team_price"].ToString() != "")
				{
					model.Team_price=decimal.Parse(ds.Tables[0].Rows[0]["Team_price"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Market_price"].ToString() != "")
				{
					model.Market_price=decimal.Parse(ds.Tables[0].Rows[0]["Market_price"].ToString());
				}
				model.Product=ds.Tables[0].Rows[0]["Product"].ToString();
				if (ds.Tables[0].Rows[0]["Per_number"].ToString() != "")
				{
					model.Per_number=int.Parse(ds.Tables[0].Rows[0]["Per_number"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Min_number"].ToString() != "")
				{
					model.Min_number=int.Parse(ds.Tables[0].Rows[0]["Min_number"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Max_number"].ToString() != "")
				{
					model.Max_number=int.Parse(ds.Tables[0].Rows[0]["Max_number"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Now_number"].ToString() != "")
				{
					model.Now_number=int.Parse(ds.Tables[0].Rows[0]["Now_number"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Manualupdate"].ToString() != "")
				{
					model.Manualupdate=int.Parse(ds.Tables[0].Rows[0]["Manualupdate"].ToString());
				}
				model.Image=ds.Tables[0].Rows[0]["Image"].ToString();
				model.Image1=ds.Tables[0].Rows[0]["Image1"].ToString();
				model.Image2=ds.Tables[0].Rows[0]["Image2"].ToString();
				model.Flv=ds.Tables[0].Rows[0]["Flv"].ToString();
				model.Mobile=ds.Tables[0].Rows[0]["Mobile"].ToString();
				if (ds.Tables[0].Rows[0]["Credit"].ToString() != "")
				{
					model.Credit=int.Parse(ds.Tables[0].Rows[0]["Credit"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Card"].ToString() != "")
				{
					model.Card=int.Parse(ds.Tables[0].Rows[0]["Card"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Fare"].ToString() != "")
				{
					model.Fare=int.Parse(ds.Tables[0].Rows[0]["Fare"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Farefree"].ToString() != "")
				{
					model.Farefree=int.Parse(ds.Tables[0].Rows[0]["Farefree"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Bonus"].ToString() != "")
				{
					model.Bonus=int.Parse(ds.Tables[0].Rows[0]["Bonus"].ToString());
				}
				model.Address=ds.Tables[0].Rows[0]["Address"].ToString();
				model.Detail=ds.Tables[0].Rows[0]["Detail"].ToString();
				model.Systemreview=ds.Tables[0].Rows[0]["Systemreview"].ToString();
				model.Userreview=ds.Tables[0].Rows[0]["Userreview"].ToString();
				model.Notice=ds.Tables[0].Rows[0]["Notice"].ToString();
				model.Express=ds.Tables[0].Rows[0]["Express"].ToString();
				model.Delivery=ds.Tables[0].Rows[0]["Delivery"].ToString();
				model.State=ds.Tables[0].Rows[0]["State"].ToString();
				model.Conduser=ds.Tables[0].Rows[0]["Conduser"].ToString();
				model.Buyonce=ds.Tables[0].Rows[0]["Buyonce"].ToString();
				model.Team_type=ds.Tables[0].Rows[0]["Team_type"].ToString();
				if (ds.Tables[0].Rows[0]["Sort_order"].ToString() != "")
				{
					model.Sort_order=int.Parse(ds.Tables[0].Rows[0]["Sort_order"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Expire_time"].ToString() != "")
				{
					// Dates are rebuilt by parsing ToString() output, so the round trip depends on
					// both calls using the same current culture.
					model.Expire_time=DateTime.Parse(ds.Tables[0].Rows[0]["Expire_time"].ToString());
				}
				if (ds.Tables[0].Rows[0]["Begin_time"].ToString() != "")
				{
					model.Begin_time=DateTime.Parse(ds.Tables[0].Rows[0]["Begin_time"].ToString());
				}
				if (ds.Tables[0].Rows[0]["End_time"].ToString() != "")
				{
					model.End_time=DateTime.Parse(ds.Tables[0].Rows[0]["End_time"].ToString());
				}
                if (ds.Tables[0].Rows[0]["Reach_time"].ToString() != "")
                {
                    model.Reach_time = DateTime.Parse(ds.Tables[0].Rows[0]["Reach_time"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Close_time"].ToString() != "") 
                {
                    model.Close_time = DateTime.Parse(ds.Tables[0].Rows[0]["Close_time"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Update_value"].ToString() != "")
                {
                    model.Update_value = Convert.ToInt32(ds.Tables[0].Rows[0]["Update_value"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Time_state"].ToString() != "")
                {
                    model.Time_state = Convert.ToInt32(ds.Tables[0].Rows[0]["Time_state"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Time_interval"].ToString() != "")
                {
                    model.Time_interval = Convert.ToInt32(ds.Tables[0].Rows[0]["Time_interval"].ToString());
                }
                model.Bulletin = ds.Tables[0].Rows[0]["Bulletin"].ToString();
                if (ds.Tables[0].Rows[0]["autolimit"].ToString() != "")
                {
                    model.Autolimit = Convert.ToInt32(ds.Tables[0].Rows[0]["autolimit"].ToString());
                }
                if (ds.Tables[0].Rows[0]["start_time"].ToString() != "")
                {
                    model.Start_time = Convert.ToDateTime(ds.Tables[0].Rows[0]["start_time"].ToString());
                }
                if (ds.Tables[0].Rows[0]["freighttype"].ToString() != "")
                {
                    model.FreightType = Convert.ToInt32(ds.Tables[0].Rows[0]["freighttype"].ToString());
                }


				return model;
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// 获取有效团购优惠券数量
        /// </summary>
        public static int GetTeamcount()
        {
            // GetTeamcount goes through DBSQLHelper.Current, not DbHelperSQL. It counts every Team
            // row whose Delivery equals "coupon", with no time or state filter.
            string ty = "coupon";
            string sql = "select count(Id) from Team where Delivery='" + ty + "'";
            // count() always returns one row, so the scalar is never null here.
            int youhui = Convert.ToInt32(DBSQLHelper.Current.ExecuteScalar(sql).ToString());
            return youhui;
        }
        /// <summary>
        /// isConpon returns false both for a team whose Delivery is not "coupon" and for an Id that
        /// matches no row.
        /// </summary>
        public static bool isConpon(int teamid)
        {
            string ty = "coupon";
            string sql = "select count(Id) from Team where Delivery='" + ty + "' and Id=" + teamid;
            int num= Convert.ToInt32(DBSQLHelper.Current.ExecuteScalar(sql));
            return num>0;
        }
        #endregion  BasicMethod

        /// <summary>
        /// 分页搜索团购信息
        /// </summary>
        public List<Maticsoft.Model.Team> SearchTeam(int pageSize, int currentPage, string fields,
            string orderString, string whereString, out int count)
        {
            count = 0;
            // The list is empty when the page has no rows.
            List<Maticsoft.Model.Team> modelList = new List<Maticsoft.Model.Team>();
            // fields must select every column read below. A column that is absent makes the row
            // indexer throw.
            object[] objArray = 
            {
           new SqlParameter("@pageSize",pageSize),
           new SqlParameter("@currentPage",currentPage),
           new SqlParameter("@fields",fields),
           new SqlParameter("@orderString",orderString),
           new SqlParameter("@tablename","Team"),
           new SqlParameter("@whereString",whereString)
          };

            DataSet dt = new DataSet();
            // sp_GetListByPageAndFileds takes the table name, the field list, the ORDER BY text
            // and the WHERE text as plain strings. Its first result table holds the requested page
            // of rows.
            dt = DBSQLHelper.Current.ExecuteDataset("sp_GetListByPageAndFileds", DBSQLHelper.QueryType.Procedure, ref objArray);
            if (dt.Tables[0].Rows.Count != 0)
            {
                DataTable tb = dt.Tables[0];
                int rowsCount = tb.Rows.Count;
                if (rowsCount > 0)
                {
                    for (int n = 0; n < rowsCount; n++)
                    {
                        Maticsoft.Model.Team model = new Maticsoft.Model.Team();
                        if (tb.Rows[n]["Id"].ToString() != "")
                        {
                            model.Id = int.Parse(tb.Rows[n]["Id"].ToString());
                        }
                        if (tb.Rows[n]["User_id"].ToString() != "")
                        {
                            model.User_id = int.Parse(tb.Rows[n]["User_id"].ToString());
                        }
                        model.Title = tb.Rows[n]["Title"].ToString();
                        model.Summary = tb.Rows[n]["Summary"].ToString();
                        if (tb.Rows[n]["City_id"].ToString() != "")
                        {
                            model.City_id = int.Parse(tb.Rows[n]["City_id"].ToString());
                        }
                        if (tb.Rows[n]["Group_id"].ToString() != "")
                        {
                            model.Group_id = int.Parse(tb.Rows[n]["Group_id"].ToString());
                        }
                        if (tb.Rows[n]["Partner_id"].ToString() != "")
                        {
                            model.Partner_id = int.Parse(tb.Rows[n]["Partner_id"].ToString());
                        }
                        model.System = tb.Rows[n]["System"].ToString();
                        if (tb.Rows[n]["Team_price"].ToString() != "")
                        {
                            model.Team_price = decimal.Parse(tb.Rows[n]["Team_price"].ToString());
                        }
                        if (tb.Rows[n]["Market_price"].ToString() != "")
                        {
                            model.Market_price = decimal.Parse(tb.Rows[n]["Market_price"].ToString());
                        }
                        model.Product = tb.Rows[n]["Product"].ToString();
                        if (tb.Rows[n]["Per_number"].ToString() != "")
                        {
                            model.Per_number = int.Parse(tb.Rows[n]["Per_number"].ToString());
                        }
                        if (tb.Rows[n]["Min_number"].ToString() != "")
                        {
                            model.Min_number = int.Parse(tb.Rows[n]["Min_number"].ToString());
                        }
                        if (tb.Rows[n]["Max_number"].ToString() != "")
                        {
                            model.Max_number = int.Parse(tb.Rows[n]["Max_number"].ToString());
                        }
                        if (tb.Rows[n]["Now_number"].ToString() != "")
                        {
                            model.Now_number = int.Parse(tb.Rows[n]["Now_number"].ToString());
                        }
                        if (tb.Rows[n]["Manualupdate"].ToString() != "")
                        {
                            model.Manualupdate = int.Parse(tb.Rows[n]["Manualupdate"].ToString());
                        }
                        model.Image = tb.Rows[n]["Image"].ToString();
                        model.Image1 = tb.Rows[n]["Image1"].ToString();
                        model.Image2 = tb.Rows[n]["Image2"].ToString();
                        model.Flv = tb.Rows[n]["Flv"].ToString();
                        model.Mobile = tb.Rows[n]["Mobile"].ToString();
                        if (tb.Rows[n]["Credit"].ToString() != "")
                        {
                            model.Credit = int.Parse(tb.Rows[n]["Credit"].ToString());
                        }
                        if (tb.Rows[n]["Card"].ToString() != "")
                        {
                            model.Card = int.Parse(tb.Rows[n]["Card"].ToString());
                        }
                        if (tb.Rows[n]["Fare"].ToString() != "")
                        {
                            model.Fare = int.Parse(tb.Rows[n]["Fare"].ToString());
                        }
                        if (tb.Rows[n]["Farefree"].ToString() != "")
                        {
                            model.Farefree = int.Parse(tb.Rows[n]["Farefree"].ToString());
                        }
                        if (tb.Rows[n]["Bonus"].ToString() != "")
                        {
                            model.Bonus = int.Parse(tb.Rows[n]["Bonus"].ToString());
                        }
                        model.Address = tb.Rows[n]["Address"].ToString();
                        model.Detail = tb.Rows[n]["Detail"].ToString();
                        model.Systemreview = tb.Rows[n]["Systemreview"].ToString();
                        model.Userreview = tb.Rows[n]["Userreview"].ToString();
                        model.Notice = tb.Rows[n]["Notice"].ToString();
                        model.Express = tb.Rows[n]["Express"].ToString();
                        model.Delivery = tb.Rows[n]["Delivery"].ToString();
                        model.State = tb.Rows[n]["State"].ToString();
                        model.Conduser = tb.Rows[n]["Conduser"].ToString();
                        model.Buyonce = tb.Rows[n]["Buyonce"].ToString();
                        model.Team_type = tb.Rows[n]["Team_type"].ToString();
                        if (tb.Rows[n]["Sort_order"].ToString() != "")
                        {
                            model.Sort_order = int.Parse(tb.Rows[n]["Sort_order"].ToString());
                        }
                        if (tb.Rows[n]["Expire_time"].ToString() != "")
                        {
                            model.Expire_time = DateTime.Parse(tb.Rows[n]["Expire_time"].ToString());
                        }
                        if (tb.Rows[n]["Begin_time"].ToString() != "")
                        {
                            model.Begin_time = DateTime.Parse(tb.Rows[n]["Begin_time"].ToString());
                        }
                        if (tb.Rows[n]["End_time"].ToString() != "")
                        {
                            model.End_time = DateTime.Parse(tb.Rows[n]["End_time"].ToString());
                        }
                        if (tb.Rows[n]["Reach_time"].ToString() != "")
                        {
                            model.Reach_time = DateTime.Parse(tb.Rows[n]["Reach_time"].ToString());
                        }
                        if (tb.Rows[n]["Close_time"].ToString() != "")
                        {
                            model.Close_time = DateTime.Parse(tb.Rows[n]["Close_time"].ToString());
                        }
                        // DataRow lookup by column name falls back to a case-insensitive match, so
                        // the lower-case names here find Update_value and Time_state. This works
                        // only while no two columns differ by case alone.
                        if (tb.Rows[n]["update_value"].ToString() != "")
                        {
                            model.Update_value = Convert.ToInt32(tb.Rows[n]["update_value"].ToString());
                        }
                        if (tb.Rows[n]["time_state"].ToString() != "")
                        {
                            model.Time_state = Convert.ToInt32(tb.Rows[n]["time_state"].ToString());
                        }
                        if (tb.Rows[n]["autolimit"].ToString() != "")
                        {
                            model.Autolimit = Convert.ToInt32(tb.Rows[n]["autolimit"].ToString());
                        }
                        // Time_interval and Bulletin are not read in this method, so those
                        // properties keep their defaults in the returned models.
                        if (tb.Rows[n]["freighttype"].ToString() != "")
                        {
                            model.FreightType = Convert.ToInt32(tb.Rows[n]["freighttype"].ToString());
                        }
                        // start_time is read only when the cell already holds a DateTime. A DBNull
                        // value leaves the model default, and the value is taken directly without
                        // a string round trip.
                        if (tb.Rows[n]["start_time"] is DateTime)
                        {
                            model.Start_time = Convert.ToDateTime(tb.Rows[n]["start_time"]);
                        }
                        modelList.Add(model);
                    }
                }
                // The procedure must return a second table whose first row holds the total match
                // count in a column named cnt. When the first table is empty, count stays 0 and
                // this line is skipped.
                count = Convert.ToInt32(dt.Tables[1].Rows[0]["cnt"].ToString());
            }
            return modelList;
        }

        /// <summary>
        /// 列出当前可以购买的团队
        /// </summary>
        public List<Maticsoft.Model.Team> SearchTodayTeam()
        {
            // SearchTodayTeam returns an empty list when no team matches. The rows are ordered by
            // sort_order descending, then by id ascending.
            List<Maticsoft.Model.Team> modelList = new List<Maticsoft.Model.Team>();
            // DateTime.Now is formatted in the current culture and embedded as a string literal,
            // so SQL Server must be able to read that format as a datetime. A team is listed only
            // while the current time falls between Begin_time and End_time, both ends included.
            string sql = "select * from team where  Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() +
                "' and ((Delivery!='coupon' and Farefree!=0) or (Max_number != 0 and Now_number > Max_number))  order by  sort_order desc,id asc";
            DataSet dt = new DataSet();
            dt = DBSQLHelper.Current.ExecuteDataset(sql);
            if (dt.Tables[0].Rows.Count != 0)
            {
                DataTable tb = dt.Tables[0];
                int rowsCount = tb.Rows.Count;
                if (rowsCount > 0)
                {
                    for (int n = 0; n < rowsCount; n++)
                    {
                        Maticsoft.Model.Team model = new Maticsoft.Model.Team();
                        if (tb.Rows[n]["Id"].ToString() != "")
                        {
                            model.Id = int.Parse(tb.Rows[n]["Id"].ToString());
                        }
                        if (tb.Rows[n]["User_id"].ToString() != "")
                        {
                            model.User_id = int.Parse(tb.Rows[n]["User_id"].ToString());
                        }
                        model.Title = tb.Rows[n]["Title"].ToString();
                        model.Summary = tb.Rows[n]["Summary"].ToString();
                        if (tb.Rows[n]["City_id"].ToString() != "")
                        {
                            model.City_id = int.Parse(tb.Rows[n]["City_id"].ToString());
                        }
                        if (tb.Rows[n]["Group_id"].ToString() != "")
                        {
                            model.Group_id = int.Parse(tb.Rows[n]["Group_id"].ToString());
                        }
                        if (tb.Rows[n]["Partner_id"].ToString() != "")
                        {
                            model.Partner_id = int.Parse(tb.Rows[n]["Partner_id"].ToString());
                        }
                        model.System = tb.Rows[n]["System"].ToString();
                        if (tb.Rows[n]["Team_price"].ToString() != "")
                        {
                            model.Team_price = decimal.Parse(tb.Rows[n]["Team_price"].ToString());
                        }
                        if (tb.Rows[n]["Market_price"].ToString() != "")
                        {
                            model.Market_price = decimal.Parse(tb.Rows[n]["Market_price"].ToString());
                        }
                        model.Product = tb.Rows[n]["Product"].ToString();
                        if (tb.Rows[n]["Per_number"].ToString() != "")
                        {
                            model.Per_number = int.Parse(tb.Rows[n]["Per_number"].ToString());
                        }
                        if (tb.Rows[n]["Min_number"].ToString() != "")
                        {
                            model.Min_number = int.Parse(tb.Rows[n]["Min_number"].ToString());
                        }
                        if (tb.Rows[n]["Max_number"].ToString() != "")
                        {
                            model.Max_number = int.Parse(tb.Rows[n]["Max_number"].ToString());
                        }
                        if (tb.Rows[n]["Now_number"].ToString() != "")
                        {
                            model.Now_number = int.Parse(tb.Rows[n]["Now_number"].ToString());
                        }
                        if (tb.Rows[n]["Manualupdate"].ToString() != "")
                        {
                            model.Manualupdate = int.Parse(tb.Rows[n]["Manualupdate"].ToString());
                        }
                        model.Image = tb.Rows[n]["Image"].ToString();
                        model.Image1 = tb.Rows[n]["Image1"].ToString();
                        model.Image2 = tb.Rows[n]["Image2"].ToString();
                        model.Flv = tb.Rows[n]["Flv"].ToString();
                        model.Mobile = tb.Rows[n]["Mobile"].ToString();
                        if (tb.Rows[n]["Credit"].ToString() != "")
                        {
                            model.Credit = int.Parse(tb.Rows[n]["Credit"].ToString());
                        }
                        if (tb.Rows[n]["Card"].ToString() != "")
                        {
                            model.Card = int.Parse(tb.Rows[n]["Card"].ToString());
                        }
                        if (tb.Rows[n]["Fare"].ToString() != "")
                        {
                            model.Fare = int.Parse(tb.Rows[n]["Fare"].ToString());
                        }
                        if (tb.Rows[n]["Farefree"].ToString() != "")
                        {
                            model.Farefree = int.Parse(tb.Rows[n]["Farefree"].ToString());
                        }
                        if (tb.Rows[n]["Bonus"].ToString() != "")
                        {
                            model.Bonus = int.Parse(tb.Rows[n]["Bonus"].ToString());
                        }
                        model.Address = tb.Rows[n]["Address"].ToString();
                        model.Detail = tb.Rows[n]["Detail"].ToString();
                        model.Systemreview = tb.Rows[n]["Systemreview"].ToString();
                        model.Userreview = tb.Rows[n]["Userreview"].ToString();
                        model.Notice = tb.Rows[n]["Notice"].ToString();
                        model.Express = tb.Rows[n]["Express"].ToString();
                        model.Delivery = tb.Rows[n]["Delivery"].ToString();
                        model.State = tb.Rows[n]["State"].ToString();
                        model.Conduser = tb.Rows[n]["Conduser"].ToString();
                        model.Buyonce = tb.Rows[n]["Buyonce"].ToString();
                        model.Team_type = tb.Rows[n]["Team_type"].ToString();
                        if (tb.Rows[n]["Sort_order"].ToString() != "")
                        {
                            model.Sort_order = int.Parse(tb.Rows[n]["Sort_order"].ToString());
                        }
                        if (tb.Rows[n]["Expire_time"].ToString() != "")
                        {
                            model.Expire_time = DateTime.Parse(tb.Rows[n]["Expire_time"].ToString());
                        }
                        if (tb.Rows[n]["Begin_time"].ToString() != "")
                        {
                            model.Begin_time = DateTime.Parse(tb.Rows[n]["Begin_time"].ToString());
                        }
                        if (tb.Rows[n]["End_time"].ToString() != "")
                        {
                            model.End_time = DateTime.Parse(tb.Rows[n]["End_time"].ToString());
                        }
                        if (tb.Rows[n]["Reach_time"].ToString() != "")
                        {
                            model.Reach_time = DateTime.Parse(tb.Rows[n]["Reach_time"].ToString());
                        }
                        if (tb.Rows[n]["Close_time"].ToString() != "")
                        {
                            model.Close_time = DateTime.Parse(tb.Rows[n]["Close_time"].ToString());
                        }
                        if (tb.Rows[n]["Update_value"].ToString() != "")
                        {
                            model.Update_value = Convert.ToInt32(tb.Rows[n]["Update_value"].ToString());
                        }
                        if (tb.Rows[n]["Time_state"].ToString() != "")
                        {
                            model.Time_state = Convert.ToInt32(tb.Rows[n]["Time_state"].ToString());
                        }

                        if (tb.Rows[n]["autolimit"].ToString() != "")
                        {
                            model.Autolimit = Convert.ToInt32(tb.Rows[n]["autolimit"].ToString());
                        }
                        if (tb.Rows[n]["freighttype"].ToString() != "")
                        {
                            model.FreightType = Convert.ToInt32(tb.Rows[n]["freighttype"].ToString());
                        }
                        if (tb.Rows[n]["start_time"] is DateTime)
                        {
                            model.Start_time = Convert.ToDateTime(tb.Rows[n]["start_time"]);
                        }
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        public void Update(Maticsoft.Model.Team model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Team set ");
            strSql.Append("User_id=@User_id,");
            strSql.Append("Title=@Title,");
            strSql.Append("Summary=@Summary,");
            strSql.Append("City_id=@City_id,");
            strSql.Append("Group_id=@Group_id,");
            strSql.Append("Partner_id=@Partner_id,");
            strSql.Append("System=@System,");
            strSql.Append("Team_price=@Team_price,");
            strSql.Append("Market_price=@Market_price,");
            strSql.Append("Product=@Product,");
            strSql.Append("Per_number=@Per_number,");
            strSql.Append("Min_number=@Min_number,");
            strSql.Append("Max_number=@Max_number,");
            strSql.Append("Now_number=@Now_number,");
            strSql.Append("Manualupdate=@Manualupdate,");
            strSql.Append("Image=@Image,");
            strSql.Append("Image1=@Image1,");
            strSql.Append("Image2=@Image2,");
            strSql.Append("Flv=@Flv,");
            strSql.Append("Mobile=@Mobile,");
            strSql.Append("Credit=@Credit,");
            strSql.Append("Card=@Card,");
            strSql.Append("Fare=@Fare,");
            strSql.Append("Farefree=@Farefree,");
            strSql.Append("Bonus=@Bonus,");
            strSql.Append("Address=@Address,");
            strSql.Append("Detail=@Detail,");
            strSql.Append("Systemreview=@Systemreview,");
            strSql.Append("Userreview=@Userreview,");
            strSql.Append("Notice=@Notice,");
            strSql.Append("Express=@Express,");
            strSql.Append("Delivery=@Delivery,");
            strSql.Append("State=@State,");
            strSql.Append("Conduser=@Conduser,");
            strSql.Append("Buyonce=@Buyonce,");
            strSql.Append("Team_type=@Team_type,");
            strSql.Append("Sort_order=@Sort_order,");
            strSql.Append("Expire_time=@Expire_time,");
            strSql.Append("Begin_time=@Begin_time,");
            strSql.Append("End_time=@End_time,");
            strSql.Append("Reach_time=@Reach_time," );
            strSql.Append("Close_time=@Close_time,");
            strSql.Append("Update_value=@Update_value,");
            strSql.Append("Time_state=@Time_state,");
            strSql.Append("Time_interval=@Time_interval,");
            strSql.Append("Bulletin=@Bulletin,");
            strSql.Append("autolimit=@autolimit,");
            strSql.Append("start_time=@start_time,");
            strSql.Append("freighttype=@freighttype");
            strSql.Append(" where Id=@Id ");
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Title", SqlDbType.VarChar,128),
					new SqlParameter("@Summary", SqlDbType.Text),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Group_id", SqlDbType.Int,4),
					new SqlParameter("@Partner_id", SqlDbType.Int,4),
					new SqlParameter("@System", SqlDbType.VarChar,1),
					new SqlParameter("@Team_price", SqlDbType.Decimal,9),
					new SqlParameter("@Market_price", SqlDbType.Decimal,9),
					new SqlParameter("@Product", SqlDbType.VarChar,128),
					new SqlParameter("@Per_number", SqlDbType.Int,4),
					new SqlParameter("@Min_number", SqlDbType.Int,4),
					new SqlParameter("@Max_number", SqlDbType.Int,4),
					new SqlParameter("@Now_number", SqlDbType.Int,4),
					new SqlParameter("@Manualupdate", SqlDbType.Int,4),
					new SqlParameter("@Image", SqlDbType.VarChar,128),
					new SqlParameter("@Image1", SqlDbType.VarChar,128),
					new SqlParameter("@Image2", SqlDbType.VarChar,128),
					new SqlParameter("@Flv", SqlDbType.VarChar,128),
					new SqlParameter("@Mobile", SqlDbType.VarChar,16),
					new SqlParameter("@Credit", SqlDbType.Int,4),
					new SqlParameter("@Card", SqlDbType.Int,4),
					new SqlParameter("@Fare", SqlDbType.Int,4),
					new SqlParameter("@Farefree", SqlDbType.Int,4),
					new SqlParameter("@Bonus", SqlDbType.Int,4),
					new SqlParameter("@Address", SqlDbType.VarChar,128),
					new SqlParameter("@Detail", SqlDbType.Text),
					new SqlParameter("@Systemreview", SqlDbType.Text),
					new SqlParameter("@Userreview", SqlDbType.Text),
					new SqlParameter("@Notice", SqlDbType.Text),
					new SqlParameter("@Express", SqlDbType.Text),
					new SqlParameter("@Delivery", SqlDbType.VarChar,10),
					new SqlParameter("@State", SqlDbType.VarChar,10),
					new SqlParameter("@Conduser", SqlDbType.VarChar,1),
					new SqlParameter("@Buyonce", SqlDbType.VarChar,1),
					new SqlParameter("@Team_type", SqlDbType.VarChar,20),
					new SqlParameter("@Sort_order", SqlDbType.Int,4),
					new SqlParameter("@Expire_time", SqlDbType.DateTime),
					new SqlParameter("@Begin_time", SqlDbType.DateTime),
					new SqlParameter("@End_time", SqlDbType.DateTime),
					new SqlParameter("@Reach_time", SqlDbType.DateTime),
                    new SqlParameter("@Close_time", SqlDbType.DateTime),
                    new SqlParameter("@Update_value",SqlDbType.Int),
                    new SqlParameter("@Time_state",SqlDbType.Int),
                    new SqlParameter("@Time_interval",SqlDbType.Int),
                    new SqlParameter("@Bulletin",SqlDbType.Text),
                    new SqlParameter("@autolimit",SqlDbType.Int),
                    new SqlParameter("@start_time",SqlDbType.DateTime),
                    new SqlParameter("@freighttype",SqlDbType.Int)

          };
			// Update puts @Id at index 0, so every value below sits one slot later than in Add,
			// and Update_value and Time_state swap places compared with Add. Each index must match
			// the position in the array above. The SQL binds parameters by name, so the order of
			// the SET clauses does not matter, but the array order does.
			parameters[0].Value = model.Id;
			parameters[1].Value = model.User_id;
			parameters[2].Value = model.Title;
			parameters[3].Value = model.Summary;
			parameters[4].Value = model.City_id;
			parameters[5].Value = model.Group_id;
			parameters[6].Value = model.Partner_id;
			parameters[7].Value = model.System;
			parameters[8].Value = model.Team_price;
			parameters[9].Value = model.Market_price;
			parameters[10].Value = model.Product;
			parameters[11].Value = model.Per_number;
			parameters[12].Value = model.Min_number;
			parameters[13].Value = model.Max_number;
			parameters[14].Value = model.Now_number;
			parameters[15].Value = model.Manualupdate;
			parameters[16].Value = model.Image;
			parameters[17].Value = model.Image1;
			parameters[18].Value = model.Image2;
			parameters[19].Value = model.Flv;
			parameters[20].Value = model.Mobile;
			parameters[21].Value = model.Credit;
			parameters[22].Value = model.Card;
			parameters[23].Value = model.Fare;
			parameters[24].Value = model.Farefree;
			parameters[25].Value = model.Bonus;
			parameters[26].Value = model.Address;
			parameters[27].Value = model.Detail;
			parameters[28].Value = model.Systemreview;
			parameters[29].Value = model.Userreview;
			parameters[30].Value = model.Notice;
			parameters[31].Value = model.Express;
			parameters[32].Value = model.Delivery;
			parameters[33].Value = model.State;
			parameters[34].Value = model.Conduser;
			parameters[35].Value = model.Buyonce;
			parameters[36].Value = model.Team_type;
			parameters[37].Value = model.Sort_order;
			parameters[38].Value = model.Expire_time;
			parameters[39].Value = model.Begin_time;
			parameters[40].Value = model.End_time;
			parameters[41].Value = model.Reach_time;
            parameters[42].Value = model.Close_time;
            parameters[43].Value = model.Update_value;
            parameters[44].Value = model.Time_state;
            parameters[45].Value = model.Time_interval;
            parameters[46].Value = model.Bulletin;
            parameters[47].Value = model.Autolimit;
            parameters[48].Value = model.Start_time;
            parameters[49].Value = model.FreightType;
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


        public void UpdateImg(
            int id ,int index)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Team set ");
            // Only index 1 or 2 produces a SET clause. Any other value leaves "update Team set
            // where" and the statement fails. The chosen image column is cleared to an empty
            // string, not set to NULL.
            if (index == 1)
            {
                strSql.Append("Image1=@Image");
            }
            if (index == 2)
            {
                strSql.Append("Image2=@Image");
            }
            strSql.Append(" where Id=@Id ");
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@Image", SqlDbType.VarChar,128)};
            parameters[0].Value = id;
            // The Image parameter is always an empty string, so this method can only clear an
            // image column.
            parameters[1].Value = "";
            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 更新某一团队的已团购数量
		/// </summary>
		public void Updatenumber(int Teamid,int num)
		{
			// The increment happens inside one UPDATE, so concurrent calls each add their own num
			// without a separate read. A negative num lowers Now_number.
			string sql = "update Team set Now_number=Now_number+"+num+"  where Id="+Teamid;
			DbHelperSQL.ExecuteSql(sql);
		}
        public void Updatestate(int Teamid, int num)
        {
            string ss = "success";
            // This sets State to 'success' for the given Id. A missing Id changes no row and
            // raises no error.
            string sql = "update Team set State='" + ss + "' where Id=" + Teamid;
            DbHelperSQL.ExecuteSql(sql);
        }
        public void updateValue(string teamid,string key,string value)
        {
            // key is placed into the statement as a column name and must be a real Team column.
            // Only the value and the Id are bound as parameters.
            string sql = "update [Team] set " + key + "=@value where Id=@Id";
            SqlParameter[] parameters = {
					new SqlParameter("@value", (object)value ?? ""),
					new SqlParameter("@Id", (object)teamid ?? DBNull.Value)};
            DbHelperSQL.ExecuteSql(sql, parameters);
        }

	}
}
