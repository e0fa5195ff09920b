using System.Web.Script.Serialization;

namespace Utils
{
    /// <summary>
    /// JSON 序列化
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 把对象（字典、列表、带公共属性的对象）转为 JSON 文本
        /// </summary>
        public static string GetJsonFromObject(object o)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Serialize(o);
        }
    }
}
