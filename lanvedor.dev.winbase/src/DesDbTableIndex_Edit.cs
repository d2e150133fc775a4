/*
 * Edits one index of a table: the name box and column grid are filled from the index, and the
 * grid's add, delete and refresh buttons call the grid control directly. OK writes the name back,
 * attaches a new index to its table, runs the caller's callback and closes.
 */
using Galaxy.Core;
using lanvedor.dev.core.XmlModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DesDbTableIndex_Edit : IfrmCtrlContainer
    {
        Index index;
        Table table;
        Action action;

        Label label3;
        TextBox fld_name;
        FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button btn_cols_addnew;
        private Button btn_cols_delete;
        private Button btn_cols_refresh;
        private XTableIndexColGridControl xTableIndexColGridControl1;

        /// <summary>
        /// InitializeComponent must run before _init, because _init writes into the name box and
        /// grid that it creates.
        /// </summary>
        public DesDbTableIndex_Edit(Index index, Table table, Action action)
        {
            InitializeComponent();
            this.index = index;
            this.table = table;
            this.action = action;
            _init();
        }
        void _init()
        {
            this.fld_name.Text = index.Name;
            this.xTableIndexColGridControl1.SetColumns(index.Columns);
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }

        void btn_ok_Click(object sender, EventArgs e)
        {
            // The name is trimmed and upper-cased, so " idx_a " is stored as "IDX_A"; Close never
            // writes the name back.
            index.Name = this.fld_name.Text.XTrim().ToUpper();

            // Clearing the flag before the add means a later edit of the same index skips this
            // branch and does not add it to table.Indexes a second time.
            if (index.IsNewDoc)
            {
                index.IsNewDoc = false;
                table.Indexes.Add(index);
            }

            // The callback may be null, and it runs only after a new index is already in
            // table.Indexes.
            if (action != null) action();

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
            label3 = new Label();
            fld_name = new TextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            panel1 = new Panel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btn_cols_addnew = new Button();
            btn_cols_delete = new Button();
            btn_cols_refresh = new Button();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            xTableIndexColGridControl1 = new XTableIndexColGridControl();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label3.Location = new Point(8, 9);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(43, 17);
            label3.TabIndex = 6;
            label3.Text = "Name";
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
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(977, 35);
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
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label3);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 35);
            panel1.Name = "panel1";
            panel1.Size = new Size(977, 83);
            panel1.TabIndex = 16;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btn_cols_addnew);
            flowLayoutPanel2.Controls.Add(btn_cols_delete);
            flowLayoutPanel2.Controls.Add(btn_cols_refresh);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Location = new Point(3, 3);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(963, 33);
            flowLayoutPanel2.TabIndex = 17;
            // 
            // btn_cols_addnew
            // 
            btn_cols_addnew.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_cols_addnew.Location = new Point(3, 3);
            btn_cols_addnew.Name = "btn_cols_addnew";
            btn_cols_addnew.Size = new Size(90, 27);
            btn_cols_addnew.TabIndex = 15;
            btn_cols_addnew.Text = "AddNew";
            btn_cols_addnew.UseVisualStyleBackColor = true;
            btn_cols_addnew.Click += xTableIndexColGridControl1.btn_addnew_Click;
            // 
            // btn_cols_delete
            // 
            btn_cols_delete.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_cols_delete.Location = new Point(99, 3);
            btn_cols_delete.Name = "btn_cols_delete";
            btn_cols_delete.Size = new Size(90, 27);
            btn_cols_delete.TabIndex = 16;
            btn_cols_delete.Text = "Delete";
            btn_cols_delete.UseVisualStyleBackColor = true;
            btn_cols_delete.Click += xTableIndexColGridControl1.btn_delete_Click;
            // 
            // btn_cols_refresh
            // 
            btn_cols_refresh.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_cols_refresh.Location = new Point(195, 3);
            btn_cols_refresh.Name = "btn_cols_refresh";
            btn_cols_refresh.Size = new Size(90, 27);
            btn_cols_refresh.TabIndex = 17;
            btn_cols_refresh.Text = "Refresh";
            btn_cols_refresh.UseVisualStyleBackColor = true;
            btn_cols_refresh.Click += xTableIndexColGridControl1.btn_refresh_Click;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 118);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(977, 469);
            tabControl1.TabIndex = 18;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(xTableIndexColGridControl1);
            tabPage1.Controls.Add(flowLayoutPanel2);
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(969, 441);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Columns";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // xTableIndexColGridControl1
            // 
            xTableIndexColGridControl1.Dock = DockStyle.Fill;
            xTableIndexColGridControl1.Location = new Point(3, 36);
            xTableIndexColGridControl1.Name = "xTableIndexColGridControl1";
            xTableIndexColGridControl1.Size = new Size(963, 402);
            xTableIndexColGridControl1.TabIndex = 18;
            // 
            // DesDbTableIndex_Edit
            // 
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDbTableIndex_Edit";
            Size = new Size(977, 587);
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
