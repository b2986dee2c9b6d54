/*
 * Wraps one password-protected SQLite database: it creates the file and its schema, and runs
 * parameterised queries against it. CheckDataBase should run first, because it points the shared
 * ConnectionStr at the real file, and the later connections rely on that value. Every helper binds
 * its arguments by position as @p0, @p1 and so on, so the SQL text must use those names in the
 * order the values are passed. The helpers that take no connection open and dispose their own
 * through SqlUtil.GetConn. The overloads that take a connection and a transaction leave opening,
 * committing and disposing to the caller.
 */
using liuliang.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace quadabex.Util
{
    public class winClass_panbb
    {
        /// <summary>
        /// Used both to encrypt a freshly created file (ChangePassword) and to unlock every
        /// connection made by GetConn, so the two must stay the same value or existing files can no
        /// longer be opened.
        /// </summary>
        public const string Password = "DB_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Shared by every connection made here. It starts as a relative file name and is replaced
        /// by CheckDataBase.
        /// </summary>
        public static string ConnectionStr;

        static winClass_panbb()
        {
            ConnectionStr = "Data Source=liuliang.db";
        }

        /// <summary>
        /// Inserts one traffic-source row inside the caller's open connection and transaction. The
        /// target table must have the 19 listed columns, as Src_info and Src_info_mobile in the
        /// schema do. shopId and theDate come from the separate arguments, and the rest come from
        /// o.
        /// </summary>
        public static void AddSrc(SrcInfo o, int shop, DateTime d, SQLiteConnection conn, SQLiteTransaction tran, string tableName)
        {
            // The table name can't be a parameter, so it is wrapped in brackets and any closing
            // bracket is doubled to keep it inside them: a null name becomes [] and "a]b" becomes
            // [a]]b].
            string safeTable = (tableName ?? string.Empty).Replace("]", "]]");
            using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO [" + safeTable + @"]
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
	VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18)", conn, tran))
            {
                cmd.Parameters.AddWithValue("@p0", shop);
                cmd.Parameters.AddWithValue("@p1", o.pv);
                cmd.Parameters.AddWithValue("@p2", o.uv);
                cmd.Parameters.AddWithValue("@p3", o.alipayTradeAmt);
                cmd.Parameters.AddWithValue("@p4", o.alipayWinnerNum);
                cmd.Parameters.AddWithValue("@p5", o.srcName);
                cmd.Parameters.AddWithValue("@p6", d);
                cmd.Parameters.AddWithValue("@p7", o.srcId);
                cmd.Parameters.AddWithValue("@p8", o.roc);
                cmd.Parameters.AddWithValue("@p9", o.srcIdLong);
                cmd.Parameters.AddWithValue("@p10", o.srcParentId);
                cmd.Parameters.AddWithValue("@p11", o.srcLevel);
                cmd.Parameters.AddWithValue("@p12", o.alipayAuctionNum);
                cmd.Parameters.AddWithValue("@p13", o.gmvAuctionNum);
                cmd.Parameters.AddWithValue("@p14", o.gmvTradeAmt);
                cmd.Parameters.AddWithValue("@p15", o.bounceRate);
                cmd.Parameters.AddWithValue("@p16", o.hasDiamond);
                cmd.Parameters.AddWithValue("@p17", o.chainRoc);
                cmd.Parameters.AddWithValue("@p18", o.isNew);
                cmd.ExecuteNonQuery();
            }
        }

        public static void CheckDataBase(string path)
        {
            string str = (path + @"\liuliang.db");
            // Set before the existence checks, so later connections target this folder even when
            // the file already exists and nothing below runs.
            ConnectionStr = ("Data Source=" + str);
            // The folder has to exist before CreateFile, or creating the file fails.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The schema is built only when the file is new. An existing file is used as it is,
            // with no check of its tables.
            if (!File.Exists(str))
            {
                SQLiteConnection.CreateFile(str);
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionStr))
                {
                    conn.Open();
                    // Encrypts the empty file right after creation. From then on it opens only
                    // with the same password, which GetConn supplies.
                    conn.ChangePassword(Password);
                    // All statements run in one command. The final insert gives the freshly
                    // created shop table its first row, which gets id 1 from AUTOINCREMENT. The
                    // Src_info and Src_info_mobile tables share the column list that AddSrc
                    // writes.
                    string cmdText = @"CREATE TABLE shop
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
  [dataType] int);

CREATE INDEX [item_all] ON [guide_top_all] ([ItemId]);

CREATE INDEX [theday_all] ON [guide_top_all] ([theday]);


CREATE TABLE [guide_top_mobile] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [iuv] int, 
  [impression] int, 
  [click] int);

