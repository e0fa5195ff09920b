using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace com.cyvilor.iposm.net
{
	/// <summary>
	/// 商户证书功能服务
	/// </summary>
	public class NorneBexCert
	{
		/// <summary>
		/// 字节数组转十六进制字符串
		/// </summary>
		public static string B_to_Hstr(byte[] data)
		{
			String strHex = "";
			String strSub = "";
			for (int i = 0; i < data.Length; i++)
			{
				// Prefixing "00" and keeping the last two characters pads one-digit bytes: 0x0A
				// gives "0A" and 0xFF gives "FF". The output is upper-case, two characters per
				// byte.
				strSub = "00" + data[i].ToString("X");
				strSub = strSub.Substring(strSub.Length-2, 2);
				strHex += strSub;
			}
			return strHex;
		}

		public static string getFullPath(string fileName)
		{
			// The file name is resolved against the folder of this assembly's file, not the
			// working directory. CodeBase is a URI, so it is turned into a local path first.
			string path = Assembly.GetExecutingAssembly().CodeBase;
			path = new Uri(path).LocalPath.Replace('\\', '/');
			int lastOf = path.LastIndexOf("/");
			if (lastOf > 0)
			{
				path= path.Substring(0, lastOf+1);
			}
			else
			{
				path = "";
			}
			return path + fileName;
		}

		public static string GetPublicCertStr(string fileName, string password)
		{
			byte[] fcbyte = File.ReadAllBytes(
				NorneBexCert.getFullPath(fileName));
			byte[] bpassword = Encoding.Default.GetBytes(password);
			byte[] outcert = new byte[2048];
			int iOutLen = 2048;
			int ret = cccitapi.GetCertFromP12(fcbyte, fcbyte.Length, bpassword, outcert, ref iOutLen);
			// iOutLen comes back as a byte count, and each byte takes two hex characters.
			int lenreal = iOutLen * 2;

			if (ret != 0)
				return "";

			return BitConverter.ToString(outcert).Replace("-", "").Substring(0, lenreal);
		}

		public static string MerchantCertSign(string source, string fileName, string password)
		{
			byte[] fcbyte = File.ReadAllBytes(
				NorneBexCert.getFullPath(fileName));
			byte[] prinBytes = Encoding.Default.GetBytes(source);
			byte[] bpassword = Encoding.Default.GetBytes(password);
			byte[] outsign = new byte[200];
			int iOutLen = 200;
			try
			{
				int ret = cccitapi.Soft_Sign_p12(259, fcbyte, fcbyte.Length, bpassword, prinBytes, prinBytes.Length, outsign, ref iOutLen);
				if (ret != 0)
				{
					return "";
				}
			}
			catch (Exception e)
			{
				return "";
			}

			// The signer writes Base64 text into outsign. Only the first iOutLen characters are
			// decoded, and the raw bytes are returned as upper-case hex with the dashes removed.
			return BitConverter.ToString(Convert.FromBase64CharArray(
				Encoding.ASCII.GetChars(outsign), 0, iOutLen)).Replace("-", "");
		}

		public static bool MerchantCertVeriSign(string source, string hmac, string fileName)
		{
			byte[] fcbyte = File.ReadAllBytes(
				NorneBexCert.getFullPath(fileName));
			byte[] sourcebyte = Encoding.Default.GetBytes(source);
			byte[] hmacbyte = NorneBexCert.strH_to_B(hmac);
			try
			{
				if (cccitapi.VerifyWithCert(259, fcbyte, fcbyte.Length, sourcebyte, sourcebyte.Length, hmacbyte, hmacbyte.Length) != 0)
				{
					return false;
				}
			}
			catch (Exception e)
			{
				return false;
			}
			return true;
		}

		public static bool PublicCertVeriSign(string source, string hmac, string hex)
		{
			// The certificate arrives as a hex string and is decoded here, unlike
			// MerchantCertVeriSign, which reads it from a file.
			byte[] fcbyte = NorneBexCert.strH_to_B(hex);
			byte[] sourcebyte = Encoding.Default.GetBytes(source);
			byte[] hmacbyte = NorneBexCert.strH_to_B(hmac);
			try
			{
				if (cccitapi.VerifyWithCert(259, fcbyte, fcbyte.Length, sourcebyte, sourcebyte.Length, hmacbyte, hmacbyte.Length) != 0)
				{
					return false;
				}
			}
			catch (Exception e)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 读文件中的数据到字节数组
		/// </summary>
		public static byte[] ReadFile(String fileName)
		{
			using (FileStream fs = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				int len = (int)fs.Length;
				byte[] bytes = new byte[len];
				len = fs.Read(bytes, 0, len);
				return bytes;
			}
		}
		public static byte[] strH_to_B(string hex)
		{
			hex = hex.Trim();
			// An odd-length string gets a leading '0', so "ABC" is read as 0x0A, 0xBC. A non-hex
			// character makes byte.Parse throw.
			bool isEven = hex.Length % 2 == 0;
			if (!isEven) hex = "0" + hex;

			int len = hex.Length / 2;
			byte[] bytes = new byte[len];

			for (int i = 0; i < len; i++)
			{
				bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
			}

			return bytes;
		}
	}
}
