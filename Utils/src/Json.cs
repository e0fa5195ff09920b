using System.Collections.Specialized;

namespace Utils
{
    /// <summary>
    /// ajax 应答：{error:0,data:{data:内容,type:处理方式}}，type 如 dialog、alert、eval、updater
    /// </summary>
    public class Json
    {
        /// <summary>
        /// OrderedDictionary keeps "data" before "type" in the serialized output.
        /// </summary>
        private OrderedDictionary _data = new OrderedDictionary();

        public Json(string data, string type)
        {
            _data.Add("data", data);
            _data.Add("type", type);
        }

        /// <summary>
        /// 错误号，0 为成功
        /// </summary>
        public int error
        {
            // Always 0, so this type only produces success responses.
            get { return 0; }
        }

        public OrderedDictionary data
        {
            get { return _data; }
        }
    }
}
