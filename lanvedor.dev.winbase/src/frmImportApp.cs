/*
 * Dialog that lists the apps with STATUS "A" from the main design database, imports the chosen one
 * into the design root it was given and closes with OK.
 */
using lanvedor.dev.core;
using lanvedor.dev.core.NewModels;
using lanvedor.dev.core.XmlModels;
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.winbase
{
    public partial class frmImportApp : Form
    {
        private readonly string _mainConnstr;
        private Root desRoot { get; set; }
        
        public frmImportApp(Root desRoot, string mainConnstr)
        {
            InitializeComponent();
            this.desRoot = desRoot;
            _mainConnstr = mainConnstr;
            // Only the display hides the password; the full string stays in _mainConnstr for the
            // queries.
            fld_connstr.Text = CoreFuncs.HidePassword(mainConnstr);
            using (var conn = CmmHelper.NewConn(mainConnstr))
            {
                var lst = conn.NewQuery<DSG_APP>()
                .Where(x => x.STATUS.EQ("A")).DoGetRecs();
                foreach (var app in lst)
                {
                    fld_app.Items.Add(app.APPID.Val);

                }
            }
        }

        private void btn_import_Click(object sender, EventArgs e)
        {
            var task = new ImportAppTask();
            // The app id is taken from the combo box text.
            var _root = task.ImportDesign(_mainConnstr, this.fld_app.Text);
            // desRoot is changed in place, so the caller sees the merge through its own reference
            // once DialogResult is OK.
            task.TransferData(_root, desRoot);              //source::target
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
