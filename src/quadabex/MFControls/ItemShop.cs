/*
 * A user control that edits one shop row. The type field switches the button between saving a new
 * shop and deleting the stored one, and shopId keeps the row id between clicks. SetValue loads an
 * existing row straight into the delete state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using quadabex.Util;
namespace quadabex.MFControls
{
    public partial class ItemShop : UserControl
    {
        public ItemShop()
        {
            InitializeComponent();
        }
        int type;
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (type == 0)
            {
                // The insert and last_insert_rowid() run in one command on one connection, so the
                // returned id is this row's. Empty text is still inserted.
                var newId = SqlUtil.ExecuteScalar("insert into shop(shopName) values(@p0);select last_insert_rowid();",txtItem.Text);
                type = 1;
                this.btnSave.Text = "删除";
                this.txtItem.Enabled = false;
                this.shopId = newId;
            }
            else
            {
                if (MessageBox.Show("是否真要删除", "请确定", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Reached only after a Yes. shopId must already have been set by a save or by
                    // SetValue.
                    SqlUtil.ExecuteNonQuery("delete from shop where id=@p0",shopId);
                    type = 0;
                    this.btnSave.Text = "保存";
                    this.txtItem.Text = "";
                    this.txtItem.Enabled = true;
                }
            }
        }
        string shopId { get; set; }
        public void SetNum(int i)
        {
            this.label1.Text = "门店" + i + ":";
        }
        public void SetValue(string id, string Name)
        {
            type = 1;
            this.btnSave.Text = "删除";
            this.txtItem.Enabled = false;
            this.shopId = id;
            this.txtItem.Text = Name;
        }
    }
}
