using System;
using System.Text.RegularExpressions;

namespace Utils
{
    /// <summary>
    /// 校验、券密码、排序等小工具
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 是否为非空的纯数字串
        /// </summary>
        public static bool IsNum(string s)
        {
            // Only ASCII digits count; null and "" give false. In .NET, $ also matches before a
            // final newline, so "12\n" passes.
            return s != null && Regex.IsMatch(s, "^[0-9]+$");
        }

        /// <summary>
        /// 团购券密码（6 位数字）
        /// </summary>
        public static string GetCouponpass()
        {
            return CreateValidateNumber(6);
        }

        /// <summary>
        /// length 位随机数字
        /// </summary>
        public static string CreateValidateNumber(int length)
        {
            // The result can have leading zeros, so keep it as a string.
            return Helper.GetRandomString(length, "0123456789");
        }

        /// <summary>
        /// 从大到小排序（第一项为最高运费）
        /// </summary>
        public static decimal[] sort(decimal[] values)
        {
            // Sorts in place and returns the same array, so the caller's array is reordered; e.g.
            // {5,12,8} becomes {12,8,5}.
            Array.Sort(values);
            Array.Reverse(values);
            return values;
        }
    }
}
