/*
 * Edits a Counter's name, numbering type and full length in a view closed through its container.
 * The constructor stores the counter and App, sets up the input fields, and then _init copies the
 * counter's values into them, turning the stored type code into a label such as "1-DocNo". On OK
 * the fields are read back and the name is trimmed and upper-cased. Only a non-empty name lets the
 * values be written to the counter; a counter flagged as new is then added to the app's Counters
 * before the view closes.
 */
using System.ComponentModel;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using Galaxy.Core;

namespace lanvedor.dev.winbase;

[ToolboxItem(false)]
public partial class DesCounter_Edit : IfrmCtrlContainer
{
    //会话变量
    private Counter counter;
    private App app;
    private Label label3;
    private TextBox fld_name;
    private TextBox fld_nmrt_type;
    private Label label1;
    private Label label4;
    private TextBox fld_full_len;
    private FlowLayoutPanel flowLayoutPanel1;
    private Button btn_close;
    private Button btn_ok;

    public DesCounter_Edit(Counter counter, App app)
    {
        InitializeComponent();
        this.counter = counter;
        this.app = app;
        CmmHelper.SetNumStuff(fld_full_len);
        CmmHelper.SetSelection(fld_nmrt_type, () =>
        {
            return new List<string> { "1-DocNo", "2-Number" };
        }, null, false);
        _init();
    }

    private void Btn_Click(object sender, EventArgs e)
    {
        MessageBox.Show("hello");
    }

    private void _init()
    {
        fld_name.Text = counter.Name;
        fld_nmrt_type.Text = _get_full_text(counter.NmrtType);
        fld_full_len.Text = counter.FullLen.ToString();
    }

    /// <summary>
    /// Maps the stored code to the text offered by the selection field, e.g. "1" gives "1-DocNo",
    /// while an unrecognised code such as "7" gives "7-unknown".
    /// </summary>
    private string _get_full_text(string nmrtType)
    {
        if (nmrtType == "1")
            return "1-DocNo";
        else if (nmrtType == "2")
            return "2-Number";
        else
            return nmrtType + "-unknown";
    }

    private void btn_close_Click(object sender, EventArgs e)
    {
        _container.CloseMe();
    }

    private void btn_ok_Click(object sender, EventArgs e)
    {
        string name = fld_name.Text.XTrim().ToUpper();
        // Keeps the first "-"-separated piece, so "2-Number" becomes "2", reversing
        // _get_full_text.
        string nmrtType = fld_nmrt_type.Text.XSplit("-").XFirst().XTrim();
        int fullLen = fld_full_len.Text.ToInt32();

        List<string> errors = new List<string>();
        if (name.IsInitial()) errors.Add("Name can not be empty!");
        if (errors.Any())
        {
            CmmHelper.Alert(errors);
        }
        else
        {
            counter.Name = name;
            counter.NmrtType = nmrtType;
            counter.FullLen = fullLen;
            if (counter.IsNewDoc)
            {
                // Clearing the flag before adding means a second OK on this counter updates it in
                // place instead of adding it to Counters again.
                counter.IsNewDoc = false;
                app.Counters.Add(counter);
            }
            _container.CloseMe();
        }
    }

}
