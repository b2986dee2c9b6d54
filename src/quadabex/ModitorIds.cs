/*
 * A dialog for the item IDs of one shop, built from six ItemIds rows. The constructor builds the
 * controls, numbers the rows 1 to 6 and calls LoadData. LoadData gives every row the shop ID and
 * fills the rows in query order with stored IDs. Each row then saves or deletes its own ID
 * directly in the database, so the dialog itself writes nothing when it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using quadabex.Util;


namespace quadabex
{
    public class ModitorIds : Form
    {
        private Button btnClose;
        private IContainer components;
        private quadabex.MFControls.ItemIds itemIds1;
        private quadabex.MFControls.ItemIds itemIds2;
        private quadabex.MFControls.ItemIds itemIds3;
        private quadabex.MFControls.ItemIds itemIds4;
        private quadabex.MFControls.ItemIds itemIds5;
        private quadabex.MFControls.ItemIds itemIds6;
        private Label label1;

        /// <summary>
        /// Handed to every row in LoadData; the rows use it in their insert and delete statements.
        /// </summary>
        private int shopId;

        /// <summary>
        /// 编辑门店shopId下的商品编号
        /// </summary>
        public ModitorIds(int shopId, string shopName)
        {
            this.shopId = shopId;
            this.InitializeComponent();
            this.Text += "：" + shopName;
            this.itemIds1.SetNum(1);
            this.itemIds2.SetNum(2);
            this.itemIds3.SetNum(3);
            this.itemIds4.SetNum(4);
            this.itemIds5.SetNum(5);
            this.itemIds6.SetNum(6);
            this.LoadData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Returns OK whether or not anything changed, because the rows have already written
            // their changes.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnClose = new Button();
            this.itemIds6 = new quadabex.MFControls.ItemIds();
            this.itemIds5 = new quadabex.MFControls.ItemIds();
            this.itemIds4 = new quadabex.MFControls.ItemIds();
            this.itemIds3 = new quadabex.MFControls.ItemIds();
            this.itemIds2 = new quadabex.MFControls.ItemIds();
            this.itemIds1 = new quadabex.MFControls.ItemIds();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(0x42, 0x1c3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x6b, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "最多可监控6个商品";
            this.btnClose.Location = new Point(230, 0x1b6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x57, 0x27);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.itemIds6.Location = new Point(3, 0x15d);
            this.itemIds6.Name = "itemIds6";
            this.itemIds6.Size = new Size(0x18a, 0x37);
            this.itemIds6.TabIndex = 9;
            this.itemIds5.Location = new Point(3, 280);
            this.itemIds5.Name = "itemIds5";
            this.itemIds5.Size = new Size(0x18a, 0x37);
            this.itemIds5.TabIndex = 8;
            this.itemIds4.Location = new Point(3, 0xd9);
            this.itemIds4.Name = "itemIds4";
            this.itemIds4.Size = new Size(0x18a, 0x37);
            this.itemIds4.TabIndex = 7;
            this.itemIds3.Location = new Point(3, 0x94);
            this.itemIds3.Name = "itemIds3";
            this.itemIds3.Size = new Size(0x18a, 0x37);
            this.itemIds3.TabIndex = 6;
            this.itemIds2.Location = new Point(3, 0x58);
            this.itemIds2.Name = "itemIds2";
            this.itemIds2.Size = new Size(0x18a, 0x37);
            this.itemIds2.TabIndex = 5;
            this.itemIds1.Location = new Point(3, 0x19);
            this.itemIds1.Name = "itemIds1";
            this.itemIds1.Size = new Size(0x18a, 0x37);
            this.itemIds1.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1a8, 0x1ef);
            base.Controls.Add(this.itemIds6);
            base.Controls.Add(this.itemIds5);
            base.Controls.Add(this.itemIds4);
            base.Controls.Add(this.itemIds3);
            base.Controls.Add(this.itemIds2);
            base.Controls.Add(this.itemIds1);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.label1);
            base.Icon = liuliang.Properties.Resources._1;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ModitorIds";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置门店下商品";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void LoadData()
        {
            var slots = new quadabex.MFControls.ItemIds[] { this.itemIds1, this.itemIds2, this.itemIds3, this.itemIds4, this.itemIds5, this.itemIds6 };
            foreach (var slot in slots)
            {
                // Set on all six rows, including empty ones, because an empty row needs ShopId
                // when its own save button inserts a new ID.
                slot.ShopId = this.shopId;
            }
            // Only the first six items of the shop are shown; slots without a row stay empty.
            var m = SqlUtil.ExcuteData("select ItemId from TbItem where ShopId=@p0", this.shopId);
            for (int i = 0; i < m.Rows.Count && i < slots.Length; i++)
            {
                slots[i].SetValue(m.Rows[i]["ItemId"].ToString());
            }
        }
    }
}
