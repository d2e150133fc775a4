namespace lanvedor.dev.winbase;

partial class DesCounter_Read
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
        label1 = new System.Windows.Forms.Label();
        fld_name = new System.Windows.Forms.TextBox();
        btn_close = new System.Windows.Forms.Button();
        btn_edit = new System.Windows.Forms.Button();
        flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
        panel1 = new System.Windows.Forms.Panel();
        fld_full_len = new System.Windows.Forms.TextBox();
        label4 = new System.Windows.Forms.Label();
        fld_nmrt_type = new System.Windows.Forms.TextBox();
        label3 = new System.Windows.Forms.Label();
        flowLayoutPanel2.SuspendLayout();
        panel1.SuspendLayout();
        SuspendLayout();
        //
        // label1
        //
        label1.AutoSize = true;
        label1.Font = new Font("Segoe UI", 9.75F);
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
        fld_name.Font = new Font("Segoe UI", 9.75F);
        fld_name.Location = new Point(74, 6);
        fld_name.Margin = new Padding(4, 3, 4, 3);
        fld_name.Name = "fld_name";
        fld_name.Size = new Size(388, 25);
        fld_name.TabIndex = 7;
        //
        // btn_close
        //
        btn_close.Font = new Font("Segoe UI", 9.75F);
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
        btn_edit.Font = new Font("Segoe UI", 9.75F);
        btn_edit.Location = new Point(99, 3);
        btn_edit.Name = "btn_edit";
        btn_edit.Size = new Size(90, 31);
        btn_edit.TabIndex = 0;
        btn_edit.Text = "Edit";
        btn_edit.UseVisualStyleBackColor = true;
        btn_edit.Click += btn_edit_Click;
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
        // panel1
        //
        panel1.Controls.Add(fld_full_len);
        panel1.Controls.Add(label4);
        panel1.Controls.Add(fld_nmrt_type);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(fld_name);
        panel1.Controls.Add(label1);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(0, 39);
        panel1.Name = "panel1";
        panel1.Size = new Size(1079, 136);
        panel1.TabIndex = 15;
        //
        // fld_full_len
        //
        fld_full_len.Enabled = false;
        fld_full_len.Font = new Font("Segoe UI", 9.75F);
        fld_full_len.Location = new Point(74, 64);
        fld_full_len.Margin = new Padding(4, 3, 4, 3);
        fld_full_len.Name = "fld_full_len";
        fld_full_len.Size = new Size(183, 25);
        fld_full_len.TabIndex = 13;
        //
        // label4
        //
        label4.AutoSize = true;
        label4.Font = new Font("Segoe UI", 9.75F);
        label4.Location = new Point(4, 64);
        label4.Margin = new Padding(4, 0, 4, 0);
        label4.Name = "label4";
        label4.Size = new Size(51, 17);
        label4.TabIndex = 12;
        label4.Text = "Full Len";
        //
        // fld_nmrt_type
        //
        fld_nmrt_type.Enabled = false;
        fld_nmrt_type.Font = new Font("Segoe UI", 9.75F);
        fld_nmrt_type.Location = new Point(74, 35);
        fld_nmrt_type.Margin = new Padding(4, 3, 4, 3);
        fld_nmrt_type.Name = "fld_nmrt_type";
        fld_nmrt_type.Size = new Size(388, 25);
        fld_nmrt_type.TabIndex = 11;
        //
        // label3
        //
        label3.AutoSize = true;
        label3.Font = new Font("Segoe UI", 9.75F);
        label3.Location = new Point(4, 35);
        label3.Margin = new Padding(4, 0, 4, 0);
        label3.Name = "label3";
        label3.Size = new Size(35, 17);
        label3.TabIndex = 10;
        label3.Text = "Type";
        //
        // DesCounter_Read
        //
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(panel1);
        Controls.Add(flowLayoutPanel2);
        Name = "DesCounter_Read";
        Size = new Size(1079, 666);
        flowLayoutPanel2.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }
}
