/*
 * Business layer for the site settings table. Each method forwards to a DAL.System instance, and
 * DataTableToList turns rows into Model.System objects holding site names, logos, navigation and
 * feature switches, payment, mail and SMS account settings, and page metadata. The row mapping is
 * the only real logic here, and its rules differ by column. Most text columns are copied as
 * strings and most numeric ones are parsed only when non-empty, but a few are parsed or converted
 * unconditionally. GetModelByCache adds a time-limited memory cache over the single-row load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.DAL;
using Maticsoft.Model;
using LTP.Common;
namespace Maticsoft.BLL
{
	/// <summary>
	/// System
	/// </summary>
	public class System
	{
		private readonly Maticsoft.DAL.System dal=new Maticsoft.DAL.System();

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.System model)
		{
			// Unlike the Add methods of the other entity classes here, this one returns no value
			// from the DAL.
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.System model)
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
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			return dal.Exists(Id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.System> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.System> DataTableToList(DataTable dt)
		{
			// Builds one model per row of dt, keeping row order; an empty table yields an empty
			// list.
			List<Maticsoft.Model.System> modelList = new List<Maticsoft.Model.System>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.System model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Maticsoft.Model.System();
					// Guarded numeric column: when the cell text is empty, as it is for DBNull,
					// the property keeps its default. Otherwise int.Parse or decimal.Parse must
					// succeed, or the whole conversion throws.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					// Text columns are copied through ToString, so a DBNull cell becomes an empty
					// string, not null.
					model.sitename=dt.Rows[n]["sitename"].ToString();
					model.sitetitle=dt.Rows[n]["sitetitle"].ToString();
					model.abbreviation=dt.Rows[n]["abbreviation"].ToString();
					model.Couponname=dt.Rows[n]["Couponname"].ToString();
					model.Currency=dt.Rows[n]["Currency"].ToString();
					model.Currencyname=dt.Rows[n]["Currencyname"].ToString();
					if(dt.Rows[n]["Invitecredit"].ToString()!="")
					{
						// decimal.Parse uses the current thread culture, so text such as 1.5 is
						// read according to that culture's decimal separator.
						model.Invitecredit=decimal.Parse(dt.Rows[n]["Invitecredit"].ToString());
					}
					if(dt.Rows[n]["Sideteam"].ToString()!="")
					{
						model.Sideteam=int.Parse(dt.Rows[n]["Sideteam"].ToString());
					}
					model.headlogo=dt.Rows[n]["headlogo"].ToString();
					model.Footlogo=dt.Rows[n]["Footlogo"].ToString();
					model.Emaillogo=dt.Rows[n]["Emaillogo"].ToString();
					model.Printlogo=dt.Rows[n]["Printlogo"].ToString();
					if(dt.Rows[n]["conduser"].ToString()!="")
					{
						model.conduser=int.Parse(dt.Rows[n]["conduser"].ToString());
					}
					if(dt.Rows[n]["partnerdown"].ToString()!="")
					{
						model.partnerdown=int.Parse(dt.Rows[n]["partnerdown"].ToString());
					}
					model.kefuqq=dt.Rows[n]["kefuqq"].ToString();
					model.Kefumsn=dt.Rows[n]["Kefumsn"].ToString();
					model.Icp=dt.Rows[n]["Icp"].ToString();
					model.Statcode=dt.Rows[n]["Statcode"].ToString();
					if(dt.Rows[n]["Navpartner"].ToString()!="")
					{
						model.Navpartner=int.Parse(dt.Rows[n]["Navpartner"].ToString());
					}
					if(dt.Rows[n]["Navseconds"].ToString()!="")
					{
						model.Navseconds=int.Parse(dt.Rows[n]["Navseconds"].ToString());
					}
					if(dt.Rows[n]["Navgoods"].ToString()!="")
					{
						model.Navgoods=int.Parse(dt.Rows[n]["Navgoods"].ToString());
					}
					if(dt.Rows[n]["navforum"].ToString()!="")
					{
						model.navforum=int.Parse(dt.Rows[n]["navforum"].ToString());
					}
					if(dt.Rows[n]["Displayfailure"].ToString()!="")
					{
						model.Displayfailure=int.Parse(dt.Rows[n]["Displayfailure"].ToString());
					}
					if(dt.Rows[n]["Teamask"].ToString()!="")
					{
						model.Teamask=int.Parse(dt.Rows[n]["Teamask"].ToString());
					}
					if(dt.Rows[n]["Creditseconds"].ToString()!="")
					{
						model.Creditseconds=int.Parse(dt.Rows[n]["Creditseconds"].ToString());
					}
					if(dt.Rows[n]["Smssubscribe"].ToString()!="")
					{
						model.Smssubscribe=int.Parse(dt.Rows[n]["Smssubscribe"].ToString());
					}
					if(dt.Rows[n]["Trsimple"].ToString()!="")
					{
						model.Trsimple=int.Parse(dt.Rows[n]["Trsimple"].ToString());
					}
					if(dt.Rows[n]["Moneysave"].ToString()!="")
					{
						model.Moneysave=int.Parse(dt.Rows[n]["Moneysave"].ToString());
					}
					if(dt.Rows[n]["teamwhole"].ToString()!="")
					{
						model.teamwhole=int.Parse(dt.Rows[n]["teamwhole"].ToString());
					}
					if(dt.Rows[n]["encodeid"].ToString()!="")
					{
						model.encodeid=int.Parse(dt.Rows[n]["encodeid"].ToString());
					}
					if(dt.Rows[n]["cateteam"].ToString()!="")
					{
						model.cateteam=int.Parse(dt.Rows[n]["cateteam"].ToString());
					}
					if(dt.Rows[n]["Catepartner"].ToString()!="")
					{
						model.Catepartner=int.Parse(dt.Rows[n]["Catepartner"].ToString());
					}
					if(dt.Rows[n]["Citypartner"].ToString()!="")
					{
						model.Citypartner=int.Parse(dt.Rows[n]["Citypartner"].ToString());
					}
					if(dt.Rows[n]["Cateseconds"].ToString()!="")
					{
						model.Cateseconds=int.Parse(dt.Rows[n]["Cateseconds"].ToString());
					}
					if(dt.Rows[n]["Categoods"].ToString()!="")
					{
						model.Categoods=int.Parse(dt.Rows[n]["Categoods"].ToString());
					}
					if(dt.Rows[n]["Emailverify"].ToString()!="")
					{
						model.Emailverify=int.Parse(dt.Rows[n]["Emailverify"].ToString());
					}
					if(dt.Rows[n]["Needmobile"].ToString()!="")
					{
						model.Needmobile=int.Parse(dt.Rows[n]["Needmobile"].ToString());
					}
					model.Gobalbulletin=dt.Rows[n]["Gobalbulletin"].ToString();
					model.bulletin=dt.Rows[n]["bulletin"].ToString();
					model.alipaymid=dt.Rows[n]["alipaymid"].ToString();
					model.Alipaysec=dt.Rows[n]["Alipaysec"].ToString();
					model.alipayacc=dt.Rows[n]["alipayacc"].ToString();
					model.yeepaymid=dt.Rows[n]["yeepaymid"].ToString();
					model.yeepaysec=dt.Rows[n]["yeepaysec"].ToString();
					model.chinabankmid=dt.Rows[n]["chinabankmid"].ToString();
					model.chinabanksec=dt.Rows[n]["chinabanksec"].ToString();
					model.tenpaymid=dt.Rows[n]["tenpaymid"].ToString();
					model.tenpaysec=dt.Rows[n]["tenpaysec"].ToString();
					model.billmid=dt.Rows[n]["billmid"].ToString();
					model.billsec=dt.Rows[n]["billsec"].ToString();
					model.paypalmid=dt.Rows[n]["paypalmid"].ToString();
					model.paypalsec=dt.Rows[n]["paypalsec"].ToString();
					model.mailhost=dt.Rows[n]["mailhost"].ToString();
					// mailport is kept as text rather than parsed, unlike mailinterval below;
					// smsinterval is also kept as text.
					model.mailport=dt.Rows[n]["mailport"].ToString();
					model.mailuser=dt.Rows[n]["mailuser"].ToString();
					model.mailpass=dt.Rows[n]["mailpass"].ToString();
					model.mailfrom=dt.Rows[n]["mailfrom"].ToString();
					model.mailreply=dt.Rows[n]["mailreply"].ToString();
					if(dt.Rows[n]["mailinterval"].ToString()!="")
					{
						model.mailinterval=int.Parse(dt.Rows[n]["mailinterval"].ToString());
					}
					model.subscribehelpphone=dt.Rows[n]["subscribehelpphone"].ToString();
					model.subscribehelpemail=dt.Rows[n]["subscribehelpemail"].ToString();
					model.smsuser=dt.Rows[n]["smsuser"].ToString();
					model.smspass=dt.Rows[n]["smspass"].ToString();
					model.smsinterval=dt.Rows[n]["smsinterval"].ToString();
					model.skintheme=dt.Rows[n]["skintheme"].ToString();
					if(dt.Rows[n]["Siteversion"].ToString()!="")
					{
						// Siteversion is read as a decimal under the same empty-text guard and the
						// same culture-dependent parsing as Invitecredit.
						model.Siteversion=decimal.Parse(dt.Rows[n]["Siteversion"].ToString());
					}
					model.Sinablog=dt.Rows[n]["sinablog"].ToString();
					model.Qqblog=dt.Rows[n]["qqblog"].ToString();
					// Converted from the raw cell value, not its text. A boolean or numeric cell
					// converts directly, and a string must read True or False in any case. A
					// DBNull cell makes Convert.ToBoolean throw InvalidCastException.
					model.MailSSL=Convert.ToBoolean(dt.Rows[n]["mailssl"]);
					model.Jobtime=dt.Rows[n]["jobtime"].ToString();
                    model.Title = dt.Rows[n]["title"].ToString();
                    model.KeyWord = dt.Rows[n]["keyword"].ToString();
                    model.Description = dt.Rows[n]["description"].ToString();

                    // Parsed without the empty-text guard used for the other numeric columns, so
                    // this column must hold a number in every row. A DBNull cell gives empty text,
                    // and int.Parse then throws FormatException.
                    model.GouwuChe = int.Parse(dt.Rows[n]["gouwuche"].ToString());

                    // Empty needmoretuan text sets 0 explicitly instead of leaving the property
                    // untouched; any other text must parse as an int.
                    if (dt.Rows[n]["needmoretuan"] != null && dt.Rows[n]["needmoretuan"].ToString() != "")
                    {
                        model.Needmoretuan = int.Parse(dt.Rows[n]["needmoretuan"].ToString());
                    }
                    else
                    {
                        model.Needmoretuan = 0;
                    }

                    // Same rule for guowushu: empty text gives 0, and anything else must parse as
                    // an int.
                    if (dt.Rows[n]["guowushu"] != null && dt.Rows[n]["guowushu"].ToString() != "")
                    {
                        model.Guowushu = int.Parse(dt.Rows[n]["guowushu"].ToString());
                    }
                    else
                    {
                        model.Guowushu = 0;
                    }


					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Goes through this class's GetList with an empty condition, so the result is whatever
			// the DAL returns for an empty filter.
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Maticsoft.Model.System> GetList(int PageSize,int PageIndex,string strWhere)
		{
			// Distinguished from the Top overload by the type of its second argument (int here,
			// string there). It returns the page as models, not as a DataSet.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return DataTableToList(ds.Tables[0]);
		}

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.System GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Maticsoft.Model.System GetModelByCache(int Id)
        {
			
			// Cache key is SystemModel- followed by Id. On a miss, only a non-null row is cached,
			// for ModelCache minutes from now with no sliding expiry. Exceptions are swallowed, so
			// the result is null or the row loaded before the failure.
			string CacheKey = "SystemModel-" + Id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(Id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Maticsoft.Model.System)objModel;
        }
	}
}
