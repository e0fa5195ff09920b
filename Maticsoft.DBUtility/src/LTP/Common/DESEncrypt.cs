using System;
using System.Security.Cryptography;
using System.Text;

namespace LTP.Common
{
    /// <summary>
    /// DES加密/解密类:密钥取 sKey 的 MD5(十六进制大写)前 8 个字符,密文为十六进制串
    /// </summary>
    public class DESEncrypt
    {
        /// <summary>
        /// 加密数据
        /// </summary>
        public static string Encrypt(string Text, string sKey)
        {
            // GetBytes throws ArgumentNullException for a null Text.
            byte[] input = Encoding.UTF8.GetBytes(Text);
            using (DES des = Create(sKey))
            using (ICryptoTransform t = des.CreateEncryptor())
            {
                byte[] output = t.TransformFinalBlock(input, 0, input.Length);
                StringBuilder ret = new StringBuilder();
                foreach (byte b in output)
                    ret.AppendFormat("{0:X2}", b);
                return ret.ToString();
            }
        }

        /// <summary>
        /// 解密数据;密文不是十六进制或密钥不对时抛出异常
        /// </summary>
        public static string Decrypt(string Text, string sKey)
        {
            // An odd trailing character is dropped. Convert.ToByte throws FormatException on a
            // non-hex pair.
            int len = Text.Length / 2;
            byte[] input = new byte[len];
            for (int x = 0; x < len; x++)
                input[x] = Convert.ToByte(Text.Substring(x * 2, 2), 16);
            using (DES des = Create(sKey))
            using (ICryptoTransform t = des.CreateDecryptor())
            {
                byte[] output = t.TransformFinalBlock(input, 0, input.Length);
                // throwOnInvalid makes malformed UTF-8 throw instead of being replaced.
                return new UTF8Encoding(false, true).GetString(output);
            }
        }

        private static DES Create(string sKey)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sKey ?? ""));
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < 4; i++)
                hex.AppendFormat("{0:X2}", hash[i]);
            DES des = DES.Create();
            // 4 hash bytes make 8 hex characters, and in ASCII that is the 8-byte DES key size.
            des.Key = Encoding.ASCII.GetBytes(hex.ToString());
            // IV equals the key, so the same Text and sKey always give the same ciphertext.
            // Decrypt relies on the same derivation.
            des.IV = des.Key;
            return des;
        }
    }
}
