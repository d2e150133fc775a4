/*
 * Shows one table's Name, DbName and CgExclude in disabled controls and lists its fields in a
 * grid. Close asks the shared designer form to close the current panel. Edit hands the same table
 * object to the edit form.
 */
using lanvedor.dev.core.XmlModels;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    /// <summary>
    /// Read-only panel of a table: its names, CgExclude and a searchable list of its fields.
    /// </summary>
    [ToolboxItem(false)]
    public class DesDbTable_Read : UserControl
    {
        /// <summary>
        /// Source table; this panel only reads from it.
        /// </summary>
        Table table;
        MyGrid<Field> grid_fields;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_edit;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_dbname;
        private CheckBox fld_cg_exclude;
        private Panel panel2;
        private DataGridView dataGridView1;

        public DesDbTable_Read(Table table)
        {
            InitializeComponent();
            this.table = table;
            // Must follow InitializeComponent, which creates panel2 and dataGridView1, and precede
            // _init, which feeds the grid.
            grid_fields = CmmHelper.NewFieldGrid(panel2, dataGridView1);
            _init();
        }
        void _init()
        {
            this.fld_name.Text = table.Name;
            this.fld_dbname.Text = table.DbName;
            this.fld_cg_exclude.Checked = table.CgExclude;
            // A new sorted list is bound, so table.Fields keeps its own order. Sorting is by the
            // GetOrdStr string, so an unpadded "10" would come before "9".
            grid_fields.SetDataSource(table.Fields.OrderBy(x => x.GetOrdStr()).ToList());
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            CmmHelper.DesForm.do_close_panel();
        }
        void btn_edit_Click(object sender, EventArgs e)
        {
            // Passes null as the second argument; this panel has no refresh of its own after the
            // edit.
            CmmHelper.Open_Table_EditForm(table, null);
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
            btn_edit = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            label2 = new Label();
            fld_dbname = new TextBox();
            fld_cg_exclude = new CheckBox();
            panel2 = new Panel();
            dataGridView1 = new DataGridView();
            ((ISupportInitialize)dataGridView1).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_edit);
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
            // btn_edit
            // 
            btn_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_edit.Location = new Point(99, 3);
            btn_edit.Name = "btn_edit";
            btn_edit.Size = new Size(90, 27);
            btn_edit.TabIndex = 2;
            btn_edit.Text = "Edit";
            btn_edit.UseVisualStyleBackColor = true;
            btn_edit.Click += btn_edit_Click;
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
            fld_name.Enabled = false;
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
            fld_dbname.Enabled = false;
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
            fld_cg_exclude.Enabled = false;
            fld_cg_exclude.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_cg_exclude.Location = new Point(103, 68);
            fld_cg_exclude.Name = "fld_cg_exclude";
            fld_cg_exclude.Size = new Size(84, 21);
            fld_cg_exclude.TabIndex = 10;
            fld_cg_exclude.Text = "CgExclude";
            fld_cg_exclude.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 135);
            panel2.Name = "panel2";
            panel2.Size = new Size(977, 452);
            panel2.TabIndex = 15;
            // 
            // dataGridView1
            // 
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(977, 452);
            dataGridView1.TabIndex = 0;
            // 
            // DesDbTable_Read
            // 
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDbTable_Read";
            Size = new Size(977, 587);
            ((ISupportInitialize)dataGridView1).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
