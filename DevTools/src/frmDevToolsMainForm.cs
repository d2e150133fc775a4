/*
 * Main window that shows the products from the user's settings in a grid ordered by Order, saves
 * the selected product to settings, and acts on that product. Run picks a file copier by the
 * product's version and starts it on the source and webroot folders. It then runs "dotnet run" in
 * the source folder and keeps the process id. Stop stops the copier and kills that process with
 * its children. The _loading flag blocks selection saving while the grid is refilled.
 */
using lanvedor.dev.core;
using lanvedor.dev.winbase;

namespace DevTools;

public class frmDevToolsMainForm : Form
{
    SettingsData settings;
    MyGrid<SettingsData.Product> grid;
    /// <summary>
    /// Starts true so selection events raised before the first load finishes are not saved as the
    /// user's choice.
    /// </summary>
    bool _loading = true;
    IFileCopier _copier;
    int _pid;

    private FlowLayoutPanel flowLayoutPanel1;
    private Button btn_settings;
    private Button btn_designer;
    private Button btn_sys_designer;
    private Button btn_run;
    private Button btn_stop;
    private SplitContainer splitContainer1;
    private Panel panel1;
    private DataGridView dataGridView1;
    private XLoggerConsole logger;

    public frmDevToolsMainForm()
    {
        InitializeComponent();
        Text = "DevTools " + CmmHelper.GetAppVersion();

        grid = new MyGrid<SettingsData.Product>(panel1, dataGridView1);
        grid.AddColummn(x => x.Order, "Order", 50);
        grid.AddColummn(x => x.Name, "Name", 200);
        grid.AddSearchColumn(x => x.Name);
    }

    void frmDevToolsMainForm_Load(object sender, EventArgs e)
    {
        _load_products();
    }

    void _load_products()
    {
        _loading = true;
        settings = SettingsFuncs.GetUserSettingsData();
        // OrderBy builds a new sorted list for display; settings.Products itself keeps its stored
        // order.
        grid.SetDataSource(settings.Products.OrderBy(x => x.Order).ToList());
        // If the saved id matches no product, nothing is focused.
        var selected = settings.Products.FirstOrDefault(x => x.PkId == settings.SelectedProductId);
        if (selected != null) grid.FocusItem(selected);
        _loading = false;
    }

    void dataGridView1_SelectionChanged(object sender, EventArgs e)
    {
        if (_loading) return;
        var product = _selected_product();
        if (product == null) return;
        // Every selection change writes settings at once, so the next _load_products can restore
        // the last product picked.
        settings.SelectedProductId = product.PkId;
        SettingsFuncs.SaveSettingsData(settings);
    }

    SettingsData.Product _selected_product() => grid.GetSelectedItems().FirstOrDefault();

    void btn_settings_Click(object sender, EventArgs e)
    {
        SettingsFuncs.ShowSettingsForm();
        // Reloads because the settings form may have changed the product list.
        _load_products();
    }

    void btn_designer_Click(object sender, EventArgs e)
    {
        _open_designer(false);
    }

    void btn_sys_designer_Click(object sender, EventArgs e)
    {
        _open_designer(true);
    }

    void _open_designer(bool isSystem)
    {
        var product = _selected_product();
        if (product == null) return;
        CmmHelper.OpenDialog(new frmDesignerMain(product, isSystem).init_form());
    }

    void btn_run_Click(object sender, EventArgs e)
    {
        var product = _selected_product();
        if (product == null) return;
        // Only version 2 gets FileCopier_v2; every other version uses FileCopier_v1.
        _copier = product.GetVersion() == 2 ? new FileCopier_v2() : new FileCopier_v1();
        _copier.Start(logger, product.SourceFolder, product.WebrootFolder);
        _pid = DevBuildFuncs.RunExternalProcess_Async(logger, "dotnet", "run", product.SourceFolder, _copier);
        btn_run.Enabled = false;
        btn_stop.Enabled = true;
    }

