/*
 * Copies a table into an app. The constructor finds the source table's parent app and duplicates
 * the table, and the fields start with that app's id and the copy's names. The app and database
 * boxes offer lists of all app ids and database names. OK checks the entries, adds the copy to the
 * chosen app and closes; on any warning the control stays open and nothing is added.
 */
using lanvedor.dev.core.XmlModels;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Galaxy.Core;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DesDbTable_Copy : IfrmCtrlContainer
    {

        Table newTable;
        App app;

        private Label label3;
        private TextBox fld_app;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Label label1;
        private TextBox fld_name;
        private TextBox fld_dbname;
        private Label label12;

        public DesDbTable_Copy(Table table)
        {
            InitializeComponent();
            // This app is used only by _init to prefill the app box; at OK the target app is
            // looked up again from that box.
            app = CmmHelper.XmlData.FindParent(table);
            newTable = CmmHelper.DublicateObject(table);
            _init();
        }
        void _init()
        {
            this.fld_app.Text = app.AppId;
            this.fld_dbname.Text = newTable.DbName;
            this.fld_name.Text = newTable.Name;

            CmmHelper.SetSelection(this.fld_app, () => { return CmmHelper.XmlData.Root.Data.Apps.Select(x => x.AppId).ToList(); }, null, false);
            CmmHelper.SetSelection(this.fld_dbname, () => { return CmmHelper.XmlData.Root.Data.Databases.Select(x => x.DbName).ToList(); }, null, false);
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            newTable.DbName = this.fld_dbname.Text.XTrim().ToUpper();
            newTable.Name = this.fld_name.Text.XTrim().ToUpper();

            List<string> warnings = new List<string>();
            if (newTable.DbName.IsInitial()) warnings.Add("DbName can not be empty!");
            if (newTable.Name.IsInitial()) warnings.Add("Name can not be empty!");

            // The app is matched exactly on the untrimmed box text, unlike the two names, which
            // are trimmed and upper-cased first.
            App mapp = CmmHelper.XmlData.Root.Data.Apps.Where(x => x.AppId == this.fld_app.Text).FirstOrDefault();
            if (mapp == null) warnings.Add("App not found!-" + this.fld_app.Text);
            if (mapp != null)
            {
                // Only the target app's tables are checked, so copying a table named ORDERS into
                // its own app without renaming it gives "Table already exists!".
                if (mapp.Tables.Where(x => x.Name == newTable.Name).Any()) warnings.Add("Table already exists!");
            }

            // All checks run before this test, so one alert lists every problem, and returning
            // keeps the entries for correction.
            if (warnings.Count() > 0)
            {
                CmmHelper.Alert(warnings);
                return;
            }

            mapp.Tables.Add(newTable);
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
            fld_app = new TextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            label1 = new Label();
            fld_name = new TextBox();
            fld_dbname = new TextBox();
            label12 = new Label();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label3.Location = new Point(6, 56);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(32, 17);
            label3.TabIndex = 6;
            label3.Text = "App";
            // 
            // fld_app
            // 
            fld_app.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_app.Location = new Point(103, 53);
            fld_app.Margin = new Padding(4, 3, 4, 3);
            fld_app.Name = "fld_app";
            fld_app.Size = new Size(388, 25);
            fld_app.TabIndex = 5;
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
            label1.Location = new Point(6, 112);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(43, 17);
            label1.TabIndex = 16;
            label1.Text = "Name";
            // 
            // fld_name
            // 
            fld_name.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_name.Location = new Point(103, 109);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(388, 25);
            fld_name.TabIndex = 14;
            // 
            // fld_dbname
            // 
            fld_dbname.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbname.Location = new Point(103, 81);
            fld_dbname.Margin = new Padding(4, 3, 4, 3);
            fld_dbname.Name = "fld_dbname";
            fld_dbname.Size = new Size(388, 25);
            fld_dbname.TabIndex = 15;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label12.Location = new Point(6, 84);
            label12.Margin = new Padding(4, 0, 4, 0);
            label12.Name = "label12";
            label12.Size = new Size(60, 17);
            label12.TabIndex = 17;
            label12.Text = "DbName";
            // 
            // DbTable_Copy_Form
            // 
            Controls.Add(label1);
            Controls.Add(fld_name);
            Controls.Add(fld_dbname);
            Controls.Add(label12);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(label3);
            Controls.Add(fld_app);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DbTable_Copy_Form";
            Size = new Size(566, 307);
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
