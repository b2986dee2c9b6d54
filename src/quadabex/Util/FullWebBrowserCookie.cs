/*
 * Static wrappers over two native calls in the current process. Cookie reading goes through the
 * wininet cookie store for a given URL, and the user agent is set as a urlmon session option.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace quadabex.Util
{
    /// <summary>
    /// 浏览器Cookie工具类：读取浏览器的全部Cookie（包括HttpOnly），修改浏览器的UserAgent
    /// </summary>
    public class FullWebBrowserCookie
    {
        private const int INTERNET_COOKIE_HTTPONLY = 0x00002000;

        private const int URLMON_OPTION_USERAGENT = 0x10000001;

        [DllImport("wininet.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData, ref int size, int flags, IntPtr reserved);

        [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
        private static extern int UrlMkSetSessionOption(int dwOption, string pBuffer, int dwBufferLength, int dwReserved);

        /// <summary>
        /// 修改浏览器的UserAgent
        /// </summary>
        public static void ChangeUserAgent(string userAgent)
        {
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, userAgent, userAgent.Length, 0);
        }

        /// <summary>
        /// 获取该地址的Cookie文本（name=value; name=value），没有时返回空字符串，或按throwIfNoCookie抛出异常
        /// </summary>
        public static string GetCookieInternal(Uri uri, bool throwIfNoCookie)
        {
            int size = 0;
            string url = uri.ToString();
            // 先取大小，再取内容
            if (InternetGetCookieEx(url, null, null, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero) && size > 0)
            {
                // The capacity is the size reported by the first call, and the second call fills
                // this buffer and updates size again.
                StringBuilder cookieData = new StringBuilder(size);
                if (InternetGetCookieEx(url, null, cookieData, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
                {
                    return cookieData.ToString();
                }
            }
            // Reached when the size call fails, when it reports zero, or when the content call
            // fails. Because SetLastError is true, GetLastWin32Error returns the code from the
            // last failing call, which can be 0 when the size call succeeded with zero.
            if (throwIfNoCookie)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return string.Empty;
        }
    }
}
