/*
 * Fetches one day's keyword statistics for a single item and binds the JSON reply onto this class.
 * It then replaces that item's rows for that day in a pair of SQLite tables. The mobile flag picks
 * both the query type and which pair of tables is written. Deletes and inserts share one
 * transaction, so a failure among them leaves the earlier rows in place, and errors go to the
 * supplied delegate instead of being thrown.
 */
using Newtonsoft.Json;
using System;
using System.Data.SQLite;
using System.Linq;
using System.Net;

namespace liuliang.Domain
{
  /// <summary>
  /// Newtonsoft matches the reply's JSON keys to these property names when deserializing, so a
  /// renamed property is left unset.
  /// </summary>
  public class KeyWordSearch
  {
    int _elevenCode;

    public int elevenCode
    {
      get { return _elevenCode; }
      set { _elevenCode = value; }
    }
    string _elevenMsg;

    public string elevenMsg
    {
      get { return _elevenMsg; }
      set { _elevenMsg = value; }
    }
    string _message;

    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    int _rCode;

    public int rCode
    {
      get { return _rCode; }
      set { _rCode = value; }
    }
    KeyWordRes _res;

    public KeyWordRes res
    {
      get { return _res; }
      set { _res = value; }
    }

    public static void LoadData(DateTime s, string item, bool mobile, CookieContainer allCookie, ThreadToolkit.AddTextDelegate addtext)
    {
      // The day is used for both ends of days=d..d, so the range starts and ends on the same date,
      // formatted yyyy-MM-dd.
      var url=string.Format("http://liuliang.taobao.com/rest/wSearch/top?days={0}..{0}&id={1}&type="+(mobile?"wireless":"pc"), s.ToString("yyyy-MM-dd"), item);

      var guideTable = mobile ? "guide_top_mobile" : "guide_top_pc";
      var dealTable = mobile ? "deal_top_mobile" : "deal_top_pc";


      try
      {
        var html = quadabex.Util.HttpUtil.HttpGet(url, allCookie);
        var j = JsonConvert.DeserializeObject<KeyWordSearch>(html);
        using (var conn = quadabex.Util.SqlUtil.GetConn())
        {
          conn.Open();
          var trans = conn.BeginTransaction();
          try
          {
            // Rows for this item and day are removed first, so calling LoadData again for the same
            // day replaces them instead of adding duplicates.
            quadabex.Util.SqlUtil.ExecuteNonQuery(conn, trans, "delete from " + guideTable + " where ItemId=@p0 AND theday=@p1", item, s);
            quadabex.Util.SqlUtil.ExecuteNonQuery(conn, trans, "delete from  " + dealTable + " where ItemId=@p0 AND theday=@p1", item, s);
            // A reply without res, guide or deal throws here, inside the transaction, and the
            // catch below rolls back the deletes.
            foreach (var t in j.res.guide)
            {
              using (var cmd = new SQLiteCommand(
              @"INSERT INTO [" + guideTable + @"]([theday]
		,[ItemId]
		,[keyWord]
		,[iuv]
		,[impression]
		,[click])
	VALUES(@p0,@p1,@p2,@p3,@p4,@p5)", conn, trans))
              {
                cmd.Parameters.AddWithValue("@p0", s);
                cmd.Parameters.AddWithValue("@p1", item);
                cmd.Parameters.AddWithValue("@p2", t.keyWord);
                cmd.Parameters.AddWithValue("@p3", t.iuv);
                cmd.Parameters.AddWithValue("@p4", t.impression);
                cmd.Parameters.AddWithValue("@p5", t.click);
                cmd.ExecuteNonQuery();
              }
            }
            foreach (var t in j.res.deal)
            {
              using (var cmd = new SQLiteCommand(
              @"INSERT INTO [" + dealTable + @"]([theday]
		,[ItemId]
		,[keyWord]
		,[roc]
		,[alipayNum]
		,[num])
	VALUES(@p0,@p1,@p2,@p3,@p4,@p5)", conn, trans))
              {
                cmd.Parameters.AddWithValue("@p0", s);
                cmd.Parameters.AddWithValue("@p1", item);
                cmd.Parameters.AddWithValue("@p2", t.keyWord);
                // The percent sign is stripped before storing, so a roc of "3.5%" is written as
                // "3.5". A null roc throws and rolls back the whole day.
                cmd.Parameters.AddWithValue("@p3", t.roc.Replace("%", ""));
                cmd.Parameters.AddWithValue("@p4", t.alipayNum);
                cmd.Parameters.AddWithValue("@p5", t.num);
                cmd.ExecuteNonQuery();
              }
            }
            trans.Commit();
          }
          catch (Exception ex)
          {
            addtext(ex.ToString(), ThreadToolkit.MsgType.error, 0);
            trans.Rollback();
          }
        }
      }
      catch (Exception ex)
      {
        // Catches failures that happen before the transaction starts: the HTTP request,
        // deserialization and opening the connection.
        addtext(ex.ToString(), ThreadToolkit.MsgType.error, 0);
      }
    }

  }
}
