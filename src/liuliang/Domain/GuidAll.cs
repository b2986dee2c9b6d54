/*
 * Fetches one day of cumulative traffic figures for one item from a remote JSON endpoint and
 * stores them in SQLite. LoadData deserializes the reply into this class and refreshes the item's
 * name and picture. Then, inside one transaction, it deletes that item's rows for the day and
 * calls SaveOne three times, once each for the all, pc and wireless breakdowns, tagged with
 * dataType 0, 1 and 2. Errors are reported through the addtext callback rather than thrown to the
 * caller.
 */
using quadabex.Util;
using System;
using System.Data.SQLite;
using System.Net;
using System.Windows.Forms;

namespace liuliang.Domain
{
    /**
     * 累计概况
     */
    public class GuidAll
    {
        public int elevenCode
        { get; set; }

        public string elevenMsg
        { get; set; }

        public string message
        { get; set; }

        public int rCode
        { get; set; }

        /// <summary>
        /// Payload read by LoadData: title and imageLink refresh the item row, and all, pc and
        /// wireless each become one saved row.
        /// </summary>
        public ResAll res
        { get; set; }


        /**
         * 加载近一天时候的数据
         */
        public static void LoadData(DateTime s, string item,CookieContainer  allCookie,ThreadToolkit.AddTextDelegate addtext)
        {
            // The same yyyy-MM-dd date fills both ends of the days range, so the request covers
            // exactly one day.
            string url = string.Format("http://liuliang.taobao.com/rest/wSearch/getInfo?days={0}..{0}&id={1}", s.ToString("yyyy-MM-dd"), item);
            try
            {
                var  result = Newtonsoft.Json.JsonConvert.DeserializeObject<GuidAll>(HttpUtil.HttpGet(url, allCookie));
                // Runs outside the transaction below, so the new name and picture are kept even if
                // the inserts are rolled back.
                SqlUtil.ExecuteNonQuery("update TbItem set Name=@p0,Pic=@p1 where ItemId=@p2", result.res.title,result.res.imageLink,item);
                using (SQLiteConnection conn = SqlUtil.GetConn())
                {
                    conn.Open();
                    using (var trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // Clearing the item's rows for this day first lets LoadData be rerun
                            // for the same day without piling up duplicate rows.
                            SqlUtil.ExecuteNonQuery(conn, trans, "delete from guide_top_all where ItemId=@p0 AND theday=@p1", item, s);
                  
                            SaveOne(s, item, result.res.all,0, conn, trans);
                            SaveOne(s, item, result.res.pc,1, conn, trans);
                            SaveOne(s, item, result.res.wireless,2, conn, trans);
                            trans.Commit();
                        }
                        catch (Exception err)
                        {
                            // A failure in the delete or in any of the three inserts, such as a
                            // null roc throwing in SaveOne, undoes all of them together.
                            addtext(err.ToString(), ThreadToolkit. MsgType.error, 0);
                            trans.Rollback();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the transaction starts, such as a failed request,
                // unparsable JSON or a null res.
                addtext(ex.ToString(), ThreadToolkit. MsgType.error, 0);
            }
        }

        /**
         * 保存一条记录 
         */
        private static void SaveOne(DateTime s, string item, AllData result,int type, SQLiteConnection conn, SQLiteTransaction trans)
        {
            string sql = @"INSERT INTO [guide_top_all]([theday]
		,[ItemId]
		,[roc]
		,[uv]
		,[alipayNum]
		,[num]
		,[impression]
		,[dataType])
	VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn, trans))
            {
                cmd.Parameters.AddWithValue("@p0", s);
                cmd.Parameters.AddWithValue("@p1", item);
                // Strips the percent sign, so a roc of "12.5%" is stored as "12.5".
                cmd.Parameters.AddWithValue("@p2", result.roc.Replace("%",""));
                cmd.Parameters.AddWithValue("@p3", result.uv);
                cmd.Parameters.AddWithValue("@p4", result.alipayNum);
                cmd.Parameters.AddWithValue("@p5", result.num);
                // An impression of -1 is treated as missing and written as null rather than as -1.
                if (result.impression==-1)
                {
                    cmd.Parameters.AddWithValue("@p6", null);
                }
                else
                {
                    cmd.Parameters.AddWithValue("@p6", result.impression);
                }
               
                cmd.Parameters.AddWithValue("@p7", type);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
