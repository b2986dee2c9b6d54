using System;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using quadabex;
using quadabex.Util;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// Report queries, writes and the delisting time, through the getWinFormData of the
    /// program's Form1, over two items' keyword, deal and all/pc/wireless rows.
    /// </summary>
    public class ReportTests : IDisposable
    {
        const string Begin = "2026-12-01", End = "2026-12-02";
        readonly Host host = new Host();
        readonly Form1 form;

        public ReportTests()
        {
            DateTime d1 = new DateTime(2026, 12, 1), d2 = d1.AddDays(1), d3 = d1.AddDays(2);
            SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,Name,Pic,ShopId) values(101,'裙','p.jpg',1),(102,'衫','q.jpg',1)");
            Action<string, DateTime, int, string, int, int, int> guide = (t, d, item, k, iuv, imp, click) => SqlUtil.ExecuteNonQuery(
                "insert into " + t + "(theday,ItemId,keyWord,iuv,impression,click) values(@p0,@p1,@p2,@p3,@p4,@p5)", d, item, k, iuv, imp, click);
            Action<string, DateTime, int, string, double, int, int> deal = (t, d, item, k, roc, pay, num) => SqlUtil.ExecuteNonQuery(
                "insert into " + t + "(theday,ItemId,keyWord,roc,alipayNum,num) values(@p0,@p1,@p2,@p3,@p4,@p5)", d, item, k, roc, pay, num);
            Action<DateTime, int, int, int, int, object> all = (d, type, uv, pay, num, imp) => SqlUtil.ExecuteNonQuery(
                "insert into guide_top_all(theday,ItemId,roc,uv,alipayNum,num,impression,dataType) values(@p0,101,1,@p1,@p2,@p3,@p4,@p5)", d, uv, pay, num, imp, type);
            guide("guide_top_pc", d1, 101, "连衣裙", 10, 100, 20);
            guide("guide_top_pc", d1, 101, "裙子", 5, 50, 5);
            guide("guide_top_pc", d1, 101, "夏装", 1, 10, 1);
            guide("guide_top_pc", d2, 101, "连衣裙", 20, 200, 30);
            guide("guide_top_pc", d2, 101, "裙子", 4, 40, 4);
            guide("guide_top_pc", d3, 101, "夏装", 100, 1000, 100);
            guide("guide_top_pc", d1, 102, "夏装", 50, 500, 50);
            guide("guide_top_mobile", d1, 101, "手机词", 3, 30, 6);
            deal("deal_top_pc", d1, 101, "连衣裙", 1.5, 2, 3);
            deal("deal_top_pc", d1, 101, "裙子", 0, 0, 0);
            deal("deal_top_pc", d2, 101, "连衣裙", 2.5, 1, 1);
            deal("deal_top_pc", d3, 101, "裙子", 9, 9, 9);
            deal("deal_top_mobile", d1, 101, "手机词", 1, 1, 1);
            all(d1, 0, 15, 2, 3, 150);
            all(d1, 1, 10, 2, 3, 100);
            all(d1, 2, 5, 0, 0, DBNull.Value);
            all(d2, 1, 20, 1, 1, 200);
            all(d2, 2, 4, 0, 0, 40);
            all(d3, 1, 99, 9, 9, 990);
            form = host.Open();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        JArray Ask(string cmd, params object[] args)
        {
            string json = host.Run(() => form.getWinFormData(cmd, args));
            return json == "" ? new JArray() : JArray.Parse(json);
        }

        static string[] Rows(JArray rows, params string[] columns)
        {
            return rows.Select(r => string.Join(",", columns.Select(c => (string)((JObject)r).GetValue(c, StringComparison.OrdinalIgnoreCase)))).ToArray();
        }

        [Fact]
        public void KeywordReportsSumTheRangeOfOneItem()
        {
            Assert.Equal(new[] { "连衣裙,30", "裙子,9" }, Rows(Ask("guide_top_data", "pc", 101, "iuv", 2, Begin, End), "keyword", "jjj"));
            Assert.Equal(new[] { "手机词,3" }, Rows(Ask("guide_top_data", "mobile", 101, "iuv", 15, Begin, End), "keyword", "jjj"));
            Assert.Equal(new[] { "连衣裙,4,3,4" }, Rows(Ask("deal_top_data", "pc", 101, 15, Begin, End), "keyword", "jjj1", "jjj2", "jjj3"));

            // inner join of both tables, ordered by the given column, page 2 of size 1
            Assert.Equal(new[] { "裙子,9,9,90,0,0,10,0" }, Rows(Ask("deal_guide_top_data", "pc", 101, 1, 2, Begin, End, "iuv desc", "0"),
                "keyword", "iuv", "click", "impression", "alipayNum", "num", "clickRate", "ConversionRate"));
            Assert.Equal(new[] { "连衣裙,30,50,300,3,4,16.67,10" }, Rows(Ask("deal_guide_top_data", "pc", 101, 1, 1, Begin, End, "iuv desc", "0"),
                "keyword", "iuv", "click", "impression", "alipayNum", "num", "clickRate", "ConversionRate"));
            Assert.Equal("2", (string)Ask("deal_guide_top_data_count", "pc", 101, Begin, End, "0")[0]["cou"]);
            Assert.Equal(new[] { "39,59,390,3,4,15.13,7.69" }, Rows(Ask("getgoodsInfoCount1", "pc", 101, Begin, End),
                "iuv", "click", "impression", "alipayNum", "num", "clickRate", "ConversionRate"));
        }

        [Fact]
        public void DayReportsListTheRowsOfOneItem()
        {
            Assert.Equal(new[] { "连衣裙,10,1.5", "连衣裙,20,2.5" }, Rows(Ask("charsdata1", "pc", 101, "连衣裙", Begin, End), "keyword", "iuv", "roc"));
            var list = Ask("Listdata1", "pc", 101, "连衣裙", Begin, End);
            Assert.Equal(new[] { "10,2,", "20,1," }, Rows(list, "iuv", "alipayNum", "des"));
            Assert.Equal(SqlUtil.ExecuteScalar("select id from guide_top_pc where keyWord='连衣裙' and ItemId=101 order by theday limit 1"), (string)list[0]["id"]);
            Assert.Equal(new[] { "10,100", "20,200" }, Rows(Ask("charsdata2", 101, 1, Begin, End), "uv", "impression"));
            Assert.Equal(new[] { "10,10,20", "20,10,5" }, Rows(Ask("add_guide_top_data", "pc", 101, Begin, End, 15, 1), "uv", "clickRate", "ConversionRate"));
            Assert.Equal("2", (string)Ask("add_guide_top_data_count", "mobile", 101, Begin, End)[0]["cou"]);
            Assert.Equal(new[] { "裙,p.jpg,1" }, Rows(Ask("getgoodsInfo", 101), "Name", "Pic", "ShopId"));
            Assert.Equal(new[] { "pc,30,3,4,300,10", "mobile,9,0,0,40,0", "all,54,5,7,490,9.26" },
                Rows(Ask("getgoodsInfoCount", 101, Begin, End), "tableName", "uv", "alipayNum", "num", "impression", "ConversionRate"));
        }

        [Fact]
        public void ItemListIsTheSelectedShops()
        {
            SqlUtil.ExecuteNonQuery("insert into shop(shopName) values('二店')");
            SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,ShopId) values(201,2)");
            host.Run(() => { form.RefeshShop(); Host.Field<ComboBox>(form, "cbShop").SelectedIndex = 1; });
            Assert.Equal(new[] { "二店,201" }, Rows(Ask("TbItemList"), "shopName", "ItemId"));
        }

        [Fact]
        public void BrowseTabOpensOnlyWhenTheShopHasItems()
        {
            var tabs = host.Run(() => Host.Field<TabControl>(form, "tabControl1"));
            Assert.Empty(host.WithDialogs(() => tabs.SelectedIndex = 1));
            Assert.Equal(1, host.Run(() => tabs.SelectedIndex));
            SqlUtil.ExecuteNonQuery("delete from TbItem");
            Assert.Equal(new[] { "请先设置本门店下商品" }, host.WithDialogs(() => { tabs.SelectedIndex = 2; tabs.SelectedIndex = 1; }));
            Assert.Equal(0, host.Run(() => tabs.SelectedIndex));
        }

        [Fact]
        public void TooFewArgumentsAndUnknownCommandsAreAnswered()
        {
            Assert.Equal("-999999", host.Run(() => form.getWinFormData("guide_top_data", "pc", 101, "iuv")));
            Assert.Equal("-999999", host.Run(() => form.getWinFormData("deal_guide_top_data_count", "pc")));
            Assert.Equal("cmd=nope", host.Run(() => form.getWinFormData("nope")));
        }

        [Fact]
        public void FocusedKeywordsAndNotesAreWritten()
        {
            // a focus belongs to its own item, and only focused rows fill the page
            host.Run(() => form.getWinFormData("AddKeywordsAttention", "pc", "102", HttpUtility.UrlEncode("连衣裙"), "1"));
            host.Run(() => form.getWinFormData("AddKeywordsAttention", "pc", "101", HttpUtility.UrlEncode("裙子"), "1"));
            Assert.Equal(new[] { "裙子,1" }, Rows(Ask("deal_guide_top_data", "pc", 101, 1, 1, Begin, End, "iuv desc", "1"), "keyword", "isfocus"));
            Assert.Equal("1", (string)Ask("deal_guide_top_data_count", "pc", 101, Begin, End, "1")[0]["cou"]);

            string keywords = HttpUtility.UrlEncode("连衣裙▣裙子");
            host.Run(() => form.getWinFormData("AddKeywordsAttention", "pc", "101", keywords, "1"));
            Assert.Equal(new[] { "连衣裙,1", "裙子,1" }, Rows(Ask("deal_guide_top_data", "pc", 101, 15, 1, Begin, End, "iuv desc", "1"), "keyword", "isfocus"));
            Assert.Empty(Ask("deal_guide_top_data", "mobile", 101, 15, 1, Begin, End, "", "1"));
            host.Run(() => form.getWinFormData("AddKeywordsAttention1111", "pc", "101", keywords));
            Assert.Empty(Ask("deal_guide_top_data", "pc", 101, 15, 1, Begin, End, "", "1"));

            string id = (string)Ask("Listdata1", "pc", 101, "连衣裙", Begin, End)[1]["id"];
            Assert.Equal("1", host.Run(() => form.getWinFormData("Listdata1save", id, HttpUtility.UrlEncode("改了\"主图\"\n\\"))));
            Assert.Equal(new[] { "", "改了\"主图\"\n\\" }, Rows(Ask("Listdata1", "pc", 101, "连衣裙", Begin, End), "des"));
        }

        [Fact]
        public void DelistingTimeIsReadFromTheItemPage()
        {
            host.Serve("detail.taobao.com/item.htm?id=101", "<script src=\"x?ends=1767225600000&starts=1\"></script>", System.Text.Encoding.GetEncoding("GBK"));
            host.Serve("detail.taobao.com/item.htm", "<html>no time</html>");
            var expected = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(1767225600);
            Assert.Equal(expected.ToString("yyyy-MM-dd HH:mm:ss"), host.Run(() => form.getWinFormData("GetEndDate", "101")));
            Assert.Equal("", host.Run(() => form.getWinFormData("GetEndDate", "102")));
        }
    }
}
