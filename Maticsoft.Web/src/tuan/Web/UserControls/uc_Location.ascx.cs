using System;
using System.Web;
namespace tuan.Web.UserControls
{
	/// <summary>
	/// 用户控件 uc_Location 的摘要说明。
	/// </summary>
	public partial  class uc_Location : System.Web.UI.UserControl
	{
		#region 变量定义
		private string height;
		private string location;
		public string pic;
		private string type;
		private string width;
		#endregion

		#region 方法

		/// <summary>
		/// 获取广告内容
		/// </summary>
		public void GetLocation()
		{
			Maticsoft.BLL.Location bll = new Maticsoft.BLL.Location();
			Maticsoft.Model.Location model = new Maticsoft.Model.Location();
			model =bll.Getlocation(Convert.ToInt32 (location));
			if(model==null)
			{
				pic="";
			}
			else
			{
				// Visibility 0 hides the slot and leaves pic empty.
				if(model.visibility==0)  //判断可用性
				{
					pic="";
				}
				else
				{
					// A null image also takes this branch. Type values other than 0 and 1 add
					// nothing.
					if(model.image!="")    //图片
					{

						if(model.type==0)   //判断为图片
						{
							// The description goes in as is, so it may carry its own markup; urls
							// and the name are HTML-encoded.
							pic +=model.decpriction;  //描述
							pic +="<a href='"+HttpUtility.HtmlEncode(model.pageurl)+"'  target='_blank'><img src='"+HttpUtility.HtmlEncode(model.image)+"' ></a>";  //html代码

						}
						else if(model.type==1)  //flash
						{
							pic +=model.decpriction;  //描述
							if (model.pageurl != ""&&model.pageurl!=null)    //如果url地址不为空选用此路径
							{
								pic+="<embed src='"+HttpUtility.HtmlEncode(model.pageurl)+"' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
							}
							else               //否则选用图片的路径
							{
								pic+="<embed src='"+HttpUtility.HtmlEncode(model.image)+"' quality='high'  align='middle' allowScriptAccess='sameDomain' type='application/x-shockwave-flash'></embed>";
							}

						}
					}
					else
					{
						pic +=model.decpriction;  //描述
						pic +=HttpUtility.HtmlEncode(model.locationname);
					}
				}
			}

		}
		#endregion

		#region 页面正文
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Built only on the first request; a postback does not run GetLocation.
			if(!Page.IsPostBack)
			{
				this.GetLocation();

			}
		}
		#endregion

		#region 属性
		public string Height
		{
			get{return height;}
			set{height=value;}
		}

		public string Location
		{
			get{return location;}
			set{location=value;}

		}

		public string  Type
		{
			get{return type;}
			set{type=value;}
		}

		public string Width
		{
			get{return width;}
			set{width=value;}
		}
		#endregion
	}
}
