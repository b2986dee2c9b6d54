/*
 * Drives rank searches end to end against pages the host serves. Command runs the main window's
 * search handler by name and reads its message label. Panel fills in SearchPanMing, clicks it and
 * waits for its button to come back. Each test serves only the result pages it needs, then checks
 * the final message, which gives the page, position and overall rank, the pages searched, or the
 * reason for failure.
 */
using System;
using System.Text;
using System.Windows.Forms;
using quadabex;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// Rank search from the main window's command and from the SearchPanMing form, against
    /// result pages the test writes.
    /// </summary>
    public class SearchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own host and served
        /// pages, and Dispose releases it.
        /// </summary>
        readonly Host host = new Host();

        public SearchTests()
        {
            // Both home pages are served up front so tests only add result pages; the redirect
            // tests add a .location entry for Taobao's.
            host.Serve("www.taobao.com/index.html", "<html></html>");
            host.Serve("www.tmall.com/index.html", "<html></html>");
        }

        public void Dispose()
        {
            host.Dispose();
        }

        static string TaobaoPage(params string[] items)
        {
            // Each id becomes an auction with that nid and a nick of 店 plus the id, inside the
            // g_page_config assignment that the script ends before the g_srp_loadCss line.
            return "<script>\n g_page_config = {\"mods\":{\"itemlist\":{\"data\":{\"auctions\":[" +
                string.Join(",", Array.ConvertAll(items, i => "{\"nid\":\"" + i + "\",\"nick\":\"店" + i + "\"}")) + "]}}}};\n g_srp_loadCss();\n</script>";
        }

        string Command(params object[] args)
        {
            // searchMsg is static, so it is cleared first; otherwise the wait below could match a
            // message left by an earlier test.
            Form1.searchMsg = "";
            var form = host.Open();
            // The handler answers 正在执行 at once and the search goes on afterwards, so the result is
            // awaited.
            Assert.Equal("正在执行", host.Run(() => form.getWinFormData("btnSearch_Click", args)));
            Host.WaitFor(() => Form1.searchMsg.Contains("排名") || Form1.searchMsg.Contains("没有") || Form1.searchMsg.Contains("失败"));
            return host.Run(() => form.getWinFormData("getlbmsg"));
        }

        [Fact]
        public void MainWindowFindsTheItemOnALaterPageWithItsOverallRank()
        {
            // Offsets step by 44 a page: 2002 is second at s=44, so its rank is 44 + 2 = 46.
            host.Serve("s.taobao.com/search?q=dress&sort=sale-desc&s=0", TaobaoPage("1", "2"));
            host.Serve("s.taobao.com/search?q=dress&sort=sale-desc&s=44", TaobaoPage("3", "2002", "4"));
            Assert.Equal("宝贝2002在第2页第2个，排名第46名", Command("dress", "sale-desc", "pc", "2002"));
        }

        [Fact]
        public void MainWindowReadsTheMobileResults()
        {
            // Mobile pages hold 20 items, and the general entry answers page 2, so 2002 second
            // there ranks 20 + 2 = 22.
            host.Serve("s.m.taobao.com/search?q=dress&m=api4h5&n=20&page=1", "{\"listItem\":[{\"itemNumId\":\"1\",\"nick\":\"a\"}]}");
            host.Serve("s.m.taobao.com/search", "{\"listItem\":[{\"itemNumId\":\"7\",\"nick\":\"b\"},{\"itemNumId\":\"2002\",\"nick\":\"c\"}]}");
            Assert.Equal("宝贝2002在第2页第2个，排名第22名", Command("dress", "", "mobile", "2002"));
        }

        [Fact]
        public void MainWindowEndsTheSearchWhenTheHomePageGoesElsewhere()
        {
            host.Serve("www.taobao.com/index.html.location", "http://login.taobao.com/");
            Assert.Equal("查询失败：http://login.taobao.com/", Command("dress", "", "pc", "2002"));
        }

        /// <summary>
        /// Fills SearchPanMing as a user would, presses 查询 and waits for the button to come back.
        /// </summary>
        string Panel(Action<SearchPanMing> fill)
        {
            // The form is shown on the host's thread because PerformClick only raises Click on a
            // control that can be selected, which needs it visible.
            var form = host.Run(() => { var f = new SearchPanMing(); f.Show(); return f; });
            try
            {
                host.Run(() =>
                {
                    Host.Field<TextBox>(form, "txtkeyWord").Text = "dress";
                    Host.Field<NumericUpDown>(form, "numericUpDown1").Value = 2;
                    fill(form);
                    Host.Field<Button>(form, "btnSearch").PerformClick();
                });
                // The button is off while the search runs, so its return to Enabled marks the end.
                Host.WaitFor(() => host.Run(() => Host.Field<Button>(form, "btnSearch").Enabled));
                return host.Run(() => Host.Field<Label>(form, "lbmsg").Text);
            }
            finally
            {
                // Disposing in finally closes the form even when the wait or read throws.
                host.Run(() => form.Dispose());
            }
        }

        [Fact]
        public void PanelSaysWhenTheItemIsNotOnThePagesAsked()
        {
            // Every offset but s=88 gives items 1 and 2; 2002 sits only at s=88, the third page,
            // beyond the two asked.
            host.Serve("s.taobao.com/search", TaobaoPage("1", "2"));
            host.Serve("s.taobao.com/search?q=dress&sort=default&s=88", TaobaoPage("2002"));
            Assert.Equal("前2页没有找到2002", Panel(f => Host.Field<TextBox>(f, "txtItemId").Text = "2002"));
        }

        [Fact]
        public void PanelFindsTheSellersFirstItemOnTmall()
        {
            // The second product's class has a trailing space and its seller name is padded, yet
            // it must match, so 12 is found before 13 at position 2.
            string page = "<html><body><div class=\"product\" data-id=\"11\"><a class=\"productShop-name\">别家</a></div>" +
                "<div class=\"product \" data-id=\"12\"><p><a class=\"productShop-name\" href=\"//x\"> 七匹狼 </a></p></div>" +
                "<div class=\"product\" data-id=\"13\"><a class=\"productShop-name\">七匹狼</a></div></body></html>";
            // The page is sent in GBK, so it must be decoded that way for the seller name to
            // match.
            host.Serve("list.tmall.com/search_product.htm", page, Encoding.GetEncoding("GBK"));
            Assert.Equal("宝贝12在第1页第2个，排名第2名", Panel(f =>
            {
                Host.Field<RadioButton>(f, "rbTmall").Checked = true;
                Host.Field<RadioButton>(f, "rbWW").Checked = true;
                Host.Field<TextBox>(f, "txtWW").Text = "七匹狼";
            }));
        }

        [Fact]
        public void PanelFollowsTheHomePageToHttpsAndEndsWhenItGoesElsewhere()
        {
            // A move to https on the same host lets the search go on; the second run points
            // elsewhere and must fail.
            host.Serve("www.taobao.com/index.html.location", "https://www.taobao.com/");
            host.Serve("s.taobao.com/search", TaobaoPage("2002"));
            Assert.Equal("宝贝2002在第1页第1个，排名第1名", Panel(f => Host.Field<TextBox>(f, "txtItemId").Text = "2002"));
            host.Serve("www.taobao.com/index.html.location", "http://login.taobao.com/");
            Assert.Equal("查询失败：http://login.taobao.com/", Panel(f => Host.Field<TextBox>(f, "txtItemId").Text = "2002"));
        }

        [Fact]
        public void PanelEndsWithTheReasonWhenAPageFails()
        {
            // No search page is served here, so the first result request fails.
            Assert.StartsWith("查询失败：", Panel(f => Host.Field<TextBox>(f, "txtItemId").Text = "2002"));
        }
    }
}
