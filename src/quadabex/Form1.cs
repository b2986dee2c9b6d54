/*
 * Main window of a desktop tool that signs in to a Taobao page inside an embedded browser, copies
 * that session's cookies, and runs ProcessDataNewThread workers that fill the SQLite database
 * behind SqlUtil day by day. A finished sign-in in webBrowser1 builds the shared cookie container
 * and enables collection. PastData then works out which days and items still need fetching, and
 * the workers report progress back through events that are marshalled onto the UI thread. The
 * data-browse page in webBrowser2 calls getWinFormData with a command name and positional
 * arguments; most commands fill __name__ markers in an SQL template and return the result as JSON
 * text. ShopId, set from the shop drop-down, scopes collection, the item list and the tab checks,
 * while a background thread reads remote settings at start-up.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Timers;
using Newtonsoft.Json;
using ThreadToolkit;
using liuliang.Domain;
using quadabex.Util;
using System.Data.SQLite;
using HtmlAgilityPack;

using Timer = System.Timers.Timer;

namespace quadabex
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class Form1 : Form
    {
        /// <summary>
        /// Worker collection reused across runs: PastData stops it before creating new workers, and
        /// its AddTextEvent, subscribed once in the constructor, is how workers report finished
        /// units, errors and completion to the form.
        /// </summary>
        private ThreadCollection<ProcessDataNewThread> hl = new ThreadCollection<ProcessDataNewThread>();

        /// <summary>
        /// Cookie container built from the signed-in browser session in SetLiuLiang; it stays null
        /// until the sign-in home page has loaded, which is why btnStart starts disabled. PastData
        /// hands it to the workers it creates.
        /// </summary>
        private System.Net.CookieContainer allCookie;

        //当前门店编号
        int ShopId = 1;

        /// <summary>
        /// Builds the window in a fixed order: the user-agent change is made before
        /// InitializeComponent creates the browser controls, and RefeshShop must follow
        /// InitializeComponent because it fills cbShop, whose selection sets ShopId. The progress
        /// event is subscribed only here, so repeated collection runs never add a second handler.
        /// </summary>
        public Form1()
        {
            FullWebBrowserCookie.ChangeUserAgent("User-Agent: Mozilla/4.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/4.0)");
            InitializeComponent();

            // ObjectForScripting needs the class to be COM-visible, as the attribute above makes
            // it. Only the data-browse page in webBrowser2 reaches public members such as
            // getWinFormData through window.external; the sign-in browser shows outside pages and
            // gets no scripting object.
            webBrowser2.ObjectForScripting = this;
            // The small search browser loads full site pages out of sight; suppressing script
            // errors keeps their error dialogs from popping up while it navigates.
            webBrowser100.ScriptErrorsSuppressed = true;
            resetHeight();
            RefeshShop();

            hl.AddTextEvent += hl_AddTextEvent;

            
            // The remote start-up check runs on its own thread so the window appears without
            // waiting on the network, and IsBackground lets the process end even if a request is
            // still pending.
            Thread s = new Thread(this.checkUpdateLoad);
            s.IsBackground = true;
            s.Start();
        }

        /// <summary>
        /// Reads a settings XML from a remote server and acts on each child of GetSoftResult in
        /// turn. Every flag is compared with the exact text True, so true or TRUE count as off. Any
        /// exception, from a network error, a missing node or a bad cast, is swallowed by the empty
        /// catch, leaving the links hidden and the program running.
        /// </summary>
        public void checkUpdateLoad()
        {
             try
            {

                //检查程序对 网站的可用性，可用进行更新，不可用 自动退出
                WebRequest request1 = WebRequest.Create("http://update.example/GetSoftList/liuliang.aspx");
                // Only the success of this request matters; its stream is never read, but a
                // failure here jumps to the catch and skips every XML step.
                WebResponse webResponse1 = request1.GetResponse();
                Stream Sstream = webResponse1.GetResponseStream();

                WebRequest request = WebRequest.Create("http://update.example/GetSoftListXML/liuliang.xml");
                WebResponse webResponse = request.GetResponse();
                Stream stream = webResponse.GetResponseStream();
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(stream);
                //选择GetSoftResult所有子节点
                var nl = xmlDoc.SelectSingleNode("GetSoftResult").ChildNodes;

                if (nl != null)
                {
                    foreach (System.Xml.XmlNode nd in nl)
                    {

                        // The cast throws for a child that is not an element, such as a comment or
                        // text node, and the catch then ends the whole check.
                        System.Xml.XmlElement xe = (System.Xml.XmlElement)nd;

                        //获得节点下的所有子节点
                        //注意这里要把大小区分开。
                        
                        string IsShowMsg = Convert.ToString(xe.SelectSingleNode("IsShowMsg").InnerText);
                        string Msg = Convert.ToString(xe.SelectSingleNode("Msg").InnerText);
                        string IsOpenUrl = Convert.ToString(xe.SelectSingleNode("IsOpenUrl").InnerText);
                        string OpenUrl = Convert.ToString(xe.SelectSingleNode("OpenUrl").InnerText);
                        string IsRun = Convert.ToString(xe.SelectSingleNode("IsRun").InnerText);
                       
                        // These five values go into fields rather than locals because the link
                        // labels and their click handlers read them later on the UI thread; when
                        // several children exist, the last one read wins.
                        IsShowAd = Convert.ToString(xe.SelectSingleNode("IsShowAd").InnerText);
                        WebTitle1= Convert.ToString(xe.SelectSingleNode("WebTitle1").InnerText);
                        WebUrl1 = Convert.ToString(xe.SelectSingleNode("WebUrl1").InnerText);
                        WebTitle2 = Convert.ToString(xe.SelectSingleNode("WebTitle2").InnerText);
                        WebUrl2 = Convert.ToString(xe.SelectSingleNode("WebUrl2").InnerText);


                        // Invoke blocks this thread until the message box is closed, so the later
                        // steps for the same node wait for the user.
                        if (IsShowMsg == "True")
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)(() => { MessageBox.Show(Msg); }));
                            }
                        }
                        if (IsOpenUrl == "True")
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)(() => { OpenInBrowser(OpenUrl); }));
                            }
                        }
                        // Any value other than True ends the process through Environment.Exit on
                        // the UI thread, and the return stops processing further nodes whether or
                        // not the exit was invoked.
                        if (IsRun != "True")
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)(() => { Environment.Exit(0); }));
                            }
                            return;
                        }
                        if (IsShowAd == "True")
                        {
                            if (this.InvokeRequired)
                            {
                                // Only the link texts are set here; the URLs stay in WebUrl1 and
                                // WebUrl2 until a label is clicked.
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    linkLabel1.Visible = true;
                                    linkLabel1.Text = WebTitle1;

                                    linkLabel2.Visible = true;
                                    linkLabel2.Text = WebTitle2;

                                }));

                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
          
        }



        /// <summary>
        /// Last status text from the search model; search_AddTextEvent writes it and the getlbmsg
        /// command returns it, so the page can poll a search it started. Being static, it is shared
        /// by every Form1 instance.
        /// </summary>
        public static string searchMsg = "";
        /// <summary>
        /// Filled by checkUpdateLoad; until that succeeds the titles and URLs are empty, the link
        /// labels stay hidden, and OpenInBrowser rejects the empty URLs.
        /// </summary>
        string IsShowAd = "";
        string WebTitle1 = "";
        string WebUrl1 = "";
        string WebTitle2 = "";
        string WebUrl2 = "";


        /// <summary>
        /// Turns the embedded browser's session into cookies for the workers, then unlocks
        /// collection. The cookie string is split at ';' because, passed whole, SetCookies would
        /// read every pair after the first as attributes of the first cookie instead of separate
        /// cookies.
        /// </summary>
        public void SetLiuLiang()
        {
            //获得淘宝cookie
            string[] cookie = FullWebBrowserCookie.GetCookieInternal(new Uri("http://liuliang.taobao.com/find.html"), false).Split(';');

            // A new container replaces the previous one each time sign-in completes; workers
            // already running keep the reference they were given.
            allCookie = new CookieContainer();
            // Raises the per-domain limit above the default of 20, so the container keeps up to 50
            // cookies for this host before evicting any.
            allCookie.PerDomainCapacity = 50;
            foreach (var item in cookie)
            {
                allCookie.SetCookies(new Uri("http://liuliang.taobao.com"), item);
            }
            // This method and the empty-item path in PastData are the only places that turn the
            // start button on.
            btnStart.Enabled = true;
            lb_msg.Text = "获得授权成功，点击“开始采集”按钮开始采集";
        }

        #region 系统方法
        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="threadNum"></param>
        void hl_AddTextEvent(string msg, MsgType type, int threadNum)
        {

            // Raised on worker threads, so each branch marshals its UI changes through Invoke,
            // which also makes the worker wait until the update is done. A message type other than
            // the four handled here is ignored.
            if (type == MsgType.finishOne)
            {
                Action ac = () =>
                {
                    lb_msg.Text = msg;

                    richTextBox1.AppendText(string.Format("{0} {1}完成\r\n", DateTime.Now.ToString("HH:mm:ss"), msg));
                    // Each finished unit adds progressBar1.Step, which is 1, matching the per-unit
                    // counts PastData put into Maximum.
                    progressBar1.PerformStep();
                };

                this.Invoke(ac);
            }
            //全部的完成
            else if (type == MsgType.finish)
            {
                Action ac = () =>
                {
                    lb_msg.Text = "数据抓取完成";
                    // Re-enables the sign-in button rather than btnStart, so another run needs the
                    // sign-in home page to load again before collection can restart.
                    btnGetData.Enabled = true;
                };

                this.Invoke(ac);
            }
            //错误信息
            else if (type == MsgType.error || type == MsgType.msg)
            {
                Action ac = () =>
                {
                    // Errors and plain messages use the same time-stamped log format as finished
                    // units.
                    richTextBox1.AppendText(string.Format("{0} {1}完成\r\n", DateTime.Now.ToString("HH:mm:ss"), msg));
                    lb_msg.Text = msg;
                };
                // Invoked through the form, as above: richTextBox1 sits on the log tab and has no
                // handle until that tab is shown, and Mono then runs its Invoke on the calling
                // worker thread.
                this.Invoke(ac);

            }
        }

        #endregion

        /// <summary>
        /// 抓取数据
        /// </summary>
        public void PastData()
        {
            // Works out which days to fetch and starts the workers; it runs on the UI thread and
            // returns as soon as they are started. Two date sets are built, a per-item start day
            // in dic and a shared queue of days in qd, and both go to the workers.
            lb_msg.Text = "开始采集...";

            hl.Clear();


            //要采集的时间点
            Queue<DateTime> qd = new Queue<DateTime>();


            //得到最新的时间 以及商品信息
            string sql = "select a.ItemId,max(theday) D from TbItem a left join guide_top_pc b on a.ItemId = b.ItemId where a.ShopId = @p0 group by a.ItemId";
            // The left join keeps items that have never been collected, with D as NULL for them;
            // ShopId goes in as a parameter, so only the current shop's items count.
            DataTable ibd = SqlUtil.ExcuteData(sql, ShopId);

            // With no items there is nothing to fetch, and the start button, disabled by the
            // click, is turned back on.
            if (ibd.Rows.Count == 0)
            {
                FormUtil.ErrorMsg("请先设置门店商品");
                btnStart.Enabled = true;
                return;
            }


            DateTime current = DateTime.Now.Date;
            // One calendar month back is both the earliest allowed start day and the default for
            // items without usable history.
            DateTime minDay = current.AddMonths(-1);

            //生成商品id D key一致
            //key ibd的itemid value末次日期
            Dictionary<string, DateTime> dic = new Dictionary<string, DateTime>();
            foreach (DataRow item in ibd.Rows)
            {
                // Example: without forcing, an item last stored ten days ago starts from that day
                // itself, while one last stored forty days ago, or never stored, starts one month
                // back. Checking the box puts every item at one month back.
                if (cb30day.Checked
                    || item["D"] == DBNull.Value
                    || DateTime.Parse(item["D"].ToString()) < minDay)
                {
                    // Add throws on a repeated ItemId; the group by in the query yields each item
                    // once.
                    dic.Add(item["ItemId"].ToString(), minDay);
                }
                else
                {
                    dic.Add(item["ItemId"].ToString(), DateTime.Parse(item["D"].ToString()));
                }
            }

            //如果未强制最近30天
            if (!cb30day.Checked)
            {
                //检查抓取过的最新一天采集时间点
                string lastDate = SqlUtil.ExecuteScalar("select max(theDate) from Src_info");
                // Without forcing, the day queue starts the day after the newest day in Src_info,
                // so days already collected are not queued again; an empty table keeps the
                // one-month start.
                if (!string.IsNullOrEmpty(lastDate))
                {
                    current = DateTime.Parse(lastDate);
                    // Example: if the newest stored day is three days ago, the queue runs from two
                    // days ago through yesterday, two days in all; if it is yesterday or later,
                    // the queue is empty.
                    minDay = current.AddDays(1);
                }
            }



            //循环增加到截止时间
            DateTime tdeDate = DateTime.Now.AddDays(-1).Date;
            // Today is never queued; the last queued day is yesterday, the same tdeDate given to
            // the workers.
            while (minDay <= tdeDate)
            {
                qd.Enqueue(minDay);
                minDay = minDay.AddDays(1);
            }

            // Each queued day counts three progress steps and each item one, e.g. two days and
            // five items give a maximum of 11, and each finishOne event moves one step.
            progressBar1.Maximum = qd.Count * 3 + dic.Count;
            progressBar1.Value = 0;

            // Running workers are stopped before new ones are created. The values after the type
            // are handed to the new ProcessDataNewThread objects, among them the end day, the
            // per-item start days, the session cookies, the shop, the day queue and the collection
            // itself, so workers can raise its events. ShopId is copied as an int, so changing
            // shop during a run leaves the run unchanged.
            hl.Stop();
            hl.CreateObject(typeof(ProcessDataNewThread),
                            1,
                            tdeDate,
                            dic,
                            allCookie,
                            ShopId,
                            qd,
                            1000,
                            hl);
            hl.Start();

        }

        /// <summary>
        /// 刷新门店列表
        /// </summary>
        public void RefeshShop()
        {
            // Reloads the drop-down from the shop table; selecting the first entry raises
            // cbShop_SelectedIndexChanged, which is what sets ShopId. With no shops nothing is
            // selected and ShopId keeps its previous value, 1 at start.
            cbShop.Items.Clear();
            string sql = "select id,shopName from shop";
            var lssh = SqlUtil.ExecuteList<Shop>(sql);
            cbShop.Items.AddRange(lssh.ToArray());

            if (cbShop.Items.Count > 0)
            {
                cbShop.SelectedIndex = 0;
            }
        }

        private void btnGetData_Click(object sender, EventArgs e)
        {

            // Loads the sign-in page; webBrowser1_DocumentCompleted watches for the home page that
            // follows a successful sign-in. This button stays off until a collection run reports
            // finish.
            webBrowser1.Navigate("http://liuliang.taobao.com/");
            btnGetData.Enabled = false;
            lb_msg.Text = "请输入淘宝账号登录";

        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            resetHeight();
        }

        /// <summary>
        /// Sizes the two bottom-docked controls from the form height, e.g. a height of 700 gives
        /// the log box 560 and the sign-in browser 540. It runs from the constructor and on every
        /// resize.
        /// </summary>
        public void resetHeight()
        {
            richTextBox1.Height = this.Height - 140;
            webBrowser1.Height = this.Height - 160;
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the message loop of the whole application, so any other open form closes with
            // the main window.
            Application.Exit();
        }

        #region 接口

        /// <summary>
        /// 供winform窗口调用数据的统一接口
        /// </summary>
        /// <param name="cmd">表示请求的方法</param>
        /// <param name="objs">表示参数</param>
        /// <example>
        /// 当cmd=guide_top_data时，参数为"动作类型"+"商品id"+"统计类型(uv,alipayNum等)"
        /// </example>
        /// <returns></returns>
        public string getWinFormData(string cmd, params object[] objs)
        {
            // Commands are matched by exact, case-sensitive name in this order. An unknown name
            // returns cmd= followed by the name instead of throwing, so the page can see which
            // command was not recognised. Arguments come straight from page script, and each
            // handler reads them by position.
            if (cmd == "guide_top_data")
            {
                return guide_top_data(objs);
            }
            if (cmd == "deal_top_data")
            {
                return deal_top_data(objs);
            }
            if (cmd == "deal_guide_top_data")
            {
                return deal_guide_top_data(objs);
            }
            if (cmd == "deal_guide_top_data_count")
            {
                return deal_guide_top_data_count(objs);
            }
            if (cmd == "TbItemList")
            {
                return TbItemList(objs);
            }
            if (cmd == "charsdata1")
            {
                return charsdata1(objs);
            }
            if (cmd == "Listdata1")
            {
                return Listdata1(objs);
            }
            if (cmd == "charsdata2")
            {
                return charsdata2(objs);
            }
            if (cmd == "getgoodsInfo")
            {
                return getgoodsInfo(objs);
            }
            if (cmd == "getgoodsInfoCount")
            {
                return getgoodsInfoCount(objs);
            }
            if (cmd == "getgoodsInfoCount1")
            {
                return getgoodsInfoCount1(objs);
            }
            if (cmd == "add_guide_top_data_count")
            {
                return add_guide_top_data_count(objs);
            }
            if (cmd == "add_guide_top_data")
            {
                return add_guide_top_data(objs);
            }
            if (cmd == "AddKeywordsAttention")
            {
                return AddKeywordsAttention(objs);
            }
            if (cmd == "AddKeywordsAttention1111")
            {
                // This command name runs the unfollow handler, not the follow one.
                return RemoveKeywordsAttention(objs);
            }
            if (cmd == "Listdata1save")
            {
                return Listdata1save(objs);
            }
            if (cmd == "btnSearch_Click")
            {
                // The search only starts here and runs after webBrowser100 loads, so the page gets
                // this fixed reply at once and polls getlbmsg for progress.
                btnSearch_Click(objs);
                return "正在执行";
            }
            if (cmd == "getlbmsg")
            {
                return searchMsg;
            }
            if (cmd == "GetEndDate")
            {
                // An exception from fetching or parsing the page passes up to the calling script;
                // a page without an end marker gives an empty string.
                var dt= GetEndDate(objs);
                if (dt.HasValue)
                {
                    return dt.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    return "";
                }
            }

            return "cmd=" + cmd;
        }

        //取消登录
        private void btnClearIE_Click(object sender, EventArgs e)
        {
            // The window title asks users to press this button when the sign-in page keeps
            // reloading.
            ClearCache.DelCacheAll();
        }

        public string HttpGet(string url)
        {
            // Fetches a page with a fixed browser user agent and no cookies, and decodes the body
            // as GBK whatever charset the server declares. The response is disposed once reading
            // ends; network errors are not caught here.
            HttpWebRequest WReq = (HttpWebRequest)WebRequest.Create(url);
            WReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322)";
            WReq.Method = "GET";
            using (WebResponse WResp = WReq.GetResponse())
            {
                return new StreamReader(WResp.GetResponseStream(), Encoding.GetEncoding("GBK")).ReadToEnd();
            }
        }

        /// <summary>
        /// 获取宝贝的下架时间
        /// </summary>
        /// <param name="objs">0为商品的id</param>
        public DateTime? GetEndDate(params object[] objs)
        {
            // objs[0] must convert to a long, or Convert throws before any request is made.
            long itemId = Convert.ToInt64(objs[0].ToString());

            string url = "http://detail.taobao.com/item.htm?id=" + itemId;

            string result = HttpGet(url);

            // The end time is read after the first ends= marker in the page text; a marker at
            // position 0 counts as none. The next ten characters must be the digits of a seconds
            // count: with fewer than ten left Substring throws, and a non-digit makes Parse throw.
            int index = result.IndexOf("ends=");
            if (index > 0)
            {
                string n = result.Substring(index + 5, 10);
                DateTime dDate = ConvertIntDateTime(double.Parse(n));

                return dDate;
            }
            else
            {
                return null;
            }
        }

        /// <summary>   
        /// 将Unix时间戳转换为DateTime类型时间   
        /// </summary>   
        /// <param name="d">double 型数字</param>   
        /// <returns></returns>   
        public System.DateTime ConvertIntDateTime(double d)
        {
            // Adds d seconds to the Unix epoch moved into local time; ToLocalTime treats the
            // unspecified-kind epoch as UTC, so the offset used is the one in force at the epoch.
            // For example, 86400 gives one day after that local epoch. The MinValue start is
            // overwritten before use.
            System.DateTime time = System.DateTime.MinValue;
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            time = startTime.AddSeconds(d);
            return time;
        }

        #endregion
        //查询
        #region  参数名
        /// <summary>
        /// 获得推广统计数据(guide_top_data)
        /// </summary>
        /// <param name="objs">
        /// 0为动作类型（mobile或其他）
        /// 1为商品的id
        /// 2为希望统计的列名
        /// 3为需要的初始数量
        /// </param>
        /// <example>
        /// select keyword,sum(uv) as jjj from [guide_top_mobile] where ItemId=39211041324 group by keyword order by jjj desc LIMIT 15
        /// </example>
        /// <returns></returns>
        private string guide_top_data(params object[] objs)
        {
            // Arguments: 0 picks the mobile table only when it is exactly mobile, 1 is the item
            // id, 2 the column to sum, 3 the row limit, 4 and 5 the begin and end days. With too
            // few arguments the page gets -999999 instead of JSON.
            if (objs.Length < 4)
            {
                return "-999999";
            }
            // The upper bound is the end day plus one, made with SQLite date() and a '1 day'
            // modifier built by concatenation, so rows stamped with a time during the end day
            // still fall inside BETWEEN; the other queries below use the same bound.
            string sql = @"select keyword,sum(__sum__) as jjj from [__table__]  where theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and ItemId=__ItemId__ group by  keyword  order by jjj desc limit __limit__";
            // Each marker goes through a helper: numbers through SqlNumber, where anything
            // non-numeric becomes 0 and a limit of 0 returns no rows; the summed column through
            // SqlName; and day text through SqlText, which is only meant for the quotes already in
            // the template.
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__table__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__sum__", SqlName(objs[2].ToString()))
                .Replace("__limit__", SqlNumber(objs[3]))
                .Replace("__beginTime__", SqlText(objs[4]))
                .Replace("__endTime__", SqlText(objs[5]))
                ), true).ToString();
            return result;
        }
        /// <summary>
        /// 获得推广统计数据(guide_top_data)(有排序)
        /// </summary>
        /// <param name="objs">
        /// 0为动作类型（mobile或其他）
        /// 1为商品的id
        /// 2为需要的数量
        /// 3为开始时间
        /// 4为结束时间
        /// </param>
        /// <example>
        /// select keyword,sum(alipayNum) as jjj2 from [guide_top_pc] where ItemId=39210441959 group by keyword order by jjj2 desc limit 15
        /// </example>
        /// <returns></returns>
        private string deal_top_data(params object[] objs)
        {
            // Only rows with alipayNum above zero are summed, so keywords without a deal in the
            // range are left out; ties in the first sum fall to the second and then the third.
            // Position 2 is the limit and 3 and 4 the days.
            if (objs.Length < 3)
            {
                return "-999999";
            }
            string sql = @"select keyword,sum(roc) as jjj1,sum(alipayNum) as jjj2,sum(num) as jjj3 from [__table__]  where theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and ItemId=__ItemId__ and alipayNum>0 group by  keyword  order by jjj1 desc,jjj2 desc,jjj3 desc limit __limit__";
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__table__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__limit__", SqlNumber(objs[2]))
                .Replace("__beginTime__", SqlText(objs[3]))
                .Replace("__endTime__", SqlText(objs[4]))
                ), true).ToString();
            return result;

        }

        /// <summary>
        /// 获得推广统计数据(guide_top_data)并进行分页显示(指定时间)
        /// </summary>
        /// <param name="objs">
        /// 0为动作类型（mobile或其他）
        /// 1为商品的id
        /// 2为每页数量
        /// 3为查询的第几页
        /// 4为开始时间
        /// 5为结束时间
        /// 6为排序
        /// 7为是否只看关注
        /// </param>
        /// <example>
        /// select * from
        ///     (
        ///         select a.keyword,a.iuv as guide_top_num,a.roc
        ///             ,a.click,b.alipayNum,b.num,a.impression from (
        ///                 select keyword,sum(iuv) as iuv ,sum(roc) as roc, sum(click) as click ,sum(impression) as impression 
        ///                 from [guide_top_mobile] group by  keyword  order by iuv desc limit 100 ) 
        ///             as a left join [deal_top_mobile] as b on a.keyword=b.keyword 
        ///     )
        /// as c where c.iuv&lt;100  order by c.iuv desc limit 0,15;
        /// </example>
        /// <returns></returns>
        private string deal_guide_top_data(params object[] objs)
        {
            // Returns one page of keywords present in both the traffic and the deal tables.
            // Positions 2 and 3 are page size and page number, 4 and 5 the day range, 6 an
            // optional order clause and 7 the focus switch.
            if (objs.Length < 3)
            {
                return "-999999";
            }

            // The inner join keeps only keywords that appear in both the traffic table and the
            // deal table for the range. The focus filter runs before the limit, so asking for
            // focused keywords gives full pages of them.
            string sql = @"
select * from (
    select 
    	--关键词
    	a.keyword,
--是否关注
(select isfocus from tblFocusOnKeyWords where keyword=a.keyword and dataType=__table3__ and itemId=__ItemId__) as isfocus,
    	--引入访客数
    	a.iuv,
    	--点击量
    	a.click,
    	--展现量
    	a.impression,
    	--转化率
    	b.roc,
    	--成交用户数
    	b.alipayNum,
    	--成交件数
    	b.num,
            --点击量/展现量=点击率
       ROUND( (click/(impression + 0.0))*100,2 )as clickRate,
            --成交用户数/访客数=转化率
       ROUND( (alipayNum/(iuv + 0.0))*100,2 )as ConversionRate 
    from ( 
        select 
            keyword,sum(iuv)as iuv ,sum(click)as click ,sum(impression) as impression 
        from [__table1__]  
        where  theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and  ItemId=__ItemId__
        group by  keyword  order by impression desc   
    )a inner join (
        select 
            keyword,sum(roc) as roc,sum(alipayNum) as alipayNum,sum(num) as num 
        from [__table2__]  
        where  theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and  ItemId=__ItemId__
        group by  keyword  order by roc desc,alipayNum desc,num desc
    )b 
    on a.keyword=b.keyword where __where__ __orderby__
    limit __minSize__,__maxSize__
)
";
            // Sizes and page numbers of zero or less fall back to 15 and 1; Convert throws on text
            // that is not an integer.
            int pageSize = Convert.ToInt32(objs[2].ToString());
            if (pageSize <= 0)
            {
                pageSize = 15;
            }

            int pageNumber = Convert.ToInt32(objs[3].ToString());
            if (pageNumber <= 0)
            {
                pageNumber = 1;
            }

            // The offset is (page - 1) times the size, e.g. page 3 with size 15 gives 30, so limit
            // 30,15 returns rows 31 to 45; page 1 gives 0 either way.
            string offset = "";
            if (pageNumber == 1)
            {
                offset = "0";
            }
            else
            {
                offset = ((pageNumber - 1) * pageSize).ToString();
            }

            // __table3__ maps mobile to dataType 2 and anything else to 1, while the follow
            // handlers map pc to 1 and anything else to 2, so the two agree only for pc and
            // mobile. An empty order argument adds no ORDER BY; otherwise SqlName keeps text such
            // as iuv desc intact. A focus value of exactly 1 keeps only focused rows; anything
            // else keeps all.
            sql = sql.Replace("__table1__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                     .Replace("__table2__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                     .Replace("__table3__", (objs[0].ToString() == "mobile" ? "2" : "1"))
                     .Replace("__ItemId__", SqlNumber(objs[1]))
                     .Replace("__minSize__", offset)
                     .Replace("__maxSize__", pageSize.ToString())
                     .Replace("__beginTime__", SqlText(objs[4]))
                     .Replace("__endTime__", SqlText(objs[5]))
                     .Replace("__orderby__", objs[6].ToString().Trim() == "" ? " " : "order by " + SqlName(objs[6].ToString().Trim()))
                     .Replace("__where__", objs[7].ToString() == "1" ? "isfocus=1" : " 1=1 ");



            // clickRate and ConversionRate are percentages rounded to two places; adding 0.0 in
            // the SQL forces real division, e.g. 3 clicks on 200 impressions give 1.5, and a zero
            // divisor gives NULL.
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql), true).ToString();
            return result;
        }

        /// <summary>
        /// 获取推广统计的总记录数，以便分页(有查询条件)
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string deal_guide_top_data_count(params object[] objs)
        {
            // Counts the rows the page query could return for the same item, range and focus
            // switch, so the page can work out how many pages exist. Here the day range is at
            // positions 2 and 3 and the focus switch at 4, not where the page query reads them.
            if (objs.Length < 2)
            {
                return "-999999";
            }

            string sql = @"
select count(1) as cou from (
                select 
--是否关注
(select isfocus from tblFocusOnKeyWords where keyword=a.keyword and dataType=__table3__ and itemId=__ItemId__) as isfocus,*
                from ( 
                    select 
                        keyword
                    from __table1__  
                    where  theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and   ItemId=__ItemId__
                    group by  keyword  
                )a inner join (
                    select 
                        keyword
                    from __table2__  
                    where    theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and  ItemId=__ItemId__
                    group by  keyword  
                )b 
                on a.keyword=b.keyword
) where __where__
            ";

            sql = sql.Replace("__table1__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                     .Replace("__table2__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                     .Replace("__table3__", (objs[0].ToString() == "mobile" ? "2" : "1"))
                     .Replace("__ItemId__", SqlNumber(objs[1]))
                     .Replace("__beginTime__", SqlText(objs[2]))
                     .Replace("__endTime__", SqlText(objs[3]))
                     .Replace("__where__", objs[4].ToString() == "1" ? "isfocus=1" : " 1=1 ");

            // The single returned row carries the total in its cou column.
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql), true).ToString();
            return result;
        }

        /// <summary>
        /// 获得推广统计数据(guide_top_data)并分页
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string add_guide_top_data(params object[] objs)
        {
            // Pages the per-day rows of guide_top_all for one item and one data type. The day
            // range is at positions 2 and 3 and the page size and number at 4 and 5, with the same
            // defaults and offset rule as deal_guide_top_data.
            if (objs.Length < 3)
            {
                return "-999999";
            }

            // Week is SQLite's weekday number, 0 for Sunday through 6 for Saturday, and theday1 is
            // the following day.
            string sql = @"

SELECT [id]
		,date(theday,(0)||' day') as theday
        ,date(theday,(1)||' day') as theday1
		,strftime('%w',theday) as Week
		,[ItemId]
		,[roc]
		,[uv]
            --访客数/展现量=点击率
      , ROUND( (uv/(impression + 0.0))*100,2 )as clickRate
            --成交用户数/访客数=转化率
       ,ROUND( (alipayNum/(uv + 0.0))*100,2 )as ConversionRate
		,[alipayNum]
		,[num]
		,[impression]
		,[dataType]
		,[SingleRow]
		,[SingleRowDes]
		,[actualCompletion]
		,[UnderDay]
	FROM [guide_top_all] where datatype=__datatype__ and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and  ItemId=__ItemId__ 
    limit __minSize__,__maxSize__
";
            int pageSize = Convert.ToInt32(objs[4].ToString());
            if (pageSize <= 0)
            {
                pageSize = 15;
            }

            int pageNumber = Convert.ToInt32(objs[5].ToString());
            if (pageNumber <= 0)
            {
                pageNumber = 1;
            }

            string offset = "";
            if (pageNumber == 1)
            {
                offset = "0";
            }
            else
            {
                offset = ((pageNumber - 1) * pageSize).ToString();
            }

            // The extra SingleRowDes argument is a column name handed to Utility.DataTableToJson
            // along with the table.
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                 .Replace("__datatype__", (objs[0].ToString() == "mobile" ? "2" : "1"))
                 .Replace("__ItemId__", SqlNumber(objs[1]))
                 .Replace("__beginTime__", SqlText(objs[2]))
                 .Replace("__endTime__", SqlText(objs[3]))
                 .Replace("__minSize__", offset)
                 .Replace("__maxSize__", pageSize.ToString())
                ), true, "SingleRowDes").ToString();
            return result;
        }

        /// <summary>
        /// 获取推广统计的总记录数，以便分页
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string add_guide_top_data_count(params object[] objs)
        {
            // Counts the rows add_guide_top_data pages through, reading type, item and range from
            // the same positions.
            if (objs.Length < 2)
            {
                return "-999999";
            }

            string sql = @"
                select count(1) as cou FROM [guide_top_all] where datatype=__datatype__ and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') and  ItemId=__ItemId__
            ";


            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__datatype__", (objs[0].ToString() == "mobile" ? "2" : "1"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__beginTime__", SqlText(objs[2]))
                .Replace("__endTime__", SqlText(objs[3]))
                ), true).ToString();
            return result;
        }


        /// <summary>
        /// 查询宝贝信息
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string getgoodsInfo(params object[] objs)
        {
            // Returns name, picture and shop of one item; an id that does not parse is replaced by
            // 0.
            string sql = @"
select Name,Pic,ShopId from TbItem where ItemId=__ItemId__
            ";


            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__ItemId__", SqlNumber(objs[0]))
                ), true).ToString();
            return result;
        }

        /// <summary>
        /// 查询宝贝统计信息
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string getgoodsInfoCount(params object[] objs)
        {
            // Builds three summary rows for one item over the range, pc with dataType 1, mobile
            // with dataType 2 and all rows of any type, ordered in that sequence by the orederby
            // constant. Without a group by each part yields a row even when no data exists, with
            // NULL sums. The conversion rate is computed from the sums in the outer query.
            string sql = @" 
 select *,
        --成交用户数/访客数=转化率
       ROUND( (alipayNum/(uv + 0.0))*100,2 )as ConversionRate 
from (
--查询pc统计信息
 select  ('pc') as tableName,(1) as orederby,
        --商品编号
        ItemId,
        --引导访客数
        sum(uv)as uv,
        --引导成交用户数
        sum(alipayNum)as alipayNum ,
        --引导成交件数
        sum(num)as num,
        --展现量 （-1，为无数据）
        sum(impression)as impression
        from [guide_top_all]  
        where  
            -- 商品编号 
            ItemId=__ItemId__ and dataType=1
            --结束时间必须加一天
            and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            
            UNION  

            --查询手机统计信息
            select ('mobile') as tableName,(2) as orederby,
        --商品编号
        ItemId,
        --引导访客数
        sum(uv)as uv,
        --引导成交用户数
        sum(alipayNum)as alipayNum ,
        --引导成交件数
        sum(num)as num,
        --展现量 （-1，为无数据）
        sum(impression)as impression
        from [guide_top_all]  
        where  
            -- 商品编号 
            ItemId=__ItemId__ and dataType=2
            --结束时间必须加一天
            and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 

            UNION  

            --查询所以的统计信息
            select ('all') as tableName,(3) as orederby,
        --商品编号
        ItemId,
        --引导访客数
        sum(uv)as uv,
        --引导成交用户数
        sum(alipayNum)as alipayNum ,
        --引导成交件数
        sum(num)as num,
        --展现量 （-1，为无数据）
        sum(impression)as impression
        from [guide_top_all]  
        where  
            -- 商品编号 
            ItemId=__ItemId__ 
            --结束时间必须加一天
            and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            ) 
        --排序，先pc后手机再全部
        order by orederby asc
            ";
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__ItemId__", SqlNumber(objs[0]))
                .Replace("__beginTime__", SqlText(objs[1]))
                .Replace("__endTime__", SqlText(objs[2]))
                ), true).ToString();
            return result;
        }

        /// <summary>
        /// 获得推广统计数据(guide_top_data)的汇总
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string getgoodsInfoCount1(params object[] objs)
        {


            // Totals the same keyword-level join as deal_guide_top_data into one row for the
            // range, then derives rates from the totals, e.g. 50 clicks over 1,000 impressions
            // give a click rate of 5, not an average of per-keyword rates. Keywords missing from
            // either table are left out by the inner join.
            string sql = @" 
select 
    	--引入访客数
    	iuv,
    	--点击量
    	click,
    	--展现量
    	impression,
    	--成交用户数
    	alipayNum,
    	--成交件数
    	num,
            --点击量/展现量=点击率
       ROUND( (click/(impression + 0.0))*100,2 )as clickRate,
            --成交用户数/访客数=转化率
       ROUND( (alipayNum/(iuv + 0.0))*100,2 )as ConversionRate 
       from(
 select 
    	--引入访客数
    	sum(iuv)iuv,
    	--点击量
    	sum(click)click,
    	--展现量
    	sum(impression)impression,
    	--成交用户数
    	sum(alipayNum)alipayNum,
    	--成交件数
    	sum(num)num
from (
    select 
    	--关键词
    	a.keyword,
    	--引入访客数
    	a.iuv,
    	--点击量
    	a.click,
    	--展现量
    	a.impression,
    	--转化率
    	b.roc,
    	--成交用户数
    	b.alipayNum,
    	--成交件数
    	b.num
    from ( 
        select 
            keyword,sum(iuv)as iuv ,sum(click)as click ,sum(impression) as impression 
        from [__table1__]  
        where ItemId=__ItemId__ 
        and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day')
        group by  keyword  order by impression desc   
    )a inner join (
        select 
            keyword,sum(roc) as roc,sum(alipayNum) as alipayNum,sum(num) as num 
        from [__table2__]  
        where ItemId=__ItemId__ 
        and theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day')
        group by  keyword  order by roc desc,alipayNum desc,num desc
    )b 
    on a.keyword=b.keyword     
            ) 
)
            ";

            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__table1__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                .Replace("__table2__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__beginTime__", SqlText(objs[2]))
                .Replace("__endTime__", SqlText(objs[3]))
                ), true).ToString();
            return result;
        }

        /// <summary>
        /// 关注关键词
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string AddKeywordsAttention(params object[] objs)
        {
            // Arguments: 0 the data type, where exactly pc maps to 1 and anything else to 2; 1 the
            // item id; 2 a URL-encoded list of keywords separated by ▣; 3 the focus value stored
            // with each keyword.
            if (objs.Length < 2)
            {
                return "-999999";
            }
            string dataType = (objs[0].ToString() == "pc" ? "1" : "2");
            string itemId = objs[1].ToString();
            //keywords  (靛蓝裙子连衣裙欧洲站口服液▣px夏▣欧珠宝饰品四石)
            string keywords = HttpUtility.UrlDecode(objs[2].ToString());
            string isFocus = objs[3].ToString();

            // The split keeps empty pieces, so two adjacent separators store an empty keyword.
            if (!string.IsNullOrEmpty(keywords))
            {
                string[] keywordList = keywords.Split(new char[] { '▣' });
                foreach (string keyword in keywordList)
                {
                    string sql = @"
insert into tblFocusOnKeyWords(addTime,itemId,keyword,isfocus,dataType) values('__datetime__',@p0,@p1,@p2,@p3); select 1;
            ";
                    // Each keyword is a separate insert. The time stamp is written into the text,
                    // while the other values go in as @p0 to @p3 in the order of the arguments
                    // after the SQL; a non-numeric id, focus or type makes Convert throw before
                    // that insert.
                    SqlUtil.ExecuteScalar(sql.Replace("__datetime__", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                        Convert.ToInt64(itemId), keyword, Convert.ToInt32(isFocus), Convert.ToInt32(dataType));
                }
            }

            return "";
        }

        /// <summary>
        /// 取消关注关键词
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string RemoveKeywordsAttention(params object[] objs)
        {
            // Deletes every row for each keyword with the same item and data type, so all repeated
            // follows of one keyword go at once; the type mapping matches AddKeywordsAttention.
            if (objs.Length < 2)
            {
                return "-999999";
            }
            string dataType = (objs[0].ToString() == "pc" ? "1" : "2");
            string itemId = objs[1].ToString();
            //keywords  (靛蓝裙子连衣裙欧洲站口服液▣px夏▣欧珠宝饰品四石)
            string keywords = HttpUtility.UrlDecode(objs[2].ToString());
            if (!string.IsNullOrEmpty(keywords))
            {
                string[] keywordList = keywords.Split(new char[] { '▣' });
                foreach (string keyword in keywordList)
                {
                    string sql = @"
delete from  tblFocusOnKeyWords where itemId=@p0 and keyword=@p1 and dataType=@p2; select 1;
            ";
                    SqlUtil.ExecuteScalar(sql, Convert.ToInt64(itemId), keyword, Convert.ToInt32(dataType));
                }
            }

            return "";
        }

        /// <summary>
        /// 保存对应行的备注
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string Listdata1save(params object[] objs)
        {
            // Writes a URL-decoded note into des of the guide_top_pc row with id objs[0];
            // Listdata1 reads des from that table. The trailing select 1 gives the batch a scalar
            // result to return.
            if (objs.Length < 2)
            {
                return "-999999";
            }
            string sql = @"
update guide_top_pc set des=@p1 where   id=@p0; select 1;
            ";
            string result = SqlUtil.ExecuteScalar(sql,
                Convert.ToInt64(objs[0].ToString()),
                HttpUtility.UrlDecode(objs[1].ToString())
            );

            return result;
        }

        /// <summary>
        /// 24小时统计(根据商品ID统计 亲首页 成交转化率,关键字前15)
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string Listdata1(params object[] objs)
        {
            // Lists one keyword's daily figures for one item, with a row only for days present in
            // both tables. The id and des columns come from guide_top_pc by item, keyword and day,
            // the row Listdata1save edits through that id. Positions: 0 type, 1 item, 2 keyword, 3
            // and 4 the day range.
            string sql = @"
    select 
    	--关键词
    	a.keyword,
    	--日期
    	a.theday,
    	--引入访客数
    	a.iuv,
    	--点击量
    	a.click,
    	--展现量
    	a.impression,
    	--转化率
    	b.roc,
    	--成交用户数
    	b.alipayNum,
    	--成交件数
    	b.num,
--事件备注
(select id from guide_top_pc where ItemId=a.ItemId and keyWord=a.keyWord and theday=a.theday) as id,
--事件备注
(select des from guide_top_pc where ItemId=a.ItemId and keyWord=a.keyWord and theday=a.theday) as des,
            --点击量/展现量=点击率
       ROUND( (click/(impression + 0.0))*100,2 )as clickRate,
            --成交用户数/访客数=转化率
       ROUND( (alipayNum/(iuv + 0.0))*100,2 )as ConversionRate 
    from ( 
        select ItemId,keyword,
            theday,sum(iuv)as iuv ,sum(click)as click ,sum(impression) as impression 
        from [__table1__]  
        where  
            --结束时间必须加一天
            theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            --关键词 and 商品编号
            and keyword='__keyword__' and ItemId=__ItemId__
        group by  theday  order by theday asc   
    )a inner join (
        select ItemId,keyword,
            theday,sum(roc) as roc,sum(alipayNum) as alipayNum,sum(num) as num 
        from [__table2__]  
        where 
            --结束时间必须加一天
            theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            --关键词 and 商品编号
            and keyword='__keyword__' and  ItemId=__ItemId__
        group by  theday  order by theday asc
    )b 
    on a.theday=b.theday 


            ";

            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__table1__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                .Replace("__table2__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__keyword__", SqlText(objs[2]))
                .Replace("__beginTime__", SqlText(objs[3]))
                .Replace("__endTime__", SqlText(objs[4]))
                ), true).ToString();

            return result;
        }


        /// <summary>
        /// 根据关键词统计 亲首页 成交转化率,关键字前15
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string charsdata1(params object[] objs)
        {
            // Same daily join as Listdata1 without the note columns; the keyword goes through
            // SqlText, so a quote in it is doubled, e.g. it's becomes it''s inside the quotes.
            string sql = @"
    select 
    	--关键词
    	a.keyword,
    	--日期
    	a.theday,
    	--引入访客数
    	a.iuv,
    	--点击量
    	a.click,
    	--展现量
    	a.impression,
    	--转化率
    	b.roc,
    	--成交用户数
    	b.alipayNum,
    	--成交件数
    	b.num,
            --点击量/展现量=点击率
       ROUND( (click/(impression + 0.0))*100,2 )as clickRate,
            --成交用户数/访客数=转化率
       ROUND( (alipayNum/(iuv + 0.0))*100,2 )as ConversionRate 
    from ( 
        select 
            keyword,
            theday,sum(iuv)as iuv ,sum(click)as click ,sum(impression) as impression 
        from [__table1__]  
        where  
            --结束时间必须加一天
            theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            --关键词 and 商品编号
            and keyword='__keyword__' and ItemId=__ItemId__
        group by  theday  order by theday asc   
    )a inner join (
        select 
            keyword,
            theday,sum(roc) as roc,sum(alipayNum) as alipayNum,sum(num) as num 
        from [__table2__]  
        where 
            --结束时间必须加一天
            theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
            --关键词 and 商品编号
            and keyword='__keyword__' and  ItemId=__ItemId__
        group by  theday  order by theday asc
    )b 
    on a.theday=b.theday 


            ";

            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__table1__", (objs[0].ToString() == "mobile" ? "guide_top_mobile" : "guide_top_pc"))
                .Replace("__table2__", (objs[0].ToString() == "mobile" ? "deal_top_mobile" : "deal_top_pc"))
                .Replace("__ItemId__", SqlNumber(objs[1]))
                .Replace("__keyword__", SqlText(objs[2]))
                .Replace("__beginTime__", SqlText(objs[3]))
                .Replace("__endTime__", SqlText(objs[4]))
                ), true).ToString();
            return result;
        }

        /// <summary>
        /// 商品分析
        /// </summary>
        /// <param name="objs">
        /// 0商品的id
        /// 1数据类型（1是PC端，2无线端）
        /// 2开始时间
        /// 3结束时间
        /// </param>
        /// <returns></returns>
        private string charsdata2(params object[] objs)
        {
            // Returns every column of guide_top_all for one item and one dataType, oldest day
            // first; the type is read as a number, so anything non-numeric becomes 0.
            string sql = @"
        select *
        from [guide_top_all]  
        where  
            -- 商品编号 
            ItemId=__ItemId__ and
            --类型（0，全店，1是PC端，2无线端）
            datatype=__datatype__ and
            --结束时间必须加一天
            theday BETWEEN '__beginTime__' AND date('__endTime__',(1)||' day') 
   order by theday asc   
            ";

            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(sql
                .Replace("__ItemId__", SqlNumber(objs[0]))
                .Replace("__datatype__", SqlNumber(objs[1]))
                .Replace("__beginTime__", SqlText(objs[2]))
                .Replace("__endTime__", SqlText(objs[3]))
                ), true, "SingleRowDes").ToString();

            return result;
        }

        /// <summary>
        ///查询店里的所有宝贝
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string TbItemList(params object[] objs)
        {
            //当前店铺的所有商品
            string tbitem = @"
SELECT 
--店铺名称
shop.shopname,
--店铺编号
TbItem.ShopId,
--商品编号
TbItem.ItemId,
--商品名称
TbItem.Name,
--商品图片
TbItem.Pic,
--螺旋安排
(1)as SpiralArrangement,
--螺旋执行
(1)as SpiralExecution,
--螺旋完成率
(1)as SpiralCompletionRate,
--螺旋状态
('螺旋计划中')as SpiralStatus
 FROM TbItem left join [shop] on shop.id=TbItem.ShopId where TbItem.ShopId=__shopid__
	
            ";

            // Ignores its arguments and lists the items of the shop selected in cbShop, through
            // ShopId. The four Spiral columns are constants in the query, the same on every row,
            // and the left join keeps items whose shop row is missing, with a NULL shop name.
            string result = Utility.DataTableToJson(SqlUtil.ExcuteData(tbitem.Replace("__shopid__", ShopId.ToString())), true).ToString();
            return result;
        }

        /// <summary>
        /// 字符串值转为可放入单引号中的SQL文本
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubles each single quote, e.g. it's becomes it''s; the result is only meant for
            // places already inside quotes, and a null value throws on ToString.
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 数值参数转为SQL数字
        /// </summary>
        private static string SqlNumber(object value)
        {
            long number;
            // Returns the number as text or 0: 42 stays 42, and padding spaces and a leading sign
            // are accepted, while 4.2, 42a and values beyond the long range become 0.
            return long.TryParse(value.ToString(), out number) ? number.ToString() : "0";
        }

        /// <summary>
        /// 列名或排序只保留字母数字、空格和逗号
        /// </summary>
        private static string SqlName(string value)
        {
            // Removes every character that is not a word character, white space or comma, where
            // word characters include underscore and Unicode letters: alipayNum desc, num stays
            // unchanged and a.uv becomes auv.
            return Regex.Replace(value, @"[^\w\s,]", "");
        }
        #endregion

        #region 按钮


        //开始采集 
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Disabling first keeps a second click from starting another run while this one is set
            // up; SetLiuLiang or the empty-item path in PastData turn it on again.
            btnStart.Enabled = false;
            PastData();
        }

        //编辑门店
        private void button1_Click(object sender, EventArgs e)
        {
            // button1 is hidden in the designer, so this runs only if the button is made visible;
            // the shop list is reloaded only when the dialog returns OK.
            ModitorItems items = new ModitorItems();
            if (items.ShowDialog() == DialogResult.OK)
            {
                this.RefeshShop();
            }


        }

        //编辑门店下商品
        private void button2_Click(object sender, EventArgs e)
        {
            // Needs a selected shop, whose id and name are passed to the dialog.
            Shop s = cbShop.SelectedItem as Shop;
            if (s == null)
            {
                MessageBox.Show("请先设备门店");
                return;
            }

            ModitorIds ids = new ModitorIds(s.id,s.shopName);

            ids.ShowDialog();
        }


        private void btnSearch_Click(params object[] objs)
        {
            // One SearchModel is created on first use and reused, so its event handler is attached
            // once and later calls only change its settings.
            if (search == null)
            {
                search = new SearchModel();
                search.AddTextEvent += search_AddTextEvent;

            }

            // Arguments by position: 0 the URL-encoded keyword, 1 the sort, 2 the way, where pc in
            // any case maps to 0 and anything else to 2, and 3 the search content.
            search.KeyWord = HttpUtility.UrlDecode(objs[0].ToString());
            search.bWW = false;
            search.SearchContent =   objs[3].ToString();
            search.Sort = objs[1].ToString();

            search.TotalPage = 20;
            search.SearchWay = objs[2].ToString().ToLower()=="pc" ? 0 :  2;

            // The search starts only when this page finishes loading, in
            // webBrowser100_DocumentCompleted, which gathers fresh cookies for the host the page
            // lands on.
            webBrowser100.Navigate("http://www.taobao.com/");
        }

        /// <summary>
        /// Set by btnSearch_Click; webBrowser100 is only navigated there, so this is assigned
        /// before its load handler reads it.
        /// </summary>
        private SearchModel search;

        private void webBrowser100_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the exact home page URLs start a search. Frames are ignored; when the page itself
            // ends on any other URL, the search ends there with a message that getlbmsg returns.
            switch (e.Url.ToString())
            {
                case "http://www.tmall.com/":
                case "https://www.tmall.com/":

                    // Cookies are read for the host the page actually landed on, so a redirect to
                    // the other site still gives the search the matching session; each piece is
                    // set separately, as in SetLiuLiang.
                    string[] tmallCookies = FullWebBrowserCookie.GetCookieInternal(new Uri("http://www.tmall.com"), false).Split(';');
                    CookieContainer tmallContainer = new CookieContainer();
                    foreach (var item in tmallCookies)
                    {
                        tmallContainer.SetCookies(new Uri("http://www.tmall.com"), item);
                    }

                    search.allCookie = tmallContainer;
                    // Start runs on every completed load of a home page, so a reload of that page
                    // starts the search again.
                    search.Start();

                    break;
                case "http://www.taobao.com/":
                case "https://www.taobao.com/":

                    string[] taobaoCookies = FullWebBrowserCookie.GetCookieInternal(new Uri("http://www.taobao.com"), false).Split(';');
                    CookieContainer taobaoContainer = new CookieContainer();
                    foreach (var item in taobaoCookies)
                    {
                        taobaoContainer.SetCookies(new Uri("http://www.taobao.com"), item);
                    }

                    search.allCookie = taobaoContainer;
                    search.Start();

                    break;
                default:
                    if (webBrowser100.ReadyState == WebBrowserReadyState.Complete)
                    {
                        searchMsg = "查询失败：" + e.Url;
                    }
                    break;
            }
        }

        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 1 needs at least one item for the current shop; otherwise the tab switches back,
            // which raises this event again with index 0 and does nothing more. Each visit reloads
            // the data page, dropping its previous state.
            if (tabControl1.SelectedIndex == 1)
            {
                string itemCount = "select count(*) from TbItem where ShopId=@p0";
                if (SqlUtil.ExecuteInt(itemCount, ShopId) == 0)
                {
                    FormUtil.ErrorMsg("请先设置本门店下商品");
                    tabControl1.SelectedIndex = 0;
                    return;
                }

                webBrowser2.Navigate("http://webtool.example/aspx/default.aspx");
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                // Same query PastData uses to decide where the day queue starts, so the label
                // shows the day a new run builds on.
                string lastDate = SqlUtil.ExecuteScalar("select max(theDate) from Src_info");
                if (!string.IsNullOrEmpty(lastDate))
                {
                    lbLastDate.Text = "最新数据日期："+lastDate ;
                }
                else
                {
                    lbLastDate.Text = "最新数据日期：从未采集";
                }

            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The test is on the lower-cased URL prefix, so case and query strings do not matter;
            // every completed load of that address, frames included, rebuilds the cookies and
            // re-enables collection.
            if (e.Url.ToString().ToLower().StartsWith("http://liuliang.taobao.com/beta/home.html"))
            {
                //标识淘宝登录成功
                SetLiuLiang();
            }
        }

       
       

        private void cbShop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ShopId changes at once for later queries and runs; workers already running hold the
            // old value as a copy.
            Shop shop = cbShop.SelectedItem as Shop;

            if (shop != null)
            {
                ShopId = shop.id;
            }
        }


        private void search_AddTextEvent(string msg, MsgType type, int threadNum)
        {
            // Only the newest message is kept; earlier ones are overwritten whether or not the
            // page has read them.
            searchMsg = msg;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // WebUrl1 comes from the remote XML; an empty or non-web value is ignored by
            // OpenInBrowser.
            OpenInBrowser(WebUrl1);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenInBrowser(WebUrl2);
        }

        /// <summary>
        /// 用IE打开http/https网址
        /// </summary>
        private static void OpenInBrowser(string url)
        {
            Uri uri;
            // Only absolute http or https addresses pass; anything else, including relative paths
            // and file links, is dropped without a message. The normalised AbsoluteUri goes to
            // IEXPLORE.EXE, so the page opens in that browser rather than the default one.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start("IEXPLORE.EXE", uri.AbsoluteUri);
            }
        }
        

        
    }
}
