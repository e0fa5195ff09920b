using System;
using System.Data;
using System.Collections.Generic;
namespace Maticsoft.BLL
{
	/// <summary>
	/// UserInfo (表 [user])
	/// </summary>
	public class UserInfo
	{
		private readonly Maticsoft.DAL.UserInfo dal=new Maticsoft.DAL.UserInfo();
		public UserInfo()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据,返回新用户的Id
		/// </summary>
		public int Add(Maticsoft.Model.UserInfo model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Maticsoft.Model.UserInfo model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 修改余额:新余额为 money + oldmoney
		/// </summary>
		public void Updatemoney(int userid, decimal money, decimal oldmoney)
		{
			dal.Updatemoney(userid, money, oldmoney);
		}
		/// <summary>
		/// 修改密码
		/// </summary>
		public void UpdatePwd(int userid, string password)
		{
			dal.UpdatePwd(userid, password);
		}
		/// <summary>
		/// 修改新手状态(N:未购买 Y:已购买 C:已付款)
		/// </summary>
		public void updatestate(int userid, string newbie)
		{
			dal.updatestate(userid, newbie);
		}
		/// <summary>
		/// 执行求和
		/// </summary>
		public string GetCount(string strCount, string strWhere)
		{
			return dal.GetCount(strCount, strWhere);
		}
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo GetModel(int Id)
		{
			return dal.GetModel(Id);
		}
		/// <summary>
		/// 按用户名得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo Getusername(string username)
		{
			return dal.Getusername(username);
		}
		/// <summary>
		/// 按用户名或Email得到一个对象实体
		/// </summary>
		public Maticsoft.Model.UserInfo GetUserOrEmail(string name)
		{
			return dal.GetUserOrEmail(name);
		}
		/// <summary>
		/// 按用户名得到用户Id,没有该用户时为0
		/// </summary>
		public int Getuserid(string username)
		{
			Maticsoft.Model.UserInfo model = dal.Getusername(username);
			return model == null ? 0 : model.Id;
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
		public List<Maticsoft.Model.UserInfo> GetList(int PageSize,int PageIndex,string strWhere)
		{
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere);
			return dal.DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.UserInfo> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return dal.DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
