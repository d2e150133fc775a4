namespace lanvedor.dev.winbase
{
    partial class frmDesignerMain
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDesignerMain));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node2");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node3");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Node1", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Node4");
            this.btn_save = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.btn_reload = new System.Windows.Forms.Button();
            this.btn_export_code = new System.Windows.Forms.Button();
            this.btn_deploy_db = new System.Windows.Forms.Button();
            this.btn_deploy_db2 = new System.Windows.Forms.Button();
            this.btn_import = new System.Windows.Forms.Button();
            this.btn_show_plain_xml = new System.Windows.Forms.Button();
            this.btn_version_change = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_save
            // 
            this.btn_save.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_save.Location = new System.Drawing.Point(223, 3);
            this.btn_save.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(79, 27);
            this.btn_save.TabIndex = 1;
            this.btn_save.Text = "Save XML";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btn_close);
            this.flowLayoutPanel1.Controls.Add(this.btn_refresh);
            this.flowLayoutPanel1.Controls.Add(this.btn_reload);
            this.flowLayoutPanel1.Controls.Add(this.btn_save);
            this.flowLayoutPanel1.Controls.Add(this.btn_export_code);
            this.flowLayoutPanel1.Controls.Add(this.btn_deploy_db);
            this.flowLayoutPanel1.Controls.Add(this.btn_deploy_db2);
            this.flowLayoutPanel1.Controls.Add(this.btn_import);
            this.flowLayoutPanel1.Controls.Add(this.btn_show_plain_xml);
            this.flowLayoutPanel1.Controls.Add(this.btn_version_change);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1259, 35);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // btn_close
            // 
            this.btn_close.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_close.Location = new System.Drawing.Point(4, 3);
            this.btn_close.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(57, 27);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "Close";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_refresh
            // 
            this.btn_refresh.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_refresh.Location = new System.Drawing.Point(69, 3);
            this.btn_refresh.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(69, 27);
            this.btn_refresh.TabIndex = 2;
            this.btn_refresh.Text = "Refresh";
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click_1);
            // 
            // btn_reload
            // 
            this.btn_reload.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_reload.Location = new System.Drawing.Point(146, 3);
            this.btn_reload.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_reload.Name = "btn_reload";
            this.btn_reload.Size = new System.Drawing.Size(69, 27);
            this.btn_reload.TabIndex = 1;
            this.btn_reload.Text = "Reload";
            this.btn_reload.UseVisualStyleBackColor = true;
            this.btn_reload.Click += new System.EventHandler(this.btn_reload_Click);
            // 
            // btn_export_code
            // 
            this.btn_export_code.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_export_code.Location = new System.Drawing.Point(310, 3);
            this.btn_export_code.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_export_code.Name = "btn_export_code";
            this.btn_export_code.Size = new System.Drawing.Size(86, 27);
            this.btn_export_code.TabIndex = 3;
            this.btn_export_code.Text = "Save Code";
            this.btn_export_code.UseVisualStyleBackColor = true;
            this.btn_export_code.Click += new System.EventHandler(this.btn_export_code_Click);
            // 
            // btn_deploy_db
            // 
            this.btn_deploy_db.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_deploy_db.Location = new System.Drawing.Point(404, 3);
            this.btn_deploy_db.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_deploy_db.Name = "btn_deploy_db";
            this.btn_deploy_db.Size = new System.Drawing.Size(84, 27);
            this.btn_deploy_db.TabIndex = 1;
            this.btn_deploy_db.Text = "DeployDb";
            this.btn_deploy_db.UseVisualStyleBackColor = true;
            this.btn_deploy_db.Click += new System.EventHandler(this.btn_DeployDB_Click);
            // 
            // btn_deploy_db2
            // 
            this.btn_deploy_db2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_deploy_db2.Location = new System.Drawing.Point(496, 3);
            this.btn_deploy_db2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_deploy_db2.Name = "btn_deploy_db2";
            this.btn_deploy_db2.Size = new System.Drawing.Size(107, 27);
            this.btn_deploy_db2.TabIndex = 4;
            this.btn_deploy_db2.Text = "DeployDbNew";
            this.btn_deploy_db2.UseVisualStyleBackColor = true;
            this.btn_deploy_db2.Click += new System.EventHandler(this.btn_DeployDB2_Click);
            // 
            // btn_import
            // 
            this.btn_import.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_import.Location = new System.Drawing.Point(611, 3);
            this.btn_import.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_import.Name = "btn_import";
            this.btn_import.Size = new System.Drawing.Size(93, 27);
            this.btn_import.TabIndex = 1;
            this.btn_import.Text = "Import From DES";
            this.btn_import.UseVisualStyleBackColor = true;
            this.btn_import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_show_plain_xml
            // 
            this.btn_show_plain_xml.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_show_plain_xml.Location = new System.Drawing.Point(712, 3);
            this.btn_show_plain_xml.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_show_plain_xml.Name = "btn_show_plain_xml";
            this.btn_show_plain_xml.Size = new System.Drawing.Size(69, 27);
            this.btn_show_plain_xml.TabIndex = 5;
            this.btn_show_plain_xml.Text = "PlainXML";
            this.btn_show_plain_xml.UseVisualStyleBackColor = true;
            this.btn_show_plain_xml.Click += new System.EventHandler(this.btn_show_plain_xml_Click);
            // 
            // btn_version_change
            // 
            this.btn_version_change.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btn_version_change.Location = new System.Drawing.Point(789, 3);
            this.btn_version_change.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_version_change.Name = "btn_version_change";
            this.btn_version_change.Size = new System.Drawing.Size(74, 27);
            this.btn_version_change.TabIndex = 6;
            this.btn_version_change.Text = "Version";
            this.btn_version_change.UseVisualStyleBackColor = true;
            this.btn_version_change.Click += new System.EventHandler(this.btn_version_change_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icons8-cube-18.png");
            this.imageList1.Images.SetKeyName(1, "icons8-data-sheet-18.png");
            this.imageList1.Images.SetKeyName(2, "icons8-data-sheet-18-gray.png");
            this.imageList1.Images.SetKeyName(3, "icons8-data-sheet-18-purple.png");
            this.imageList1.Images.SetKeyName(4, "icons8-folder-18.png");
            this.imageList1.Images.SetKeyName(5, "icons8-access-18.png");
            this.imageList1.Images.SetKeyName(6, "icons8-counter-18.png");
            this.imageList1.Images.SetKeyName(7, "icons8-form-18.png");
            this.imageList1.Images.SetKeyName(8, "icons8-list-18.png");
            this.imageList1.Images.SetKeyName(9, "icons8-database-18.png");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(1259, 732);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 10;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Indent = 10;
            this.treeView1.ItemHeight = 18;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Node0";
            treeNode2.Name = "Node2";
            treeNode2.Text = "Node2";
            treeNode3.Name = "Node3";
            treeNode3.Text = "Node3";
            treeNode4.Name = "Node1";
            treeNode4.Text = "Node1";
            treeNode5.Name = "Node4";
            treeNode5.Text = "Node4";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode4,
            treeNode5});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(300, 732);
            this.treeView1.TabIndex = 16;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.Click += new System.EventHandler(this.treeView1_Click);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(225, 255, 213);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(954, 732);
            this.panel1.TabIndex = 17;
            // 
            // frmDesignerMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1259, 767);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "frmDesignerMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Galaxy Designer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDesignerMain_FormClosing);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btn_import;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_reload;
        private System.Windows.Forms.Button btn_deploy_db;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.Button btn_export_code;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btn_deploy_db2;
        private System.Windows.Forms.Button btn_show_plain_xml;
        private System.Windows.Forms.Button btn_version_change;
    }
}
