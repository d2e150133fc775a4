/*
 * Dialog that edits the user's product list and DB connection list in two grids. Init loads the
 * settings through SettingsFuncs and binds both lists via BindingSources, so it has to run before
 * the form is used. Add and Delete go through the BindingSources and change the loaded lists
 * directly. Save commits pending edits, writes the whole settings object back and returns OK,
 * while Close returns Cancel without writing.
 */
namespace lanvedor.dev.winbase
{
    public class frmSettings : Form
    {
        /// <summary>
        /// Kept so that Save writes back the same object the grids edited.
        /// </summary>
        SettingsData settings;
        BindingSource bs_products = new BindingSource();
        BindingSource bs_dbconns = new BindingSource();

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_save;
        private SplitContainer splitContainer1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label1;
        private Button btn_add_product;
        private Button btn_del_product;
        private DataGridView fld_products;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label label2;
        private Button btn_add_dbconn;
        private Button btn_del_dbconn;
        private DataGridView fld_dbconns;

        public frmSettings()
        {
            InitializeComponent();
        }

        public void Init()
        {
            settings = SettingsFuncs.GetUserSettingsData();
            bs_products.DataSource = settings.Products;
            bs_dbconns.DataSource = settings.DbConns;
            fld_products.DataSource = bs_products;
            fld_dbconns.DataSource = bs_dbconns;
        }

        void btn_add_product_Click(object sender, EventArgs e)
        {
            bs_products.AddNew();
        }

        void btn_del_product_Click(object sender, EventArgs e)
        {
            // RemoveCurrent on an empty list would throw, so the Current check guards it.
            if (bs_products.Current != null) bs_products.RemoveCurrent();
        }

        void btn_add_dbconn_Click(object sender, EventArgs e)
        {
            bs_dbconns.AddNew();
        }

        void btn_del_dbconn_Click(object sender, EventArgs e)
        {
            if (bs_dbconns.Current != null) bs_dbconns.RemoveCurrent();
        }

        void btn_save_Click(object sender, EventArgs e)
        {
            // Grid EndEdit pushes a cell still being edited into its item, and BindingSource
            // EndEdit commits a row added with AddNew; without them the save could miss the last
            // change.
            fld_products.EndEdit();
            fld_dbconns.EndEdit();
            bs_products.EndEdit();
            bs_dbconns.EndEdit();
            SettingsFuncs.SaveSettingsData(settings);
            DialogResult = DialogResult.OK;
        }

        void btn_close_Click(object sender, EventArgs e)
        {
            // Edits made so far stay in the loaded object in memory but are not written.
            DialogResult = DialogResult.Cancel;
        }

