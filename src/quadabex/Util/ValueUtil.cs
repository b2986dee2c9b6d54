/*
 * String helpers for scraped data: dictionary lookups with a "0" default, AJAX fetches with one
 * retry and trimmed ends, and parsing of key:value pairs out of a URL path.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace quadabex.Util
{
    public class ValueUtil
    {
        public static string FromDic(Dictionary<string, string> p, string name)
        {
            if (p.ContainsKey(name))
            {
                return string.Format("{0}", p[name]);
            }
            
            // A missing key yields the string "0" instead of throwing.
            return string.Format("{0}", 0);
        }

        /**
         * 获取数据，若错误的话，延迟一秒，再获取一次
         */
        public static string getData(string url,CookieContainer allCookie,int start=1,int ml=2)
        {
          
            try
            {
                string d = HttpUtil.AjaxGet(url, allCookie);
                // Keeps d.Length - ml characters starting at index start; with the defaults,
                // "(abc)" becomes "abc". ml below start makes Substring throw.
                return d.Substring(start, d.Length - ml);
            }
            catch
            {
                // Any error, including a reply too short to trim, gets one more try after a
                // one-second pause; a second failure propagates to the caller.
                System.Threading.Thread.Sleep(1000);
                string d = HttpUtil.AjaxGet(url, allCookie);
                return d.Substring(start, d.Length - ml);
            }
        }


        /// <summary>
        /// 解析魔方的键值参数
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetMofangParams(string url)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // For example, "a:1|b:2/c" gives {a:1, b:2}. Pieces without exactly two non-empty
            // parts around ':' are skipped, and a key seen twice makes Add throw.
            string[] items = url.Split(new char[] { '/', '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < items.Length; i++)
            {
                string item = items[i];
                string[] v = item.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length == 2)
                {
                    result.Add(v[0], v[1]);
                }
            }

            return result;
        }

      
    }
}