    void btn_stop_Click(object sender, EventArgs e)
    {
        // _copier and _pid are set by btn_run_Click; btn_stop starts disabled and is only enabled
        // by Run.
        _copier.Stop();
        WinFuncs.KillProcessAndChildren(_pid);
        btn_run.Enabled = true;
        btn_stop.Enabled = false;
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
        btn_settings = new Button();
        btn_designer = new Button();
        btn_sys_designer = new Button();
        btn_run = new Button();
        btn_stop = new Button();
        splitContainer1 = new SplitContainer();
        panel1 = new Panel();
        dataGridView1 = new DataGridView();
        logger = new XLoggerConsole();
        flowLayoutPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
        SuspendLayout();
        // 
        // flowLayoutPanel1
        // 
        flowLayoutPanel1.Controls.Add(btn_settings);
        flowLayoutPanel1.Controls.Add(btn_designer);
        flowLayoutPanel1.Controls.Add(btn_sys_designer);
        flowLayoutPanel1.Controls.Add(btn_run);
        flowLayoutPanel1.Controls.Add(btn_stop);
        flowLayoutPanel1.Dock = DockStyle.Top;
        flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        flowLayoutPanel1.Location = new Point(0, 0);
        flowLayoutPanel1.Name = "flowLayoutPanel1";
        flowLayoutPanel1.Size = new Size(984, 38);
        flowLayoutPanel1.TabIndex = 0;
        // 
        // btn_settings
        // 
        btn_settings.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        btn_settings.Location = new Point(3, 3);
        btn_settings.Name = "btn_settings";
        btn_settings.Size = new Size(100, 31);
        btn_settings.TabIndex = 0;
        btn_settings.Text = "Settings";
        btn_settings.UseVisualStyleBackColor = true;
        btn_settings.Click += btn_settings_Click;
        // 
        // btn_designer
        // 
        btn_designer.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        btn_designer.Location = new Point(109, 3);
        btn_designer.Name = "btn_designer";
        btn_designer.Size = new Size(100, 31);
        btn_designer.TabIndex = 1;
        btn_designer.Text = "Designer";
        btn_designer.UseVisualStyleBackColor = true;
        btn_designer.Click += btn_designer_Click;
        // 
        // btn_sys_designer
        // 
        btn_sys_designer.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        btn_sys_designer.Location = new Point(215, 3);
        btn_sys_designer.Name = "btn_sys_designer";
        btn_sys_designer.Size = new Size(110, 31);
        btn_sys_designer.TabIndex = 2;
        btn_sys_designer.Text = "SYS Designer";
        btn_sys_designer.UseVisualStyleBackColor = true;
        btn_sys_designer.Click += btn_sys_designer_Click;
        // 
        // btn_run
        // 
        btn_run.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        btn_run.Location = new Point(331, 3);
        btn_run.Name = "btn_run";
        btn_run.Size = new Size(80, 31);
        btn_run.TabIndex = 3;
        btn_run.Text = "Run";
        btn_run.UseVisualStyleBackColor = true;
        btn_run.Click += btn_run_Click;
        // 
        // btn_stop
        // 
        btn_stop.Enabled = false;
        btn_stop.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
        btn_stop.Location = new Point(417, 3);
        btn_stop.Name = "btn_stop";
        btn_stop.Size = new Size(80, 31);
        btn_stop.TabIndex = 4;
        btn_stop.Text = "Stop";
        btn_stop.UseVisualStyleBackColor = true;
        btn_stop.Click += btn_stop_Click;
        // 
        // splitContainer1
        // 
        splitContainer1.Dock = DockStyle.Fill;
        splitContainer1.Location = new Point(0, 38);
        splitContainer1.Name = "splitContainer1";
        splitContainer1.Panel1.Controls.Add(panel1);
        splitContainer1.Panel2.Controls.Add(logger);
        splitContainer1.Size = new Size(984, 523);
        splitContainer1.SplitterDistance = 300;
        splitContainer1.TabIndex = 1;
        // 
        // panel1
        // 
        panel1.Controls.Add(dataGridView1);
        panel1.Dock = DockStyle.Fill;
        panel1.Location = new Point(0, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(300, 523);
        panel1.TabIndex = 0;
        // 
        // dataGridView1
        // 
        dataGridView1.Location = new Point(0, 36);
        dataGridView1.Name = "dataGridView1";
        dataGridView1.Size = new Size(300, 487);
        dataGridView1.TabIndex = 0;
        dataGridView1.SelectionChanged += dataGridView1_SelectionChanged;
        // 
        // logger
        // 
        logger.Dock = DockStyle.Fill;
        logger.Location = new Point(0, 0);
        logger.Name = "logger";
        logger.Size = new Size(680, 523);
        logger.TabIndex = 0;
        // 
        // frmDevToolsMainForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(984, 561);
        Controls.Add(splitContainer1);
        Controls.Add(flowLayoutPanel1);
        Name = "frmDevToolsMainForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "DevTools";
        Load += frmDevToolsMainForm_Load;
        flowLayoutPanel1.ResumeLayout(false);
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
        splitContainer1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
        ResumeLayout(false);
    }
}
