/*
 * Edits one Table in a WinForms panel run inside a container. The constructor binds the table's
 * Name, DbName and CgExclude to input boxes, and its Fields and Indexes to two grids. Adding or
 * editing a field or index goes through CmmHelper editors, which get the table and a refresh
 * callback. Deleting removes items from the table's lists directly and then re-binds the grid. OK
 * and Close both leave through _container.CloseMe.
 */
using Galaxy.Core;
using lanvedor.dev.core.XmlModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    /// <summary>
    /// Panel that edits a table's names and CgExclude; on OK a new table is appended to the app.
    /// Its fields and indexes are edited in their own panels, which change the table at once.
    /// </summary>
    [ToolboxItem(false)]
    public class DesDbTable_Edit : IfrmCtrlContainer
    {
        /// <summary>
        /// The table being edited. Header values are written to it only in btn_ok_Click, but grid
        /// deletes change its lists at once.
        /// </summary>
        Table table;
        /// <summary>
        /// Gets the table on OK only while the table is still flagged IsNewDoc.
        /// </summary>
        App app;
        MyGrid<Field> grid_fields;
        MyGrid<Index> grid_indexes;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_dbname;
        private CheckBox fld_cg_exclude;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button btn_fields_addnew;
        private Button btn_fields_edit;
        private Button btn_fields_delete;
        private Panel panel2;
        private DataGridView dataGridView1;
        private TabPage tabPage2;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button btn_index_addnew;
        private Button btn_index_edit;
        private Button btn_index_delete;
        private Panel panel3;
        private DataGridView dataGridView2;

        public DesDbTable_Edit(Table table, App app)
        {
            InitializeComponent();
            this.table = table;
            this.app = app;
            // The DbName choices are the DbName of each database in CmmHelper.XmlData, passed as a
            // lambda rather than as a ready list.
            CmmHelper.SetSelection(this.fld_dbname, () => { return CmmHelper.XmlData.Root.Data.Databases.Select(x => x.DbName).ToList(); }, null, false);

            grid_fields = CmmHelper.NewFieldGrid(panel2, dataGridView1);
            grid_fields.OnDoubleClick = _edit_field;

            grid_indexes = new MyGrid<Index>(panel3, dataGridView2);
            grid_indexes.AddColummn(x => x.Name, "Name", 300);
            grid_indexes.AddSearchColumn(x => x.Name);
            grid_indexes.OnDoubleClick = _edit_index;
            // _init runs last because it fills both grids, which must be created above first.
            _init();
        }
        void _init()
        {
            this.fld_name.Text = table.Name;
            this.fld_dbname.Text = table.DbName;
            this.fld_cg_exclude.Checked = table.CgExclude;
            _refresh_fields();
            _refresh_indexes();
        }
        void _refresh_fields()
        {
            // Fields are shown sorted by GetOrdStr, while table.Fields keeps its own order;
            // indexes below are shown in list order.
            grid_fields.SetDataSource(table.Fields.OrderBy(x => x.GetOrdStr()).ToList());
        }
        void _refresh_indexes()
        {
            grid_indexes.SetDataSource(table.Indexes.ToList());
        }
        void _edit_field(Field field)
        {
            // FirstOrDefault yields null when nothing is selected, so Edit with an empty selection
            // does nothing.
            if (field == null) return;
            CmmHelper.Open_EditField_T(field, table, _refresh_fields);
        }
        void _edit_index(Index index)
        {
            if (index == null) return;
            CmmHelper.Open_EditIndex_T(index, table, _refresh_indexes);
        }
        void btn_fields_addnew_Click(object sender, EventArgs e)
        {
            var field = new Field();
            // The new field is flagged IsNewDoc and is not in table.Fields at this point; the
            // editor gets the table and _refresh_fields so the grid can reload afterwards.
            field.IsNewDoc = true;
            CmmHelper.Open_EditField_T(field, table, _refresh_fields);
        }
        void btn_fields_edit_Click(object sender, EventArgs e)
        {
            _edit_field(grid_fields.GetSelectedItems().FirstOrDefault());
        }
        void btn_fields_delete_Click(object sender, EventArgs e)
        {
            // Each selected field is removed from the table right away, and pressing Close
            // afterwards does not put it back.
            grid_fields.GetSelectedItems().ForEach(x => table.Fields.Remove(x));
            _refresh_fields();
        }
        void btn_index_addnew_Click(object sender, EventArgs e)
        {
            var index = new Index();
            index.IsNewDoc = true;
            CmmHelper.Open_EditIndex_T(index, table, _refresh_indexes);
        }
        void btn_index_edit_Click(object sender, EventArgs e)
        {
            _edit_index(grid_indexes.GetSelectedItems().FirstOrDefault());
        }
        void btn_index_delete_Click(object sender, EventArgs e)
        {
            // As with fields, removal takes effect on the table at once, before OK.
            grid_indexes.GetSelectedItems().ForEach(x => table.Indexes.Remove(x));
            _refresh_indexes();
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            // The name is stored trimmed and upper-cased; DbName is kept as picked, so a
            // "~~maindb~~" token stays as it is.
            string name = this.fld_name.Text.XTrim().ToUpper();
            string dbname = this.fld_dbname.Text.XTrim();

            // Both checks run before anything is written, so a failed OK leaves the table
            // unchanged and the panel open; with both boxes blank, the alert lists two messages.
            List<string> errors = new List<string>();
            if (name.IsInitial()) errors.Add("Name can not be empty!");
            if (dbname.IsInitial()) errors.Add("DbName can not be empty!");
            if (errors.Any())
            {
                CmmHelper.Alert(errors);
                return;
            }

            table.Name = name;
            table.DbName = dbname;
            table.CgExclude = this.fld_cg_exclude.Checked;
            // Only a table flagged IsNewDoc is added, and the flag is cleared first. An existing
            // table is updated in place and is not added to app.Tables again.
            if (table.IsNewDoc)
            {
                table.IsNewDoc = false;
                app.Tables.Add(table);
            }
            this._container.CloseMe();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer components container if one was created, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a top button bar, a header panel, and a tab control with Fields and Indexes tabs.
        /// Each tab has its own button bar and a panel holding the grid that the constructor hands
        /// to MyGrid.
        /// </summary>
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            label2 = new Label();
            fld_dbname = new TextBox();
            fld_cg_exclude = new CheckBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btn_fields_addnew = new Button();
            btn_fields_edit = new Button();
            btn_fields_delete = new Button();
            panel2 = new Panel();
            dataGridView1 = new DataGridView();
            tabPage2 = new TabPage();
            flowLayoutPanel3 = new FlowLayoutPanel();
            btn_index_addnew = new Button();
            btn_index_edit = new Button();
            btn_index_delete = new Button();
            panel3 = new Panel();
            dataGridView2 = new DataGridView();
            ((ISupportInitialize)dataGridView1).BeginInit();
            ((ISupportInitialize)dataGridView2).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            panel2.SuspendLayout();
            tabPage2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            panel3.SuspendLayout();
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
            panel1.Controls.Add(fld_cg_exclude);
            panel1.Controls.Add(fld_dbname);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 35);
            panel1.Name = "panel1";
            panel1.Size = new Size(977, 100);
            panel1.TabIndex = 14;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(6, 9);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(43, 17);
            label1.TabIndex = 6;
            label1.Text = "Name";
            // 
            // fld_name
            // 
            fld_name.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_name.Location = new Point(103, 6);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(388, 25);
            fld_name.TabIndex = 7;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label2.Location = new Point(6, 40);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(60, 17);
            label2.TabIndex = 8;
            label2.Text = "DbName";
            // 
            // fld_dbname
            // 
            fld_dbname.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbname.Location = new Point(103, 37);
            fld_dbname.Margin = new Padding(4, 3, 4, 3);
            fld_dbname.Name = "fld_dbname";
            fld_dbname.Size = new Size(388, 25);
            fld_dbname.TabIndex = 9;
            // 
            // fld_cg_exclude
            // 
            fld_cg_exclude.AutoSize = true;
            fld_cg_exclude.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_cg_exclude.Location = new Point(103, 68);
            fld_cg_exclude.Name = "fld_cg_exclude";
            fld_cg_exclude.Size = new Size(84, 21);
            fld_cg_exclude.TabIndex = 10;
            fld_cg_exclude.Text = "CgExclude";
            fld_cg_exclude.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 135);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(977, 452);
            tabControl1.TabIndex = 15;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(panel2);
            tabPage1.Controls.Add(flowLayoutPanel2);
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(969, 424);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Fields";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btn_fields_addnew);
            flowLayoutPanel2.Controls.Add(btn_fields_edit);
            flowLayoutPanel2.Controls.Add(btn_fields_delete);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel2.Location = new Point(0, 3);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(963, 33);
            flowLayoutPanel2.TabIndex = 16;
            // 
            // btn_fields_addnew
            // 
            btn_fields_addnew.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_fields_addnew.Location = new Point(3, 3);
            btn_fields_addnew.Name = "btn_fields_addnew";
            btn_fields_addnew.Size = new Size(90, 27);
            btn_fields_addnew.TabIndex = 1;
            btn_fields_addnew.Text = "AddNew";
            btn_fields_addnew.UseVisualStyleBackColor = true;
            btn_fields_addnew.Click += btn_fields_addnew_Click;
            // 
            // btn_fields_edit
            // 
            btn_fields_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_fields_edit.Location = new Point(99, 3);
            btn_fields_edit.Name = "btn_fields_edit";
            btn_fields_edit.Size = new Size(90, 27);
            btn_fields_edit.TabIndex = 2;
            btn_fields_edit.Text = "Edit";
            btn_fields_edit.UseVisualStyleBackColor = true;
            btn_fields_edit.Click += btn_fields_edit_Click;
            // 
            // btn_fields_delete
            // 
            btn_fields_delete.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_fields_delete.Location = new Point(195, 3);
            btn_fields_delete.Name = "btn_fields_delete";
            btn_fields_delete.Size = new Size(90, 27);
            btn_fields_delete.TabIndex = 3;
            btn_fields_delete.Text = "Delete";
            btn_fields_delete.UseVisualStyleBackColor = true;
            btn_fields_delete.Click += btn_fields_delete_Click;
            // 
            // panel2
            // 
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(3, 36);
            panel2.Name = "panel2";
            panel2.Size = new Size(963, 385);
            panel2.TabIndex = 17;
            // 
            // dataGridView1
            // 
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(963, 385);
            dataGridView1.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(panel3);
            tabPage2.Controls.Add(flowLayoutPanel3);
            tabPage2.Location = new Point(4, 24);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(969, 424);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Indexes";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel3
            // 
            flowLayoutPanel3.Controls.Add(btn_index_addnew);
            flowLayoutPanel3.Controls.Add(btn_index_edit);
            flowLayoutPanel3.Controls.Add(btn_index_delete);
            flowLayoutPanel3.Dock = DockStyle.Top;
            flowLayoutPanel3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel3.Location = new Point(0, 3);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new Size(963, 33);
            flowLayoutPanel3.TabIndex = 18;
            // 
            // btn_index_addnew
            // 
            btn_index_addnew.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_index_addnew.Location = new Point(3, 3);
            btn_index_addnew.Name = "btn_index_addnew";
            btn_index_addnew.Size = new Size(90, 27);
            btn_index_addnew.TabIndex = 1;
            btn_index_addnew.Text = "AddNew";
            btn_index_addnew.UseVisualStyleBackColor = true;
            btn_index_addnew.Click += btn_index_addnew_Click;
            // 
            // btn_index_edit
            // 
            btn_index_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_index_edit.Location = new Point(99, 3);
            btn_index_edit.Name = "btn_index_edit";
            btn_index_edit.Size = new Size(90, 27);
            btn_index_edit.TabIndex = 2;
            btn_index_edit.Text = "Edit";
            btn_index_edit.UseVisualStyleBackColor = true;
            btn_index_edit.Click += btn_index_edit_Click;
            // 
            // btn_index_delete
            // 
            btn_index_delete.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_index_delete.Location = new Point(195, 3);
            btn_index_delete.Name = "btn_index_delete";
            btn_index_delete.Size = new Size(90, 27);
            btn_index_delete.TabIndex = 3;
            btn_index_delete.Text = "Delete";
            btn_index_delete.UseVisualStyleBackColor = true;
            btn_index_delete.Click += btn_index_delete_Click;
            // 
            // panel3
            // 
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(3, 36);
            panel3.Name = "panel3";
            panel3.Size = new Size(963, 385);
            panel3.TabIndex = 19;
            // 
            // dataGridView2
            // 
            dataGridView2.Location = new Point(0, 0);
            dataGridView2.Name = "dataGridView2";
            dataGridView2.Size = new Size(963, 385);
            dataGridView2.TabIndex = 0;
            // 
            // DesDbTable_Edit
            // 
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDbTable_Edit";
            Size = new Size(977, 587);
            ((ISupportInitialize)dataGridView1).EndInit();
            ((ISupportInitialize)dataGridView2).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            panel2.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            flowLayoutPanel3.ResumeLayout(false);
            panel3.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
