using System;
using System.Collections.Specialized;
using System.Xml;
using System.IO;
using System.Web;

namespace Maticsoft.Web
{
    /// <summary>
    /// 网站配置
    /// </summary>
    public class SystemConfig
    {
        #region 私有变量======================

        /// <summary>
        /// Once filled, this per-instance copy is returned as is, so later file edits are not seen
        /// by the same instance.
        /// </summary>
        private NameValueCollection _system = null;
        #endregion

        #region 值处理方法=========================
        /// <summary>
        /// 获取所有设置
        /// </summary>
        /// <returns>NameValueCollection</returns>
        public NameValueCollection GetSystem()
        {
            // Lookup order is the instance field, then the "system" cache entry, then the file
            // itself.
            if (_system == null)
            {
                //没有请求或者没有缓存
                if (HttpContext.Current == null || HttpContext.Current.Cache == null || HttpContext.Current.Cache["system"] == null)
                {
                    // This reads from the app base directory, while the cache dependency and the
                    // writers use MapPath("/config/data.config"). Both must resolve to the same
                    // file for cache invalidation to work.
                    string path = System.AppDomain.CurrentDomain.BaseDirectory + "config\\data.config";
                    // The file is created with an empty skeleton first, so Load does not throw
                    // when it is missing.
                    initSystemConfig();
                    NameValueCollection nvc = new NameValueCollection();
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(path);
                    // Each child element of /root/system becomes one entry, with the element name
                    // as key and the inner text as value. A repeated name adds a second value
                    // under that key.
                    XmlNodeList xmlNodeList = xmlDoc.SelectNodes("/root/system/*");
                    if (xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            if (xmlNodeList[i] != null)
                            {
                                nvc.Add(xmlNodeList[i].Name, xmlNodeList[i].InnerText);
                            }
                        }
                    }
                    _system = nvc;

                    if (HttpContext.Current != null)
                    {
                        // The file dependency drops the entry when data.config changes, so the
                        // next instance reloads it. Cache.Add leaves an already existing entry in
                        // place.
                        HttpContext.Current.Cache.Add("system", nvc, new System.Web.Caching.CacheDependency(HttpContext.Current.Server.MapPath("/config/data.config")), System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                    }
                }
                else
                {
                    _system = (NameValueCollection)HttpContext.Current.Cache["system"];
                }
            }
            return _system;
        }
        /// <summary>
        /// 根据名称集合设置系统设置
        /// </summary>
        /// <param name="nvc"></param>
        public void CreateSystemByNameCollection(NameValueCollection nvc)
        {
            // A null collection writes nothing. Each key reloads and saves the file, so every key
            // is on disk before the next one is handled.
            if (nvc != null)
            {
                string path = System.Web.HttpContext.Current.Server.MapPath("/config/data.config");
                initSystemConfig();
                for (int i = 0; i < nvc.Count; i++)
                {
                    string key = nvc.Keys[i];
                    string value = nvc[key];
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(path);
                    XmlNode xmlNodes = doc.SelectSingleNode("root");
                    XmlNode root = xmlNodes.SelectSingleNode("system");
                    XmlNodeList xnl = xmlNodes.SelectNodes("system");
                    // Each system element is checked for the key. A missing key is appended to the
                    // first system element.
                    for (int j = 0; j < xnl.Count; j++)
                    {
                        XmlNode xn = xnl[j].SelectSingleNode(key);
                        if (xn != null)
                        {
                            xn.InnerText = value;
                            doc.Save(path);
                        }
                        else
                        {
                            XmlElement NK1 = doc.CreateElement(key);
                            NK1.InnerText = value;
                            root.AppendChild(NK1);
                            doc.Save(path);
                        }
                    }
                }
            }
        }
        #endregion

        #region 基础方法==========================
        /// <summary>
        /// 添加系统设置
        /// </summary>
        /// <param name="strValue">键值</param>
        /// <param name="keys">键名</param>
        public void AddSystem(string strValue, string keys)
        {
            string path = System.Web.HttpContext.Current.Server.MapPath("/config/data.config");
            initSystemConfig();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlNode xmlNodes = doc.SelectSingleNode("root");
            XmlNode root = xmlNodes.SelectSingleNode("system");
            XmlNodeList xnl = xmlNodes.SelectNodes("system");
            for (int i = 0; i < xnl.Count; i++)
            {
                XmlNode xn = xnl[i].SelectSingleNode(keys);
                if (xn == null)
                {
                    XmlElement NK1 = doc.CreateElement(keys);
                    NK1.InnerText = strValue;
                    root.AppendChild(NK1);
                    doc.Save(path);
                }
                else
                {
                    xn.InnerText = strValue;
                    doc.Save(path);
                }
            }
        }
        /// <summary>
        /// 修改系统设置
        /// </summary>
        /// <param name="strValue">键值</param>
        /// <param name="keys">键名</param>
        public void UpdateSystem(string strValue, string keys)
        {
            string path = System.Web.HttpContext.Current.Server.MapPath("/config/data.config");
            initSystemConfig();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlNode xmlNodes = doc.SelectSingleNode("root");
            XmlNode root = xmlNodes.SelectSingleNode("system");
            XmlNodeList xnl = xmlNodes.SelectNodes("system");
            for (int i = 0; i < xnl.Count; i++)
            {
                XmlNode xn = xnl[i].SelectSingleNode(keys);
                if (xn != null)
                {
                    xn.InnerText = strValue;
                    doc.Save(path);
                }
                else
                {
                    XmlElement NK1 = doc.CreateElement(keys);
                    NK1.InnerText = strValue;
                    root.AppendChild(NK1);
                    doc.Save(path);
                }
            }
        }
        #endregion

        #region 私有函数==========================
        /// <summary>
        /// Ensures the config directory and data.config exist. A new file gets the root/system
        /// skeleton, so SelectSingleNode("root") and "system" find nodes afterwards.
        /// </summary>
        private void initSystemConfig()
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "config";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string path2 = Path.Combine(path, "data.config");
            FileInfo systemConfigInfo1 = new FileInfo(path2);
            if (!systemConfigInfo1.Exists)
            {
                // Create().Close() releases the handle before AppendText reopens the file.
                systemConfigInfo1.Create().Close();
                StreamWriter sw = System.IO.File.AppendText(path2);
                sw.WriteLine("<?xml version=\"1.0\"?><root><system></system></root>");
                sw.Close();
            }
        }
        #endregion
    }
}
