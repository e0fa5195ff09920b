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
	public abstract class TableDal<T> : DALBase<T, int> where T : class, new()
	{
		/// <summary>
		/// Every name here must have a public instance property of the same name on T, with case
		/// ignored. Add and Update both write these columns.
		/// </summary>
		private readonly string[] columns;
		/// <param name="table">表名</param>
		/// <param name="key">主键列</param>
		/// <param name="columns">Add/Update 写入的列(不含主键)</param>
		protected TableDal(string table, string key, params string[] columns)
			: base(table, key, key)
		{
			this.columns = columns;
		}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(T model)
		{
			StringBuilder strSql = new StringBuilder();
			// Column names are bracketed, but the table name is used as given. The values list
			// follows the same order as the column list.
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
			// The key is bound last and is matched to a property the same way as the columns.
			strSql.Append(" where " + key + "=@" + key);
			List<string> names = new List<string>(columns);
			names.Add(key);
			DbHelperSQL.ExecuteSql(strSql.ToString(), Parameters(model, names.ToArray()));
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<T> GetModelList(string strWhere)
		{
			return DataTableToList(GetList(strWhere).Tables[0]);
		}
		/// <summary>
		/// 由一行数据得到实体:按列名填入同名属性
		/// </summary>
		protected override T DataRowToModel(DataRow row)
		{
			T model = new T();
			foreach (PropertyInfo p in typeof(T).GetProperties())
			{
				// Properties with no matching column are skipped, so the model may carry extra
				// fields.
				if (!row.Table.Columns.Contains(p.Name))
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
				// Convert.ChangeType cannot target Nullable<>, so the underlying type is used. For
				// example, an int? property gets the value converted to int.
				Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
				p.SetValue(model, type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type), null);
			}
			return model;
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
				// DateTime.MinValue is below the SQL datetime range (which starts at 1753), so it
				// is stored as NULL.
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
