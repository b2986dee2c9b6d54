/*
 * Checks start-up against a new database: the main window lists the default shop, the older helper
 * gives empty text for no row, and a plain connection cannot query the data.
 */
using System.Data.SQLite;
using System.Windows.Forms;
using quadabex.Util;
using Xunit;

namespace liuliang.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewDatabaseListsTheDefaultShopInTheMainWindow()
        {
            using (var host = new Host())
            {
                var form = host.Open();
                var shops = host.Run(() => Host.Field<ComboBox>(form, "cbShop").Text);
                Assert.Equal("默认门店", shops);
            }
        }

        [Fact]
        public void OlderSqlHelperGivesEmptyTextForNoRow()
        {
            using (new Host())
            {
                // No shop has id 0, so the query finds no row.
                Assert.Equal("", winClass_panbb.ExecuteScalar("select id from shop where id=0"));
            }
        }

        [Fact]
        public void DatabaseCannotBeReadWithoutThePassword()
        {
            using (new Host())
            using (var conn = new SQLiteConnection(SqlUtil.ConnectionStr))
            {
                conn.Open();
                // The connection opens, but its first query throws, while SqlUtil reads the same
                // table and counts one shop.
                Assert.ThrowsAny<SQLiteException>(() => new SQLiteCommand("select count(*) from shop", conn).ExecuteScalar());
                Assert.Equal("1", SqlUtil.ExecuteScalar("select count(*) from shop"));
            }
        }
    }
}
