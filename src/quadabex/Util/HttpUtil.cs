/*
 * Thin HTTP helpers that return a response body as a string. The GET variants differ in user
 * agent, in whether a CookieContainer is attached and in decoding (UTF-8 or GBK). Passing the same
 * container to several calls carries session cookies from one request to the next. PostData sends
 * a form-encoded body, and AjaxGet adds the headers of an in-page JSON request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace quadabex.Util
{
    class HttpUtil
    {
        /// <summary>
        /// http  get 
        /// </summary>
        public static String HttpGet(string url, CookieContainer c)
        {
            // GetResponse throws a WebException for failed connections and non-success status
            // codes, so callers see errors as exceptions rather than as an error body.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322)";
            req.Method = "GET";
            req.CookieContainer =c;
            // Disposing the response closes its stream, so the body is read fully as UTF-8 inside
            // this block.
            using (WebResponse response = req.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return reader.ReadToEnd();
            }
           
        }

        /// <summary>
        /// Shared encodings that callers can pass to PostData as the response encoding; GBK is
        /// looked up once, when the class is initialized.
        /// </summary>
        public static Encoding GBK = Encoding.GetEncoding("GBK") ;

        public static Encoding UTF_8 = Encoding.UTF8;

        /// <summary>
        /// The body is always encoded as UTF-8; e only chooses how the response text is decoded,
        /// for example GBK for a GBK page. The timeout is 60 seconds.
        /// </summary>
        public static string PostData(string url,string data,CookieContainer c,Encoding e)
        { 
            HttpWebResponse rsp = null;
            string result;
            try
            {
                //创建post数据缓冲区
                byte[] postData = Encoding.UTF8.GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.CookieContainer = c;
                req.Timeout = 60000;
                //发送数据创建提交流
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(postData, 0, postData.Length);
                }
                rsp = (HttpWebResponse)req.GetResponse();
                //获取提交响应流
                 using(StreamReader reader = new StreamReader(rsp.GetResponseStream(), e))//获取服务器返回的字符流
                {
                    result = reader.ReadToEnd();//将响应流转换为字符串
                }
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is released even when
                // reading the reply throws.
                if (rsp!=null)
                {
                    rsp.Close();//释放链接
                }
            }
            return result;
        }

       


        /// <summary>
        /// Same as HttpGet, except that it decodes the body as GBK and sends a newer browser user
        /// agent.
        /// </summary>
        public static string HttpGetGbk(string url,CookieContainer c)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64; Trident/7.0; rv:11.0) like Gecko/20100101 Firefox/22.0";
            req.Method = "GET";
            req.CookieContainer = c;
            using (WebResponse response = req.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("GBK"));
                return reader.ReadToEnd();
            }
        }

        public static string HttpGetUtf8(string url, CookieContainer c)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64; Trident/7.0; rv:11.0) like Gecko/20100101 Firefox/22.0";
            req.Method = "GET";
            req.CookieContainer = c;
            using (WebResponse response = req.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return reader.ReadToEnd();
            }
        }
        /// <summary>
        /// Sends no cookies and keeps none from the reply, for pages that need no session.
        /// </summary>
        public static string HttpGetGbkNoCookie(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64; Trident/7.0; rv:11.0) like Gecko/20100101 Firefox/22.0";
            req.Method = "GET";
            using (WebResponse response = req.GetResponse())
            {

                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("GBK"));
                return reader.ReadToEnd();
            }
        }

        /** 遥远的AJAX GET请求**/
        public static string AjaxGet(string url, CookieContainer c)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:30.0) Gecko/20100101 Firefox/30.0";
            req.Method = "GET";
            // These headers make the request look like a browser's XMLHttpRequest call that
            // expects JSON.
            req.Headers.Add("X-Requested-With","XMLHttpRequest");
            req.Accept = "application/json, text/javascript, */*; q=0.01";
            req.Headers.Add("Accept-Language","zh-cn,zh;q=0.8,en-us;q=0.5,en;q=0.3");
            // Gzip and deflate are requested, and the AutomaticDecompression setting below unpacks
            // them, so the caller gets plain text.
            req.Headers.Add("Accept-Encoding", "gzip, deflate");
            req.Referer = "http://mofang.taobao.com/p/app/basic";
            req.KeepAlive = true;
            //自动解压
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.CookieContainer = c;
            using (WebResponse response = req.GetResponse())
            {
                return new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            }
        }

        // 通过指定 URL 路径下载文件
        public static string DownloadData(string url)
        {
            // WebClient returns raw bytes without applying the response charset, so the text is
            // always decoded as UTF-8 here; no cookies are sent.
            byte[] btFile;
            WebClient client = new WebClient();
            btFile = client.DownloadData(url);
            string temp = System.Text.Encoding.UTF8.GetString(btFile);
            return temp;
        }



    }
}
