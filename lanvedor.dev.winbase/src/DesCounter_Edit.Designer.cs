namespace lanvedor.dev.winbase;

public partial class DesCounter_Edit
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

    private void InitializeComponent()
    {
        fld_full_len = new System.Windows.Forms.TextBox();
        fld_nmrt_type = new System.Windows.Forms.TextBox();
        label4 = new System.Windows.Forms.Label();
        label1 = new System.Windows.Forms.Label();
        label3 = new System.Windows.Forms.Label();
        fld_name = new System.Windows.Forms.TextBox();
        flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
        btn_close = new System.Windows.Forms.Button();
        btn_ok = new System.Windows.Forms.Button();
        flowLayoutPanel1.SuspendLayout();
        SuspendLayout();
        //
        // fld_full_len
        //
        fld_full_len.Font = new Font("Segoe UI", 9.75F);
        fld_full_len.Location = new Point(99, 95);
        fld_full_len.Margin = new Padding(4, 3, 4, 3);
        fld_full_len.Name = "fld_full_len";
        fld_full_len.Size = new Size(186, 25);
        fld_full_len.TabIndex = 8;
        //
        // fld_nmrt_type
        //
        fld_nmrt_type.BackColor = System.Drawing.SystemColors.Window;
        fld_nmrt_type.Font = new Font("Segoe UI", 9.75F);
        fld_nmrt_type.Location = new Point(99, 68);
        fld_nmrt_type.Margin = new Padding(4, 3, 4, 3);
        fld_nmrt_type.Name = "fld_nmrt_type";
        fld_nmrt_type.Size = new Size(186, 25);
        fld_nmrt_type.TabIndex = 7;
        //
        // label4
        //
        label4.AutoSize = true;
        label4.Font = new Font("Segoe UI", 9.75F);
        label4.Location = new Point(12, 101);
        label4.Margin = new Padding(4, 0, 4, 0);
        label4.Name = "label4";
        label4.Size = new Size(51, 17);
        label4.TabIndex = 6;
        label4.Text = "Full Len";
        //
        // label1
        //
        label1.AutoSize = true;
        label1.Font = new Font("Segoe UI", 9.75F);
        label1.Location = new Point(12, 72);
        label1.Margin = new Padding(4, 0, 4, 0);
        label1.Name = "label1";
        label1.Size = new Size(65, 17);
        label1.TabIndex = 6;
        label1.Text = "NmrtType";
        //
        // label3
        //
        label3.AutoSize = true;
        label3.Font = new Font("Segoe UI", 9.75F);
        label3.Location = new Point(12, 43);
        label3.Margin = new Padding(4, 0, 4, 0);
        label3.Name = "label3";
        label3.Size = new Size(43, 17);
        label3.TabIndex = 6;
        label3.Text = "Name";
        //
        // fld_name
        //
        fld_name.Font = new Font("Segoe UI", 9.75F);
        fld_name.Location = new Point(99, 41);
        fld_name.Margin = new Padding(4, 3, 4, 3);
        fld_name.Name = "fld_name";
        fld_name.Size = new Size(324, 25);
        fld_name.TabIndex = 5;
        //
        // flowLayoutPanel1
        //
        flowLayoutPanel1.Controls.Add(btn_close);
        flowLayoutPanel1.Controls.Add(btn_ok);
        flowLayoutPanel1.Dock = DockStyle.Top;
        flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F);
        flowLayoutPanel1.Location = new Point(0, 0);
        flowLayoutPanel1.Name = "flowLayoutPanel1";
        flowLayoutPanel1.Size = new Size(953, 35);
        flowLayoutPanel1.TabIndex = 13;
        //
        // btn_close
        //
        btn_close.Font = new Font("Segoe UI", 9.75F);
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
        btn_ok.Font = new Font("Segoe UI", 9.75F);
        btn_ok.Location = new Point(99, 3);
        btn_ok.Name = "btn_ok";
        btn_ok.Size = new Size(90, 27);
        btn_ok.TabIndex = 2;
        btn_ok.Text = "OK";
        btn_ok.UseVisualStyleBackColor = true;
        btn_ok.Click += btn_ok_Click;
        //
        // DesCounter_Edit
        //
        Controls.Add(flowLayoutPanel1);
        Controls.Add(label3);
        Controls.Add(fld_name);
        Controls.Add(fld_full_len);
        Controls.Add(fld_nmrt_type);
        Controls.Add(label1);
        Controls.Add(label4);
        Margin = new Padding(4, 3, 4, 3);
        Name = "DesCounter_Edit";
        Size = new Size(953, 479);
        flowLayoutPanel1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
