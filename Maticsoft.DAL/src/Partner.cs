using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:Partner (商户)
	/// </summary>
	public class Partner : DALBase<Maticsoft.Model.Partner, int>
	{
		/// <summary>
		/// The empty sort order means paged lists get no order by from this class.
		/// </summary>
		public Partner() : base("Partner", "Id", "")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据,返回新商户的Id
		/// </summary>
		public int Add(Maticsoft.Model.Partner model)
		{
			// Create_time is set by the server's getdate() here, not from the model. Update never
			// changes it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Partner(");
			// OPEN is a reserved word, hence [Open] in both the insert and the update.
			strSql.Append("Username,Password,Title,Group_id,City_id,User_id,Homepage,Bank_name,Bank_no,Bank_user,Contact,Phone,Mobile,Area,Address,Location,Other,Image,Image1,Image2,[Open],Head,Create_time)");
			strSql.Append(" values (");
			strSql.Append("@Username,@Password,@Title,@Group_id,@City_id,@User_id,@Homepage,@Bank_name,@Bank_no,@Bank_user,@Contact,@Phone,@Mobile,@Area,@Address,@Location,@Other,@Image,@Image1,@Image2,@Open,@Head,getdate())");
			strSql.Append(";select @@IDENTITY");
			object obj = DbHelperSQL.GetSingle(strSql.ToString(), Parameters(model));
			// A null result, with no identity returned, gives 0 instead of an exception.
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Partner model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Partner set ");
			strSql.Append("Username=@Username,Password=@Password,Title=@Title,Group_id=@Group_id,City_id=@City_id,User_id=@User_id,Homepage=@Homepage,Bank_name=@Bank_name,Bank_no=@Bank_no,Bank_user=@Bank_user,");
			strSql.Append("Contact=@Contact,Phone=@Phone,Mobile=@Mobile,Area=@Area,Address=@Address,Location=@Location,Other=@Other,Image=@Image,Image1=@Image1,Image2=@Image2,[Open]=@Open,Head=@Head");
			strSql.Append(" where Id=@Id ");
			// The shared array has no @Id, so Update builds a copy one element longer: the 22
			// shared parameters, then @Id at index 22.
			SqlParameter[] parameters = Parameters(model);
			SqlParameter[] all = new SqlParameter[parameters.Length + 1];
			parameters.CopyTo(all, 0);
			all[parameters.Length] = new SqlParameter("@Id", SqlDbType.Int, 4);
			all[parameters.Length].Value = model.Id;
			DbHelperSQL.ExecuteSql(strSql.ToString(), all);
		}

		/// <summary>
		/// Add 与 Update 共用的参数(不含Id)
		/// </summary>
		private static SqlParameter[] Parameters(Maticsoft.Model.Partner model)
		{
			// Values are set by index below, so the index order must match this declaration order.
			// Add and Update both rely on it.
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.VarChar,32),
					new SqlParameter("@Password", SqlDbType.VarChar,32),
					new SqlParameter("@Title", SqlDbType.NVarChar,128),
					new SqlParameter("@Group_id", SqlDbType.Int,4),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@User_id", SqlDbType.Int,4),
					new SqlParameter("@Homepage", SqlDbType.VarChar,128),
					new SqlParameter("@Bank_name", SqlDbType.NVarChar,128),
					new SqlParameter("@Bank_no", SqlDbType.VarChar,128),
					new SqlParameter("@Bank_user", SqlDbType.NVarChar,128),
					new SqlParameter("@Contact", SqlDbType.NVarChar,32),
					new SqlParameter("@Phone", SqlDbType.VarChar,32),
					new SqlParameter("@Mobile", SqlDbType.VarChar,32),
					new SqlParameter("@Area", SqlDbType.NVarChar,128),
					new SqlParameter("@Address", SqlDbType.NVarChar,128),
					new SqlParameter("@Location", SqlDbType.NText),
					new SqlParameter("@Other", SqlDbType.NText),
					new SqlParameter("@Image", SqlDbType.VarChar,128),
					new SqlParameter("@Image1", SqlDbType.VarChar,128),
					new SqlParameter("@Image2", SqlDbType.VarChar,128),
					new SqlParameter("@Open", SqlDbType.Char,1),
					new SqlParameter("@Head", SqlDbType.Int,4)};
			parameters[0].Value = model.Username;
			parameters[1].Value = model.Password;
			parameters[2].Value = model.Title;
			parameters[3].Value = model.Group_id;
			parameters[4].Value = model.City_id;
			parameters[5].Value = model.User_id;
			parameters[6].Value = model.Homepage;
			parameters[7].Value = model.Bank_name;
			parameters[8].Value = model.Bank_no;
			parameters[9].Value = model.Bank_user;
			parameters[10].Value = model.Contact;
			parameters[11].Value = model.Phone;
			parameters[12].Value = model.Mobile;
			parameters[13].Value = model.Area;
			parameters[14].Value = model.Address;
			parameters[15].Value = model.Location;
			parameters[16].Value = model.Other;
			parameters[17].Value = model.Image;
			parameters[18].Value = model.Image1;
			parameters[19].Value = model.Image2;
			parameters[20].Value = model.Open;
			parameters[21].Value = model.Head;
			return parameters;
		}

		/// <summary>
		/// 清空商户的第 index 张图片(1:Image1,2:Image2)
		/// </summary>
		public void UpdateImg(int id, int index)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update Partner set ");
			// index must be 1 or 2. Any other value leaves the SET clause empty, and the command
			// fails.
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
			// The column is cleared to an empty string, not NULL, and the Image column is never
			// touched here.
			parameters[1].Value = "";
			DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 得到最大的置顶值
		/// </summary>
		public int GetMaxHead()
		{
			return DbHelperSQL.GetMaxID("Head", "Partner");
		}

		/// <summary>
		/// 置顶:Head 设为 maxHead+1
		/// </summary>
		public void UpdateHead(int id, int maxHead)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Head", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			// Example: with maxHead 5, Head becomes 6, which puts this partner above every partner
			// whose Head is 5 or less.
			parameters[0].Value = maxHead + 1;
			parameters[1].Value = id;
			DbHelperSQL.ExecuteSql("update Partner set Head=@Head where Id=@Id", parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		protected override Maticsoft.Model.Partner DataRowToModel(DataRow row)
		{
			Maticsoft.Model.Partner model=new Maticsoft.Model.Partner();
			// A NULL column gives "", so the field keeps the model default instead of int.Parse
			// throwing.
			if(row["Id"].ToString()!="")
			{
				model.Id=int.Parse(row["Id"].ToString());
			}
			model.Username=row["Username"].ToString();
			model.Password=row["Password"].ToString();
			model.Title=row["Title"].ToString();
			if(row["Group_id"].ToString()!="")
			{
				model.Group_id=int.Parse(row["Group_id"].ToString());
			}
			if(row["City_id"].ToString()!="")
			{
				model.City_id=int.Parse(row["City_id"].ToString());
			}
			if(row["User_id"].ToString()!="")
			{
				model.User_id=int.Parse(row["User_id"].ToString());
			}
			model.Homepage=row["Homepage"].ToString();
			model.Bank_name=row["Bank_name"].ToString();
			model.Bank_no=row["Bank_no"].ToString();
			model.Bank_user=row["Bank_user"].ToString();
			model.Contact=row["Contact"].ToString();
			model.Phone=row["Phone"].ToString();
			model.Mobile=row["Mobile"].ToString();
			model.Area=row["Area"].ToString();
			model.Address=row["Address"].ToString();
			model.Location=row["Location"].ToString();
			model.Other=row["Other"].ToString();
			model.Image=row["Image"].ToString();
			model.Image1=row["Image1"].ToString();
			model.Image2=row["Image2"].ToString();
			model.Open=row["Open"].ToString();
			if(row["Head"].ToString()!="")
			{
				model.Head=int.Parse(row["Head"].ToString());
			}
			return model;
		}

		#endregion  BasicMethod
	}
}
