/*
 * Edits a database view: its name, database name, query lines and field list. _init copies the
 * view into the controls, attaches a database-name pick list and builds a field grid in
 * panel_fields. Double-click and Edit both open the field editor with _refresh_fields as the
 * callback. Field add, edit and delete act on view.Fields at once, so Close keeps them. Name,
 * DbName and query are written back only on an OK that passes validation. A view flagged IsNewDoc
 * is appended to the given App on its first OK and the flag is cleared, so later OKs only update
 * it.
 */
using lanvedor.dev.core.XmlModels;
using View = lanvedor.dev.core.XmlModels.View;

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
    public class DesDbView_Edit : IfrmCtrlContainer
    {
        /// <summary>
        /// View edited in place; its field list changes as soon as fields are added, edited or
        /// deleted.
        /// </summary>
        View view;
        /// <summary>
        /// Receives the view only when it is new; for an existing view it is not touched.
        /// </summary>
        App app;
        MyGrid<Field> grid_fields;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_dbname;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox fld_query;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button btn_fields_addnew;
        private Button btn_fields_edit;
        private Button btn_fields_delete;
        private Panel panel_fields;

        public DesDbView_Edit(View view, App app)
        {
            InitializeComponent();
            this.view = view;
            this.app = app;
            _init();
        }
        void _init()
        {
            this.fld_name.Text = view.Name;
            this.fld_dbname.Text = view.DbName;
            // The query is held as a list of lines, shown one per line of the text box.
            this.fld_query.Lines = view.Query.ToArray();

            CmmHelper.SetSelection(this.fld_dbname, () => { return CmmHelper.XmlData.Root.Data.Databases.Select(x => x.DbName).ToList(); }, null, false);

            // A fresh DataGridView is made here and handed, with panel_fields, to the grid helper.
            grid_fields = CmmHelper.NewFieldGrid(panel_fields, new DataGridView());
            grid_fields.OnDoubleClick = _edit_field;
            _refresh_fields();
        }
        void _refresh_fields()
        {
            // Binds the live view.Fields list and redraws it, so changes made through the field
            // editor show after each callback.
            grid_fields.SetDataSource(view.Fields);
            grid_fields.Refresh();
        }
        void _edit_field(Field field)
        {
            // With nothing selected, FirstOrDefault gives null and the edit is skipped.
            if (field == null) return;
            CmmHelper.Open_EditField_V(field, view, _refresh_fields);
        }
        void btn_fields_addnew_Click(object sender, EventArgs e)
        {
            var field = new Field();
            // The field is flagged new and given to the editor with the view; this handler never
            // adds it to view.Fields itself.
            field.IsNewDoc = true;
            CmmHelper.Open_EditField_V(field, view, _refresh_fields);
        }
        void btn_fields_edit_Click(object sender, EventArgs e)
        {
            _edit_field(grid_fields.GetSelectedItems().FirstOrDefault());
        }
        void btn_fields_delete_Click(object sender, EventArgs e)
        {
            // Every selected field is removed; with none selected nothing changes, though the grid
            // is still rebound.
            foreach (var field in grid_fields.GetSelectedItems())
            {
                view.Fields.Remove(field);
            }
            _refresh_fields();
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            // The name is stored trimmed and upper-cased as tables are; the database name is kept
            // as picked, so "~~maindb~~" still resolves on deploy.
            string name = this.fld_name.Text.XTrim().ToUpper();
            string dbName = this.fld_dbname.Text.XTrim();

            List<string> errors = new List<string>();
            if (name.IsInitial()) errors.Add("Name can not be empty!");
            if (dbName.IsInitial()) errors.Add("DbName can not be empty!");
            if (errors.Any())
            {
                CmmHelper.Alert(errors);
                return;
            }

            // Only reached when both checks pass, so a failed OK leaves the view's name, DbName
            // and query untouched.
            view.Name = name;
            view.DbName = dbName;
            // The query is stored as typed, without trimming; an empty box stores an empty list.
            view.Query = this.fld_query.Lines.ToList();
            if (view.IsNewDoc)
            {
                view.IsNewDoc = false;
                app.Views.Add(view);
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
            fld_dbname = new TextBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            fld_query = new TextBox();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btn_fields_addnew = new Button();
            btn_fields_edit = new Button();
            btn_fields_delete = new Button();
            panel_fields = new Panel();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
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
            panel1.Controls.Add(fld_dbname);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 35);
            panel1.Name = "panel1";
            panel1.Size = new Size(977, 68);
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
            label2.Size = new Size(60, 17);
            label2.TabIndex = 8;
            label2.Text = "DbName";
            // 
            // fld_dbname
            // 
            fld_dbname.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbname.Location = new Point(75, 35);
            fld_dbname.Margin = new Padding(4, 3, 4, 3);
            fld_dbname.Name = "fld_dbname";
            fld_dbname.Size = new Size(388, 25);
            fld_dbname.TabIndex = 7;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            tabControl1.Location = new Point(0, 103);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(977, 450);
            tabControl1.TabIndex = 15;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(fld_query);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(969, 420);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Query";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // fld_query
            // 
            fld_query.AcceptsReturn = true;
            fld_query.AcceptsTab = true;
            fld_query.Dock = DockStyle.Fill;
            fld_query.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_query.Multiline = true;
            fld_query.Name = "fld_query";
            fld_query.ScrollBars = ScrollBars.Both;
            fld_query.WordWrap = false;
            fld_query.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(panel_fields);
            tabPage2.Controls.Add(flowLayoutPanel2);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(969, 420);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Fields";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btn_fields_addnew);
            flowLayoutPanel2.Controls.Add(btn_fields_edit);
            flowLayoutPanel2.Controls.Add(btn_fields_delete);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(963, 35);
            flowLayoutPanel2.TabIndex = 0;
            // 
            // btn_fields_addnew
            // 
            btn_fields_addnew.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_fields_addnew.Location = new Point(3, 3);
            btn_fields_addnew.Name = "btn_fields_addnew";
            btn_fields_addnew.Size = new Size(90, 27);
            btn_fields_addnew.TabIndex = 0;
            btn_fields_addnew.Text = "Add New";
            btn_fields_addnew.UseVisualStyleBackColor = true;
            btn_fields_addnew.Click += btn_fields_addnew_Click;
            // 
            // btn_fields_edit
            // 
            btn_fields_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_fields_edit.Location = new Point(99, 3);
            btn_fields_edit.Name = "btn_fields_edit";
            btn_fields_edit.Size = new Size(90, 27);
            btn_fields_edit.TabIndex = 1;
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
            btn_fields_delete.TabIndex = 2;
            btn_fields_delete.Text = "Delete";
            btn_fields_delete.UseVisualStyleBackColor = true;
            btn_fields_delete.Click += btn_fields_delete_Click;
            // 
            // panel_fields
            // 
            panel_fields.Dock = DockStyle.Fill;
            panel_fields.Name = "panel_fields";
            panel_fields.TabIndex = 1;
            // 
            // DesDbView_Edit
            // 
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDbView_Edit";
            Size = new Size(977, 553);
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
