/*
 * Dialog that shows up to six shops from the local database in six fixed ItemShop slots. The
 * constructor numbers the slots 1 to 6 with SetNum before LoadData fills them. LoadData copies the
 * first six rows of the shop table into the slots, in the order the query returns them. Rows
 * beyond six are not shown, and slots with no matching row are left unfilled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using quadabex.Util;
using liuliang.Domain;


namespace quadabex
{
    public class ModitorItems : Form
    {
        private Button btnClose;
        private IContainer components;
        private quadabex.MFControls.ItemShop itemShop1;
        private quadabex.MFControls.ItemShop itemShop2;
        private quadabex.MFControls.ItemShop itemShop3;
        private quadabex.MFControls.ItemShop itemShop4;
        private quadabex.MFControls.ItemShop itemShop5;
        private quadabex.MFControls.ItemShop itemShop6;
        private Label label1;

        public ModitorItems()
        {
            this.InitializeComponent();
            this.itemShop1.SetNum(1);
            this.itemShop2.SetNum(2);
            this.itemShop3.SetNum(3);
            this.itemShop4.SetNum(4);
            this.itemShop5.SetNum(5);
            this.itemShop6.SetNum(6);
            this.LoadData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing always reports OK to the caller of ShowDialog; the dialog has no cancel
            // path.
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
            this.itemShop6 = new quadabex.MFControls.ItemShop();
            this.itemShop5 = new quadabex.MFControls.ItemShop();
            this.itemShop4 = new quadabex.MFControls.ItemShop();
            this.itemShop3 = new quadabex.MFControls.ItemShop();
            this.itemShop2 = new quadabex.MFControls.ItemShop();
            this.itemShop1 = new quadabex.MFControls.ItemShop();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(0x42, 0x1c3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x6b, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "最多可监控6个门店";
            this.btnClose.Location = new Point(230, 0x1b6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x57, 0x27);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.itemShop6.Location = new Point(3, 0x15d);
            this.itemShop6.Name = "itemShop6";
            this.itemShop6.Size = new Size(0x18a, 0x37);
            this.itemShop6.TabIndex = 9;
            this.itemShop5.Location = new Point(3, 280);
            this.itemShop5.Name = "itemShop5";
            this.itemShop5.Size = new Size(0x18a, 0x37);
            this.itemShop5.TabIndex = 8;
            this.itemShop4.Location = new Point(3, 0xd9);
            this.itemShop4.Name = "itemShop4";
            this.itemShop4.Size = new Size(0x18a, 0x37);
            this.itemShop4.TabIndex = 7;
            this.itemShop3.Location = new Point(3, 0x94);
            this.itemShop3.Name = "itemShop3";
            this.itemShop3.Size = new Size(0x18a, 0x37);
            this.itemShop3.TabIndex = 6;
            this.itemShop2.Location = new Point(3, 0x58);
            this.itemShop2.Name = "itemShop2";
            this.itemShop2.Size = new Size(0x18a, 0x37);
            this.itemShop2.TabIndex = 5;
            this.itemShop1.Location = new Point(3, 0x19);
            this.itemShop1.Name = "itemShop1";
            this.itemShop1.Size = new Size(0x18a, 0x37);
            this.itemShop1.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1a8, 0x1ef);
            base.Controls.Add(this.itemShop6);
            base.Controls.Add(this.itemShop5);
            base.Controls.Add(this.itemShop4);
            base.Controls.Add(this.itemShop3);
            base.Controls.Add(this.itemShop2);
            base.Controls.Add(this.itemShop1);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.label1);
            base.Icon = liuliang.Properties.Resources._1;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ModitorItems";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置门店";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void LoadData()
        {
            // Row i goes to slot i+1. For example, with three shop rows, slots 1 to 3 receive an
            // id and a name, and slots 4 to 6 get no SetValue call.
            var m=  SqlUtil.ExcuteData("select id,shopName from shop");
            if (m.Rows.Count>0)
            {
                this.itemShop1.SetValue(m.Rows[0]["id"].ToString(), m.Rows[0]["shopName"].ToString());
            }
            if (m.Rows.Count>1)
            {
                this.itemShop2.SetValue(m.Rows[1]["id"].ToString(), m.Rows[1]["shopName"].ToString());
            }
            if (m.Rows.Count>2)
            {
                this.itemShop3.SetValue(m.Rows[2]["id"].ToString(), m.Rows[2]["shopName"].ToString());
            }
            if (m.Rows.Count>3)
            {
                this.itemShop4.SetValue(m.Rows[3]["id"].ToString(), m.Rows[3]["shopName"].ToString());
            }
            if (m.Rows.Count>4)
            {
                this.itemShop5.SetValue(m.Rows[4]["id"].ToString(), m.Rows[4]["shopName"].ToString());
            }
            if (m.Rows.Count>5)
            {
                this.itemShop6.SetValue(m.Rows[5]["id"].ToString(), m.Rows[5]["shopName"].ToString());
            }
        }
    }
}
