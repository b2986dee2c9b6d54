// Stand-in for every host the program talks to (the analytics site, marketplace search, item
// pages, the update/ad file, the data-browse page). Used as the program's http_proxy, it answers
// each absolute address from a data folder: <data>/<host><path>?<query> when that file exists,
// else <data>/<host><path>, else 404 (a path ending in / reads index.html). Every answer sets a cookie for its host, and
// http://liuliang.taobao.com/ redirects to /beta/home.html (the sign-in stands in as signed in);
// a file <data>/<host><path>.location redirects to the address it holds.
// Usage: stub-server <data folder> <port>; it prints "listening" once it answers.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly string data;
        int count;

        public Server(string data, int port)
        {
            this.data = data;
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new Server(args[0], int.Parse(args[1])).Start();
            Console.WriteLine("listening");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse rsp = context.Response;
            try
            {
                Uri url = new Uri(context.Request.RawUrl, UriKind.RelativeOrAbsolute);
                if (!url.IsAbsoluteUri) url = context.Request.Url;
                rsp.AppendHeader("Set-Cookie", string.Format("stub{0}={1}; Domain={2}; Path=/",
                    url.Host.Replace(".", ""), Interlocked.Increment(ref count), url.Host));
                if (url.Host == "liuliang.taobao.com" && url.AbsolutePath == "/")
                {
                    rsp.Redirect("http://liuliang.taobao.com/beta/home.html");
                    return;
                }
                string path = Path.Combine(data, url.Host + url.AbsolutePath);
                if (path.EndsWith("/")) path += "index.html";
                if (File.Exists(path + ".location"))
                {
                    rsp.Redirect(File.ReadAllText(path + ".location").Trim());
                    return;
                }
                string file = url.Query.Length > 0 && File.Exists(path + url.Query) ? path + url.Query : path;
                if (!File.Exists(file))
                {
                    rsp.StatusCode = 404;
                    return;
                }
                byte[] body = File.ReadAllBytes(file);
                rsp.ContentLength64 = body.Length;
                rsp.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                rsp.StatusCode = 500;
            }
            finally
            {
                rsp.Close();
            }
        }
    }
}
