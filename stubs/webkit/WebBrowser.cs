// Stand-in for the browser engine behind System.Windows.Forms.WebBrowser (Internet Explorer on
// Windows). Mono loads this assembly when MONO_BROWSER_ENGINE=webkit. It renders nothing: Go(url)
// fetches the page through the http_proxy (the stand-in server), follows redirects, keeps each
// Set-Cookie in the cookie file named by STUB_COOKIE_FILE (read by the wininet stand-in), and then
// raises LoadStarted, LoadCommited and LoadFinished with the final address on the UI thread.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        static readonly object fileLock = new object();

        public bool Load(IntPtr handle, int width, int height) { return true; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }

        public bool Initialized { get { return true; } }
        public IWindow Window { get { return null; } }
        /// <summary>
        /// A real engine gives the DOM of the loaded page here; this stub always gives null.
        /// </summary>
        public IDocument Document { get { return null; } }
        public bool Offline { get { return false; } set { } }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        /// <summary>
        /// A real engine keeps navigation history; this stub keeps none, so Back and Forward always
        /// fail.
        /// </summary>
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url) { Go(url, LoadFlags.None); }

        public void Go(string url, LoadFlags flags)
        {
            SynchronizationContext ui = SynchronizationContext.Current ?? new SynchronizationContext();
            ThreadPool.QueueUserWorkItem(delegate
            {
                string final = Fetch(url);
                ui.Post(delegate
                {
                    if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(final, ""));
                    if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(final));
                    if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(final));
                }, null);
            });
        }

        // Follows redirects by hand so that the cookie of every hop is kept; returns the final address.
        static string Fetch(string url)
        {
            for (int hop = 0; hop < 10; hop++)
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.AllowAutoRedirect = false;
                HttpWebResponse rsp;
                try { rsp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException ex) { rsp = ex.Response as HttpWebResponse; }
                if (rsp == null) return url;
                using (rsp)
                {
                    KeepCookies(req.RequestUri, rsp.Headers.GetValues("Set-Cookie"));
                    string location = rsp.Headers["Location"];
                    if ((int)rsp.StatusCode / 100 != 3 || location == null) return url;
                    url = new Uri(req.RequestUri, location).ToString();
                }
            }
            return url;
        }

        // The cookie file holds one "domain<TAB>name=value" line a cookie.
        static void KeepCookies(Uri uri, string[] headers)
        {
            string file = Environment.GetEnvironmentVariable("STUB_COOKIE_FILE");
            if (headers == null || string.IsNullOrEmpty(file)) return;
            lock (fileLock)
            {
                var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new System.Collections.Generic.List<string>();
                foreach (string header in headers)
                {
                    string[] parts = header.Split(';');
                    string pair = parts[0].Trim();
                    string domain = parts.Skip(1).Select(p => p.Trim())
                        .Where(p => p.StartsWith("domain=", StringComparison.OrdinalIgnoreCase))
                        .Select(p => p.Substring(7).TrimStart('.')).FirstOrDefault() ?? uri.Host;
                    string name = pair.Split('=')[0];
                    lines.RemoveAll(l => l.StartsWith(domain + "\t" + name + "="));
                    lines.Add(domain + "\t" + pair);
                }
                File.WriteAllLines(file, lines);
            }
        }
    }
}
