using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Location(广告位)
	/// </summary>
	public class Location : DALBase<Maticsoft.Model.Location, int>
	{
		/// <summary>
		/// The key column is lower-case "id". Paged lists are sorted by id ascending.
		/// </summary>
		public Location() : base("Location", "id", "id")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Maticsoft.Model.Location model)
		{
			// @@IDENTITY in the same batch returns the new id. The @id parameter is passed but
			// unused by the insert.
			string strSql = "insert into Location(locationname,pageurl,image,location,createdate,visibility,type,width,height,decpriction,begintime,endtime) values (@locationname,@pageurl,@image,@location,@createdate,@visibility,@type,@width,@height,@decpriction,@begintime,@endtime);select @@IDENTITY";
			return Convert.ToInt32(DbHelperSQL.GetSingle(strSql, Parameters(model)));
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Location model)
		{
			string strSql = "update Location set locationname=@locationname,pageurl=@pageurl,image=@image,location=@location,createdate=@createdate,visibility=@visibility,type=@type,width=@width,height=@height,decpriction=@decpriction,begintime=@begintime,endtime=@endtime where id=@id";
			DbHelperSQL.ExecuteSql(strSql, Parameters(model));
		}

		private static SqlParameter[] Parameters(Maticsoft.Model.Location model)
		{
			return new SqlParameter[] {
				new SqlParameter("@locationname", model.locationname),
				new SqlParameter("@pageurl", model.pageurl),
				new SqlParameter("@image", model.image),
				new SqlParameter("@location", model.location),
				new SqlParameter("@createdate", Date(model.createdate)),
				new SqlParameter("@visibility", model.visibility),
				new SqlParameter("@type", model.type),
				new SqlParameter("@width", model.width),
				new SqlParameter("@height", model.height),
				new SqlParameter("@decpriction", model.decpriction),
				new SqlParameter("@begintime", Date(model.Begintime)),
				new SqlParameter("@endtime", Date(model.Endtime)),
				new SqlParameter("@id", model.id) };
		}

		protected override Maticsoft.Model.Location DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Location model = new Maticsoft.Model.Location();
			model.id = Int(row, "id");
			model.locationname = row["locationname"].ToString();
			model.pageurl = row["pageurl"].ToString();
			model.image = row["image"].ToString();
			// location is the slot number that Getlocation filters on. A NULL value reads as 0.
			model.location = Int(row, "location");
			model.createdate = Date(row, "createdate");
			model.visibility = Int(row, "visibility");
			model.type = Int(row, "type");
			// width and height are read as text, not numbers.
			model.width = row["width"].ToString();
			model.height = row["height"].ToString();
			model.decpriction = row["decpriction"].ToString();
			model.Begintime = Date(row, "begintime");
			model.Endtime = Date(row, "endtime");
			return model;
		}

		/// <summary>
		/// 得到某广告位(location 编号)最新的一条广告,没有时为 null;是否显示由调用方按 visibility 判断
		/// </summary>
		public Maticsoft.Model.Location Getlocation(int location)
		{
			// The order by rides on the condition, so "top 1" takes the highest id in that slot.
			// visibility, begintime and endtime are not filtered here.
			return FirstModel("location=@location order by id desc", new SqlParameter("@location", location));
		}

		#endregion  BasicMethod
	}
}
