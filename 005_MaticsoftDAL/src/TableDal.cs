using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 单表数据访问的公共部分:表名、主键(int)和增改用到的列由子类给出。
	/// 实体属性与列同名(不分大小写);读时 DBNull 的字符串列为空串、其他列保持默认值,
	/// 写时 null 与 DateTime.MinValue(未赋值的时间)存为 NULL。
	/// </summary>
	public abstract class TableDal<T> where T : class, new()
	{
		private readonly string table;
		private readonly string key;
		private readonly string[] columns;
		/// <param name="table">表名</param>
		/// <param name="key">主键列</param>
		/// <param name="columns">Add/Update 写入的列(不含主键)</param>
		protected TableDal(string table, string key, params string[] columns)
		{
			this.table = table;
			this.key = key;
			this.columns = columns;
		}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(T model)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into " + table + "([" + string.Join("],[", columns) + "])");
			strSql.Append(" values (@" + string.Join(",@", columns) + ")");
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model, columns));
		}
		/// <summary>
		/// 更新一条数据(按主键)
		/// </summary>
		public virtual void Update(T model)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update " + table + " set ");
			for (int i = 0; i < columns.Length; i++)
			{
				strSql.Append((i > 0 ? "," : "") + "[" + columns[i] + "]=@" + columns[i]);
			}
			strSql.Append(" where " + key + "=@" + key);
			List<string> names = new List<string>(columns);
			names.Add(key);
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model, names.ToArray()));
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			DbHelperSQL.ExecuteSql("delete from " + table + " where " + key + "=@" + key, new SqlParameter("@" + key, id));
		}
		/// <summary>
		/// 得到一个对象实体,没有时为 null
		/// </summary>
		public T GetModel(int id)
		{
			return First(key + "=@" + key, new SqlParameter("@" + key, id));
		}
		/// <summary>
		/// 按带参数的条件取第一条,没有时为 null
		/// </summary>
		protected T First(string strWhere, params SqlParameter[] parameters)
		{
			DataSet ds = DbHelperSQL.Query("select top 1 * from " + table + " where " + strWhere, parameters);
			List<T> list = DataTableToList(ds.Tables[0]);
			return list.Count > 0 ? list[0] : null;
		}
		/// <summary>
		/// 获得数据列表(条件可自带 order by,此处不再追加)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select * FROM " + table);
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据,按主键升序。PageIndex 不用:调用方在条件里以
		/// "Id not in(select top n Id ...)" 跳过前面各页。
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select ");
			if (PageSize > 0)
			{
				strSql.Append(" top " + PageSize);
			}
			strSql.Append(" * FROM " + table);
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			strSql.Append(" order by " + key);
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<T> GetModelList(string strWhere)
		{
			return DataTableToList(GetList(strWhere).Tables[0]);
		}
		/// <summary>
		/// 获得数据列表:每行按列名填入同名属性
		/// </summary>
		public List<T> DataTableToList(DataTable dt)
		{
			List<T> modelList = new List<T>();
			foreach (DataRow row in dt.Rows)
			{
				T model = new T();
				foreach (PropertyInfo p in typeof(T).GetProperties())
				{
					if (!dt.Columns.Contains(p.Name))
					{
						continue;
					}
					object value = row[p.Name];
					if (value == DBNull.Value)
					{
						if (p.PropertyType == typeof(string))
						{
							p.SetValue(model, "", null);
						}
						continue;
					}
					Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
					p.SetValue(model, type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type), null);
				}
				modelList.Add(model);
			}
			return modelList;
		}
		#endregion  BasicMethod

		/// <summary>
		/// 以同名属性的值作参数 @列名
		/// </summary>
		private static SqlParameter[] Parameters(T model, string[] names)
		{
			SqlParameter[] parameters = new SqlParameter[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				object value = typeof(T).GetProperty(names[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(model, null);
				if (value == null || (value is DateTime && (DateTime)value == DateTime.MinValue))
				{
					value = DBNull.Value;
				}
				parameters[i] = new SqlParameter("@" + names[i], value);
			}
			return parameters;
		}
	}
}
