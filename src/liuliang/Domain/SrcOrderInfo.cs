/*
 * Downloads one shop's per-source order report from the traffic web service a page at a time and
 * stores it in the SQLite tables order_info and order_detail. LoadData builds the page URL and
 * fetches it with the shared cookie container. It parses the JSON into SrcOrderInfo and writes
 * each order and its child lines in one transaction per page. After the commit it calls itself for
 * the next page while the reported total exceeds the rows requested so far. Errors go to the
 * addtext callback, and only failures outside the database writes are retried, once.
 */
using quadabex.Util;
using liuliang.WF;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ThreadToolkit;

namespace liuliang.Domain
{
    /// <summary>
    /// Shape of one page of the JSON response; LoadData reads only cnt and res.
    /// </summary>
    public class SrcOrderInfo
    {
        public float alipayTradeAmt { get; set; }
        /// <summary>
        /// Total order count across all pages, compared with page * 50 to decide whether another
        /// page follows.
        /// </summary>
        public int cnt { get; set; }
        public string day { get; set; }
        public int elevenCode { get; set; }
        public string elevenMsg { get; set; }
        public string message { get; set; }
        public int rCode { get; set; }
        /// <summary>
        /// Orders on this page, each with child lines; if the response lacks this list, the insert
        /// loop throws and the per-page catch logs it and rolls back.
        /// </summary>
        public List<SrcOrder> res { get; set; }
        public int srcId { get; set; }
        public int srcLevel { get; set; }
        public string srcName { get; set; }
        public int uv { get; set; }

        /// <summary>
        /// Loads one page of up to 50 orders for day s and then recurses for the next page. Only
        /// page 1 clears the day's earlier rows of this source.
        /// </summary>
        public static void LoadData(bool mobile,
            DateTime s,int shop,
            string src,int src_leval,
            int page, System.Net.CookieContainer allCookie
            , AddTextDelegate addtext)
        {

            // The mobile flag picks the wireless endpoint, otherwise the detail endpoint. Both
            // take the day as yyyy-MM-dd, the source id and a 1-based page, with the page size
            // fixed at 50 to match the paging test after the commit.
            string str_url = string.Format(
                mobile ? "http://liuliang.taobao.com/rest/wireless/order?page={2}&pageSize=50&day={0}&id={1}"
                    : "http://liuliang.taobao.com/rest/order/detail?page={2}&pageSize=50&day={0}&id={1}"
                , s.ToString("yyyy-MM-dd"), src, page);

            string str_ret = "";
            // 请求或解析失败时等待后整页重试一次，重试也失败时异常抛给调用方
            for (int retry = 0; ; retry++)
            {
                try
                {
                    str_ret = quadabex.Util.HttpUtil.HttpGet(str_url, allCookie);

                    if (string.IsNullOrEmpty(str_ret))
                    {
                        // An empty body is logged with the day and then falls through to return,
                        // so it is not retried and the old rows are not cleared.
                        addtext(string.Format("【数据抓取出错】时间{0}", s.ToString("yyyy-MM-dd")), MsgType.error, 0);
                    }
                    else
                    {
                        // A parse error here escapes to the outer catch and so uses up the single
                        // retry.
                        SrcOrderInfo info = JsonConvert.DeserializeObject<SrcOrderInfo>(str_ret);
                        // The connection stays open through the recursive call for the next page,
                        // so a report of n pages holds n connections open at the deepest level.
                        using (var conn = SqlUtil.GetConn())
                        {
                            conn.Open();
                            var trans = conn.BeginTransaction();
                            try
                            {
                                // This delete shares page 1's transaction, so if page 1 fails the old
                                // rows survive. It matches this shop, date, source and mobile flag
                                // only; the schema's ON DELETE CASCADE takes their order lines.
                                if (page == 1)
                                {
                                    SqlUtil.ExecuteNonQuery(conn, trans,
                                        "delete from order_info where shop_id=@p0 AND thedate=@p1 AND srcId=@p2 AND isMobile=@p3",
                                        shop, s, src, mobile ? 1 : 0);

                                }


                                foreach (var item in info.res)
                                {
                                    // Each order gets one header row whose amount and payment
                                    // count are totals of its child lines.
                                    string sql = @"INSERT INTO [order_info]([orderId]
    		,[thedate]
    		,[srcId]
    		,[srcLevel]
    		,[tradeAmt]
    		,[alipayNum]
    		,[shop_id],isMobile)
    	VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                                    using (var c = new System.Data.SQLite.SQLiteCommand(sql, conn, trans))
                                    {
                                        c.Parameters.AddWithValue("@p0", item.orderId);
                                        c.Parameters.AddWithValue("@p1", s);
                                        c.Parameters.AddWithValue("@p2", src);
                                        c.Parameters.AddWithValue("@p3", src_leval);

                                        // Sums over the children, so lines of 10.5 and 4.5 give
                                        // 15, and an order with no children stores 0.
                                        c.Parameters.AddWithValue("@p4", item.children.Sum(m=>m.tradeAmt));
                                        c.Parameters.AddWithValue("@p5", item.children.Sum(m => m.alipayNum));
                                        c.Parameters.AddWithValue("@p6", shop);
                                        c.Parameters.AddWithValue("@p7", mobile ? 1 : 0);

                                        c.ExecuteNonQuery();
                                    }
                                    foreach (var item2 in item.children)
                                    {
                                        // Each child line is saved with its own orderId field
                                        // rather than the parent's.
                                        string sql2 = @"INSERT INTO [order_detail]
    		([orderId]
    		,[auctionId]
    		,[itemTitle]
    		,[tradeAmt]
    		,[alipayNum]
    		,[tradeTime]
    		,[picUrl]
    		,[itemUrl])
    	VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)";

                                        using (var c = new System.Data.SQLite.SQLiteCommand(sql2, conn, trans))
                                        {
                                            c.Parameters.AddWithValue("@p0", item2.orderId);
                                            c.Parameters.AddWithValue("@p1", item2.auctionId);

                                            c.Parameters.AddWithValue("@p2", item2.itemTitle);
                                            c.Parameters.AddWithValue("@p3", item2.tradeAmt);
                                            c.Parameters.AddWithValue("@p4", item2.alipayNum);
                                            c.Parameters.AddWithValue("@p5", item2.tradeTime);
                                            c.Parameters.AddWithValue("@p6", item2.picUrl);
                                            c.Parameters.AddWithValue("@p7", item2.itemUrl);

                                            c.ExecuteNonQuery();
                                        }
                                    }
                                }

                                // Committing before recursing makes each page durable on its own.
                                // If page 3 fails, pages 1 and 2 stay stored, with the old rows
                                // already deleted.
                                trans.Commit();
                                // With cnt 120, page 1 (50 < 120) and page 2 (100 < 120) recurse,
                                // and page 3 (150) stops. With cnt 100, page 2 stops because 100
                                // is not greater than 100.
                                if (info.cnt > page * 50)
                                {
                                    LoadData(mobile, s, shop, src, src_leval, page + 1, allCookie, addtext);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The page is rolled back and later pages are never requested. A
                                // failure of a later page arrives after this page's commit, which
                                // leaves no transaction to roll back.
                                addtext(ex.ToString(), MsgType.error, 0);
                                if (trans.Connection != null)
                                {
                                    trans.Rollback();
                                }
                            }
                        }

                    }


                    return;
                }
                catch
                {
                    // Only exceptions the inner handler does not catch reach here: the HTTP call,
                    // JSON parsing, opening the connection or the callback. Database write errors
                    // were already logged and are not retried.
                    if (retry > 0)
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
        }
    }
}
