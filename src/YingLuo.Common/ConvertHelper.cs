/*
 * Turns text into numbers using the invariant culture, giving 0 whenever the text does not parse.
 */
using System.Globalization;

namespace YingLuo.Common
{
    /// <summary>
    /// 字符串转数字，不是数字的文本得 0
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// 转为整数
        /// </summary>
        public static int GetInteger(string str)
        {
            int i;
            // TryParse sets i to 0 on failure, so null, "1/" and a value beyond int range such as
            // 3010000001 all give 0.
            int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
            return i;
        }
        /// <summary>
        /// 转为长整数
        /// </summary>
        public static long GetLong(string str)
        {
            long l;
            long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
            return l;
        }
        /// <summary>
        /// 转为浮点数
        /// </summary>
        public static double GetDouble(string str)
        {
            double d;
            // Float accepts a sign, a decimal point and an exponent, but not thousands separators:
            // "19.90" gives 19.9.
            double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }
    }
}
