using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:topic(讨论区的主题和回复,回复的 Parent_id 为主题 id)
	/// </summary>
	public class topic : DALBase<Maticsoft.Model.topic, int>
	{
		/// <summary>
		/// A higher Head comes first, then the most recent Last_time.
		/// </summary>
		public topic() : base("topic", "id", "Head desc,Last_time desc")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据;发表时间(create_time)取 Last_time
		/// </summary>
		public int Add(Maticsoft.Model.topic model)
		{
			// @Last_time fills both Last_time and create_time, so a new topic's posting time
			// equals its first Last_time. Getbbsid looks topics up by that time. Convert.ToInt32
			// gives 0 when no identity comes back.
			string strSql = "insert into topic(Parent_id,User_id,Team_id,City_id,Public_id,Head,Reply_number,View_number,Last_user_id,Title,Content,Last_time,create_time) values (@Parent_id,@User_id,@Team_id,@City_id,@Public_id,@Head,@Reply_number,@View_number,@Last_user_id,@Title,@Content,@Last_time,@Last_time);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.topic model)
		{
			// create_time is left out, so it keeps the posting time while Last_time moves.
			string strSql = "update topic set Parent_id=@Parent_id,User_id=@User_id,Team_id=@Team_id,City_id=@City_id,Public_id=@Public_id,Head=@Head,Reply_number=@Reply_number,View_number=@View_number,Last_user_id=@Last_user_id,Title=@Title,Content=@Content,Last_time=@Last_time where id=@id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.topic model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Parent_id", model.Parent_id),
				new SqlParameter("@User_id", model.User_id),
				new SqlParameter("@Team_id", model.Team_id),
				new SqlParameter("@City_id", model.City_id),
				new SqlParameter("@Public_id", model.Public_id),
				new SqlParameter("@Head", model.Head),
				new SqlParameter("@Reply_number", model.Reply_number),
				new SqlParameter("@View_number", model.View_number),
				new SqlParameter("@Last_user_id", model.Last_user_id),
				new SqlParameter("@Title", model.Title),
				new SqlParameter("@Content", model.Content),
				new SqlParameter("@Last_time", Date(model.Last_time)),
				new SqlParameter("@id", model.id) };
		}

		protected override Maticsoft.Model.topic DataRowToModel(DataRow row)
		{
			Maticsoft.Model.topic model = new Maticsoft.Model.topic();
			model.id = Int(row, "id");
			model.Parent_id = Int(row, "Parent_id");
			model.User_id = Int(row, "User_id");
			model.Team_id = Int(row, "Team_id");
			model.City_id = Int(row, "City_id");
			model.Public_id = Int(row, "Public_id");
			model.Head = Int(row, "Head");
			model.Reply_number = Int(row, "Reply_number");
			model.View_number = Int(row, "View_number");
			model.Last_user_id = Int(row, "Last_user_id");
			model.Title = row["Title"].ToString();
			model.Content = row["Content"].ToString();
			model.Last_time = Date(row, "Last_time");
			return model;
		}

		/// <summary>
		/// 按作者、标题和发表时间找主题,返回其 id,没有时为空串
		/// </summary>
		public string Getbbsid(int userid, string title, DateTime createtime)
		{
			// The time must equal the value stored at insert. When several topics match, the one
			// with the highest id wins.
			object obj = DbHelperSQL.GetSingle("select top 1 id from topic where User_id=@User_id and Title=@Title and create_time=@create_time order by id desc",
				new SqlParameter("@User_id", userid), new SqlParameter("@Title", title), new SqlParameter("@create_time", createtime));
			return obj == null ? "" : obj.ToString();
		}

		/// <summary>
		/// 取消置顶
		/// </summary>
		public void updatetop(int id)
		{
			// Head 0 means not pinned.
			updatetop(0, id);
		}

		/// <summary>
		/// 设置置顶值(Head 大的排在前面)
		/// </summary>
		public void updatetop(int head, int id)
		{
			DbHelperSQL.ExecuteSql("update topic set Head=@Head where id=@id", new SqlParameter("@Head", head), new SqlParameter("@id", id));
		}

		/// <summary>
		/// 有新回复:回复数加一,最后回复时间为现在
		/// </summary>
		public void update(int id)
		{
			// isnull makes a NULL count start at 1, because NULL+1 would stay NULL. Last_time
			// takes the database server's clock.
			DbHelperSQL.ExecuteSql("update topic set Reply_number=isnull(Reply_number,0)+1,Last_time=getdate() where id=@id", new SqlParameter("@id", id));
		}

		/// <summary>
		/// 浏览数加一
		/// </summary>
		public void View_update(int id)
		{
			DbHelperSQL.ExecuteSql("update topic set View_number=isnull(View_number,0)+1 where id=@id", new SqlParameter("@id", id));
		}

		/// <summary>
		/// 分页搜索主题,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			// The table is fixed to topic.
			return Search(pageSize, currentPage, fields, orderString, whereString, "topic", out count);
		}

		/// <summary>
		/// 在指定的表(或联接)上分页搜索主题,count 为记录总数
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic1(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count, string tabelname)
		{
			return Search(pageSize, currentPage, fields, orderString, whereString, tabelname, out count);
		}

		#endregion  BasicMethod
	}
}
