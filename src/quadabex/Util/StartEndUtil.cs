/*
 * Parses a range string of two dates into a start and an end placed one day after the second date.
 */
using System;

namespace quadabex.Util
{
    /// <summary>
    /// 日期区间帮助类
    /// </summary>
    public class StartEndUtil
    {
        /// <summary>
        /// 转换日期
        /// </summary>
        /// <param name="d">字符串表示日期表达</param>
        public static StartEndUtil GetDateFromRange(string d)
        {
            if (string.IsNullOrEmpty(d))
            {
                throw new Exception("参数错误");
            }

            // Only a hyphen with a space on each side separates the two dates, so hyphens inside
            // the dates stay intact.
            d = d.Replace(" - ", "|");

            string[] arr = d.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            if (arr.Length != 2)
            {
                throw new Exception("参数错误");
            }

            // Adding a day makes end exclusive, so for date-only input it is midnight after the
            // last day of the range.
            return new StartEndUtil()
            {
                start = DateTime.Parse(arr[0]),
                end = DateTime.Parse(arr[1]).AddDays(1)
            
            };
        }

        public DateTime end
        {
            get;
            set;
        }

        public DateTime start
        {
            get;
            set;
        }
    }
}
