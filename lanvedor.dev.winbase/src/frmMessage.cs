/*
 * Read-only, unwrapped, scrollable text window showing the ToString of the object passed to Init.
 * Because OK is both the accept and the cancel button, it closes the window on a click, Enter or
 * Esc.
 */
using lanvedor.dev.core;

namespace lanvedor.dev.winbase
{
    public class frmMessage : Form, IXForm
    {
        private TextBox fld_message;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_ok;

        public frmMessage()
        {
            InitializeComponent();
        }

        public void Init(object item)
        {
            // A null item leaves the box empty.
            fld_message.Text = item?.ToString();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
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
            fld_message = new TextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_ok = new Button();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // fld_message
            // 
            fld_message.Dock = DockStyle.Fill;
            fld_message.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_message.Multiline = true;
            fld_message.Name = "fld_message";
            fld_message.ReadOnly = true;
            fld_message.ScrollBars = ScrollBars.Both;
            fld_message.TabIndex = 1;
            fld_message.WordWrap = false;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Bottom;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(584, 35);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_ok
            // 
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new Size(90, 27);
            btn_ok.TabIndex = 0;
            btn_ok.Text = "OK";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // frmMessage
            // 
            AcceptButton = btn_ok;
            CancelButton = btn_ok;
            ClientSize = new Size(584, 361);
            Controls.Add(fld_message);
            Controls.Add(flowLayoutPanel1);
            Name = "frmMessage";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Message";
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
