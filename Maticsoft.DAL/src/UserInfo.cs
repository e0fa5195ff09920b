using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:UserInfo (表 [user])
	/// </summary>
	public class UserInfo : DALBase<Maticsoft.Model.UserInfo, int>
	{
		/// <summary>
		/// user is a reserved word in T-SQL, so the table name is bracketed here and in every
		/// statement.
		/// </summary>
		public UserInfo() : base("[user]", "Id", "Id desc")
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据,返回新用户的Id
		/// </summary>
		public int Add(Maticsoft.Model.UserInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [user](");
			strSql.Append("Email,Username,Realname,Password,Avatar,Gender,Newbie,Mobile,Qq,Money,Score,Zipcode,Address,City_id,Enable,Manager,Secret,Recode,IP,IP_Address,Create_time,Auth,Fromdomain)");
			strSql.Append(" values (");
			strSql.Append("@Email,@Username,@Realname,@Password,@Avatar,@Gender,@Newbie,@Mobile,@Qq,@Money,@Score,@Zipcode,@Address,@City_id,@Enable,@Manager,@Secret,@Recode,@IP,@IP_Address,@Create_time,@Auth,@Fromdomain)");
			// Returns the last identity value made in this session. A null result gives 0 below.
			strSql.Append(";select @@IDENTITY");
			object obj = DbHelperSQL.GetSingle(strSql.ToString(), Parameters(model));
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
		public void Update(Maticsoft.Model.UserInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [user] set ");
			strSql.Append("Email=@Email,Username=@Username,Realname=@Realname,Password=@Password,Avatar=@Avatar,Gender=@Gender,Newbie=@Newbie,Mobile=@Mobile,Qq=@Qq,Money=@Money,Score=@Score,Zipcode=@Zipcode,Address=@Address,City_id=@City_id,");
			strSql.Append("Enable=@Enable,Manager=@Manager,Secret=@Secret,Recode=@Recode,IP=@IP,IP_Address=@IP_Address,Create_time=@Create_time,Auth=@Auth,Fromdomain=@Fromdomain");
			strSql.Append(" where Id=@Id ");
			// Id is not part of the shared set, so the insert in Add carries no @Id. It is
			// appended last here.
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
		private static SqlParameter[] Parameters(Maticsoft.Model.UserInfo model)
		{
			// Each parameter's position must match the index used in the assignments below. Keep
			// both lists in the same order when adding a column.
			SqlParameter[] parameters = {
					new SqlParameter("@Email", SqlDbType.VarChar,128),
					new SqlParameter("@Username", SqlDbType.NVarChar,50),
					new SqlParameter("@Realname", SqlDbType.NVarChar,50),
					new SqlParameter("@Password", SqlDbType.VarChar,32),
					new SqlParameter("@Avatar", SqlDbType.VarChar,255),
					new SqlParameter("@Gender", SqlDbType.Char,1),
					new SqlParameter("@Newbie", SqlDbType.Char,1),
					new SqlParameter("@Mobile", SqlDbType.VarChar,20),
					new SqlParameter("@Qq", SqlDbType.VarChar,20),
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Score", SqlDbType.Int,4),
					new SqlParameter("@Zipcode", SqlDbType.VarChar,20),
					new SqlParameter("@Address", SqlDbType.NVarChar,255),
					new SqlParameter("@City_id", SqlDbType.Int,4),
					new SqlParameter("@Enable", SqlDbType.Char,1),
					new SqlParameter("@Manager", SqlDbType.Char,1),
					new SqlParameter("@Secret", SqlDbType.VarChar,32),
					new SqlParameter("@Recode", SqlDbType.VarChar,32),
					new SqlParameter("@IP", SqlDbType.VarChar,20),
					new SqlParameter("@IP_Address", SqlDbType.VarChar,255),
					new SqlParameter("@Create_time", SqlDbType.DateTime),
					new SqlParameter("@Auth", SqlDbType.VarChar,255),
					new SqlParameter("@Fromdomain", SqlDbType.VarChar,255)};
			parameters[0].Value = model.Email;
			parameters[1].Value = model.Username;
			parameters[2].Value = model.Realname;
			parameters[3].Value = model.Password;
			parameters[4].Value = model.Avatar;
			parameters[5].Value = model.Gender;
			parameters[6].Value = model.Newbie;
			parameters[7].Value = model.Mobile;
			parameters[8].Value = model.Qq;
			parameters[9].Value = model.Money;
			parameters[10].Value = model.Score;
			parameters[11].Value = model.Zipcode;
			parameters[12].Value = model.Address;
			parameters[13].Value = model.City_id;
			parameters[14].Value = model.Enable;
			parameters[15].Value = model.Manager;
			parameters[16].Value = model.Secret;
			parameters[17].Value = model.Recode;
			parameters[18].Value = model.IP;
			parameters[19].Value = model.IP_Address;
			// Unlike TableDal, DateTime.MinValue is not turned into NULL here. Create_time must be
			// a valid SQL datetime.
			parameters[20].Value = model.Create_time;
			parameters[21].Value = model.Auth;
			parameters[22].Value = model.Fromdomain;
			return parameters;
		}

		/// <summary>
		/// 修改余额:Money = money + oldmoney
		/// </summary>
		public void Updatemoney(int userid, decimal money, decimal oldmoney)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Money", SqlDbType.Decimal,9),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			// The balance is overwritten, not incremented in SQL, so the caller must pass the
			// current balance. For example, oldmoney 100 and money -30 stores 70.
			parameters[0].Value = money + oldmoney;
			parameters[1].Value = userid;
			DbHelperSQL.ExecuteSql("update [user] set Money=@Money where Id=@Id", parameters);
		}

		/// <summary>
		/// 修改密码
		/// </summary>
		public void UpdatePwd(int userid, string password)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Password", SqlDbType.VarChar,32),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = password;
			parameters[1].Value = userid;
			DbHelperSQL.ExecuteSql("update [user] set Password=@Password where Id=@Id", parameters);
		}

		/// <summary>
		/// 修改新手状态(Newbie)
		/// </summary>
		public void updatestate(int userid, string newbie)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Newbie", SqlDbType.Char,1),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			// Newbie is a one-character column.
			parameters[0].Value = newbie;
			parameters[1].Value = userid;
			DbHelperSQL.ExecuteSql("update [user] set Newbie=@Newbie where Id=@Id", parameters);
		}

		/// <summary>
		/// 按用户名得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo Getusername(string username)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,50)};
			parameters[0].Value = username;
			return FirstModel("Username=@Username", parameters);
		}

		/// <summary>
		/// 按用户名或Email得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo GetUserOrEmail(string name)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Username", SqlDbType.NVarChar,128)};
			parameters[0].Value = name;
			// One parameter serves both comparisons.
			return FirstModel("Username=@Username or Email=@Username", parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		protected override Maticsoft.Model.UserInfo DataRowToModel(DataRow row)
		{
			Maticsoft.Model.UserInfo model=new Maticsoft.Model.UserInfo();
			// DBNull.ToString() is an empty string, so this check leaves numeric and date fields
			// at their defaults when the column is NULL.
			if(row["Id"].ToString()!="")
			{
				model.Id=int.Parse(row["Id"].ToString());
			}
			// NULL string columns become empty strings.
			model.Email=row["Email"].ToString();
			model.Username=row["Username"].ToString();
			model.Realname=row["Realname"].ToString();
			model.Password=row["Password"].ToString();
			model.Avatar=row["Avatar"].ToString();
			model.Gender=row["Gender"].ToString();
			model.Newbie=row["Newbie"].ToString();
			model.Mobile=row["Mobile"].ToString();
			model.Qq=row["Qq"].ToString();
			if(row["Money"].ToString()!="")
			{
				model.Money=decimal.Parse(row["Money"].ToString());
			}
			if(row["Score"].ToString()!="")
			{
				model.Score=int.Parse(row["Score"].ToString());
			}
			model.Zipcode=row["Zipcode"].ToString();
			model.Address=row["Address"].ToString();
			if(row["City_id"].ToString()!="")
			{
				model.City_id=int.Parse(row["City_id"].ToString());
			}
			model.Enable=row["Enable"].ToString();
			model.Manager=row["Manager"].ToString();
			model.Secret=row["Secret"].ToString();
			model.Recode=row["Recode"].ToString();
			model.IP=row["IP"].ToString();
			model.IP_Address=row["IP_Address"].ToString();
			if(row["Create_time"].ToString()!="")
			{
				// The value is parsed back from text in the current culture.
				model.Create_time=DateTime.Parse(row["Create_time"].ToString());
			}
			model.Auth=row["Auth"].ToString();
			model.Fromdomain=row["Fromdomain"].ToString();
			return model;
		}

		#endregion  BasicMethod
	}
}
