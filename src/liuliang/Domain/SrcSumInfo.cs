/*
 * Downloads one day of traffic-source statistics for a shop and replaces that day's rows in
 * SQLite. GetDate picks the endpoint and table from the mobile flag and deserializes the JSON
 * reply into SrcSumInfo. It then stores every source three levels deep in one transaction.
 * Failures go to addtext with thread number 0 and return null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Data.SQLite;

namespace liuliang.Domain
{
    /// <summary>
    /// 流量来源统计
    /// </summary>
    public class SrcSumInfo
    {
        public int elevenCode { get; set; }
        public string elevenMsg { get; set; }
        public string message { get; set; }
        public int rCode { get; set; }
        public Res res { get; set; }

        public static List<SrcInfo> GetDate(DateTime d, bool mobile, int shop, CookieContainer allCookie, ThreadToolkit.AddTextDelegate addtext)
        {
            try
            {
                // The formatted date sits on both sides of "..", so the requested range is that
                // single day.
                string url = mobile 
                    ? string.Format("http://liuliang.taobao.com/rest/wireless/list?days={0}..{0}", d.ToString("yyyy-MM-dd"))
                    : string.Format("http://liuliang.taobao.com/rest/source/detailInfo?days={0}..{0}", d.ToString("yyyy-MM-dd"));
                string re = quadabex.Util.HttpUtil.HttpGet(url, allCookie);
                SrcSumInfo si = JsonConvert.DeserializeObject<SrcSumInfo>(re);
                string tableName = mobile ? "Src_info_mobile" : "Src_info";
                // Only elevenCode 0 leads to storage; any other value reports elevenMsg and
                // returns null with the database untouched.
                if (si.elevenCode == 0)
                {
                    using (SQLiteConnection conn = quadabex.Util.SqlUtil.GetConn())
                    {
                        conn.Open();
                        SQLiteTransaction tran = conn.BeginTransaction();
                        try
                        {
                            // Deleting first, inside the same transaction, makes a rerun for the
                            // date replace its rows rather than duplicate them.
                            quadabex.Util.SqlUtil.ExecuteNonQuery(conn, tran, "delete from " + tableName + " where shopId=@p0 AND theDate=@p1", new object[] { shop, d });
                            // Stores top sources, their children and their grandchildren; deeper
                            // levels are dropped, and a null children list throws into the
                            // rollback below.
                            foreach (SrcInfo s in si.res.src)
                            {
                                quadabex.Util.SqlUtil.AddSrc(s, shop, d, conn, tran, tableName);
                                foreach (SrcInfo child in s.children)
                                {
                                    quadabex.Util.SqlUtil.AddSrc(child,shop,d, conn, tran, tableName);
                                    foreach (SrcInfo c in child.children)
                                    {
                                        quadabex.Util.SqlUtil.AddSrc(c,shop,d, conn, tran, tableName);
                                    }
                                }
                            }
                            tran.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rollback also undoes the delete, so the date's earlier rows survive.
                            tran.Rollback();
                            addtext(ex.ToString(), ThreadToolkit.MsgType.error, 0);
                            return null;
                        }
                    }
                    return si.res.src;
                }
                else
                {
                    addtext(si.elevenMsg, ThreadToolkit.MsgType.error, 0);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Catches errors outside the transaction: the HTTP call, deserialization, a null
                // deserialized result or opening the connection.
                addtext(ex.ToString(), ThreadToolkit.MsgType.error, 0);
                return null;
            }
        }
    }
}
