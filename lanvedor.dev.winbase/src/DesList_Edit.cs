/*
 * Edits a ListHead's name, type and items, with the items in an editable grid that has Code, Order
 * and Text columns. _init loads the fields and adds one grid row per item. OK checks the trimmed
 * name and rebuilds the whole Items list from the grid. If the list is flagged IsNewDoc, OK clears
 * the flag and appends the list to the App's Lists. Close and a successful OK both finish through
 * _container.CloseMe.
 */
using lanvedor.dev.core.XmlModels;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Galaxy.Core;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DesList_Edit : IfrmCtrlContainer
    {
        ListHead list;
        App app;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_type;
        private DataGridView fld_items;
        private DataGridViewTextBoxColumn col_code;
        private DataGridViewTextBoxColumn col_ord;
        private DataGridViewTextBoxColumn col_text;

        public DesList_Edit(ListHead list, App app)
        {
            InitializeComponent();
            this.list = list;
            this.app = app;
            _init();
        }
        void _init()
        {
            this.fld_name.Text = list.Name;
            this.fld_type.Text = list.Type;
            foreach (var item in list.Items)
            {
                // The values go into the cells in column order: Code, then Order as text, then
                // Text. This matches the AddRange order in InitializeComponent.
                this.fld_items.Rows.Add(item.Code, item.Ord.ToString(), item.Text);
            }
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited, so the value just typed is in its row when the
            // rows are read below.
            this.fld_items.EndEdit();
            string name = this.fld_name.Text.XTrim();

            List<string> errors = new List<string>();
            if (name.IsInitial()) errors.Add("Name can not be empty!");
            if (errors.Any())
            {
                CmmHelper.Alert(errors);
                return;
            }

            // Items is replaced as a whole, so rows deleted in the grid disappear from the list.
            // Only Code goes through XTrim; Text is kept exactly as typed.
            var items = new List<ListItem>();
            foreach (DataGridViewRow row in this.fld_items.Rows)
            {
                // Skips the blank placeholder row that the grid shows for entering a new item.
                if (row.IsNewRow) continue;
                items.Add(new ListItem()
                {
                    Code = Convert.ToString(row.Cells[col_code.Index].Value).XTrim(),
                    Ord = Convert.ToString(row.Cells[col_ord.Index].Value).ToInt32(),
                    Text = Convert.ToString(row.Cells[col_text.Index].Value)
                });
            }

            list.Name = name;
            list.Type = this.fld_type.Text.XTrim();
            list.Items = items;
            if (list.IsNewDoc)
            {
                // The flag is cleared before the add, so a later OK on the same list updates it in
                // place instead of appending it again.
                list.IsNewDoc = false;
                app.Lists.Add(list);
            }
            this._container.CloseMe();
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            label2 = new Label();
            fld_type = new TextBox();
            fld_items = new DataGridView();
            col_code = new DataGridViewTextBoxColumn();
            col_ord = new DataGridViewTextBoxColumn();
            col_text = new DataGridViewTextBoxColumn();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)fld_items).BeginInit();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(700, 35);
            flowLayoutPanel1.TabIndex = 13;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(3, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(90, 27);
            btn_close.TabIndex = 1;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_ok
            // 
            btn_ok.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_ok.Location = new Point(99, 3);
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new Size(90, 27);
            btn_ok.TabIndex = 2;
            btn_ok.Text = "OK";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(fld_type);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 35);
            panel1.Name = "panel1";
            panel1.Size = new Size(700, 68);
            panel1.TabIndex = 14;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(8, 9);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(43, 17);
            label1.TabIndex = 6;
            label1.Text = "Name";
            // 
            // fld_name
            // 
            fld_name.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_name.Location = new Point(75, 6);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(388, 25);
            fld_name.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label2.Location = new Point(8, 38);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(35, 17);
            label2.TabIndex = 8;
            label2.Text = "Type";
            // 
            // fld_type
            // 
            fld_type.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_type.Location = new Point(75, 35);
            fld_type.Margin = new Padding(4, 3, 4, 3);
            fld_type.Name = "fld_type";
            fld_type.Size = new Size(183, 25);
            fld_type.TabIndex = 7;
            // 
            // fld_items
            // 
            fld_items.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            fld_items.Columns.AddRange(new DataGridViewColumn[] { col_code, col_ord, col_text });
            fld_items.Dock = DockStyle.Fill;
            fld_items.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_items.Location = new Point(0, 103);
            fld_items.Name = "fld_items";
            fld_items.Size = new Size(700, 347);
            fld_items.TabIndex = 15;
            // 
            // col_code
            // 
            col_code.HeaderText = "Code";
            col_code.Name = "col_code";
            col_code.Width = 120;
            // 
            // col_ord
            // 
            col_ord.HeaderText = "Order";
            col_ord.Name = "col_ord";
            col_ord.Width = 60;
            // 
            // col_text
            // 
            col_text.HeaderText = "Text";
            col_text.Name = "col_text";
            col_text.Width = 400;
            // 
            // DesList_Edit
            // 
            Controls.Add(fld_items);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesList_Edit";
            Size = new Size(700, 450);
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)fld_items).EndInit();
            ResumeLayout(false);
        }
    }
}
