/*
 * Modal pick-list dialog. The given strings fill a list box, and selecting one copies it into the
 * text box. OK, or a double-click on the list, returns the text box content in Retval with
 * DialogResult OK. When allowNewVal is false the text box is read-only, so only listed values can
 * come back.
 */
namespace lanvedor.dev.winbase
{
    public class SelectionControl : Form
    {
        public string Retval;

        private TextBox fld_value;
        private ListBox fld_values;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;

        public SelectionControl(List<string> values, bool allowNewVal)
        {
            InitializeComponent();
            // ListBox.Items.AddRange takes object[], hence the cast.
            fld_values.Items.AddRange(values.Cast<object>().ToArray());
            fld_value.ReadOnly = !allowNewVal;
        }

        private void fld_values_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and the typed text is then left
            // as it was.
            if (fld_values.SelectedItem != null) fld_value.Text = fld_values.SelectedItem.ToString();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // OK is ignored only if the text is empty and nothing is selected. For example, if an
            // item is selected and its text is then cleared with allowNewVal true, an empty string
            // is returned.
            if (fld_value.Text == "" && fld_values.SelectedIndex < 0) return;
            Retval = fld_value.Text;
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
            fld_value = new TextBox();
            fld_values = new ListBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // fld_value
            // 
            fld_value.Dock = DockStyle.Top;
            fld_value.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_value.Name = "fld_value";
            fld_value.TabIndex = 0;
            // 
            // fld_values
            // 
            fld_values.Dock = DockStyle.Fill;
            fld_values.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_values.IntegralHeight = false;
            fld_values.Name = "fld_values";
            fld_values.TabIndex = 1;
            fld_values.SelectedIndexChanged += fld_values_SelectedIndexChanged;
            fld_values.DoubleClick += btn_ok_Click;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Bottom;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(384, 35);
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
            // SelectionControl
            // 
            AcceptButton = btn_ok;
            CancelButton = btn_close;
            ClientSize = new Size(384, 361);
            Controls.Add(fld_values);
            Controls.Add(fld_value);
            Controls.Add(flowLayoutPanel1);
            Name = "SelectionControl";
            Text = "Select";
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
