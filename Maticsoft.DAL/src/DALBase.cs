using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类的共用部分:按主键取记录/判断/删除、列表、计数和最大ID,以及分页搜索和读取字段值
	/// </summary>
	/// <typeparam name="TModel">实体类</typeparam>
	/// <typeparam name="TKey">主键类型</typeparam>
	public abstract class DALBase<TModel, TKey> where TModel : class
	{
		/// <summary>
		/// table and key are joined into the SQL text rather than passed as parameters. They come
		/// only from subclass constructors, which bracket reserved names such as [Order].
		/// </summary>
		protected readonly string table;
		protected readonly string key;
		private readonly string pageOrder;

		/// <param name="table">表名(保留字加方括号,如 [Order])</param>
		/// <param name="key">主键列</param>
		/// <param name="pageOrder">GetList(PageSize,PageIndex,strWhere) 的排序;空串时不加(条件可自带 order by)</param>
		protected DALBase(string table, string key, string pageOrder)
		{
			this.table = table;
			this.key = key;
			this.pageOrder = pageOrder;
		}

		/// <summary>
		/// 由一行数据得到实体
		/// </summary>
		protected abstract TModel DataRowToModel(DataRow row);

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(TKey Id)
		{
			// The parameter name is built from the key. For example, key "Id" on Coupon gives
			// "delete from Coupon where Id=@Id".
			DbHelperSQL.ExecuteSql("delete from " + table + " where " + key + "=@" + key, new SqlParameter("@" + key, Id));
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(TKey Id)
		{
			return DbHelperSQL.Exists("select count(1) from " + table + " where " + key + "=@" + key, new SqlParameter("@" + key, Id));
		}

		/// <summary>
		/// 得到一个对象实体,没有时为 null
		/// </summary>
		public TModel GetModel(TKey Id)
		{
			return FirstModel(key + "=@" + key, new SqlParameter("@" + key, Id));
		}

		/// <summary>
		/// 按条件得到第一个对象实体(条件用参数),没有时为 null
		/// </summary>
		protected TModel FirstModel(string where, params SqlParameter[] parameters)
		{
			// The condition goes last, so a caller may append "order by ..." to it, as Getlocation
			// and GetSuccessorder do. Without that, "top 1" picks an unspecified row.
			DataTable dt = DbHelperSQL.Query("select top 1 * from " + table + " where " + where, parameters).Tables[0];
			return dt.Rows.Count > 0 ? DataRowToModel(dt.Rows[0]) : null;
		}

		/// <summary>
		/// 按条件得到实体列表(条件用参数)
		/// </summary>
		protected List<TModel> Models(string where, params SqlParameter[] parameters)
		{
			return DataTableToList(DbHelperSQL.Query("select * from " + table + " where " + where, parameters).Tables[0]);
		}

		/// <summary>
		/// 获得数据列表(strWhere 原样拼接,可自带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Top 0 adds no "top" clause, and an empty order adds no "order by", so every matching
			// row is returned.
			return GetList(0, strWhere, "");
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			// Example: Top 10, table [Order], where "State='pay'", order "Id desc" gives "select
			// top 10 * FROM [Order] where State='pay' order by Id desc".
			string strSql = "select " + (Top > 0 ? "top " + Top + " " : "") + "* FROM " + table;
			if (strWhere != null && strWhere.Trim() != "")
			{
				strSql += " where " + strWhere;
			}
			if (filedOrder != null && filedOrder.Trim() != "")
			{
				strSql += " order by " + filedOrder;
			}
			return DbHelperSQL.Query(strSql);
		}

		/// <summary>
		/// 执行求和/计数:select strCount as num from 表 [where strWhere],空值为 "0"
		/// </summary>
		public string GetCount(string strCount, string strWhere)
		{
			string strSql = "select " + strCount + " as num FROM " + table;
			// Unlike GetList, strWhere must be non-null here; pass "" for no condition.
			if (strWhere.Trim() != "")
			{
				strSql += " where " + strWhere;
			}
			object obj = DbHelperSQL.GetSingle(strSql);
			return obj == null ? "0" : obj.ToString();
		}

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID(key, table);
		}

		/// <summary>
		/// 分页获取数据列表:前 PageSize 行;翻页由调用方在条件中以 "Id not in(select top N Id ...)" 给出
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			// pageOrder is fixed per table. Order passes "Id desc", Friendlink passes "Id", and an
			// empty value adds no order.
			return GetList(PageSize, strWhere, pageOrder);
		}

		/// <summary>
		/// 由多行数据得到实体列表
		/// </summary>
		public List<TModel> DataTableToList(DataTable dt)
		{
			List<TModel> modelList = new List<TModel>();
			foreach (DataRow row in dt.Rows)
			{
				modelList.Add(DataRowToModel(row));
			}
			return modelList;
		}

		/// <summary>
		/// 分页搜索(存储过程 sp_GetListByPageAndFileds,同 DAL.Team.SearchTeam),count 为记录总数
		/// </summary>
		protected List<TModel> Search(int pageSize, int currentPage, string fields, string orderString, string whereString, string tablename, out int count)
		{
			object[] objArray =
			{
				new SqlParameter("@pageSize", pageSize),
				new SqlParameter("@currentPage", currentPage),
				new SqlParameter("@fields", fields),
				new SqlParameter("@orderString", orderString),
				new SqlParameter("@tablename", tablename),
				new SqlParameter("@whereString", whereString)
			};
			DataSet dt = DBSQLHelper.Current.ExecuteDataset("sp_GetListByPageAndFileds", DBSQLHelper.QueryType.Procedure, ref objArray);
			// The procedure must return two result sets: the page rows first, then a single row
			// whose cnt column holds the total.
			count = Convert.ToInt32(dt.Tables[1].Rows[0]["cnt"]);
			return DataTableToList(dt.Tables[0]);
		}

		/// <summary>
		/// 未赋值的时间(DateTime.MinValue)存为 NULL
		/// </summary>
		protected static object Date(DateTime value)
		{
			// The SQL datetime type cannot hold year 1, so an unset time is sent as NULL.
			// Date(row, column) turns NULL back into MinValue, so the value round-trips.
			return value == DateTime.MinValue ? (object)DBNull.Value : value;
		}

		protected static int Int(DataRow row, string column)
		{
			// DBNull converts to "" through ToString, so a NULL column reads as 0 rather than
			// throwing.
			return row[column].ToString() != "" ? Convert.ToInt32(row[column]) : 0;
		}

		protected static decimal Decimal(DataRow row, string column)
		{
			return row[column].ToString() != "" ? Convert.ToDecimal(row[column]) : 0;
		}

		protected static DateTime Date(DataRow row, string column)
		{
			return row[column].ToString() != "" ? Convert.ToDateTime(row[column]) : DateTime.MinValue;
		}
	}
}
