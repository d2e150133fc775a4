/*
 * Read-only view of a Perm. Its name sits in a disabled text box, Close shuts the designer's panel
 * through CmmHelper.DesForm, and Edit asks CmmHelper to open the perm edit form for this perm.
 */
using lanvedor.dev.core.XmlModels;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DesPerm_Read : UserControl
    {
        Perm perm;

        private FlowLayoutPanel flowLayoutPanel2;
        private Button btn_close;
        private Button btn_edit;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;

        public DesPerm_Read(Perm perm)
        {
            InitializeComponent();
            this.perm = perm;
            // The text box is filled once after the controls exist and is not updated by later
            // perm changes.
            _init();
        }
        void _init()
        {
            this.fld_name.Text = perm.Name;
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            CmmHelper.DesForm.do_close_panel();
        }
        void btn_edit_Click(object sender, EventArgs e)
        {
            // Passes null as the second argument.
            CmmHelper.Open_Perm_EditForm(perm, null);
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
            flowLayoutPanel2 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_edit = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            flowLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btn_close);
            flowLayoutPanel2.Controls.Add(btn_edit);
            flowLayoutPanel2.Dock = DockStyle.Top;
            flowLayoutPanel2.Location = new Point(0, 0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(1079, 39);
            flowLayoutPanel2.TabIndex = 14;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(3, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(90, 31);
            btn_close.TabIndex = 0;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_edit
            // 
            btn_edit.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_edit.Location = new Point(99, 3);
            btn_edit.Name = "btn_edit";
            btn_edit.Size = new Size(90, 31);
            btn_edit.TabIndex = 0;
            btn_edit.Text = "Edit";
            btn_edit.UseVisualStyleBackColor = true;
            btn_edit.Click += btn_edit_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 39);
            panel1.Name = "panel1";
            panel1.Size = new Size(1079, 40);
            panel1.TabIndex = 15;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(4, 6);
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
            fld_name.Location = new Point(74, 6);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(388, 25);
            fld_name.TabIndex = 7;
            // 
            // DesPerm_Read
            // 
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel2);
            Name = "DesPerm_Read";
            Size = new Size(1079, 666);
            flowLayoutPanel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
