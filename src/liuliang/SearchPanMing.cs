/*
 * Collects a keyword, an item or 旺旺 ID, a sort option and a page count, copies them into a
 * SearchModel, then points a hidden WebBrowser at the chosen site's home page. When that page
 * finishes loading, the browser's cookies for the site are copied into a CookieContainer, handed
 * to the model, and the model's Start runs the search. Progress comes back through the model's
 * AddTextEvent and is moved onto the UI thread; a finish message re-enables the search button. The
 * sort lists must be built before SetPM fills the combo box from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using HtmlAgilityPack;
using liuliang.Domain;
using ThreadToolkit;
using quadabex;
using quadabex.Util;


namespace liuliang
{
    public class SearchPanMing : Form
    {
        private Button btnClear;
        private Button btnSearch;
        private ComboBox cbSort;
        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Label label2;
        private Label label3;
        private Label lbmsg;
        private NumericUpDown numericUpDown1;
        private RadioButton rbItem;
        private RadioButton rbmobile;
        private RadioButton rbTaobao;
        private RadioButton rbTmall;
        private RadioButton rbWW;
        /// <summary>
        /// Created on the first click and kept for later ones, so the event handler is attached
        /// once; each click only overwrites its settings.
        /// </summary>
        private SearchModel search;
        public List<SearchSort> SMobile;
        public List<SearchSort> STaobao;
        public List<SearchSort> STmall;
        private TextBox txtItemId;
        private TextBox txtkeyWord;
        private TextBox txtWW;
        private WebBrowser webBrowser1;

        public SearchPanMing()
        {
            STaobao = new List<SearchSort>();
            STmall = new List<SearchSort>();
            SMobile = new List<SearchSort>();
            // Init must run before SetPM, which copies these lists, and InitializeComponent before
            // SetPM, which needs cbSort to exist.
            this.Init();
            this.InitializeComponent();
            this.SetPM();

            this.txtkeyWord.Text = "七匹狼钱包 男士短款真皮正品 头层牛皮横款潮钱夹商务男包包皮夹";
            this.txtItemId.Text = "19586825190";
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearCache.DelCache();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            

            lbmsg.Text = "开始查询..";
            // Re-enabled only by a finish message in search_AddTextEvent or by a page that is not
            // a home page in webBrowser1_DocumentCompleted.
            btnSearch.Enabled = false;
            if (search == null)
            {
                search = new SearchModel();
                search.AddTextEvent += new AddTextDelegate(search_AddTextEvent);
            }

            search.KeyWord = txtkeyWord.Text;
          
            search.bWW = this.rbWW.Checked;
            // bWW tells the model which kind of value SearchContent carries: the 旺旺 text when rbWW
            // is checked, the item id otherwise.
            search.SearchContent = (this.rbWW.Checked ? this.txtWW.Text : this.txtItemId.Text);     
            // The cast holds because SetPM has replaced the designer's plain string item with
            // SearchSort objects and selected index 0.
            search.Sort = ((SearchSort)this.cbSort.SelectedItem).K;
            // The control's minimum is 1 and its start value 5, so the model gets at least one
            // page.
            search.TotalPage = Convert.ToInt32(this.numericUpDown1.Value);
            // 0 for Taobao, 1 for Tmall, 2 for anything else: with rbTmall checked, the inner test
            // yields 1.
            search.SearchWay = (this.rbTaobao.Checked ? 0 : (this.rbTmall.Checked ? 1 : 2));

            // Navigate only starts loading; the search itself begins in
            // webBrowser1_DocumentCompleted once the home page has loaded and its cookies exist.
            if (this.rbTmall.Checked)
            {
                webBrowser1.Navigate("http://www.tmall.com/");
            }
            else if (this.rbTaobao.Checked)
            {
                webBrowser1.Navigate("http://www.taobao.com/");
            }

            
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SearchSort pairs a display Name with the K value sent as search.Sort; the first
        /// entry of each list is the one SetPM selects.
        /// </summary>
        private void Init()
        {
            SearchSort item = new SearchSort
            {
                Name = "综合排序",
                K = "default"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "人气排序",
                K = "renqi-desc"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "销量排序",
                K = "sale-desc"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "信用从高到低",
                K = "credit-desc"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "价格从低到高",
                K = "price-asc"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "价格从高到低",
                K = "price-desc"
            };
            this.STaobao.Add(item);
            item = new SearchSort
            {
                Name = "综合排序",
                K = "s"
            };
            this.STmall.Add(item);
            item = new SearchSort
            {
                Name = "人气排序",
                K = "rq"
            };
            this.STmall.Add(item);
            item = new SearchSort
            {
                Name = "新品排序",
                K = "new"
            };
            this.STmall.Add(item);
            item = new SearchSort
            {
                Name = "销量排序",
                K = "d"
            };
            this.STmall.Add(item);


            item = new SearchSort
            {
                Name = "默认排序",
                K = ""
            };
            this.SMobile.Add(item);
            item = new SearchSort
            {
                Name = "销量",
                K = ""
            };
            this.SMobile.Add(item);
            item = new SearchSort
            {
                Name = "价格从低到高",
                K = ""
            };
            this.SMobile.Add(item);
            item = new SearchSort
            {
                Name = "价格从高到低",
                K = ""
            };
            this.SMobile.Add(item);
        }

        private void InitializeComponent()
        {
            this.rbWW = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.txtWW = new TextBox();
            this.txtItemId = new TextBox();
            this.rbItem = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.numericUpDown1 = new NumericUpDown();
            this.label3 = new Label();
            this.cbSort = new ComboBox();
            this.label2 = new Label();
            this.rbmobile = new RadioButton();
            this.rbTmall = new RadioButton();
            this.rbTaobao = new RadioButton();
            this.btnSearch = new Button();
            this.lbmsg = new Label();
            this.webBrowser1 = new WebBrowser();
            this.groupBox3 = new GroupBox();
            this.txtkeyWord = new TextBox();
            this.btnClear = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.numericUpDown1.BeginInit();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            this.rbWW.AutoSize = true;
            this.rbWW.Location = new Point(0x10, 0x20);
            this.rbWW.Name = "rbWW";
            this.rbWW.Size = new Size(0x47, 0x10);
            this.rbWW.TabIndex = 2;
            this.rbWW.Text = "按旺旺ID";
            this.rbWW.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.txtWW);
            this.groupBox1.Controls.Add(this.txtItemId);
            this.groupBox1.Controls.Add(this.rbItem);
            this.groupBox1.Controls.Add(this.rbWW);
            this.groupBox1.Location = new Point(0x109, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0xf5, 0x79);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询方式";
            this.txtWW.Location = new Point(0x5d, 0x1b);
            this.txtWW.Name = "txtWW";
            this.txtWW.Size = new Size(0x88, 0x15);
            this.txtWW.TabIndex = 6;
            this.txtItemId.Location = new Point(0x5e, 0x3f);
            this.txtItemId.Name = "txtItemId";
            this.txtItemId.Size = new Size(0x87, 0x15);
            this.txtItemId.TabIndex = 5;
            this.rbItem.AutoSize = true;
            this.rbItem.Checked = true;
            this.rbItem.Location = new Point(0x11, 0x42);
            this.rbItem.Name = "rbItem";
            this.rbItem.Size = new Size(0x47, 0x10);
            this.rbItem.TabIndex = 4;
            this.rbItem.TabStop = true;
            this.rbItem.Text = "按宝贝ID";
            this.rbItem.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cbSort);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.rbmobile);
            this.groupBox2.Controls.Add(this.rbTmall);
            this.groupBox2.Controls.Add(this.rbTaobao);
            this.groupBox2.Location = new Point(0x1a, 0xa9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0xeb, 0x6f);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "搜索源";
            this.numericUpDown1.Location = new Point(0x4e, 0x4f);
            this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(120, 0x15);
            this.numericUpDown1.TabIndex = 8;
            this.numericUpDown1.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 0x4f);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x1d, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "页数";
            this.cbSort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSort.FormattingEnabled = true;
            this.cbSort.Items.AddRange(new object[] { "综合排序" });
            this.cbSort.Location = new Point(0x4e, 0x33);
            this.cbSort.Name = "cbSort";
            this.cbSort.Size = new Size(0x79, 20);
            this.cbSort.TabIndex = 7;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 0x36);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1d, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "排序";
            this.rbmobile.AutoSize = true;
            this.rbmobile.Location = new Point(0x98, 0x17);
            this.rbmobile.Name = "rbmobile";
            this.rbmobile.Size = new Size(0x2f, 0x10);
            this.rbmobile.TabIndex = 5;
            this.rbmobile.Text = "手机";
            this.rbmobile.UseVisualStyleBackColor = true;
            this.rbmobile.Visible = false;
            this.rbmobile.CheckedChanged += new EventHandler(this.rbTaobao_CheckedChanged);
            this.rbTmall.AutoSize = true;
            this.rbTmall.Location = new Point(0x56, 0x17);
            this.rbTmall.Name = "rbTmall";
            this.rbTmall.Size = new Size(0x2f, 0x10);
            this.rbTmall.TabIndex = 1;
            this.rbTmall.Text = "天猫";
            this.rbTmall.UseVisualStyleBackColor = true;
            this.rbTmall.CheckedChanged += new EventHandler(this.rbTaobao_CheckedChanged);
            this.rbTaobao.AutoSize = true;
            this.rbTaobao.Checked = true;
            this.rbTaobao.Location = new Point(0x11, 0x17);
            this.rbTaobao.Name = "rbTaobao";
            this.rbTaobao.Size = new Size(0x2f, 0x10);
            this.rbTaobao.TabIndex = 0;
            this.rbTaobao.TabStop = true;
            this.rbTaobao.Text = "淘宝";
            this.rbTaobao.UseVisualStyleBackColor = true;
            this.rbTaobao.CheckedChanged += new EventHandler(this.rbTaobao_CheckedChanged);
            this.btnSearch.Location = new Point(0x119, 181);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(0x65, 0x27);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "查询";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.lbmsg.AutoSize = true;
            this.lbmsg.ForeColor = Color.Red;
            this.lbmsg.Location = new Point(0x119, 0xf8);
            this.lbmsg.Name = "lbmsg";
            this.lbmsg.Size = new Size(0x7d, 12);
            this.lbmsg.TabIndex = 6;
            this.lbmsg.Text = "点击“查询”开始查询";
            this.webBrowser1.Location = new Point(0x1c6, -8);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(0x71, 0x20);
            this.webBrowser1.TabIndex = 7;
            this.webBrowser1.Visible = false;
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.groupBox3.Controls.Add(this.txtkeyWord);
            this.groupBox3.Location = new Point(0x1a, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0xe9, 0x79);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "关键词";
            this.txtkeyWord.Location = new Point(0x12, 20);
            this.txtkeyWord.Multiline = true;
            this.txtkeyWord.Name = "txtkeyWord";
            this.txtkeyWord.Size = new Size(0xb5, 0x56);
            this.txtkeyWord.TabIndex = 2;
            this.btnClear.Location = new Point(0x199, 181);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(0x65, 0x27);
            this.btnClear.TabIndex = 9;
            this.btnClear.Text = "清除IE缓存";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x22b, 0x130);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.webBrowser1);
            base.Controls.Add(this.lbmsg);
            base.Controls.Add(this.btnSearch);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.groupBox3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "SearchPanMing";
            this.Text = "查询排名（查询是IE模式查询）";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.numericUpDown1.EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void rbTaobao_CheckedChanged(object sender, EventArgs e)
        {
            SetPM();

        }

        /// <summary>
        /// Runs on the thread that raised the model's event, so each UI change goes through Invoke,
        /// which waits until the UI thread has run it. Message types other than msg and finish are
        /// ignored, and any exception, such as the form already being gone, is swallowed.
        /// </summary>
        void search_AddTextEvent(string msg, MsgType type,int threadNum)
        {
            try
            {
                if (type == MsgType.msg)
                {
                    lbmsg.Invoke(new MethodInvoker(() => { lbmsg.Text = msg; }));

                }
                else if (type == MsgType.finish)
                {
                    btnSearch.Invoke(new MethodInvoker(() => {
                        lbmsg.Text = msg;
                        btnSearch.Enabled = true;
                    }));
                }
            }
            catch { }
            
        }

        /// <summary>
        /// Called for each CheckedChanged, which fires on both the radio button turning off and the
        /// one turning on, so it runs twice per switch with the same end result. SelectedIndex 0
        /// needs a non-empty list, which all three lists are.
        /// </summary>
        private void SetPM()
        {
            if (this.rbTaobao.Checked)
            {
                this.cbSort.Items.Clear();
                this.cbSort.Items.AddRange(this.STaobao.ToArray());
            }
            if (this.rbTmall.Checked)
            {
                this.cbSort.Items.Clear();
                this.cbSort.Items.AddRange(this.STmall.ToArray());
            }
            if (this.rbmobile.Checked)
            {
                this.cbSort.Items.Clear();
                this.cbSort.Items.AddRange(this.SMobile.ToArray());
            }
            this.cbSort.SelectedIndex = 0;
        }

        /// <summary>
        /// Also fires for frames and redirects, so one navigation can raise it several times.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the home pages start a search. If the page ends on any other URL, the search
            // ends there and the button comes back.
            switch (e.Url.ToString())
            {
                case "http://www.tmall.com/":
                case "https://www.tmall.com/":
                    {
                        // The cookie string is split on ';' and each piece is added to a new
                        // container for the site's address; "a=1; b=2" becomes "a=1" and " b=2".
                        string[] cookies = FullWebBrowserCookie.GetCookieInternal(new Uri("http://www.tmall.com"), false).Split(new char[] { ';' });
                        CookieContainer container = new CookieContainer();
                        foreach (string cookie in cookies)
                        {
                            container.SetCookies(new Uri("http://www.tmall.com"), cookie);
                        }
                        // A fresh container replaces the old one, so each search carries the
                        // cookies of its own page load.
                        this.search.allCookie = container;
                        this.search.Start();
                        break;
                    }
                case "http://www.taobao.com/":
                case "https://www.taobao.com/":
                    {
                        string[] cookies = FullWebBrowserCookie.GetCookieInternal(new Uri("http://www.taobao.com"), false).Split(new char[] { ';' });
                        CookieContainer container = new CookieContainer();
                        foreach (string cookie in cookies)
                        {
                            container.SetCookies(new Uri("http://www.taobao.com"), cookie);
                        }
                        this.search.allCookie = container;
                        this.search.Start();
                        break;
                    }
                default:
                    // Frames finish before the page itself; only the whole page ends the search.
                    if (webBrowser1.ReadyState == WebBrowserReadyState.Complete)
                    {
                        lbmsg.Text = "查询失败：" + e.Url;
                        btnSearch.Enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// ToString returns Name, so the combo box shows Name while K travels with the selected
        /// item.
        /// </summary>
        public class SearchSort
        {
            private string key;
            private string name;

            public override string ToString()
            {
                return this.Name;
            }

            public string K
            {
                get
                {
                    return this.key;
                }
                set
                {
                    this.key = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }
        }
    }
}
