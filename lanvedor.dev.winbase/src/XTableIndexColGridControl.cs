/*
 * Binds a caller's List<Index.Column> through a BindingSource to a grid whose two fixed columns
 * edit ColName and SortOrder. SetColumns must come first, because the public add, delete and
 * refresh handlers use the list field directly. The handlers change the list and then call
 * ResetBindings so the grid reads it again.
 */
using lanvedor.dev.core.XmlModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    /// <summary>
    /// Editable grid of an index's columns; cell edits, AddNew and Delete change the handed list
    /// itself.
    /// </summary>
    [ToolboxItem(false)]
    public class XTableIndexColGridControl : UserControl
    {
        /// <summary>
        /// Null until SetColumns is called, and the add handler would throw if called before then.
        /// </summary>
        List<Index.Column> columns;
        BindingSource bs = new BindingSource();

        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn col_ColName;
        private DataGridViewTextBoxColumn col_SortOrder;

        public XTableIndexColGridControl()
        {
            InitializeComponent();
        }
        public void SetColumns(List<Index.Column> columns)
        {
            this.columns = columns;
            bs.DataSource = columns;
            dataGridView1.DataSource = bs;
        }
        public void btn_addnew_Click(object sender, EventArgs e)
        {
            columns.Add(new Index.Column());
            // A plain List raises no change events, so the grid shows the new row only after this
            // reset.
            bs.ResetBindings(false);
        }
        public void btn_delete_Click(object sender, EventArgs e)
        {
            // Current is null on an empty list, so Delete then does nothing.
            if (bs.Current is Index.Column column)
            {
                columns.Remove(column);
                bs.ResetBindings(false);
            }
        }
        public void btn_refresh_Click(object sender, EventArgs e)
        {
            bs.ResetBindings(false);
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
            dataGridView1 = new DataGridView();
            col_ColName = new DataGridViewTextBoxColumn();
            col_SortOrder = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { col_ColName, col_SortOrder });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(963, 402);
            dataGridView1.TabIndex = 0;
            // 
            // col_ColName
            // 
            col_ColName.DataPropertyName = "ColName";
            col_ColName.HeaderText = "ColName";
            col_ColName.Name = "col_ColName";
            col_ColName.Width = 300;
            // 
            // col_SortOrder
            // 
            col_SortOrder.DataPropertyName = "SortOrder";
            col_SortOrder.HeaderText = "SortOrder";
            col_SortOrder.Name = "col_SortOrder";
            col_SortOrder.Width = 100;
            // 
            // XTableIndexColGridControl
            // 
            Controls.Add(dataGridView1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "XTableIndexColGridControl";
            Size = new Size(963, 402);
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
        }
    }
}
