using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using Maticsoft.Model;
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:System
	/// </summary>
	public class System
	{
        /// <summary>
        /// Writes one settings row with all 79 columns. Id comes from the caller, because the
        /// insert does not generate it.
        /// </summary>
        public void Add(Maticsoft.Model.System model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into System(");
            strSql.Append("Id,sitename,sitetitle,abbreviation,Couponname,Currency,Currencyname,Invitecredit,Sideteam,headlogo,Footlogo,Emaillogo,Printlogo,conduser,partnerdown,kefuqq,Kefumsn,Icp,Statcode,Navpartner,Navseconds,Navgoods,navforum,Displayfailure,Teamask,Creditseconds,Smssubscribe,Trsimple,Moneysave,teamwhole,encodeid,cateteam,Catepartner,Citypartner,Cateseconds,Categoods,Emailverify,Needmobile,Gobalbulletin,bulletin,alipaymid,Alipaysec,alipayacc,yeepaymid,yeepaysec,chinabankmid,chinabanksec,tenpaymid,tenpaysec,billmid,billsec,paypalmid,paypalsec,mailhost,mailport,mailuser,mailpass,mailfrom,mailreply,mailinterval,subscribehelpphone,subscribehelpemail,smsuser,smspass,smsinterval,skintheme,Siteversion,sinablog,qqblog,jobtime,enablesohulogin,sohuloginkey,title,keyword,description,mailssl,gouwuche,needmoretuan,guowushu)");
            strSql.Append(" values (");
            strSql.Append("@Id,@sitename,@sitetitle,@abbreviation,@Couponname,@Currency,@Currencyname,@Invitecredit,@Sideteam,@headlogo,@Footlogo,@Emaillogo,@Printlogo,@conduser,@partnerdown,@kefuqq,@Kefumsn,@Icp,@Statcode,@Navpartner,@Navseconds,@Navgoods,@navforum,@Displayfailure,@Teamask,@Creditseconds,@Smssubscribe,@Trsimple,@Moneysave,@teamwhole,@encodeid,@cateteam,@Catepartner,@Citypartner,@Cateseconds,@Categoods,@Emailverify,@Needmobile,@Gobalbulletin,@bulletin,@alipaymid,@Alipaysec,@alipayacc,@yeepaymid,@yeepaysec,@chinabankmid,@chinabanksec,@tenpaymid,@tenpaysec,@billmid,@billsec,@paypalmid,@paypalsec,@mailhost,@mailport,@mailuser,@mailpass,@mailfrom,@mailreply,@mailinterval,@subscribehelpphone,@subscribehelpemail,@smsuser,@smspass,@smsinterval,@skintheme,@Siteversion,@sinablog,@qqblog,@jobtime,@enablesohulogin,@sohuloginkey,@title,@keyword,@description,@mailssl,@gouwuche,@needmoretuan,@guowushu)");
            // SQL Server binds these by name, but the Value lines below go by index. A parameter
            // added or moved here must move its parameters[n] line with it. Explicit sizes cap the
            // text sent, so a 150-character sitename reaches the server as its first 100
            // characters.
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@sitename", SqlDbType.VarChar,100),
					new SqlParameter("@sitetitle", SqlDbType.VarChar,200),
					new SqlParameter("@abbreviation", SqlDbType.VarChar,100),
					new SqlParameter("@Couponname", SqlDbType.VarChar,100),
					new SqlParameter("@Currency", SqlDbType.VarChar,50),
					new SqlParameter("@Currencyname", SqlDbType.VarChar,50),
					new SqlParameter("@Invitecredit", SqlDbType.Decimal,9),
					new SqlParameter("@Sideteam", SqlDbType.Int,4),
					new SqlParameter("@headlogo", SqlDbType.VarChar,256),
					new SqlParameter("@Footlogo", SqlDbType.VarChar,256),
					new SqlParameter("@Emaillogo", SqlDbType.VarChar,256),
					new SqlParameter("@Printlogo", SqlDbType.VarChar,256),
					new SqlParameter("@conduser", SqlDbType.Int,4),
					new SqlParameter("@partnerdown", SqlDbType.Int,4),
					new SqlParameter("@kefuqq", SqlDbType.VarChar,20),
					new SqlParameter("@Kefumsn", SqlDbType.VarChar,100),
					new SqlParameter("@Icp", SqlDbType.VarChar,50),
					new SqlParameter("@Statcode", SqlDbType.VarChar,200),
					new SqlParameter("@Navpartner", SqlDbType.Int,4),
					new SqlParameter("@Navseconds", SqlDbType.Int,4),
					new SqlParameter("@Navgoods", SqlDbType.Int,4),
					new SqlParameter("@navforum", SqlDbType.Int,4),
					new SqlParameter("@Displayfailure", SqlDbType.Int,4),
					new SqlParameter("@Teamask", SqlDbType.Int,4),
					new SqlParameter("@Creditseconds", SqlDbType.Int,4),
					new SqlParameter("@Smssubscribe", SqlDbType.Int,4),
					new SqlParameter("@Trsimple", SqlDbType.Int,4),
					new SqlParameter("@Moneysave", SqlDbType.Int,4),
					new SqlParameter("@teamwhole", SqlDbType.Int,4),
					new SqlParameter("@encodeid", SqlDbType.Int,4),
					new SqlParameter("@cateteam", SqlDbType.Int,4),
					new SqlParameter("@Catepartner", SqlDbType.Int,4),
					new SqlParameter("@Citypartner", SqlDbType.Int,4),
					new SqlParameter("@Cateseconds", SqlDbType.Int,4),
					new SqlParameter("@Categoods", SqlDbType.Int,4),
					new SqlParameter("@Emailverify", SqlDbType.Int,4),
					new SqlParameter("@Needmobile", SqlDbType.Int,4),
					new SqlParameter("@Gobalbulletin", SqlDbType.Text),
					new SqlParameter("@bulletin", SqlDbType.Text),
					new SqlParameter("@alipaymid", SqlDbType.VarChar,100),
					new SqlParameter("@Alipaysec", SqlDbType.VarChar,100),
					new SqlParameter("@alipayacc", SqlDbType.VarChar,100),
					new SqlParameter("@yeepaymid", SqlDbType.VarChar,100),
					new SqlParameter("@yeepaysec", SqlDbType.VarChar,100),
					new SqlParameter("@chinabankmid", SqlDbType.VarChar,100),
					new SqlParameter("@chinabanksec", SqlDbType.VarChar,100),
					new SqlParameter("@tenpaymid", SqlDbType.VarChar,100),
					new SqlParameter("@tenpaysec", SqlDbType.VarChar,100),
					new SqlParameter("@billmid", SqlDbType.VarChar,100),
					new SqlParameter("@billsec", SqlDbType.VarChar,100),
					new SqlParameter("@paypalmid", SqlDbType.VarChar,100),
					new SqlParameter("@paypalsec", SqlDbType.VarChar,100),
					new SqlParameter("@mailhost", SqlDbType.VarChar,100),
					new SqlParameter("@mailport", SqlDbType.VarChar,100),
					new SqlParameter("@mailuser", SqlDbType.VarChar,100),
					new SqlParameter("@mailpass", SqlDbType.VarChar,100),
					new SqlParameter("@mailfrom", SqlDbType.VarChar,100),
					new SqlParameter("@mailreply", SqlDbType.VarChar,100),
					new SqlParameter("@mailinterval", SqlDbType.Int,4),
					new SqlParameter("@subscribehelpphone", SqlDbType.VarChar,100),
					new SqlParameter("@subscribehelpemail", SqlDbType.VarChar,100),
					new SqlParameter("@smsuser", SqlDbType.VarChar,100),
					new SqlParameter("@smspass", SqlDbType.VarChar,100),
					new SqlParameter("@smsinterval", SqlDbType.VarChar,100),
					new SqlParameter("@skintheme", SqlDbType.VarChar,200),
					new SqlParameter("@Siteversion", SqlDbType.Decimal,9),
					new SqlParameter("@sinablog", SqlDbType.VarChar,500),
					new SqlParameter("@qqblog", SqlDbType.VarChar,500),
					new SqlParameter("@jobtime", SqlDbType.VarChar,500),
					new SqlParameter("@enablesohulogin ", SqlDbType.Int),
					new SqlParameter("@sohuloginkey", SqlDbType.VarChar,500),
					new SqlParameter("@title ", SqlDbType.VarChar),
					new SqlParameter("@keyword", SqlDbType.VarChar,500),
					new SqlParameter("@description ", SqlDbType.VarChar),
					new SqlParameter("@mailssl",  SqlDbType.Int),
					new SqlParameter("@gouwuche",SqlDbType.Int),
					new SqlParameter("@needmoretuan",SqlDbType.Int),
					new SqlParameter("@guowushu",SqlDbType.Int)};
            // Each index must match the position in the array above. Here 66 is Siteversion, while
            // Update puts mailssl at 66 and Siteversion at 67, so the two lists cannot be copied
            // between methods as they stand.
            parameters[0].Value = model.Id;
            parameters[1].Value = model.sitename;
            parameters[2].Value = model.sitetitle;
            parameters[3].Value = model.abbreviation;
            parameters[4].Value = model.Couponname;
            parameters[5].Value = model.Currency;
            parameters[6].Value = model.Currencyname;
            parameters[7].Value = model.Invitecredit;
            parameters[8].Value = model.Sideteam;
            parameters[9].Value = model.headlogo;
            parameters[10].Value = model.Footlogo;
            parameters[11].Value = model.Emaillogo;
            parameters[12].Value = model.Printlogo;
            parameters[13].Value = model.conduser;
            parameters[14].Value = model.partnerdown;
            parameters[15].Value = model.kefuqq;
            parameters[16].Value = model.Kefumsn;
            parameters[17].Value = model.Icp;
            parameters[18].Value = model.Statcode;
            parameters[19].Value = model.Navpartner;
            parameters[20].Value = model.Navseconds;
            parameters[21].Value = model.Navgoods;
            parameters[22].Value = model.navforum;
            parameters[23].Value = model.Displayfailure;
            parameters[24].Value = model.Teamask;
            parameters[25].Value = model.Creditseconds;
            parameters[26].Value = model.Smssubscribe;
            parameters[27].Value = model.Trsimple;
            parameters[28].Value = model.Moneysave;
            parameters[29].Value = model.teamwhole;
            parameters[30].Value = model.encodeid;
            parameters[31].Value = model.cateteam;
            parameters[32].Value = model.Catepartner;
            parameters[33].Value = model.Citypartner;
            parameters[34].Value = model.Cateseconds;
            parameters[35].Value = model.Categoods;
            parameters[36].Value = model.Emailverify;
            parameters[37].Value = model.Needmobile;
            parameters[38].Value = model.Gobalbulletin;
            parameters[39].Value = model.bulletin;
            parameters[40].Value = model.alipaymid;
            parameters[41].Value = model.Alipaysec;
            parameters[42].Value = model.alipayacc;
            parameters[43].Value = model.yeepaymid;
            parameters[44].Value = model.yeepaysec;
            parameters[45].Value = model.chinabankmid;
            parameters[46].Value = model.chinabanksec;
            parameters[47].Value = model.tenpaymid;
            parameters[48].Value = model.tenpaysec;
            parameters[49].Value = model.billmid;
            parameters[50].Value = model.billsec;
            parameters[51].Value = model.paypalmid;
            parameters[52].Value = model.paypalsec;
            parameters[53].Value = model.mailhost;
            parameters[54].Value = model.mailport;
            parameters[55].Value = model.mailuser;
            parameters[56].Value = model.mailpass;
            parameters[57].Value = model.mailfrom;
            parameters[58].Value = model.mailreply;
            parameters[59].Value = model.mailinterval;
            parameters[60].Value = model.subscribehelpphone;
            parameters[61].Value = model.subscribehelpemail;
            parameters[62].Value = model.smsuser;
            parameters[63].Value = model.smspass;
            parameters[64].Value = model.smsinterval;
            parameters[65].Value = model.skintheme;
            parameters[66].Value = model.Siteversion;
            parameters[67].Value = model.Sinablog;
            parameters[68].Value = model.Qqblog;
            parameters[69].Value = model.Jobtime;
            parameters[70].Value = model.Enablesohulogin;
            parameters[71].Value = model.Sohuloginkey;
            parameters[72].Value = model.Title;
            parameters[73].Value = model.KeyWord;
            parameters[74].Value = model.Description;
            parameters[75].Value = model.MailSSL;
            parameters[76].Value = model.GouwuChe;
            parameters[77].Value = model.Needmoretuan;
            parameters[78].Value = model.Guowushu;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			
			// Removes the row with this Id. Nothing in this method checks whether any row was
			// actually deleted.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from System ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			// Counts rows with this Id and hands the query to DbHelperSQL.Exists, which turns the
			// result into the bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from System");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            // This is the only list here with every column. The other two overloads leave some
            // out, so before reading a column from a result, check that it is in the overload you
            // called.
            strSql.Append("select Id,sitename,sitetitle,abbreviation,Couponname,Currency,Currencyname,Invitecredit,Sideteam,headlogo,Footlogo,Emaillogo,Printlogo,conduser,partnerdown,kefuqq,Kefumsn,Icp,Statcode,Navpartner,Navseconds,Navgoods,navforum,Displayfailure,Teamask,Creditseconds,Smssubscribe,Trsimple,Moneysave,teamwhole,encodeid,cateteam,Catepartner,Citypartner,Cateseconds,Categoods,Emailverify,Needmobile,Gobalbulletin,bulletin,alipaymid,Alipaysec,alipayacc,yeepaymid,yeepaysec,chinabankmid,chinabanksec,tenpaymid,tenpaysec,billmid,billsec,paypalmid,paypalsec,mailhost,mailport,mailuser,mailpass,mailfrom,mailreply,mailinterval,subscribehelpphone,subscribehelpemail,smsuser,smspass,smsinterval,skintheme,Siteversion,mailssl,sinablog,qqblog,jobtime,enablesohulogin,sohuloginkey,title,keyword,description,gouwuche,needmoretuan,guowushu ");
			strSql.Append(" FROM System ");
			// strWhere is a SQL condition without the 'where' keyword, added as text. An empty or
			// all-blank string returns every row, and null throws from Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// No parameters are sent, so the whole filter travels in the statement text.
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A PageSize of zero or less drops "top" and returns every matching row. For example,
			// 20 gives "select  top 20 Id,...".
			if(PageSize>0)
			{
				strSql.Append(" top "+PageSize);
			}
            // This list leaves out sinablog, qqblog, enablesohulogin, sohuloginkey and
            // needmoretuan. Reading those columns from the result throws ArgumentException.
            strSql.Append(" Id,sitename,jobtime,sitetitle,abbreviation,Couponname,Currency,Currencyname,Invitecredit,Sideteam,headlogo,Footlogo,Emaillogo,Printlogo,conduser,partnerdown,kefuqq,Kefumsn,Icp,Statcode,Navpartner,Navseconds,Navgoods,navforum,Displayfailure,Teamask,Creditseconds,Smssubscribe,Trsimple,Moneysave,teamwhole,encodeid,cateteam,Catepartner,Citypartner,Cateseconds,Categoods,Emailverify,Needmobile,Gobalbulletin,bulletin,alipaymid,Alipaysec,alipayacc,yeepaymid,yeepaysec,chinabankmid,chinabanksec,tenpaymid,tenpaysec,billmid,billsec,paypalmid,paypalsec,mailhost,mailport,mailuser,mailpass,mailfrom,mailreply,mailinterval,subscribehelpphone,subscribehelpemail,smsuser,smspass,smsinterval,skintheme,Siteversion,mailssl,title,keyword,description,gouwuche,guowushu ");
			strSql.Append(" FROM System ");
			// Same rule as above: empty or blank strWhere means no filter, and null throws.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            // Rows always come back in ascending id order, whatever the filter.
            strSql.Append(" order by id");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Top works like PageSize above. filedOrder follows "order by" as text, so it must name at
        /// least one column; an empty string leaves "order by" bare and the query fails.
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            // This list leaves out sinablog and qqblog. Reading them from this result throws
            // ArgumentException.
            strSql.Append(" Id,sitename,jobtime,sitetitle,abbreviation,Couponname,Currency,Currencyname,Invitecredit,Sideteam,headlogo,Footlogo,Emaillogo,Printlogo,conduser,partnerdown,kefuqq,Kefumsn,Icp,Statcode,Navpartner,Navseconds,Navgoods,navforum,Displayfailure,Teamask,Creditseconds,Smssubscribe,Trsimple,Moneysave,teamwhole,encodeid,cateteam,Catepartner,Citypartner,Cateseconds,Categoods,Emailverify,Needmobile,Gobalbulletin,bulletin,alipaymid,Alipaysec,alipayacc,yeepaymid,yeepaysec,chinabankmid,chinabanksec,tenpaymid,tenpaysec,billmid,billsec,paypalmid,paypalsec,mailhost,mailport,mailuser,mailpass,mailfrom,mailreply,mailinterval,subscribehelpphone,subscribehelpemail,smsuser,smspass,smsinterval,skintheme,Siteversion,mailssl,enablesohulogin,sohuloginkey,title,keyword,description,gouwuche,needmoretuan,guowushu ");
            strSql.Append(" FROM System ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Passes the Id column and System table to DbHelperSQL.GetMaxID. What comes back for
			// an empty table is decided there.
			return DbHelperSQL.GetMaxID("Id", "System"); 
		}
		/// <summary>
		/// Returns null when no row has this Id; otherwise it returns a model filled from that
		/// single row.
		/// </summary>
		public Maticsoft.Model.System GetModel(int Id)
		{
			
			StringBuilder strSql=new StringBuilder();
            // "*" returns every column, so GetModel sees all fields whatever the GetList lists
            // contain.
            strSql.Append("select  top 1 * from System ");
			strSql.Append(" where Id=@Id ");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
			parameters[0].Value = Id;

			// The model is built before the query but only returned when a row was found.
			Maticsoft.Model.System model=new Maticsoft.Model.System();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// DBNull.ToString() gives "", so this test skips DBNull columns and the property
				// keeps its default. Any other text that is not a number still throws from
				// int.Parse.
				if(ds.Tables[0].Rows[0]["Id"].ToString()!="")
				{
					model.Id=int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
				}
				// String columns never come back null: DBNull becomes "".
				model.sitename=ds.Tables[0].Rows[0]["sitename"].ToString();
				model.sitetitle=ds.Tables[0].Rows[0]["sitetitle"].ToString();
				model.abbreviation=ds.Tables[0].Rows[0]["abbreviation"].ToString();
				model.Couponname=ds.Tables[0].Rows[0]["Couponname"].ToString();
				model.Currency=ds.Tables[0].Rows[0]["Currency"].ToString();
				model.Currencyname=ds.Tables[0].Rows[0]["Currencyname"].ToString();
				if(ds.Tables[0].Rows[0]["Invitecredit"].ToString()!="")
				{
					// The value goes through text and back. ToString and decimal.Parse both use
					// the current culture, so the value survives the round trip.
					model.Invitecredit=decimal.Parse(ds.Tables[0].Rows[0]["Invitecredit"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Sideteam"].ToString()!="")
				{
					model.Sideteam=int.Parse(ds.Tables[0].Rows[0]["Sideteam"].ToString());
				}
				model.headlogo=ds.Tables[0].Rows[0]["headlogo"].ToString();
				model.Footlogo=ds.Tables[0].Rows[0]["Footlogo"].ToString();
				model.Emaillogo=ds.Tables[0].Rows[0]["Emaillogo"].ToString();
				model.Printlogo=ds.Tables[0].Rows[0]["Printlogo"].ToString();
				if(ds.Tables[0].Rows[0]["conduser"].ToString()!="")
				{
					model.conduser=int.Parse(ds.Tables[0].Rows[0]["conduser"].ToString());
				}
				if(ds.Tables[0].Rows[0]["partnerdown"].ToString()!="")
				{
					model.partnerdown=int.Parse(ds.Tables[0].Rows[0]["partnerdown"].ToString());
				}
				model.kefuqq=ds.Tables[0].Rows[0]["kefuqq"].ToString();
				model.Kefumsn=ds.Tables[0].Rows[0]["Kefumsn"].ToString();
				model.Icp=ds.Tables[0].Rows[0]["Icp"].ToString();
				model.Statcode=ds.Tables[0].Rows[0]["Statcode"].ToString();
				if(ds.Tables[0].Rows[0]["Navpartner"].ToString()!="")
				{
					model.Navpartner=int.Parse(ds.Tables[0].Rows[0]["Navpartner"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Navseconds"].ToString()!="")
				{
					model.Navseconds=int.Parse(ds.Tables[0].Rows[0]["Navseconds"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Navgoods"].ToString()!="")
				{
					model.Navgoods=int.Parse(ds.Tables[0].Rows[0]["Navgoods"].ToString());
				}
				if(ds.Tables[0].Rows[0]["navforum"].ToString()!="")
				{
					model.navforum=int.Parse(ds.Tables[0].Rows[0]["navforum"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Displayfailure"].ToString()!="")
				{
					model.Displayfailure=int.Parse(ds.Tables[0].Rows[0]["Displayfailure"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Teamask"].ToString()!="")
				{
					model.Teamask=int.Parse(ds.Tables[0].Rows[0]["Teamask"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Creditseconds"].ToString()!="")
				{
					model.Creditseconds=int.Parse(ds.Tables[0].Rows[0]["Creditseconds"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Smssubscribe"].ToString()!="")
				{
					model.Smssubscribe=int.Parse(ds.Tables[0].Rows[0]["Smssubscribe"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Trsimple"].ToString()!="")
				{
					model.Trsimple=int.Parse(ds.Tables[0].Rows[0]["Trsimple"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Moneysave"].ToString()!="")
				{
					model.Moneysave=int.Parse(ds.Tables[0].Rows[0]["Moneysave"].ToString());
				}
				if(ds.Tables[0].Rows[0]["teamwhole"].ToString()!="")
				{
					model.teamwhole=int.Parse(ds.Tables[0].Rows[0]["teamwhole"].ToString());
				}
				if(ds.Tables[0].Rows[0]["encodeid"].ToString()!="")
				{
					model.encodeid=int.Parse(ds.Tables[0].Rows[0]["encodeid"].ToString());
				}
				if(ds.Tables[0].Rows[0]["cateteam"].ToString()!="")
				{
					model.cateteam=int.Parse(ds.Tables[0].Rows[0]["cateteam"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Catepartner"].ToString()!="")
				{
					model.Catepartner=int.Parse(ds.Tables[0].Rows[0]["Catepartner"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Citypartner"].ToString()!="")
				{
					model.Citypartner=int.Parse(ds.Tables[0].Rows[0]["Citypartner"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Cateseconds"].ToString()!="")
				{
					model.Cateseconds=int.Parse(ds.Tables[0].Rows[0]["Cateseconds"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Categoods"].ToString()!="")
				{
					model.Categoods=int.Parse(ds.Tables[0].Rows[0]["Categoods"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Emailverify"].ToString()!="")
				{
					model.Emailverify=int.Parse(ds.Tables[0].Rows[0]["Emailverify"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Needmobile"].ToString()!="")
				{
					model.Needmobile=int.Parse(ds.Tables[0].Rows[0]["Needmobile"].ToString());
				}
				model.Gobalbulletin=ds.Tables[0].Rows[0]["Gobalbulletin"].ToString();
				model.bulletin=ds.Tables[0].Rows[0]["bulletin"].ToString();
				model.alipaymid=ds.Tables[0].Rows[0]["alipaymid"].ToString();
				model.Alipaysec=ds.Tables[0].Rows[0]["Alipaysec"].ToString();
				model.alipayacc=ds.Tables[0].Rows[0]["alipayacc"].ToString();
				model.yeepaymid=ds.Tables[0].Rows[0]["yeepaymid"].ToString();
				model.yeepaysec=ds.Tables[0].Rows[0]["yeepaysec"].ToString();
				model.chinabankmid=ds.Tables[0].Rows[0]["chinabankmid"].ToString();
				model.chinabanksec=ds.Tables[0].Rows[0]["chinabanksec"].ToString();
				model.tenpaymid=ds.Tables[0].Rows[0]["tenpaymid"].ToString();
				model.tenpaysec=ds.Tables[0].Rows[0]["tenpaysec"].ToString();
				model.billmid=ds.Tables[0].Rows[0]["billmid"].ToString();
				model.billsec=ds.Tables[0].Rows[0]["billsec"].ToString();
				model.paypalmid=ds.Tables[0].Rows[0]["paypalmid"].ToString();
				model.paypalsec=ds.Tables[0].Rows[0]["paypalsec"].ToString();
				model.mailhost=ds.Tables[0].Rows[0]["mailhost"].ToString();
				model.mailport=ds.Tables[0].Rows[0]["mailport"].ToString();
				model.mailuser=ds.Tables[0].Rows[0]["mailuser"].ToString();
				model.mailpass=ds.Tables[0].Rows[0]["mailpass"].ToString();
				model.mailfrom=ds.Tables[0].Rows[0]["mailfrom"].ToString();
				model.mailreply=ds.Tables[0].Rows[0]["mailreply"].ToString();
				if(ds.Tables[0].Rows[0]["mailinterval"].ToString()!="")
				{
					model.mailinterval=int.Parse(ds.Tables[0].Rows[0]["mailinterval"].ToString());
				}
				model.subscribehelpphone=ds.Tables[0].Rows[0]["subscribehelpphone"].ToString();
				model.subscribehelpemail=ds.Tables[0].Rows[0]["subscribehelpemail"].ToString();
				model.smsuser=ds.Tables[0].Rows[0]["smsuser"].ToString();
				model.smspass=ds.Tables[0].Rows[0]["smspass"].ToString();
				model.smsinterval=ds.Tables[0].Rows[0]["smsinterval"].ToString();
				model.skintheme=ds.Tables[0].Rows[0]["skintheme"].ToString();
				if(ds.Tables[0].Rows[0]["Siteversion"].ToString()!="")
				{
					// Same text round trip as Invitecredit, under the current culture.
					model.Siteversion=decimal.Parse(ds.Tables[0].Rows[0]["Siteversion"].ToString());
				}
				model.Sinablog=ds.Tables[0].Rows[0]["sinablog"].ToString();
				model.Qqblog=ds.Tables[0].Rows[0]["qqblog"].ToString();
                // Convert.ToBoolean throws InvalidCastException on DBNull, so mailssl must hold a
                // value in the row. An integer column gives true for any non-zero value.
                model.MailSSL = Convert.ToBoolean(ds.Tables[0].Rows[0]["mailssl"]);
				model.Jobtime=ds.Tables[0].Rows[0]["jobtime"].ToString();
				// There is no empty check here: a DBNull or blank enablesohulogin throws
				// FormatException from int.Parse.
				model.Enablesohulogin=int.Parse(ds.Tables[0].Rows[0]["enablesohulogin"].ToString());
				model.Sohuloginkey=ds.Tables[0].Rows[0]["sohuloginkey"].ToString();
				model.Title=ds.Tables[0].Rows[0]["title"].ToString();
				model.KeyWord=ds.Tables[0].Rows[0]["keyword"].ToString();
				model.Description=ds.Tables[0].Rows[0]["description"].ToString();
                // DataRow column lookup falls back to a case-insensitive match, so "gouwuChe"
                // finds the gouwuche column. DBNull here throws FormatException, just as for
                // enablesohulogin.
                model.GouwuChe = int.Parse(ds.Tables[0].Rows[0]["gouwuChe"].ToString());
                // Unlike gouwuche, a DBNull or blank needmoretuan gives 0 instead of throwing.
                if (ds.Tables[0].Rows[0]["needmoretuan"] != null && ds.Tables[0].Rows[0]["needmoretuan"].ToString() != "")
                {
                    model.Needmoretuan = int.Parse(ds.Tables[0].Rows[0]["needmoretuan"].ToString());
                }
                else
                {
                    model.Needmoretuan = 0;
                }
                // A DBNull or blank guowushu also gives 0 rather than throwing.
                if (ds.Tables[0].Rows[0]["guowushu"] != null && ds.Tables[0].Rows[0]["guowushu"].ToString() != "")
                {
                    model.Guowushu= int.Parse(ds.Tables[0].Rows[0]["guowushu"].ToString());
                }
                else
                {
                    model.Guowushu = 0;
                }


				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 修改一条数据
		/// </summary>
		public void Update(Maticsoft.Model.System model)
		{
            // Every column except Id is overwritten from the model. Fields left unset on the model
            // replace the stored values with the model's defaults, so load the row with GetModel
            // first and change only what is needed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update System set ");
            strSql.Append("sitename=@sitename,");
            strSql.Append("sitetitle=@sitetitle,");
            strSql.Append("abbreviation=@abbreviation,");
            strSql.Append("Couponname=@Couponname,");
            strSql.Append("Currency=@Currency,");
            strSql.Append("Currencyname=@Currencyname,");
            strSql.Append("Invitecredit=@Invitecredit,");
            strSql.Append("Sideteam=@Sideteam,");
            strSql.Append("headlogo=@headlogo,");
            strSql.Append("Footlogo=@Footlogo,");
            strSql.Append("Emaillogo=@Emaillogo,");
            strSql.Append("Printlogo=@Printlogo,");
            strSql.Append("conduser=@conduser,");
            strSql.Append("partnerdown=@partnerdown,");
            strSql.Append("kefuqq=@kefuqq,");
            strSql.Append("Kefumsn=@Kefumsn,");
            strSql.Append("Icp=@Icp,");
            strSql.Append("Statcode=@Statcode,");
            strSql.Append("Navpartner=@Navpartner,");
            strSql.Append("Navseconds=@Navseconds,");
            strSql.Append("Navgoods=@Navgoods,");
            strSql.Append("navforum=@navforum,");
            strSql.Append("Displayfailure=@Displayfailure,");
            strSql.Append("Teamask=@Teamask,");
            strSql.Append("Creditseconds=@Creditseconds,");
            strSql.Append("Smssubscribe=@Smssubscribe,");
            strSql.Append("Trsimple=@Trsimple,");
            strSql.Append("Moneysave=@Moneysave,");
            strSql.Append("teamwhole=@teamwhole,");
            strSql.Append("encodeid=@encodeid,");
            strSql.Append("cateteam=@cateteam,");
            strSql.Append("Catepartner=@Catepartner,");
            strSql.Append("Citypartner=@Citypartner,");
            strSql.Append("Cateseconds=@Cateseconds,");
            strSql.Append("Categoods=@Categoods,");
            strSql.Append("Emailverify=@Emailverify,");
            strSql.Append("Needmobile=@Needmobile,");
            strSql.Append("Gobalbulletin=@Gobalbulletin,");
            strSql.Append("bulletin=@bulletin,");
            strSql.Append("alipaymid=@alipaymid,");
            strSql.Append("Alipaysec=@Alipaysec,");
            strSql.Append("alipayacc=@alipayacc,");
            strSql.Append("yeepaymid=@yeepaymid,");
            strSql.Append("yeepaysec=@yeepaysec,");
            strSql.Append("chinabankmid=@chinabankmid,");
            strSql.Append("chinabanksec=@chinabanksec,");
            strSql.Append("tenpaymid=@tenpaymid,");
            strSql.Append("tenpaysec=@tenpaysec,");
            strSql.Append("billmid=@billmid,");
            strSql.Append("billsec=@billsec,");
            strSql.Append("paypalmid=@paypalmid,");
            strSql.Append("paypalsec=@paypalsec,");
            strSql.Append("mailhost=@mailhost,");
            strSql.Append("mailport=@mailport,");
            strSql.Append("mailuser=@mailuser,");
            strSql.Append("mailpass=@mailpass,");
            strSql.Append("mailfrom=@mailfrom,");
            strSql.Append("mailreply=@mailreply,");
            strSql.Append("mailinterval=@mailinterval,");
            strSql.Append("subscribehelpphone=@subscribehelpphone,");
            strSql.Append("subscribehelpemail=@subscribehelpemail,");
            strSql.Append("smsuser=@smsuser,");
            strSql.Append("smspass=@smspass,");
            strSql.Append("smsinterval=@smsinterval,");
            strSql.Append("skintheme=@skintheme,");
            strSql.Append("Siteversion=@Siteversion,");
            strSql.Append("sinablog=@sinablog,");
            strSql.Append("qqblog=@qqblog,");
            strSql.Append("mailssl=@mailssl,");
            strSql.Append("jobtime=@jobtime,");
            strSql.Append("enablesohulogin=@enablesohulogin,");
            strSql.Append("sohuloginkey=@sohuloginkey,");
            strSql.Append("title=@title,");
            strSql.Append("keyword=@keyword,");
            strSql.Append("description=@description,");
            strSql.Append("gouwuche=@gouwuche,");
            strSql.Append("needmoretuan=@needmoretuan,");
            strSql.Append("guowushu=@guowushu");
            // Id only selects the row and is never rewritten. If no row has that Id, nothing
            // changes.
            strSql.Append(" where Id=@Id ");
            // The order differs from Add. mailssl sits at 66 ahead of Siteversion, and Statcode is
            // Text here rather than VarChar 200. The index lines below follow this array, not the
            // one in Add.
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@sitename", SqlDbType.VarChar,100),
					new SqlParameter("@sitetitle", SqlDbType.VarChar,200),
					new SqlParameter("@abbreviation", SqlDbType.VarChar,100),
					new SqlParameter("@Couponname", SqlDbType.VarChar,100),
					new SqlParameter("@Currency", SqlDbType.VarChar,50),
					new SqlParameter("@Currencyname", SqlDbType.VarChar,50),
					new SqlParameter("@Invitecredit", SqlDbType.Decimal,9),
					new SqlParameter("@Sideteam", SqlDbType.Int,4),
					new SqlParameter("@headlogo", SqlDbType.VarChar,256),
					new SqlParameter("@Footlogo", SqlDbType.VarChar,256),
					new SqlParameter("@Emaillogo", SqlDbType.VarChar,256),
					new SqlParameter("@Printlogo", SqlDbType.VarChar,256),
					new SqlParameter("@conduser", SqlDbType.Int,4),
					new SqlParameter("@partnerdown", SqlDbType.Int,4),
					new SqlParameter("@kefuqq", SqlDbType.VarChar,20),
					new SqlParameter("@Kefumsn", SqlDbType.VarChar,100),
					new SqlParameter("@Icp", SqlDbType.VarChar,50),
					new SqlParameter("@Statcode", SqlDbType.Text),
					new SqlParameter("@Navpartner", SqlDbType.Int,4),
					new SqlParameter("@Navseconds", SqlDbType.Int,4),
					new SqlParameter("@Navgoods", SqlDbType.Int,4),
					new SqlParameter("@navforum", SqlDbType.Int,4),
					new SqlParameter("@Displayfailure", SqlDbType.Int,4),
					new SqlParameter("@Teamask", SqlDbType.Int,4),
					new SqlParameter("@Creditseconds", SqlDbType.Int,4),
					new SqlParameter("@Smssubscribe", SqlDbType.Int,4),
					new SqlParameter("@Trsimple", SqlDbType.Int,4),
					new SqlParameter("@Moneysave", SqlDbType.Int,4),
					new SqlParameter("@teamwhole", SqlDbType.Int,4),
					new SqlParameter("@encodeid", SqlDbType.Int,4),
					new SqlParameter("@cateteam", SqlDbType.Int,4),
					new SqlParameter("@Catepartner", SqlDbType.Int,4),
					new SqlParameter("@Citypartner", SqlDbType.Int,4),
					new SqlParameter("@Cateseconds", SqlDbType.Int,4),
					new SqlParameter("@Categoods", SqlDbType.Int,4),
					new SqlParameter("@Emailverify", SqlDbType.Int,4),
					new SqlParameter("@Needmobile", SqlDbType.Int,4),
					new SqlParameter("@Gobalbulletin", SqlDbType.Text),
					new SqlParameter("@bulletin", SqlDbType.Text),
					new SqlParameter("@alipaymid", SqlDbType.VarChar,100),
					new SqlParameter("@Alipaysec", SqlDbType.VarChar,100),
					new SqlParameter("@alipayacc", SqlDbType.VarChar,100),
					new SqlParameter("@yeepaymid", SqlDbType.VarChar,100),
					new SqlParameter("@yeepaysec", SqlDbType.VarChar,100),
					new SqlParameter("@chinabankmid", SqlDbType.VarChar,100),
					new SqlParameter("@chinabanksec", SqlDbType.VarChar,100),
					new SqlParameter("@tenpaymid", SqlDbType.VarChar,100),
					new SqlParameter("@tenpaysec", SqlDbType.VarChar,100),
					new SqlParameter("@billmid", SqlDbType.VarChar,100),
					new SqlParameter("@billsec", SqlDbType.VarChar,100),
					new SqlParameter("@paypalmid", SqlDbType.VarChar,100),
					new SqlParameter("@paypalsec", SqlDbType.VarChar,100),
					new SqlParameter("@mailhost", SqlDbType.VarChar,100),
					new SqlParameter("@mailport", SqlDbType.VarChar,100),
					new SqlParameter("@mailuser", SqlDbType.VarChar,100),
					new SqlParameter("@mailpass", SqlDbType.VarChar,100),
					new SqlParameter("@mailfrom", SqlDbType.VarChar,100),
					new SqlParameter("@mailreply", SqlDbType.VarChar,100),
					new SqlParameter("@mailinterval", SqlDbType.Int,4),
					new SqlParameter("@subscribehelpphone", SqlDbType.VarChar,100),
					new SqlParameter("@subscribehelpemail", SqlDbType.VarChar,100),
					new SqlParameter("@smsuser", SqlDbType.VarChar,100),
					new SqlParameter("@smspass", SqlDbType.VarChar,100),
					new SqlParameter("@smsinterval", SqlDbType.VarChar,100),
					new SqlParameter("@skintheme", SqlDbType.VarChar,200),
					new SqlParameter("@mailssl",  SqlDbType.Int),
					new SqlParameter("@Siteversion", SqlDbType.Decimal,9),
					new SqlParameter("@sinablog", SqlDbType.VarChar,500),
					new SqlParameter("@qqblog", SqlDbType.VarChar,500),
					new SqlParameter("@jobtime", SqlDbType.VarChar,500),
					new SqlParameter("@enablesohulogin ", SqlDbType.Int),
					new SqlParameter("@sohuloginkey", SqlDbType.VarChar,500),
					new SqlParameter("@title ", SqlDbType.VarChar),
					new SqlParameter("@keyword ", SqlDbType.VarChar),
					new SqlParameter("@description ", SqlDbType.VarChar),
                    new SqlParameter("@gouwuche",SqlDbType.Int),
                    new SqlParameter("@needmoretuan",SqlDbType.Int),
                    new SqlParameter("@guowushu",SqlDbType.Int)
            };
            // Indexes follow the array above: 66 is MailSSL and 67 is Siteversion, the reverse of
            // Add.
            parameters[0].Value = model.Id;
            parameters[1].Value = model.sitename;
            parameters[2].Value = model.sitetitle;
            parameters[3].Value = model.abbreviation;
            parameters[4].Value = model.Couponname;
            parameters[5].Value = model.Currency;
            parameters[6].Value = model.Currencyname;
            parameters[7].Value = model.Invitecredit;
            parameters[8].Value = model.Sideteam;
            parameters[9].Value = model.headlogo;
            parameters[10].Value = model.Footlogo;
            parameters[11].Value = model.Emaillogo;
            parameters[12].Value = model.Printlogo;
            parameters[13].Value = model.conduser;
            parameters[14].Value = model.partnerdown;
            parameters[15].Value = model.kefuqq;
            parameters[16].Value = model.Kefumsn;
            parameters[17].Value = model.Icp;
            parameters[18].Value = model.Statcode;
            parameters[19].Value = model.Navpartner;
            parameters[20].Value = model.Navseconds;
            parameters[21].Value = model.Navgoods;
            parameters[22].Value = model.navforum;
            parameters[23].Value = model.Displayfailure;
            parameters[24].Value = model.Teamask;
            parameters[25].Value = model.Creditseconds;
            parameters[26].Value = model.Smssubscribe;
            parameters[27].Value = model.Trsimple;
            parameters[28].Value = model.Moneysave;
            parameters[29].Value = model.teamwhole;
            parameters[30].Value = model.encodeid;
            parameters[31].Value = model.cateteam;
            parameters[32].Value = model.Catepartner;
            parameters[33].Value = model.Citypartner;
            parameters[34].Value = model.Cateseconds;
            parameters[35].Value = model.Categoods;
            parameters[36].Value = model.Emailverify;
            parameters[37].Value = model.Needmobile;
            parameters[38].Value = model.Gobalbulletin;
            parameters[39].Value = model.bulletin;
            parameters[40].Value = model.alipaymid;
            parameters[41].Value = model.Alipaysec;
            parameters[42].Value = model.alipayacc;
            parameters[43].Value = model.yeepaymid;
            parameters[44].Value = model.yeepaysec;
            parameters[45].Value = model.chinabankmid;
            parameters[46].Value = model.chinabanksec;
            parameters[47].Value = model.tenpaymid;
            parameters[48].Value = model.tenpaysec;
            parameters[49].Value = model.billmid;
            parameters[50].Value = model.billsec;
            parameters[51].Value = model.paypalmid;
            parameters[52].Value = model.paypalsec;
            parameters[53].Value = model.mailhost;
            parameters[54].Value = model.mailport;
            parameters[55].Value = model.mailuser;
            parameters[56].Value = model.mailpass;
            parameters[57].Value = model.mailfrom;
            parameters[58].Value = model.mailreply;
            parameters[59].Value = model.mailinterval;
            parameters[60].Value = model.subscribehelpphone;
            parameters[61].Value = model.subscribehelpemail;
            parameters[62].Value = model.smsuser;
            parameters[63].Value = model.smspass;
            parameters[64].Value = model.smsinterval;
            parameters[65].Value = model.skintheme;
            parameters[66].Value = model.MailSSL;
            parameters[67].Value = model.Siteversion;
            parameters[68].Value = model.Sinablog;
            parameters[69].Value = model.Qqblog;
            parameters[70].Value = model.Jobtime;
            parameters[71].Value = model.Enablesohulogin;
            parameters[72].Value = model.Sohuloginkey;
            parameters[73].Value = model.Title;
            parameters[74].Value = model.KeyWord;
            parameters[75].Value = model.Description;
            parameters[76].Value = model.GouwuChe;
            parameters[77].Value = model.Needmoretuan;
            parameters[78].Value = model.Guowushu;

			// Nothing here reports whether a row matched the Id.
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

	}
}