CREATE INDEX [theday_mobile] ON [guide_top_mobile] ([theday]);

CREATE INDEX [item_mobile] ON [guide_top_mobile] ([ItemId]);


CREATE TABLE [guide_top_pc] (
  [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [theday] datetime, 
  [ItemId] long CONSTRAINT [item] REFERENCES [TbItem]([ItemId]) ON DELETE CASCADE ON UPDATE CASCADE, 
  [keyWord] varchar(255), 
  [iuv] int, 
  [impression] int, 
  [click] int);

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

insert into shop(shopName) values('默认门店')

";
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first result set of the query as a DataTable. The adapter opens and closes
        /// the connection itself, so no Open call is needed. SQL that returns no result set leaves
        /// ds with no tables, and indexing Tables[0] then throws.
        /// </summary>
        public static DataTable ExcuteData(string sql, params object[] ps)
        {
            DataTable tb;
            using (SQLiteConnection conn = SqlUtil.GetConn())
            {
                using (SQLiteDataAdapter adap = new SQLiteDataAdapter(sql, conn))
                {
                    // Example: ExcuteData("select * from shop where id=@p0", 1) binds 1 to @p0.
                    for (int i = 0; i < ps.Length; i++)
                    {
                        adap.SelectCommand.Parameters.AddWithValue("@p" + i, ps[i]);
                    }
                    DataSet ds = new DataSet();
                    adap.Fill(ds);
                    tb = ds.Tables[0];
                }
            }
            return tb;
        }

        /// <summary>
        /// Maps each row of the first result set to a new T by copying every column whose name
        /// matches a public instance property.
        /// </summary>
        public static List<T> ExecuteList<T>(string sql, params object[] ps) where T : new()
        {
            Func<PropertyInfo, PropertyInfo> func = null;
            List<T> list;
            using (SQLiteConnection conn = SqlUtil.GetConn())
            {
                using (SQLiteDataAdapter adap = new SQLiteDataAdapter(sql, conn))
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        adap.SelectCommand.Parameters.AddWithValue("@p" + i, ps[i]);
                    }
                    DataSet ds = new DataSet();
                    adap.Fill(ds);
                    List<T> res = new List<T>();

                    var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                    if (func == null)
                    {
                        func = property => property;
                    }
                    IEnumerable<PropertyInfo> enumerable = props.Select(func);
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // For value types this takes the zero value. Reference types get a fresh
                        // instance from the parameterless constructor that the new() constraint
                        // guarantees.
                        T t = (default(T) != null) ? default(T) : Activator.CreateInstance<T>();

                        foreach (var p in enumerable)
                        {
                            // Properties with no matching column keep their default values.
                            // Columns with no matching property are ignored.
                            if (ds.Tables[0].Columns.Contains(p.Name))
                            {
                                // Convert.ChangeType needs a non-NULL cell that converts to the
                                // property type. A DBNull cell, or a nullable property type, makes
                                // it throw, and the exception ends the whole call.
                                p.SetValue(t, Convert.ChangeType(row[p.Name], p.PropertyType), null);
                            }
                        }
                        res.Add(t);
                    }
                    list = res;
                }
            }
            return list;
        }

        /// <summary>
        /// Opens its own connection for a single statement, outside any transaction, and disposes
        /// it afterwards. Use the overload below when several writes must succeed or fail together.
        /// </summary>
        public static void ExecuteNonQuery(string sql, params object[] ps)
        {
            using (SQLiteConnection conn = SqlUtil.GetConn())
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, ps[i]);
                    }
                    // Opened only after the parameters are bound. The command needs an open
                    // connection by the time ExecuteNonQuery runs.
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs in the caller's connection and transaction. The connection must already be open.
        /// Only the command is disposed here, so committing or rolling back stays with the caller.
        /// </summary>
        public static void ExecuteNonQuery(SQLiteConnection conn, SQLiteTransaction trans, string sql, params object[] ps)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn, trans))
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, ps[i]);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a string, so callers parse numbers
        /// themselves. For example, a count query yields "3".
        /// </summary>
        public static string ExecuteScalar(string sql, params object[] ps)
        {
            string result;
            using (SQLiteConnection conn = SqlUtil.GetConn())
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    for (int i = 0; i < ps.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, ps[i]);
                    }
                    conn.Open();
                    // Convert.ToString turns a null (no row) or DBNull result into an empty string.
                    result = Convert.ToString(cmd.ExecuteScalar());
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an unopened connection with the password already set, because it has to be in
        /// place before Open. The caller opens and disposes it.
        /// </summary>
        public static SQLiteConnection GetConn()
        {
            var conn = new SQLiteConnection(ConnectionStr);
            conn.SetPassword(Password);
            return conn;
        }
    }
}
