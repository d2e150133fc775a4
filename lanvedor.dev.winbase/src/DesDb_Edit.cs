/*
 * Edits a Database's DbName and IsMainDb in a hosted control. The constructor copies both values
 * into the text box and check box. OK writes them back only after the trimmed name passes
 * validation. When a Data parent is given, OK also adds the database to that parent's Databases
 * list once. Close and a successful OK both finish by calling _container.CloseMe.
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
    public class DesDb_Edit : IfrmCtrlContainer
    {
        Database database;
        /// <summary>
        /// This is the parent whose Databases list gets the database on OK. It may be null, and
        /// then OK only updates the two fields.
        /// </summary>
        Data data;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Label label1;
        private TextBox fld_dbname;
        private CheckBox fld_is_main_db;

        public DesDb_Edit(Database database, Data data)
        {
            // InitializeComponent has to run first, because it creates the controls that _init
            // fills.
            InitializeComponent();
            this.database = database;
            this.data = data;
            _init();
        }
        void _init()
        {
            this.fld_dbname.Text = database.DbName;
            this.fld_is_main_db.Checked = database.IsMainDb;
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            string dbName = this.fld_dbname.Text.XTrim();

            // The checks run before anything is assigned. A rejected name therefore leaves
            // database unchanged and keeps the control open.
            List<string> errors = new List<string>();
            if (dbName.IsInitial()) errors.Add("DbName can not be empty!");
            if (errors.Any())
            {
                CmmHelper.Alert(errors);
                return;
            }

            database.DbName = dbName;
            database.IsMainDb = this.fld_is_main_db.Checked;
            // Database carries no IsNewDoc flag; a parent list is passed only for a new database,
            // and it is added once.
            if (data != null && !data.Databases.Contains(database))
            {
                data.Databases.Add(database);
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
            label1 = new Label();
            fld_dbname = new TextBox();
            fld_is_main_db = new CheckBox();
            flowLayoutPanel1.SuspendLayout();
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
            flowLayoutPanel1.Size = new Size(566, 35);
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
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(6, 56);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(60, 17);
            label1.TabIndex = 6;
            label1.Text = "DbName";
            // 
            // fld_dbname
            // 
            fld_dbname.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbname.Location = new Point(103, 53);
            fld_dbname.Margin = new Padding(4, 3, 4, 3);
            fld_dbname.Name = "fld_dbname";
            fld_dbname.Size = new Size(388, 25);
            fld_dbname.TabIndex = 5;
            // 
            // fld_is_main_db
            // 
            fld_is_main_db.AutoSize = true;
            fld_is_main_db.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_is_main_db.Location = new Point(103, 84);
            fld_is_main_db.Name = "fld_is_main_db";
            fld_is_main_db.Size = new Size(88, 21);
            fld_is_main_db.TabIndex = 7;
            fld_is_main_db.Text = "IsMainDb";
            fld_is_main_db.UseVisualStyleBackColor = true;
            // 
            // DesDb_Edit
            // 
            Controls.Add(label1);
            Controls.Add(fld_dbname);
            Controls.Add(fld_is_main_db);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDb_Edit";
            Size = new Size(566, 200);
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
