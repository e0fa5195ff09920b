/*
 * Forwards order-detail work to one data-layer object created with each instance. Every method
 * passes its argument straight through, so validation and the result for a missing id come from
 * that layer.
 */
using System;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// orderdetail (购物车订单的明细)
	/// </summary>
	public class orderdetail
	{
		/// <summary>
		/// Created per instance, so each new orderdetail business object gets its own data-layer
		/// object.
		/// </summary>
		private readonly Maticsoft.DAL.orderdetail dal=new Maticsoft.DAL.orderdetail();
		public orderdetail()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.orderdetail model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.orderdetail model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.orderdetail GetModel(int Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 得到某订单的全部明细
		/// </summary>
		public List<Maticsoft.Model.orderdetail> Searchorderdetail(int orderid)
		{
			return dal.Searchorderdetail(orderid);
		}

		#endregion  BasicMethod
	}
}
