using System;
using System.Runtime.InteropServices;
namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// Native certificate, signing and digest functions in CcitCaApi.dll. The library is loaded on
    /// the first call, and if it cannot be found a DllNotFoundException is thrown then, not at
    /// startup.
    /// </summary>
    public class cccitapi
    {
        /// <summary>
        /// Output lengths passed as int[] let the native code write back a value through the
        /// array's first element. The caller allocates every output buffer.
        /// </summary>
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertDN(Byte[] cert, int certLen, Byte[] dnData, int[] dnDataLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertFromP12(Byte[] p12String, int p12StringLen, Byte[] certPasswd, Byte[] certData, ref int certLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertIssuer(Byte[] cert, int certLen, Byte[] pszData, int[] plDataLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertNotAfter(Byte[] cert, int certLen, Byte[] notAfterTime, int[] notBAfeterTimeLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertNotBefore(Byte[] cert, int certLen, Byte[] notBeforeTime, int[] notBeforeTimeLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertPriExtension(Byte[] cert, int certLen, Byte[] pszOid, Byte[] pszExt, int[] plExt);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetCertSN(Byte[] cert, int certLen, Byte[] snData, int[] snDataLen);
        /// <summary>
        /// Algorithm selectors are plain ints whose values are defined by the native library.
        /// </summary>
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int GetDigest(int digestAlg, Byte[] inData, int inLen, Byte[] outdata, int[] outLen);
        /// <summary>
        /// The host name, certificates and status text all cross as raw bytes, so CharSet does not
        /// change their marshalling.
        /// </summary>
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int OCSPQuest(Byte[] host, Byte[] pCACert, int lCACertLen, Byte[] pCert, int lCertLen, int[] status, Byte[] statusDesc);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int Soft_Sign(int SignAlg, Byte[] keyDERString, int keyStringLen, Byte[] inData, int inLen, Byte[] outdata, int[] outLen);
        /// <summary>
        /// Signs directly from a PKCS#12 blob plus its password bytes, with no key extracted in
        /// managed code.
        /// </summary>
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int Soft_Sign_p12(int SignAlg, Byte[] p12String, int p12StringLen, Byte[] certPasswd, Byte[] inData, int inLen, Byte[] outdata, ref int outLen);
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int VerifyWithCert(int digestAlg, Byte[] certDERString, int certStringLen, Byte[] inData, int inLen, Byte[] sd, int sdLen);
        /// <summary>
        /// decodelen is by reference, so the decoded length is returned through it.
        /// </summary>
        [DllImport("CcitCaApi.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern int DecodeBase64(Byte[] base64array, int base64len, Byte[] decodearray, ref int decodelen);
    }
}
