using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using quadabex;
using quadabex.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace liuliang.Tests
{
    /// <summary>
    /// What every test runs on: one UI thread with a message loop, a new database folder, and the
    /// stand-in server on a data folder the test writes, used as the program's proxy.
    /// </summary>
    public class Host : IDisposable
    {
        static Control ui;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "liuliang-" + Guid.NewGuid().ToString("N"));
        public readonly string Data;
        public readonly string Cookies;
        readonly Stubs.Server server;
        public Form1 Form;

        public Host()
        {
            if (ui == null)
            {
                // A control touched off the UI thread throws, instead of racing Mono's drawing code.
                Control.CheckForIllegalCrossThreadCalls = true;
                var ready = new ManualResetEvent(false);
                var t = new Thread(() => { ui = new Control(); ui.CreateControl(); ready.Set(); Application.Run(); });
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start();
                ready.WaitOne();
            }
            Data = Path.Combine(Dir, "www");
            Cookies = Path.Combine(Dir, "cookies.txt");
            Environment.SetEnvironmentVariable("STUB_COOKIE_FILE", Cookies);
            int port = FreePort();
            server = new Stubs.Server(Data, port);
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            SqlUtil.CheckDataBase(Path.Combine(Dir, "db"));
        }

        /// <summary>
        /// Opens the program's main window, as Program.Main does after CheckDataBase.
        /// </summary>
        public Form1 Open()
        {
            Form = Run(() => { var f = new Form1(); f.Show(); return f; });
            return Form;
        }

        public T Run<T>(Func<T> f)
        {
            return (T)ui.Invoke(f);
        }

        public void Run(Action a)
        {
            ui.Invoke(a);
        }

        /// <summary>
        /// Runs a on the UI thread; each modal window it opens (message box or dialog) is handed
        /// to onDialog, which must close it. Returns the texts of the message boxes.
        /// </summary>
        public List<string> WithDialogs(Action a, Action<Form> onDialog = null)
        {
            var texts = new List<string>();
            Run(() =>
            {
                var seen = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !seen.Add(f)) continue;
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            texts.Add(MessageText(f));
                            f.DialogResult = DialogResult.Yes;
                            f.Close();
                        }
                        else if (onDialog != null)
                        {
                            onDialog(f);
                        }
                    }
                };
                timer.Start();
                try { a(); } finally { timer.Stop(); }
            });
            return texts;
        }

        static string MessageText(Form box)
        {
            foreach (FieldInfo f in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.FieldType == typeof(string) && f.Name.Contains("text")) return (string)f.GetValue(box);
            }
            return box.Text;
        }

        /// <summary>
        /// A private field of the form (a control, mostly).
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public void Click(string button)
        {
            Run(() => Field<Button>(Form, button).PerformClick());
        }

        /// <summary>
        /// Writes a file of the stand-in server: host and path, as the address names them.
        /// </summary>
        public void Serve(string hostAndPath, string body, Encoding encoding = null)
        {
            string file = Path.Combine(Data, hostAndPath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, body, encoding ?? new UTF8Encoding(false));
        }

        public static void WaitFor(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            if (Form != null) Run(() => Form.Dispose());
            server.Stop();
        }
    }
}
