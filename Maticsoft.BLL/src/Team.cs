using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Team (团购项目)
	/// </summary>
	public class Team
	{
		/// <summary>
		/// Each Team instance holds its own data-access object; every method below only forwards to
		/// it or to DbHelperSQL.
		/// </summary>
		private readonly Maticsoft.DAL.Team dal=new Maticsoft.DAL.Team();
		public Team()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Team model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Team model)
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
		/// 清空项目的第 index 张图片
		/// </summary>
		public void UpdateImg(int id, int index)
		{
			dal.UpdateImg(id, index);
		}
		/// <summary>
		/// 修改某一列的值
		/// </summary>
		public void updateValue(string teamid, string key, string value)
		{
			dal.updateValue(teamid, key, value);
		}
		/// <summary>
		/// 执行求和
		/// </summary>
		public string GetCount(string strCount, string strWhere)
		{
			return dal.GetCount(strCount, strWhere);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Team GetModel(int Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Team> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the result set is read.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 分页搜索团购信息(orderString 以 "order by" 开头)
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTeam(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			return dal.SearchTeam(pageSize, currentPage, fields, orderString, whereString, out count);
		}
		/// <summary>
		/// 分页列出当前可以购买的团购(条件由调用方给出,orderString 不带 "order by")
		/// </summary>
		public List<Maticsoft.Model.Team> SearchTodayTeam(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			// This queries the Team table directly instead of going through dal. whereString is
			// passed before orderString here, the reverse of this method's own parameter order.
			DataSet ds = DbHelperSQL.Page(pageSize, currentPage, "Team", whereString, orderString, fields, out count);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 是否已成团:已购数量达到最低成团数量
		/// </summary>
		public static bool istuan(int now_number, int min_number)
		{
			// Reaching the minimum exactly counts as formed: now 10, min 10 gives true. A
			// min_number of 0 or less is always true.
			return now_number >= min_number;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Team> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Team> modelList = new List<Maticsoft.Model.Team>();
			// The fields list must return every column read below. DataRow's indexer throws
			// ArgumentException for a missing column, so a narrower list makes the whole call
			// fail.
			foreach (DataRow row in dt.Rows)
			{
				Maticsoft.Model.Team model = new Maticsoft.Model.Team();
				model.Id = ToInt(row["Id"]);
				model.User_id = ToInt(row["User_id"]);
				model.Title = row["Title"].ToString();
				model.Summary = row["Summary"].ToString();
				model.City_id = ToInt(row["City_id"]);
				model.Group_id = ToInt(row["Group_id"]);
				model.Partner_id = ToInt(row["Partner_id"]);
				model.System = row["System"].ToString();
				model.Team_price = ToDecimal(row["Team_price"]);
				model.Market_price = ToDecimal(row["Market_price"]);
				model.Product = row["Product"].ToString();
				model.Per_number = ToInt(row["Per_number"]);
				model.Min_number = ToInt(row["Min_number"]);
				model.Max_number = ToInt(row["Max_number"]);
				model.Now_number = ToInt(row["Now_number"]);
				model.Manualupdate = ToInt(row["Manualupdate"]);
				model.Image = row["Image"].ToString();
				model.Image1 = row["Image1"].ToString();
				model.Image2 = row["Image2"].ToString();
				model.Flv = row["Flv"].ToString();
				model.Mobile = row["Mobile"].ToString();
				model.Credit = ToInt(row["Credit"]);
				model.Card = ToInt(row["Card"]);
				model.Fare = ToInt(row["Fare"]);
				model.Farefree = ToInt(row["Farefree"]);
				model.Bonus = ToInt(row["Bonus"]);
				model.Address = row["Address"].ToString();
				model.Detail = row["Detail"].ToString();
				model.Systemreview = row["Systemreview"].ToString();
				model.Userreview = row["Userreview"].ToString();
				model.Notice = row["Notice"].ToString();
				model.Express = row["Express"].ToString();
				model.Delivery = row["Delivery"].ToString();
				model.State = row["State"].ToString();
				model.Conduser = row["Conduser"].ToString();
				model.Buyonce = row["Buyonce"].ToString();
				model.Team_type = row["Team_type"].ToString();
				model.Sort_order = ToInt(row["Sort_order"]);
				// An empty Expire_time, Begin_time or End_time keeps whatever the new model
				// already holds. Reach_time, Close_time and Start_time become null instead.
				model.Expire_time = ToDate(row["Expire_time"]) ?? model.Expire_time;
				model.Begin_time = ToDate(row["Begin_time"]) ?? model.Begin_time;
				model.End_time = ToDate(row["End_time"]) ?? model.End_time;
				model.Reach_time = ToDate(row["Reach_time"]);
				model.Close_time = ToDate(row["Close_time"]);
				model.Time_state = ToInt(row["Time_state"]);
				model.Update_value = ToInt(row["Update_value"]);
				model.Time_interval = ToInt(row["Time_interval"]);
				model.Bulletin = row["Bulletin"].ToString();
				// These lower-case names still find their columns because DataTable name lookup
				// falls back to a case-insensitive match.
				model.Autolimit = ToInt(row["autolimit"]);
				model.Start_time = ToDate(row["start_time"]);
				model.FreightType = ToInt(row["freighttype"]);
				modelList.Add(model);
			}
			return modelList;
		}
		private static int ToInt(object value)
		{
			// DBNull turns into "" through ToString, so null columns read as 0. Non-numeric text
			// throws FormatException, and a value beyond int range throws OverflowException.
			return value.ToString() != "" ? Convert.ToInt32(value) : 0;
		}
		private static decimal ToDecimal(object value)
		{
			return value.ToString() != "" ? Convert.ToDecimal(value) : 0;
		}
		private static DateTime? ToDate(object value)
		{
			// A null column gives null rather than a default date, so callers must handle a
			// missing value.
			return value.ToString() != "" ? Convert.ToDateTime(value) : (DateTime?)null;
		}

		#endregion  BasicMethod
	}
}
