/*
 * Reads merchant settings from two XML files and exposes them as read/write string properties on
 * one lazily created instance. The first call to getInstance runs the private constructor, which
 * calls init to load MerchantInfo.xml from the executing assembly's folder and config\data.config
 * from the application base directory. The merchant id and sign key come from data.config, and the
 * URLs, version, sign type, certificate path and password come from MerchantInfo.xml. Setters
 * change only the in-memory values, which every caller of getInstance shares.
 */
using System;

namespace com.cyvilor.iposm.net
{
	public class GlobalParam
	{
		
		/// <summary>
		/// Stays null until a constructor call finishes without throwing.
		/// </summary>
		private static GlobalParam instance = null;
		
		/// <summary>
		/// Resolved against the executing assembly's folder, not the working directory.
		/// </summary>
		private static string resourceFile = "MerchantInfo.xml";
		private string _commUrl;
		
		private string _merchantCertPath;
		
		private string _merchantId;
		
		private string _password;
		
		private string _signKey;
		
		private string _signType;
		
		private string _tokenReqUrl;
		
		private string _tokenUrl;
		
		private string _version;
		
		private string _webUrl;
		
		private GlobalParam()
		{
			init();
		}
		
		/// <summary>
		/// Only the first successful call builds the instance, so values later assigned through the
		/// setters last for the process.
		/// </summary>
		public static GlobalParam getInstance()
		{
			if (instance == null)
			{
				instance = new GlobalParam();
			}
			return instance;
		}
		
		/// <summary>
		/// Returns "" when the tag is absent or empty and takes the first match anywhere under root.
		/// </summary>
		private string getXMLValue(System.Xml.XmlElement root, string name)
		{
			System.Xml.XmlNodeList nl;
            nl = root.GetElementsByTagName(name);
            if (nl.Count <= 0)
            {
                return "";
            }
            return nl.Item(0).InnerText;
		}
		
		private void  init()
		{

			System.Xml.XmlDocument resourceDoc = new System.Xml.XmlDocument();
			
			System.Xml.XmlDocument merchantDoc = new System.Xml.XmlDocument();

            System.Xml.XmlElement root;
            bool isTrue;
            try
			{
				// CodeBase is a file URI. LocalPath turns it into a file path, and backslashes
				// become slashes so LastIndexOf finds the folder end. For example,
				// C:\app\bin\x.dll becomes C:/app/bin/x.dll, which keeps "C:/app/bin/".
				string urlPath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
				urlPath = new Uri(urlPath).LocalPath.Replace('\\', '/');
				int trim_index = urlPath.LastIndexOf("/");
                isTrue = trim_index > 0;
				if (isTrue)
				{
					urlPath = urlPath.Substring(0, (trim_index + 1) - (0));
				}
				else
				{
					// With no slash past index 0, the resource file is loaded relative to the
					// current directory.
					urlPath = "";
				}
				resourceDoc.Load(urlPath + resourceFile);
				// BaseDirectory can differ from the assembly folder used above.
				merchantDoc.Load(System.AppDomain.CurrentDomain.BaseDirectory + "config\\data.config");
			}
			catch (System.Exception)
			{
				// A failure to load either file is thrown on; no instance is cached, so the next
				// request reads the files again.
				throw;
			}
			
			root = resourceDoc.DocumentElement;

            isTrue = (root != null);
			// No field is assigned when this is false, so every property then returns null.
			if (isTrue)
			{
				// A missing tag yields "" rather than null.
				_merchantId = getXMLValue(merchantDoc.DocumentElement, "chinamobilepay_id");
                _signKey = getXMLValue(merchantDoc.DocumentElement, "chinamobilepay_sec");
                
				_webUrl = getXMLValue(root, "webUrl");
				_tokenUrl = getXMLValue(root, "tokenUrl");
				_tokenReqUrl = getXMLValue(root, "tokenReqUrl");
				_commUrl = getXMLValue(root, "commUrl");
				
				_version = getXMLValue(root, "version");
				_signType = getXMLValue(root, "signType");
				_merchantCertPath = getXMLValue(root, "merchantCertPath");
				_password = getXMLValue(root, "password");
			}
		}
		
		/// <summary>
		/// Each property is a plain pass-through to its field, with no validation.
		/// </summary>
		public string commUrl
		{
			set
			{
				_commUrl = value;
			}
			
			get
			{
				return _commUrl;
			}
			
		}
		
		public string merchantCertPath
		{
			set
			{
				_merchantCertPath = value;
			}
			
			get
			{
				return _merchantCertPath;
			}
			
		}
		
		public string merchantId
		{
			set
			{
				_merchantId = value;
			}
			
			get
			{
				return _merchantId;
			}
			
		}
		
		public string password
		{
			set
			{
				_password = value;
			}
			
			get
			{
				return _password;
			}
			
		}
		
		public string signKey
		{
			set
			{
				_signKey = value;
			}
			
			get
			{
				return _signKey;
			}
			
		}
		
		public string signType
		{
			set
			{
				_signType = value;
			}
			
			get
			{
				return _signType;
			}
			
		}
		
		public string tokenReqUrl
		{
			set
			{
				_tokenReqUrl = value;
			}
			
			get
			{
				return _tokenReqUrl;
			}
			
		}
		
		public string tokenUrl
		{
			set
			{
				_tokenUrl = value;
			}
			
			get
			{
				return _tokenUrl;
			}
			
		}
		
		public string version
		{
			set
			{
				_version = value;
			}
			
			get
			{
				return _version;
			}
			
		}
		
		public string webUrl
		{
			set
			{
				_webUrl = value;
			}
			
			get
			{
				return _webUrl;
			}
			
		}
	}
}
