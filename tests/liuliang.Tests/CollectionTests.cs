using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using liuliang.Domain;
using quadabex;
using quadabex.Util;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// Collection, through PastData as the program joins it, against the stand-in server.
    /// </summary>
    public class CollectionTests : IDisposable
    {
        readonly Host host = new Host();
        readonly DateTime day = DateTime.Now.AddDays(-1).Date;
        readonly Form1 form;

        public CollectionTests()
        {
            form = host.Open();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        string Rest(string path, DateTime d)
        {
            return "liuliang.taobao.com/rest/" + path + string.Format("?days={0:yyyy-MM-dd}..{0:yyyy-MM-dd}", d);
        }

        static string Src(string id, int level, string children)
        {
            return "{\"srcId\":\"" + id + "\",\"srcName\":\"来源" + id + "\",\"srcLevel\":" + level + ",\"uv\":" + id + ",\"children\":[" + children + "]}";
        }

        static string Orders(int cnt, params string[] orders)
        {
            return "{\"cnt\":" + cnt + ",\"res\":[" + string.Join(",", orders) + "]}";
        }

        static string Order(long id, params int[] items)
        {
            return "{\"orderId\":" + id + ",\"children\":[" + string.Join(",", Array.ConvertAll(items, i =>
                "{\"orderId\":" + id + ",\"auctionId\":" + i + ",\"itemTitle\":\"宝贝\",\"tradeAmt\":10.5,\"alipayNum\":1,\"tradeTime\":\"2026-12-01 10:00:00\"}")) + "]}";
        }

        [Fact]
        public void CollectsEveryTableAndFinishes()
        {
            SqlUtil.ExecuteNonQuery("insert into Src_info(shopId,theDate,srcName) values(1,@p0,'旧')", day.AddDays(-1));
            SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,ShopId) values(101,1)");
            SqlUtil.ExecuteNonQuery("insert into guide_top_pc(theday,ItemId,keyWord) values(@p0,101,'旧词')", day.AddDays(-1));
            string tree = "{\"elevenCode\":0,\"res\":{\"src\":[" + Src("1", 1, Src("11", 2, Src("111", 3, ""))) + "]}}";
            host.Serve(Rest("source/detailInfo", day), tree);
            host.Serve(Rest("wireless/list", day), tree.Replace("\"1", "\"2"));
            string order = string.Format("liuliang.taobao.com/rest/order/detail?page={{0}}&pageSize=50&day={0:yyyy-MM-dd}&id=1", day);
            host.Serve(string.Format(order, 1), Orders(60, Order(9001, 101, 102)));
            host.Serve(string.Format(order, 2), Orders(60, Order(9002, 103)));
            host.Serve(string.Format("liuliang.taobao.com/rest/wireless/order?page=1&pageSize=50&day={0:yyyy-MM-dd}&id=2", day), Orders(60, Order(9003, 104)));
            host.Serve("liuliang.taobao.com/rest/wSearch/top", "{\"elevenCode\":0,\"res\":{\"guide\":[{\"keyWord\":\"裙\",\"iuv\":7,\"impression\":70,\"click\":9}]," +
                "\"deal\":[{\"keyWord\":\"裙\",\"roc\":\"3.5%\",\"alipayNum\":1,\"num\":2}]}}");
            host.Serve("liuliang.taobao.com/rest/wSearch/getInfo", "{\"elevenCode\":0,\"res\":{\"title\":\"连衣裙\",\"imageLink\":\"p.jpg\"," +
                "\"all\":{\"roc\":\"5%\",\"uv\":20,\"alipayNum\":1,\"num\":2,\"impression\":200},\"pc\":{\"roc\":\"4%\",\"uv\":12,\"alipayNum\":1,\"num\":2,\"impression\":120}," +
                "\"wireless\":{\"roc\":\"0%\",\"uv\":8,\"alipayNum\":0,\"num\":0,\"impression\":-1}}}");
            host.Serve(Rest("wSearch/getInfo", day.AddDays(-1)) + "&id=101", "<html>系统繁忙</html>");

            host.Run(() => form.PastData());
            Host.WaitFor(() => host.Run(() => Host.Field<Label>(form, "lb_msg").Text) == "数据抓取完成", 60);

            Assert.Equal("1,11,111", SqlUtil.ExecuteScalar("select group_concat(srcId) from Src_info where theDate=@p0", day));
            Assert.Equal("1,2,3", SqlUtil.ExecuteScalar("select group_concat(srcLevel) from Src_info_mobile where theDate=@p0", day));
            Assert.Equal("9001:21.0:2,9002:10.5:1", SqlUtil.ExecuteScalar("select group_concat(orderId||':'||tradeAmt||':'||alipayNum) from order_info where thedate=@p0 and srcId=1", day));
            Assert.Equal("9003:1", SqlUtil.ExecuteScalar("select group_concat(orderId||':'||isMobile) from order_info where thedate=@p0 and srcId=2", day));
            Assert.Equal(4, SqlUtil.ExecuteInt("select count(*) from order_detail"));
            Assert.Equal("裙:7:70:9", SqlUtil.ExecuteScalar("select group_concat(keyWord||':'||iuv||':'||impression||':'||click) from guide_top_pc where theday=@p0", day.AddDays(-1)));
            Assert.Equal(1, SqlUtil.ExecuteInt("select count(*) from guide_top_mobile where theday=@p0", day));
            Assert.Equal("3.5", SqlUtil.ExecuteScalar("select roc from deal_top_pc where theday=@p0", day));
            Assert.Equal(2, SqlUtil.ExecuteInt("select count(*) from deal_top_mobile"));
            Assert.Equal("0:20:200,1:12:120,2:8:", SqlUtil.ExecuteScalar("select group_concat(dataType||':'||uv||':'||ifnull(impression,'')) from guide_top_all where theday=@p0", day));
            Assert.Equal(0, SqlUtil.ExecuteInt("select count(*) from guide_top_all where theday<@p0", day));
            Assert.Equal("连衣裙 p.jpg", SqlUtil.ExecuteScalar("select Name||' '||Pic from TbItem"));

            string log = host.Run(() => Host.Field<RichTextBox>(form, "richTextBox1").Text);
            Assert.Contains("开始完成", log);
            Assert.Contains(day.ToString("yyyy-MM-dd") + " 订单完成", log);
            Assert.Contains("商品101完成", log);
            Assert.Contains("Newtonsoft.Json.JsonReaderException", log);
            Assert.Contains("System.Net.WebException", log);
            Assert.Equal(4, host.Run(() => Host.Field<ProgressBar>(form, "progressBar1").Value));
            Assert.Equal(4, host.Run(() => Host.Field<ProgressBar>(form, "progressBar1").Maximum));
            host.Run(() => Host.Field<TabControl>(form, "tabControl1").SelectedIndex = 2);
            Assert.StartsWith("最新数据日期：" + day.ToString("yyyy-MM-dd"), host.Run(() => Host.Field<Label>(form, "lbLastDate").Text));
        }

        [Fact]
        public void ReloadedOrdersReplaceTheSourcesOwnAndABadPageIsReported()
        {
            var log = new List<string>();
            string order = string.Format("liuliang.taobao.com/rest/order/detail?page={{0}}&pageSize=50&day={0:yyyy-MM-dd}&id=1", day);
            host.Serve(string.Format(order, 1), Orders(60, Order(9001, 101, 102)));
            host.Serve(string.Format(order, 2), Orders(60, Order(9002, 103)));
            SrcOrderInfo.LoadData(false, day, 1, "1", 1, 1, new CookieContainer(), (m, t, n) => log.Add(m));
            host.Serve(string.Format(order, 1), Orders(60, Order(9001, 101)));
            host.Serve(string.Format(order, 2), "<html>系统繁忙</html>");
            SrcOrderInfo.LoadData(false, day, 1, "1", 1, 1, new CookieContainer(), (m, t, n) => log.Add(m));

            Assert.Equal("9001", SqlUtil.ExecuteScalar("select group_concat(orderId) from order_info"));
            Assert.Equal("101", SqlUtil.ExecuteScalar("select group_concat(auctionId) from order_detail"));
            Assert.Contains(log, m => m.Contains("JsonReaderException"));
        }

        [Fact]
        public void WithoutItemsNothingIsCollected()
        {
            Assert.Equal(new[] { "请先设置门店商品" }, host.WithDialogs(() => form.PastData()));
            Assert.True(host.Run(() => Host.Field<Button>(form, "btnStart").Enabled));
        }

        [Fact]
        public void ForcedRunGoesOneMonthBack()
        {
            SqlUtil.ExecuteNonQuery("insert into Src_info(shopId,theDate) values(1,@p0)", day.AddDays(-1));
            SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,ShopId) values(101,1)");
            host.Run(() => Host.Field<CheckBox>(form, "cb30day").Checked = true);
            // stopped in the same UI call, so the worker takes at most one step
            host.Run(() => { form.PastData(); Host.Field<ThreadToolkit.ThreadCollection<ProcessDataNewThread>>(form, "hl").Stop(); });
            int days = (int)(day - DateTime.Now.Date.AddMonths(-1)).TotalDays + 1;
            Assert.Equal(days * 3 + 1, host.Run(() => Host.Field<ProgressBar>(form, "progressBar1").Maximum));
            // the stopped worker ends after its current step, which reports to the form
            System.Threading.Thread.Sleep(3000);
        }
    }
}
