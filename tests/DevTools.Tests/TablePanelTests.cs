/*
 * Tests the table, field, index and move panels against a design with two apps: SHOP, which holds
 * ORDERS with key field ID, and CRM. The constructor writes this design to design_data.xml in a
 * temp source folder and installs a new CmmHelper.XmlData whose Root is the same object graph.
 * Panels therefore edit these very instances, and saved data can be reloaded from disk. Dispose
 * restores the previous handler and deletes the folder. Private controls are reached by
 * reflection, and Modal drives dialogs from a UI-thread timer.
 */
using System.Reflection;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;
using Index = lanvedor.dev.core.XmlModels.Index;
using View = lanvedor.dev.core.XmlModels.View;

namespace DevTools.Tests;

[Collection("static")]
public class TablePanelTests : IDisposable
{
    /// <summary>
    /// The static handler in place before the test, kept so Dispose can restore it.
    /// </summary>
    readonly XmlDataHandler oldData = CmmHelper.XmlData;
    readonly App shop, crm;
    readonly Table orders;
    readonly string dir = Path.Combine(Path.GetTempPath(), "tblpanels_" + Guid.NewGuid().ToString("N"));

    public TablePanelTests()
    {
        orders = new Table { Name = "ORDERS", DbName = "SHOPDB" };
        orders.Fields.Add(new Field { Name = "ID", KeyOrder = 1 });
        shop = new App { AppId = "SHOP", Name = "Shop", DbName = "SHOPDB" };
        shop.Tables.Add(orders);
        crm = new App { AppId = "CRM", Name = "Customers", DbName = "CRMDB" };
        var root = new Root();
        root.Data.Databases.Add(new Database { DbName = "SHOPDB", IsMainDb = true });
        root.Data.Apps.AddRange(new[] { shop, crm });
        // dir becomes the product's SourceFolder below, and the design file sits at
        // apps/cmm.data/design_data.xml under it.
        Directory.CreateDirectory(Path.Combine(dir, "apps", "cmm.data"));
        File.WriteAllText(Path.Combine(dir, "apps", "cmm.data", "design_data.xml"), CmmHelper.SerializeXmlLocal(root));
        CmmHelper.XmlData = new XmlDataHandler(new SettingsData.Product { SourceFolder = dir }, false);
        // Uses the same Root object, so changes made by a panel show directly on shop, crm and
        // orders.
        CmmHelper.XmlData.Root = root;
    }

    public void Dispose()
    {
        CmmHelper.XmlData = oldData;
        Directory.Delete(dir, true);
    }

    static frmCtrlContainer Host(IfrmCtrlContainer ctrl)
    {
        var form = new frmCtrlContainer(ctrl, "test");
        form.Show();
        return form;
    }

