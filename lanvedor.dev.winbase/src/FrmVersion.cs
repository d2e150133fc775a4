/*
 * Modal dialog that picks design version 1 or 2. Any input other than 2, such as 0 or 3,
 * preselects version 1. OK stores the choice in Retval and sets DialogResult, which closes a
 * dialog shown with ShowDialog. Retval keeps its default 0 when the dialog is cancelled.
 */
namespace lanvedor.dev.winbase
{
    public class FrmVersion : Form
    {
        public int Retval;

        private RadioButton fld_version1;
        private RadioButton fld_version2;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;

        public FrmVersion(int version)
        {
            InitializeComponent();
            // Both radio buttons are set explicitly, so exactly one is checked for any input.
            fld_version2.Checked = version == 2;
            fld_version1.Checked = version != 2;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Retval is assigned before DialogResult so that a caller reading it after ShowDialog
            // returns sees the choice.
            Retval = fld_version2.Checked ? 2 : 1;
            DialogResult = DialogResult.OK;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            fld_version1 = new RadioButton();
            fld_version2 = new RadioButton();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // fld_version1
            // 
            fld_version1.AutoSize = true;
            fld_version1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_version1.Location = new Point(12, 12);
            fld_version1.Name = "fld_version1";
            fld_version1.TabIndex = 0;
            fld_version1.Text = "Version 1";
            // 
            // fld_version2
            // 
            fld_version2.AutoSize = true;
            fld_version2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_version2.Location = new Point(12, 40);
            fld_version2.Name = "fld_version2";
            fld_version2.TabIndex = 1;
            fld_version2.Text = "Version 2";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Bottom;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(284, 35);
            flowLayoutPanel1.TabIndex = 2;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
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
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new Size(90, 27);
            btn_ok.TabIndex = 0;
            btn_ok.Text = "OK";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // FrmVersion
            // 
            AcceptButton = btn_ok;
            CancelButton = btn_close;
            ClientSize = new Size(284, 111);
            Controls.Add(fld_version1);
            Controls.Add(fld_version2);
            Controls.Add(flowLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmVersion";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Design Version";
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
