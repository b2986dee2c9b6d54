using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using quadabex;
using quadabex.Util;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// The shops dialog and the items dialog, as Form1 opens them.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Types text into a slot (ItemShop or ItemIds) of a dialog and presses its button.
        /// </summary>
        static void Save(Form dialog, string slot, string text)
        {
            var control = Host.Field<UserControl>(dialog, slot);
            if (text != null) Host.Field<TextBox>(control, "txtItem").Text = text;
            Host.Field<Button>(control, "btnSave").PerformClick();
        }

        static void Later(Form dialog, Action a)
        {
            dialog.BeginInvoke(new MethodInvoker(a));
        }

        [Fact]
        public void ItemsAreSavedShownAndDeletedForTheSelectedShopOnly()
        {
            using (var host = new Host())
            {
                SqlUtil.ExecuteNonQuery("insert into shop(shopName) values('二店')");
                SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,ShopId) values(2002,2)");
                host.Open();

                var texts = host.WithDialogs(() => host.Click("button2"), d => Later(d, () =>
                {
                    Save(d, "itemIds1", "1001");
                    Save(d, "itemIds2", "");
                    d.Close();
                }));
                Assert.Equal(new[] { "产品编号不能为空" }, texts);
                Assert.Equal("1001", SqlUtil.ExecuteScalar("select group_concat(ItemId) from TbItem where ShopId=1"));

                string shown = null;
                host.WithDialogs(() => host.Click("button2"), d => Later(d, () =>
                {
                    shown = Host.Field<TextBox>(Host.Field<UserControl>(d, "itemIds1"), "txtItem").Text;
                    Save(d, "itemIds1", null);
                    d.Close();
                }));
                Assert.Equal("1001", shown);
                Assert.Equal(0, SqlUtil.ExecuteInt("select count(*) from TbItem where ShopId=1"));
                Assert.Equal(1, SqlUtil.ExecuteInt("select count(*) from TbItem where ShopId=2"));
            }
        }

        [Fact]
        public void ShopsAreAddedAndDeletedAndTheMainListFollows()
        {
            using (var host = new Host())
            {
                var form = host.Open();
                Action open = () => form.GetType().GetMethod("button1_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Func<string[]> shops = () => host.Run(() => Host.Field<ComboBox>(form, "cbShop").Items.Cast<object>().Select(o => o.ToString()).ToArray());

                host.WithDialogs(open, d => Later(d, () =>
                {
                    Save(d, "itemShop2", "新门店");
                    Host.Field<Button>(d, "btnClose").PerformClick();
                }));
                Assert.Equal(new[] { "默认门店", "新门店" }, shops());

                host.WithDialogs(open, d => Later(d, () =>
                {
                    Save(d, "itemShop2", null);
                    Host.Field<Button>(d, "btnClose").PerformClick();
                }));
                Assert.Equal(new[] { "默认门店" }, shops());
            }
        }
    }
}