    static T Get<T>(object ctrl, string name) =>
        (T)ctrl.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ctrl);

    static void Set(object ctrl, string name, object value)
    {
        var c = Get<Control>(ctrl, name);
        // Check boxes take a bool and other controls take text. A value of the wrong type throws
        // InvalidCastException.
        if (c is CheckBox cb) cb.Checked = (bool)value; else c.Text = (string)value;
    }

    static void Press(object ctrl, string button) => Get<Button>(ctrl, button).PerformClick();

    // Runs act; each modal form opened meanwhile (a frmMessage, or a frmCtrlContainer holding a T)
    // is handed to handle, which must close it. Returns how many were seen.
    static int Modal<T>(Action act, Action<T> handle) where T : Control
    {
        int seen = 0;
        var timer = new System.Windows.Forms.Timer { Interval = 30 };
        timer.Tick += (s, e) =>
        {
            // Only modal forms are checked. A form matches if it is itself a T, such as a
            // frmMessage, or if one of its direct child controls is a T, such as a panel inside
            // frmCtrlContainer.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                var c = f as T ?? f.Controls.OfType<T>().FirstOrDefault();
                if (c == null) continue;
                seen++;
                handle(c);
            }
        };
        timer.Start();
        // act blocks inside each dialog's message loop while timer ticks run handle. The timer is
        // disposed even if act throws.
        try { act(); } finally { timer.Dispose(); }
        return seen;
    }

    static int Alerts(Action act) => Modal<frmMessage>(act, m => m.Close());

    [Fact]
    public void TableEdit_NewTable_GetsFieldAndIndexOnce_AndIsSaved()
    {
        var table = new Table { IsNewDoc = true };
        var panel = new DesDbTable_Edit(table, shop);
        var form = Host(panel);
        // " invoices " is expected to be stored as INVOICES.
        Set(panel, "fld_name", " invoices ");
        Set(panel, "fld_dbname", "SHOPDB");
        // Adding a field opens a modal field editor. The handler fills it and presses OK, which
        // closes it.
        Modal<DesDbCmmField_Edit>(() => Press(panel, "btn_fields_addnew"), f =>
        {
            Set(f, "fld_name", "inv_no");
            Set(f, "fld_key_order", "1");
            Press(f, "btn_ok");
        });
        // The index buttons are used only after switching to the second tab.
        Get<TabControl>(panel, "tabControl1").SelectedIndex = 1;
        Modal<DesDbTableIndex_Edit>(() => Press(panel, "btn_index_addnew"), f =>
        {
            Set(f, "fld_name", "ix_no");
            Press(f, "btn_ok");
        });
        // The field is expected exactly once, with its name upper-cased, and the index grid
        // dataGridView1 is expected to show one row.
        Assert.Equal(new[] { "INV_NO" }, table.Fields.Select(x => x.Name));
        Assert.Equal(1, Get<DataGridView>(panel, "dataGridView1").RowCount);
        Press(panel, "btn_ok");

        Assert.True(form.IsDisposed);
        Assert.Same(table, shop.Tables.Single(x => x.Name == "INVOICES"));
        Assert.False(table.IsNewDoc);
        // Saving and reloading through the handler checks that the new table, with its database,
        // key order and index, survives a round trip through the file.
        CmmHelper.XmlData.SaveData();
        CmmHelper.XmlData.ReLoadData();
        var saved = CmmHelper.XmlData.GetModels("SHOP").Single(x => x.Name == "INVOICES");
        Assert.Equal("SHOPDB", saved.DbName);
        Assert.Equal(1, saved.Fields.Single(x => x.Name == "INV_NO").KeyOrder);
        Assert.Equal("IX_NO", saved.Indexes.Single().Name);
    }

    [Fact]
    public void TableEdit_EmptyName_Alerts_AndAddsNothing()
    {
        var table = new Table { IsNewDoc = true };
        var panel = new DesDbTable_Edit(table, shop);
        var form = Host(panel);
        Set(panel, "fld_dbname", "SHOPDB");
        // One alert is expected. The table must not be added, and the form stays open until the
        // test closes it.
        Assert.Equal(1, Alerts(() => Press(panel, "btn_ok")));
        Assert.DoesNotContain(table, shop.Tables);
        Assert.False(form.IsDisposed);
        form.Close();
    }

    [Fact]
    public void TableRead_ListsFields_AndEditOpensTableEditor()
    {
        // With TOTAL added, ORDERS has two fields, so the read panel's grid must show two rows.
        orders.Fields.Add(new Field { Name = "TOTAL" });
        var panel = new DesDbTable_Read(orders);
        using var form = new Form();
        form.Controls.Add(panel);
        form.Show();
        Assert.Equal("ORDERS", Get<TextBox>(panel, "fld_name").Text);
        Assert.Equal(2, Get<DataGridView>(panel, "dataGridView1").RowCount);
        // Edit must open exactly one modal table editor, which the handler closes with its close
        // button.
        Assert.Equal(1, Modal<DesDbTable_Edit>(() => Press(panel, "btn_edit"), e => Press(e, "btn_close")));
    }

    [Fact]
    public void FieldEdit_NewViewField_WritesEveryProperty_AddsOnce_AndCallsAction()
    {
        var view = new View { Name = "V_ORDERS" };
        var field = new Field { IsNewDoc = true };
        int called = 0;
        var panel = new DesDbCmmField_Edit(field, view, () => called++);
        Host(panel);
        var texts = new Dictionary<string, string>
        {
            ["fld_name"] = " amount ", ["fld_type"] = "N-Number", ["fld_format"] = "0.00", ["fld_key_order"] = "2",
            ["fld_db_type"] = "DECIMAL(18,2)", ["fld_db_len"] = "9", ["fld_descr"] = "Sum", ["fld_txt_type"] = "L-List",
            ["fld_txt_app"] = "SHOP", ["fld_txt_list"] = "CUR", ["fld_txt_obj"] = "ORDERS", ["fld_txt_code"] = "ID",
            ["fld_txt_text"] = "TOTAL", ["fld_ref_app"] = "CRM", ["fld_ref_tab"] = "C", ["fld_ref_fld"] = "F",
        };
        foreach (var kv in texts) Set(panel, kv.Key, kv.Value);
        foreach (var cb in new[] { "fld_no_calc", "fld_auto_number", "fld_web_only", "fld_multi_val" }) Set(panel, cb, true);
        Press(panel, "btn_ok");

        Assert.Same(field, view.Fields.Single());
        Assert.False(field.IsNewDoc);
        Assert.Equal(1, called);
        Assert.Equal(new object[] { "AMOUNT", "N", "0.00", 2, "DECIMAL(18,2)", 9, true, true, true, true, "Sum", "L", "SHOP", "CUR", "ORDERS", "ID", "TOTAL", "CRM", "C", "F" },
            new object[] { field.Name, field.Type, field.Format, field.KeyOrder, field.DbType, field.DbLen, field.NoCalc, field.AutoNumber, field.WebOnly, field.MultiVal,
                field.Descr, field.TxtType, field.TxtApp, field.TxtList, field.TxtObj, field.TxtCode, field.TxtText, field.RefApp, field.RefTab, field.RefFld });
    }

    [Fact]
    public void FieldEdit_BlankLineOfLookupPicker_ClearsTheLookup()
    {
        var field = orders.Fields[0];
        field.TxtApp = "SHOP";
        var panel = new DesDbCmmField_Edit(field, orders, null);
        Host(panel);
        var txtApp = Get<TextBox>(panel, "fld_txt_app");
        var nothingPicked = DialogResult.OK;
        // Calls the protected OnMouseClick with a left click on the TxtApp box to open the
        // SelectionControl picker.
        Modal<SelectionControl>(() => typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(txtApp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }), f =>
        {
            // The first OK, with nothing picked, must leave DialogResult at None. Picking the
            // first, blank line and pressing OK again should close the picker. The dialog is
            // closed directly if it is still open, so the test cannot hang.
            Press(f, "btn_ok");
            nothingPicked = f.DialogResult;
            Get<ListBox>(f, "fld_values").SelectedIndex = 0;
            Press(f, "btn_ok");
            if (f.DialogResult == DialogResult.None) f.Close();
        });
        Assert.Equal(DialogResult.None, nothingPicked);
        // Picking the blank line empties the text box, and the next OK writes "" to TxtApp.
        Assert.Equal("", txtApp.Text);
        Press(panel, "btn_ok");
        Assert.Equal("", field.TxtApp);
    }

    [Fact]
    public void FieldEdit_EmptyName_Alerts_AndNeitherAddsNorCallsAction()
    {
        var field = new Field { IsNewDoc = true };
        int called = 0;
        var panel = new DesDbCmmField_Edit(field, orders, () => called++);
        var form = Host(panel);
        // An empty name must raise one alert; ORDERS keeps its single field and the action is not
        // called.
        Assert.Equal(1, Alerts(() => Press(panel, "btn_ok")));
        Assert.Single(orders.Fields);
        Assert.Equal(0, called);
        form.Close();
    }

    [Fact]
    public void IndexEdit_NewIndex_IsAddedOnceAfterTwoOKs_WithItsColumns()
    {
        var index = new Index { IsNewDoc = true };
        // The same new index is edited through two panel instances in turn. After both OKs it must
        // be in orders.Indexes exactly once.
        for (int i = 0; i < 2; i++)
        {
            var panel = new DesDbTableIndex_Edit(index, orders, null);
            var form = Host(panel);
            Set(panel, "fld_name", "ix_id");
            if (i == 0)
            {
                // Two column rows are added and one is deleted, so exactly one row is left to fill
                // with ID and sort order 1.
                Press(panel, "btn_cols_addnew");
                Press(panel, "btn_cols_addnew");
                Press(panel, "btn_cols_delete");
                // The columns grid sits inside the nested XTableIndexColGridControl, so reflection
                // is applied twice.
                var cols = Get<DataGridView>(Get<XTableIndexColGridControl>(panel, "xTableIndexColGridControl1"), "dataGridView1");
                cols.Rows[0].Cells[0].Value = "ID";
                cols.Rows[0].Cells[1].Value = 1;
            }
            Press(panel, "btn_ok");
            Assert.True(form.IsDisposed);
        }
        Assert.Same(index, orders.Indexes.Single());
        Assert.Equal(("ID", 1), (index.Columns.Single().ColName, index.Columns.Single().SortOrder));
    }

    [Fact]
    public void TableMove_MovesTableToOtherApp_UnknownAppAlerts()
    {
        var panel = new DesDbTable_Move(orders);
        var form = Host(panel);
        Set(panel, "fld_app", "NOPE");
        // An unknown app raises one alert and the table stays in SHOP.
        Assert.Equal(1, Alerts(() => Press(panel, "btn_ok")));
        Assert.Contains(orders, shop.Tables);

        // With a known app and database, OK moves ORDERS from SHOP to CRM and sets its DbName to
        // CRMDB.
        Set(panel, "fld_app", "CRM");
        Set(panel, "fld_dbname", "CRMDB");
        Press(panel, "btn_ok");
        Assert.True(form.IsDisposed);
        Assert.Empty(shop.Tables);
        Assert.Same(orders, crm.Tables.Single());
        Assert.Equal("CRMDB", orders.DbName);
    }

    [Fact]
    public void FindTableField_MatchesAppId()
    {
        Assert.Same(orders.Fields[0], CmmHelper.XmlData.FindTableField("SHOP", "ORDERS", "ID"));
        // "Shop" is SHOP's Name and differs in case from its AppId, and the lookup finds nothing
        // with it.
        Assert.Null(CmmHelper.XmlData.FindTableField("Shop", "ORDERS", "ID"));
    }
}
