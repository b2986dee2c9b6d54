/*
 * Wraps the application's SQLite access in static helpers that open a fresh password-protected
 * connection for each call. CheckDataBase must run first: it points the shared ConnectionStr at
 * the data folder and, when the file is missing, creates it with its full schema. Until then, the
 * static constructor's relative file name is used. The helpers bind arguments by position as @p0,
 * @p1 and so on, so the SQL text must use those names in the same order. The overloads that take a
 * connection and transaction, and AddSrc, leave opening, committing and disposing to the caller,
 * so several writes can share one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Reflection;

namespace quadabex.Util
{
    public class SqlUtil
    {
        /// <summary>
        /// GetConn sets this on every connection, and CheckDataBase encrypts new files with it.
        /// Both must stay equal, or files created earlier can no longer be opened.
        /// </summary>
        public const string Password = "CHANGE_ME_DB_PASSWORD";
        /// <summary>
        /// Shared by every helper. A change affects only connections created afterwards.
        /// </summary>
        public static string ConnectionStr;
        static SqlUtil()
        {
            ConnectionStr = "Data Source=liuliang.db";
        }
        /// <summary>
        /// Inserts one row built from o into the named table, which must have the Src_info column
        /// layout; Src_info and Src_info_mobile both do. shop and d fill shopId and theDate, and
        /// conn must already be open with tran as its transaction.
        /// </summary>
        public static void AddSrc(liuliang.Domain.SrcInfo o,int shop,DateTime d,SQLiteConnection conn,SQLiteTransaction tran,string tableName)
        {
            // A table name cannot be a parameter, so it is bracket-quoted with every ] doubled to
            // keep it a single identifier. A null name becomes an empty one.
            using (var c = new SQLiteCommand(@"INSERT INTO ["+(tableName ?? "").Replace("]", "]]")+@"]
		([shopId]
		,[pv]
		,[uv]
		,[alipayTradeAmt]
		,[alipayWinnerNum]
		,[srcName]
		,[theDate]
		,[srcId]
		,[roc]
		,[srcIdLong]
		,[srcParentId]
		,[srcLevel]
		,[alipayAuctionNum]
		,[gmvAuctionNum]
		,[gmvTradeAmt]
		,[bounceRate]
		,[hasDiamond]
		,[chainRoc]
		,[isNew])
	VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18)", conn,tran))
            {
                // Parameter numbers follow the column list above one for one. Adding a column
                // means adding it to that list, to VALUES and here, all in the same position.
                c.Parameters.AddWithValue("@p0", shop);
                c.Parameters.AddWithValue("@p1", o.pv);
                c.Parameters.AddWithValue("@p2", o.uv);
                c.Parameters.AddWithValue("@p3", o.alipayTradeAmt);
                c.Parameters.AddWithValue("@p4", o.alipayWinnerNum);
                c.Parameters.AddWithValue("@p5", o.srcName);
                c.Parameters.AddWithValue("@p6", d);
                c.Parameters.AddWithValue("@p7", o.srcId);
                c.Parameters.AddWithValue("@p8", o.roc);
                c.Parameters.AddWithValue("@p9", o.srcIdLong);
                c.Parameters.AddWithValue("@p10", o.srcParentId);
                c.Parameters.AddWithValue("@p11", o.srcLevel);
                c.Parameters.AddWithValue("@p12", o.alipayAuctionNum);
                c.Parameters.AddWithValue("@p13", o.gmvAuctionNum);
                c.Parameters.AddWithValue("@p14", o.gmvTradeAmt);
                c.Parameters.AddWithValue("@p15", o.bounceRate);
                c.Parameters.AddWithValue("@p16", o.hasDiamond);
                c.Parameters.AddWithValue("@p17", o.chainRoc);
                c.Parameters.AddWithValue("@p18", o.isNew);
                c.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Sets ConnectionStr even when the file already exists, so it must run before any other
        /// helper. An existing file is opened as it is, with no schema check or upgrade.
        /// </summary>
        public static void CheckDataBase(string path)
        {
            // The path is joined with a backslash, so a path of C:\data gives C:\data\liuliang.db.
            var dataBase = path + "\\liuliang.db";
            ConnectionStr = "Data Source=" + dataBase;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (!File.Exists(dataBase))
            {
                SQLiteConnection.CreateFile(dataBase);
                using (var conn = new SQLiteConnection(ConnectionStr))
                {
                    conn.Open();
                    // The new empty file is encrypted with Password before any table is made,
                    // matching what GetConn sets on later connections.
                    conn.ChangePassword(Password);
                    // Creates every table in one script. order_detail replaces an existing row
                    // with the same orderId and auctionId instead of failing. The final insert
                    // adds one shop row, so a first shop id of 1 exists.
                    var q1 = @"CREATE TABLE shop
(
		  id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
		  shopName varchar(255)
  );


CREATE TABLE [TbItem] (
  [ItemId] BIGINT NOT NULL, 
  [Name] [NVARCHAR ](255), 
  [Pic] [NVARCHAR ](255), 
  [ShopId] int CONSTRAINT [shopId] REFERENCES [shop]([id]) ON DELETE CASCADE ON UPDATE CASCADE, 
  CONSTRAINT [sqlite_autoindex_TbItem_1] PRIMARY KEY ([ItemId]));


CREATE TABLE [deal_top_mobile] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [roc] float, 
  [alipayNum] int, 
  [num] int);

CREATE INDEX [theday_m_deal] ON [deal_top_mobile] ([theday]);

CREATE INDEX [item_m_deal] ON [deal_top_mobile] ([ItemId]);


CREATE TABLE [deal_top_pc] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [roc] float, 
  [alipayNum] int, 
  [num] int);

CREATE INDEX [theday_deal] ON [deal_top_pc] ([theday]);

CREATE INDEX [item_deal] ON [deal_top_pc] ([ItemId]);


CREATE TABLE [guide_top_all] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [roc] float, 
  [uv] int, 
  [alipayNum] int, 
  [num] int, 
  [impression] int, 
  [dataType] int, [SingleRow] int NULL, [SingleRowDes] nvarchar(255) NULL, [actualCompletion] int NULL, [UnderDay] datetime NULL);

CREATE INDEX [item_all] ON [guide_top_all] ([ItemId]);

CREATE INDEX [theday_all] ON [guide_top_all] ([theday]);


CREATE TABLE [guide_top_mobile] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [iuv] int, 
  [impression] int, 
  [click] int, [des] varchar(255) NULL);

CREATE INDEX [theday_mobile] ON [guide_top_mobile] ([theday]);

CREATE INDEX [item_mobile] ON [guide_top_mobile] ([ItemId]);


CREATE TABLE [guide_top_pc] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [iuv] int, 
  [impression] int, 
  [click] int, [des] varchar(255) NULL);

CREATE INDEX [theday] ON [guide_top_pc] ([theday]);

CREATE INDEX [item] ON [guide_top_pc] ([ItemId]);


CREATE TABLE [order_info] (
  [orderId] long, 
  [thedate] datetime, 
  [srcId] int, 
  [srcLevel] int, 
  [tradeAmt] float, 
  [alipayNum] int, 
  [shop_id] int CONSTRAINT [shop] REFERENCES [shop]([id]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [isMobile] INT, 
  CONSTRAINT [sqlite_autoindex_order_info_1] PRIMARY KEY ([orderId]));

CREATE INDEX [the_date] ON [order_info] ([thedate]);


CREATE TABLE [order_detail] (
  [orderId] long CONSTRAINT [orderid] REFERENCES [order_info]([orderId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [auctionId] long, 
  [itemTitle] varchar(255), 
  [tradeAmt] float, 
  [alipayNum] int, 
  [tradeTime] datetime, 
  [picUrl] varchar(255), 
  [itemUrl] varchar(255), 
  CONSTRAINT [sqlite_autoindex_order_detail_1] PRIMARY KEY ([orderId], [auctionId]) ON CONFLICT REPLACE);


CREATE TABLE [SingleRowPlan] ([id] integer NOT NULL PRIMARY KEY AUTOINCREMENT, [sda] nvarchar(255)
, [SingleRowDate] datetime NULL, [itemId] long NULL, [UnderDay] datetime NULL, [Magnification] FLOAT(0, 2) NULL, 
[arrangement] int NULL, [note] longtext(2147483647) NULL, [singcomplete] int NULL, [dataType] int NULL);


CREATE TABLE [Src_info] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [shopId] int CONSTRAINT [shop] REFERENCES [shop]([id]) ON DELETE CASCADE ON UPDATE CASCADE MATCH FULL, 
  [pv] int, 
  [uv] int, 
  [alipayTradeAmt] float, 
  [alipayWinnerNum] int, 
  [srcName] varchar(255), 
  [theDate] DATETIME, 
  [srcId] int, 
  [roc] float, 
  [srcIdLong] int, 
  [srcParentId] int, 
  [srcLevel] int, 
  [alipayAuctionNum] int, 
  [gmvAuctionNum] int, 
  [gmvTradeAmt] float, 
  [bounceRate] float, 
  [hasDiamond] int, 
  [chainRoc] float, 
  [isNew] int);

CREATE INDEX [theDate] ON [Src_info] ([theDate]);


CREATE TABLE [Src_info_mobile] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [shopId] int CONSTRAINT [shop] REFERENCES [shop]([id]) ON DELETE CASCADE ON UPDATE CASCADE MATCH FULL, 
  [pv] int, 
  [uv] int, 
  [alipayTradeAmt] float, 
  [alipayWinnerNum] int, 
  [srcName] varchar(255), 
  [theDate] DATETIME, 
  [srcId] int, 
  [roc] float, 
  [srcIdLong] int, 
  [srcParentId] int, 
  [srcLevel] int, 
  [alipayAuctionNum] int, 
  [gmvAuctionNum] int, 
  [gmvTradeAmt] float, 
  [bounceRate] float, 
  [hasDiamond] int, 
  [chainRoc] float, 
  [isNew] int);

CREATE INDEX [theDate_src_mobile] ON [Src_info_mobile] ([theDate]);


CREATE TABLE [tblFocusOnKeyWords] ([id] integer NOT NULL PRIMARY KEY AUTOINCREMENT
, [keyword] varchar(255) NULL, [isfocus] int NULL, [addTime] datetime NULL, [itemId] int NULL, [dataType] int NULL, [qqqqq] bigint NULL);
insert into shop(shopName) values('默认门店')
";
                    // System.Data.SQLite runs each statement in the text in turn, so one
                    // ExecuteNonQuery builds the whole schema.
                    using (var c = new SQLiteCommand(q1, conn))
                    {
                        c.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first result set as a DataTable, and the adapter opens and closes the
        /// connection itself. A null ps binds nothing. SQL that yields no result set leaves Tables
        /// empty, so indexing it throws.
        /// </summary>
        public static DataTable ExcuteData(string sql, params object[] ps)
        {
            DataTable rv;
            using (var conn = GetConn())
            using (var adp = new SQLiteDataAdapter(sql, conn))
            {
                if (ps != null)
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        adp.SelectCommand.Parameters.AddWithValue("@p" + i, ps[i]);
                    }
                }
                var dt = new DataSet();
                adp.Fill(dt);

                rv = dt.Tables[0];
            }
            return rv;
        }

        /// <summary>
        /// Reads the scalar text and parses it. No row or NULL comes back as an empty string and
        /// gives 0; select count(*) returning "3" gives 3. Text that is not a whole number, such as
        /// "2.5", makes int.Parse throw.
        /// </summary>
        public static int ExecuteInt(string sql,params object[] ps)
        {
            var info = ExecuteScalar(sql,ps);
            if (!string.IsNullOrEmpty(info))
            {
                return int.Parse(info);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 要在数据库中设定一样名字的属性
        /// </summary>
        public static List<T> ExecuteList<T>(string sql, params object[] ps)  where T : new()
        {
            // Maps each row of the first result set to a new T by matching column names to T's
            // public instance property names. Properties without a column keep their default, and
            // extra columns are ignored. Unlike ExcuteData, ps must not be null here.
            List<T> rv;
            using (var conn = GetConn())
            using (var adp = new SQLiteDataAdapter(sql, conn))
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    adp.SelectCommand.Parameters.AddWithValue("@p" + i, ps[i]);
                }
                var dt = new DataSet();
                adp.Fill(dt);
                var lt = new List<T>();

                var tType = typeof(T);
                var tAllPros = tType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                var proNames = tAllPros.Select(property => property);

                foreach (DataRow row in dt.Tables[0].Rows)
                {
                    var t = new T();
                    foreach (var item in proNames)
                    {
                        if (dt.Tables[0].Columns.Contains(item.Name))
                        {
                            // Convert.ChangeType turns the stored value into the property type,
                            // for example a SQLite integer 5 into an int property. The target type
                            // must be one ChangeType supports, so Nullable properties throw, and
                            // so does a NULL value going into a value type.
                            item.SetValue(t, Convert.ChangeType(row[item.Name], item.PropertyType), null);
                        }
                    }
                    lt.Add(t);
                }
                rv = lt;
            }
            return rv;
        }
        public static void ExecuteNonQuery(string sql, params object[] ps)
        {
            // Opens its own connection and disposes it at the end, so each call commits on its
            // own. Use the transaction overload to group writes.
            using (var conn = GetConn())
            using (var c = new SQLiteCommand(sql, conn))
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    c.Parameters.AddWithValue("@p" + i, ps[i]);
                }
                conn.Open();
                c.ExecuteNonQuery();
            }
        }

        

        /// <summary>
        /// Runs on the caller's open connection inside the caller's transaction and leaves both
        /// untouched, so nothing is kept until the caller commits.
        /// </summary>
        public static void ExecuteNonQuery(SQLiteConnection conn, SQLiteTransaction trans, string sql, params object[] ps)
        {
            using (var c = new SQLiteCommand(sql, conn,trans))
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    c.Parameters.AddWithValue("@p" + i, ps[i]);
                }
                c.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Returns the first column of the first row as text. Convert.ToString turns a missing row
        /// or NULL into an empty string, which ExecuteInt treats as 0.
        /// </summary>
        public static string ExecuteScalar(string sql, params object[] ps)
        {
            string rv;
            using (var conn = GetConn())
            using (var c = new SQLiteCommand(sql, conn))
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    c.Parameters.AddWithValue("@p" + i, ps[i]);
                }
                conn.Open();
                rv = Convert.ToString(c.ExecuteScalar());
            }
            return rv;
        }
        /// <summary>
        /// Returns a new, unopened connection on each call, and the caller owns and must dispose
        /// it.
        /// </summary>
        public static SQLiteConnection GetConn()
        {
            var rv = new SQLiteConnection(SqlUtil.ConnectionStr);
            // The password is set before the connection opens, because opening is when it is
            // needed to read the encrypted file.
            rv.SetPassword(Password);
            return rv;
        }
    }
}
