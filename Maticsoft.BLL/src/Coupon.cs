using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Coupon (优惠券)
	/// </summary>
	public class Coupon
	{
		/// <summary>
		/// Every method delegates to this DAL instance. Each BLL object owns its own instance.
		/// </summary>
		private readonly Maticsoft.DAL.Coupon dal=new Maticsoft.DAL.Coupon();
		public Coupon()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Coupon model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.Coupon model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 消费优惠券:记录消费IP、时间和状态
		/// </summary>
		public void updatebycid(string id, string ip, DateTime consume_time, string consume)
		{
			dal.updatebycid(id, ip, consume_time, consume);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.Coupon GetModel(string Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 得到某团购项目的一张优惠券,还没有发券时为 null
		/// </summary>
		public Maticsoft.Model.Coupon GetCouponTeamid(int teamid)
		{
			return dal.GetCouponTeamid(teamid);
		}
		/// <summary>
		/// 得到某订单的一张优惠券,还没有发券时为 null
		/// </summary>
		public Maticsoft.Model.Coupon Getorderid(int orderid)
		{
			return dal.Getorderid(orderid);
		}
		/// <summary>
		/// 优惠券是否已消费
		/// </summary>
		public bool isEnable(string id)
		{
			Maticsoft.Model.Coupon model = dal.GetModel(id);
			// This returns true only when the coupon exists and Consume is "Y", i.e. it has
			// already been used. An unknown id gives false.
			return model != null && model.Consume == "Y";
		}
		/// <summary>
		/// 是否还在有效期内(过期时间未到)
		/// </summary>
		public bool isTime(DateTime expire_time)
		{
			// The check is inclusive: a coupon expiring at this exact moment still counts as
			// valid. It compares against local time.
			return expire_time >= DateTime.Now;
		}
		/// <summary>
		/// 是否还未到开始使用的时间
		/// </summary>
		public bool getStart_time(DateTime start_time)
		{
			// True means use has not started yet. The start time must be strictly later than now.
			return start_time > DateTime.Now;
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
		public List<Maticsoft.Model.Coupon> GetList1(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			// Only the first table of the returned DataSet is mapped.
			return dal.DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Coupon> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return dal.DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 分页搜索优惠券
		/// </summary>
		public List<Maticsoft.Model.Coupon> SearchCoupon(int pageSize, int currentPage, string fields,
			string orderString, string whereString, out int count)
		{
			return dal.SearchCoupon(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		/// <summary>
		/// 优惠券分页
		/// </summary>
		public string GettuanPageStr(int count, int pagenum, int acinum, string consum)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			// This is ceiling division, e.g. count 25 with acinum 10 gives 3 pages. acinum must
			// not be zero. A count of 0 renders an empty list.
			int pagetotal = count / acinum;
			if (count % acinum > 0) { pagetotal++; }
			sb.Append("<UL class=paginator>");
			for (int i = 1; i <= pagetotal; i++)
			{
				if (i == pagenum)
				{ sb.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "&consum=" + consum + "'><font>" + i + "</font></a></li>"); }
				else
				{ sb.Append("<LI><a href='index.aspx?pgnum=" + i + "&consum=" + consum + "'>" + i + "</a></li>"); }
			}
			sb.Append("</ul>");
			return sb.ToString();
		}

		#endregion  BasicMethod
	}
}
