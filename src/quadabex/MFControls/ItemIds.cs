/*
 * Edits one item ID of a shop. In save mode the button checks the text, inserts the ID into TbItem
 * under ShopId and locks the box. In delete mode it asks for confirmation, deletes that row and
 * clears and unlocks the box. The type field holds the mode, and SetValue puts the row straight
 * into delete mode for an ID that is already stored.
 */
using System;
using System.Windows.Forms;
using quadabex.Util;
namespace quadabex.MFControls
{
    public partial class ItemIds : UserControl
    {
        public ItemIds()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 0 is save mode and 1 is delete mode. It starts at 0, so a new row is empty and editable.
        /// </summary>
        int type;
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (type == 0)
            {
                if (!CheckUtil.CheckText(txtItem, "产品编号"))
                {
                    return;
                }
                SqlUtil.ExecuteNonQuery("insert into TbItem(ItemId,ShopId) values(@p0,@p1)", txtItem.Text, ShopId);
                type = 1;
                this.btnSave.Text = "删除";
                this.txtItem.Enabled = false;
            }
            else
            {
                if (MessageBox.Show("是否真要删除", "请确定", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    SqlUtil.ExecuteNonQuery("delete from TbItem where ItemId=@p0 and ShopId=@p1", txtItem.Text, ShopId);
                    type = 0;
                    this.btnSave.Text = "保存";
                    this.txtItem.Text = "";
                    this.txtItem.Enabled = true;
                }
            }
        }
        /// <summary>
        /// 商品所属的门店
        /// </summary>
        public int ShopId { get; set; }
        /// <summary>
        /// Changes only the label text; for example, SetNum(3) shows 商品3:.
        /// </summary>
        public void SetNum(int i)
        {
            this.label1.Text = "商品" + i + ":";
        }
        /// <summary>
        /// Shows an existing item in its stored, delete-ready state.
        /// </summary>
        public void SetValue(string itemId)
        {
            type = 1;
            this.btnSave.Text = "删除";
            this.txtItem.Enabled = false;
            this.txtItem.Text = itemId;
        }
    }
}
