/*
 * Shows a view's Name, DbName and query in disabled or read-only boxes, and its fields in a grid.
 * The grid is built in _init on a new DataGridView inside panel_fields. Close asks the shared
 * designer form to close the panel. Edit passes the same view to the edit form.
 */
using lanvedor.dev.core.XmlModels;
using View = lanvedor.dev.core.XmlModels.View;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DesDbView_Read : UserControl
    {
        View view;
        MyGrid<Field> grid_fields;

        private FlowLayoutPanel flowLayoutPanel2;
        private Button btn_close;
        private Button btn_edit;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_dbname;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox fld_query;
        private Panel panel_fields;

        public DesDbView_Read(View view)
        {
            InitializeComponent();
            this.view = view;
            _init();
        }
        void _init()
        {
            this.fld_name.Text = view.Name;
            this.fld_dbname.Text = view.DbName;
            // Each stored query line becomes one line of the read-only box.
            this.fld_query.Lines = view.Query.ToArray();

            grid_fields = CmmHelper.NewFieldGrid(panel_fields, new DataGridView());
            // view.Fields is bound directly and unsorted, so the grid follows the list's own
            // order.
            grid_fields.SetDataSource(view.Fields);
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            CmmHelper.DesForm.do_close_panel();
        }
        void btn_edit_Click(object sender, EventArgs e)
        {
            // Passes null as the second argument; this panel keeps the values read in _init and
            // has no reload of its own.
            CmmHelper.Open_View_EditForm(view, null);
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
            flowLayoutPanel2 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_edit = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            label2 = new Label();
            fld_dbname = new TextBox();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            fld_query = new TextBox();
            panel_fields = new Panel();
            flowLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btn_close);
            flowLayoutPanel2.Controls.Add(btn_edit);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Location = new Point(0, 0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(1079, 39);
            flowLayoutPanel2.TabIndex = 14;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(3, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(90, 31);
            btn_close.TabIndex = 0;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_edit
            // 
            btn_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_edit.Location = new Point(99, 3);
            btn_edit.Name = "btn_edit";
            btn_edit.Size = new Size(90, 31);
            btn_edit.TabIndex = 0;
            btn_edit.Text = "Edit";
            btn_edit.UseVisualStyleBackColor = true;
            btn_edit.Click += btn_edit_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(fld_dbname);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 39);
            panel1.Name = "panel1";
            panel1.Size = new Size(1079, 68);
            panel1.TabIndex = 15;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(4, 6);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(43, 17);
            label1.TabIndex = 6;
            label1.Text = "Name";
            // 
            // fld_name
            // 
            fld_name.Enabled = false;
            fld_name.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_name.Location = new Point(74, 6);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(388, 25);
            fld_name.TabIndex = 7;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label2.Location = new Point(4, 35);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(60, 17);
            label2.TabIndex = 8;
            label2.Text = "DbName";
            // 
            // fld_dbname
            // 
            fld_dbname.Enabled = false;
            fld_dbname.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbname.Location = new Point(74, 35);
            fld_dbname.Margin = new Padding(4, 3, 4, 3);
            fld_dbname.Name = "fld_dbname";
            fld_dbname.Size = new Size(388, 25);
            fld_dbname.TabIndex = 9;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            tabControl1.Location = new Point(0, 107);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1079, 559);
            tabControl1.TabIndex = 16;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(fld_query);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(1071, 529);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Query";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // fld_query
            // 
            fld_query.Dock = DockStyle.Fill;
            fld_query.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_query.Multiline = true;
            fld_query.Name = "fld_query";
            fld_query.ReadOnly = true;
            fld_query.ScrollBars = ScrollBars.Both;
            fld_query.WordWrap = false;
            fld_query.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(panel_fields);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1071, 529);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Fields";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel_fields
            // 
            panel_fields.Dock = DockStyle.Fill;
            panel_fields.Name = "panel_fields";
            panel_fields.TabIndex = 0;
            // 
            // DesDbView_Read
            // 
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel2);
            Name = "DesDbView_Read";
            Size = new Size(1079, 666);
            flowLayoutPanel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
