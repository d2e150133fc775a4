namespace lanvedor.dev.winbase.DeployDb1
{
    partial class frmDeployDB
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_deploy = new Button();
            btn_stop = new Button();
            btn_clear = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel2 = new Panel();
            fld_deploy_apps = new CheckBox();
            fld_deploy_sys = new CheckBox();
            label1 = new Label();
            fld_maindb = new TextBox();
            fld_drop_columns = new CheckBox();
            label3 = new Label();
            fld_dbconn = new TextBox();
            panel1 = new Panel();
            logger = new XLoggerConsole();
            flowLayoutPanel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_deploy);
            flowLayoutPanel1.Controls.Add(btn_stop);
            flowLayoutPanel1.Controls.Add(btn_clear);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Margin = new Padding(4, 3, 4, 3);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(899, 38);
            flowLayoutPanel1.TabIndex = 8;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(4, 3);
            btn_close.Margin = new Padding(4, 3, 4, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(80, 31);
            btn_close.TabIndex = 3;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_deploy
            // 
            btn_deploy.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_deploy.Location = new Point(92, 3);
            btn_deploy.Margin = new Padding(4, 3, 4, 3);
            btn_deploy.Name = "btn_deploy";
            btn_deploy.Size = new Size(80, 31);
            btn_deploy.TabIndex = 3;
            btn_deploy.Text = "Start";
            btn_deploy.UseVisualStyleBackColor = true;
            btn_deploy.Click += btn_deploy_db_Click;
            // 
            // btn_stop
            // 
            btn_stop.Enabled = false;
            btn_stop.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_stop.Location = new Point(180, 3);
            btn_stop.Margin = new Padding(4, 3, 4, 3);
            btn_stop.Name = "btn_stop";
            btn_stop.Size = new Size(80, 31);
            btn_stop.TabIndex = 4;
            btn_stop.Text = "Stop";
            btn_stop.UseVisualStyleBackColor = true;
            btn_stop.Click += btn_stop_Click;
            // 
            // btn_clear
            // 
            btn_clear.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_clear.Location = new Point(268, 3);
            btn_clear.Margin = new Padding(4, 3, 4, 3);
            btn_clear.Name = "btn_clear";
            btn_clear.Size = new Size(80, 31);
            btn_clear.TabIndex = 5;
            btn_clear.Text = "Clear Log";
            btn_clear.UseVisualStyleBackColor = true;
            btn_clear.Click += btn_clear_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel2, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            tableLayoutPanel1.Location = new Point(0, 38);
            tableLayoutPanel1.Margin = new Padding(4, 3, 4, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(6);
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 123F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(899, 611);
            tableLayoutPanel1.TabIndex = 10;
            // 
            // panel2
            // 
            panel2.AutoScroll = true;
            panel2.Controls.Add(fld_deploy_apps);
            panel2.Controls.Add(fld_deploy_sys);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(fld_maindb);
            panel2.Controls.Add(fld_drop_columns);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(fld_dbconn);
            panel2.Dock = DockStyle.Fill;
            panel2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            panel2.Location = new Point(10, 9);
            panel2.Margin = new Padding(4, 3, 4, 3);
            panel2.Name = "panel2";
            panel2.Size = new Size(879, 117);
            panel2.TabIndex = 10;
            // 
            // fld_deploy_apps
            // 
            fld_deploy_apps.AutoSize = true;
            fld_deploy_apps.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_deploy_apps.Location = new Point(432, 34);
            fld_deploy_apps.Name = "fld_deploy_apps";
            fld_deploy_apps.Size = new Size(102, 21);
            fld_deploy_apps.TabIndex = 14;
            fld_deploy_apps.Text = "Deploy Apps";
            fld_deploy_apps.UseVisualStyleBackColor = true;
            // 
            // fld_deploy_sys
            // 
            fld_deploy_sys.AutoSize = true;
            fld_deploy_sys.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_deploy_sys.Location = new Point(432, 7);
            fld_deploy_sys.Name = "fld_deploy_sys";
            fld_deploy_sys.Size = new Size(93, 21);
            fld_deploy_sys.TabIndex = 14;
            fld_deploy_sys.Text = "Deploy SYS";
            fld_deploy_sys.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(6, 6);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(54, 17);
            label1.TabIndex = 13;
            label1.Text = "MainDb";
            // 
            // fld_maindb
            // 
            fld_maindb.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_maindb.Location = new Point(70, 3);
            fld_maindb.Margin = new Padding(4, 3, 4, 3);
            fld_maindb.Name = "fld_maindb";
            fld_maindb.ReadOnly = true;
            fld_maindb.Size = new Size(287, 25);
            fld_maindb.TabIndex = 12;
            // 
            // fld_drop_columns
            // 
            fld_drop_columns.AutoSize = true;
            fld_drop_columns.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_drop_columns.Location = new Point(70, 66);
            fld_drop_columns.Name = "fld_drop_columns";
            fld_drop_columns.Size = new Size(111, 21);
            fld_drop_columns.TabIndex = 11;
            fld_drop_columns.Text = "Drop Columns";
            fld_drop_columns.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label3.Location = new Point(6, 38);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(55, 17);
            label3.TabIndex = 8;
            label3.Text = "DbConn";
            // 
            // fld_dbconn
            // 
            fld_dbconn.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbconn.Location = new Point(70, 35);
            fld_dbconn.Margin = new Padding(4, 3, 4, 3);
            fld_dbconn.Name = "fld_dbconn";
            fld_dbconn.Size = new Size(287, 25);
            fld_dbconn.TabIndex = 7;
            // 
            // panel1
            // 
            panel1.Controls.Add(logger);
            panel1.Dock = DockStyle.Fill;
            panel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            panel1.Location = new Point(9, 132);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(5);
            panel1.Size = new Size(881, 470);
            panel1.TabIndex = 11;
            // 
            // logger
            // 
            logger.Dock = DockStyle.Fill;
            logger.lanvedor_HideClearBtn = false;
            logger.Location = new Point(5, 5);
            logger.Margin = new Padding(4, 3, 4, 3);
            logger.Name = "logger";
            logger.Size = new Size(871, 460);
            logger.TabIndex = 1;
            // 
            // frmDeployDB
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(899, 649);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "frmDeployDB";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Deploy DB";
            FormClosing += frmDeployDB_FormClosing;
            flowLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_deploy;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Label label3;
        private TextBox fld_dbconn;
        private Panel panel1;
        private XLoggerConsole logger;
        private Button btn_stop;
        private Button btn_clear;
        private CheckBox fld_drop_columns;
        private Label label1;
        private TextBox fld_maindb;
        private CheckBox fld_deploy_apps;
        private CheckBox fld_deploy_sys;
    }
}
