/*
 * Shows a Counter's name, type and full length in disabled text boxes. Unlike the edit view, the
 * type code is shown as stored, e.g. "1" rather than "1-DocNo". Close and Edit hand off to
 * CmmHelper, and Edit passes the same counter with no App.
 */
using System.ComponentModel;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;

namespace lanvedor.dev.winbase;

[ToolboxItem(false)]
public partial class DesCounter_Read : UserControl
{
    //会话变量
    private Counter counter;
    private TextBox fld_name;
    private Label label1;
    private Button btn_close;
    private Button btn_edit;
    private FlowLayoutPanel flowLayoutPanel2;
    private Panel panel1;
    private TextBox fld_full_len;
    private Label label4;
    private TextBox fld_nmrt_type;
    private Label label3;

    public DesCounter_Read(Counter counter)
    {
        InitializeComponent();
        this.counter = counter;
        _init();
    }

    /// <summary>
    /// Runs only from the constructor, so later changes to the counter don't show until a new view
    /// is built.
    /// </summary>
    private void _init()
    {
        fld_name.Text = counter.Name;
        fld_nmrt_type.Text = counter.NmrtType;
        fld_full_len.Text = counter.FullLen.ToString();
    }

    private void btn_close_Click(object sender, EventArgs e)
    {
        CmmHelper.DesForm.do_close_panel();
    }

    private void btn_edit_Click(object sender, EventArgs e)
    {
        CmmHelper.Open_Counter_EditForm(counter, null);
    }
}