        static DataGridViewTextBoxColumn _column(string property, int width)
        {
            // For example, _column("Order", 60) gives a 60-pixel column named col_Order, headed
            // Order and bound to the Order property.
            return new DataGridViewTextBoxColumn { Name = "col_" + property, HeaderText = property, DataPropertyName = property, Width = width };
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
            btn_save = new Button();
            splitContainer1 = new SplitContainer();
            flowLayoutPanel2 = new FlowLayoutPanel();
            label1 = new Label();
            btn_add_product = new Button();
            btn_del_product = new Button();
            fld_products = new DataGridView();
            flowLayoutPanel3 = new FlowLayoutPanel();
            label2 = new Label();
            btn_add_dbconn = new Button();
            btn_del_dbconn = new Button();
            fld_dbconns = new DataGridView();
            flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)fld_products).BeginInit();
            flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)fld_dbconns).BeginInit();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_save);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(884, 38);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(3, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(80, 31);
            btn_close.TabIndex = 0;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_save
            // 
            btn_save.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_save.Location = new Point(89, 3);
            btn_save.Name = "btn_save";
            btn_save.Size = new Size(80, 31);
            btn_save.TabIndex = 1;
            btn_save.Text = "Save";
            btn_save.UseVisualStyleBackColor = true;
            btn_save.Click += btn_save_Click;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 38);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(fld_products);
            splitContainer1.Panel1.Controls.Add(flowLayoutPanel2);
            splitContainer1.Panel2.Controls.Add(fld_dbconns);
            splitContainer1.Panel2.Controls.Add(flowLayoutPanel3);
            splitContainer1.Size = new Size(884, 473);
            splitContainer1.SplitterDistance = 260;
            splitContainer1.TabIndex = 1;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(label1);
            flowLayoutPanel2.Controls.Add(btn_add_product);
            flowLayoutPanel2.Controls.Add(btn_del_product);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel2.Location = new Point(0, 0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(884, 38);
            flowLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(3, 3);
            label1.Name = "label1";
            label1.Size = new Size(120, 31);
            label1.TabIndex = 0;
            label1.Text = "Products";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btn_add_product
            // 
            btn_add_product.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_add_product.Location = new Point(129, 3);
            btn_add_product.Name = "btn_add_product";
            btn_add_product.Size = new Size(80, 31);
            btn_add_product.TabIndex = 1;
            btn_add_product.Text = "Add";
            btn_add_product.UseVisualStyleBackColor = true;
            btn_add_product.Click += btn_add_product_Click;
            // 
            // btn_del_product
            // 
            btn_del_product.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_del_product.Location = new Point(215, 3);
            btn_del_product.Name = "btn_del_product";
            btn_del_product.Size = new Size(80, 31);
            btn_del_product.TabIndex = 2;
            btn_del_product.Text = "Delete";
            btn_del_product.UseVisualStyleBackColor = true;
            btn_del_product.Click += btn_del_product_Click;
            // 
            // fld_products
            // 
            fld_products.AllowUserToAddRows = false;
            fld_products.AllowUserToDeleteRows = false;
            fld_products.AutoGenerateColumns = false;
            fld_products.Columns.Add(_column("Name", 160));
            fld_products.Columns.Add(_column("Order", 60));
            fld_products.Columns.Add(_column("SourceFolder", 300));
            fld_products.Columns.Add(_column("WebrootFolder", 300));
            fld_products.Dock = DockStyle.Fill;
            fld_products.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_products.Location = new Point(0, 38);
            fld_products.Name = "fld_products";
            fld_products.Size = new Size(884, 222);
            fld_products.TabIndex = 1;
            // 
            // flowLayoutPanel3
            // 
            flowLayoutPanel3.Controls.Add(label2);
            flowLayoutPanel3.Controls.Add(btn_add_dbconn);
            flowLayoutPanel3.Controls.Add(btn_del_dbconn);
            flowLayoutPanel3.Dock = DockStyle.Top;
            flowLayoutPanel3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel3.Location = new Point(0, 0);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new Size(884, 38);
            flowLayoutPanel3.TabIndex = 0;
            // 
            // label2
            // 
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label2.Location = new Point(3, 3);
            label2.Name = "label2";
            label2.Size = new Size(120, 31);
            label2.TabIndex = 0;
            label2.Text = "DB Connections";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btn_add_dbconn
            // 
            btn_add_dbconn.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_add_dbconn.Location = new Point(129, 3);
            btn_add_dbconn.Name = "btn_add_dbconn";
            btn_add_dbconn.Size = new Size(80, 31);
            btn_add_dbconn.TabIndex = 1;
            btn_add_dbconn.Text = "Add";
            btn_add_dbconn.UseVisualStyleBackColor = true;
            btn_add_dbconn.Click += btn_add_dbconn_Click;
            // 
            // btn_del_dbconn
            // 
            btn_del_dbconn.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_del_dbconn.Location = new Point(215, 3);
            btn_del_dbconn.Name = "btn_del_dbconn";
            btn_del_dbconn.Size = new Size(80, 31);
            btn_del_dbconn.TabIndex = 2;
            btn_del_dbconn.Text = "Delete";
            btn_del_dbconn.UseVisualStyleBackColor = true;
            btn_del_dbconn.Click += btn_del_dbconn_Click;
            // 
            // fld_dbconns
            // 
            fld_dbconns.AllowUserToAddRows = false;
            fld_dbconns.AllowUserToDeleteRows = false;
            fld_dbconns.AutoGenerateColumns = false;
            fld_dbconns.Columns.Add(_column("Server", 300));
            fld_dbconns.Columns.Add(_column("Username", 160));
            fld_dbconns.Columns.Add(_column("Password", 160));
            fld_dbconns.Dock = DockStyle.Fill;
            fld_dbconns.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_dbconns.Location = new Point(0, 38);
            fld_dbconns.Name = "fld_dbconns";
            fld_dbconns.Size = new Size(884, 171);
            fld_dbconns.TabIndex = 1;
            // 
            // frmSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 511);
            Controls.Add(splitContainer1);
            Controls.Add(flowLayoutPanel1);
            Name = "frmSettings";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            flowLayoutPanel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)fld_products).EndInit();
            flowLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)fld_dbconns).EndInit();
            ResumeLayout(false);
        }
    }
}
