/*
 * Tests the edit panels for views, lists, permissions, parameters and databases. Each panel is
 * hosted in frmCtrlContainer, its private controls are filled through reflection, and OK is
 * pressed. A panel built with a parent and a new object adds that object once, with its name
 * trimmed and, for views, upper-cased. The same panel built with null only edits the object. A
 * blank name must raise one alert, keep the panel open and add nothing. One test checks that
 * MyGrid keeps the bound property of a column added by expression.
 */
using System.Reflection;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;
using View = lanvedor.dev.core.XmlModels.View;

namespace DevTools.Tests;

[Collection("static")]
public class OtherPanelTests
{
    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt control name fails here at once.
    /// </summary>
    static T Fld<T>(object panel, string name) =>
        (T)panel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);

    // Hosts the panel as CmmHelper.Open_* does, lets the test fill it, presses OK and closes any
    // alert it raises; returns whether the panel closed and how many alerts came up.
    static (bool closed, int alerts) PressOk(IfrmCtrlContainer panel, Action fill = null)
    {
        var form = new frmCtrlContainer(panel, "test");
        form.Show();
        fill?.Invoke();
        int alerts = 0;
        // A WinForms timer ticks on the UI thread, and its ticks still arrive while a modal alert
        // runs its own message loop. That lets it close the alerts that PerformClick would
        // otherwise wait on.
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (var msg in Application.OpenForms.OfType<frmMessage>().ToList()) { alerts++; msg.Close(); }
        };
        timer.Start();
        // The timer is disposed even if the click throws, so it stops closing messages once this
        // helper returns.
        try { Fld<Button>(panel, "btn_ok").PerformClick(); }
        finally { timer.Dispose(); }
        // A successful OK disposes the host form. When validation keeps the form open, the helper
        // disposes it itself.
        bool closed = form.IsDisposed;
        if (!closed) form.Dispose();
        return (closed, alerts);
    }

    [Fact]
    public void View_New_IsAddedOnce_WithUpperName_PickedDb_QueryLines()
    {
        var app = new App();
        var view = new View { IsNewDoc = true };
        var panel = new DesDbView_Edit(view, app);
        var ok = PressOk(panel, () =>
        {
            Fld<TextBox>(panel, "fld_name").Text = " v_orders ";
            // The database name is kept as typed, while the name " v_orders " is expected to
            // become V_ORDERS.
            Fld<TextBox>(panel, "fld_dbname").Text = "~~maindb~~";
            Fld<TextBox>(panel, "fld_query").Lines = new[] { "SELECT a", "FROM t" };
        });
        Assert.Equal((true, 0), ok);
        Assert.Same(view, Assert.Single(app.Views));
        Assert.Equal(("V_ORDERS", "~~maindb~~", false), (view.Name, view.DbName, view.IsNewDoc));
        Assert.Equal(new[] { "SELECT a", "FROM t" }, view.Query);

        // Reopened with a null app, the panel only edits: the view is not added again and its
        // query is unchanged.
        PressOk(new DesDbView_Edit(view, null));
        Assert.Single(app.Views);
        Assert.Equal(new[] { "SELECT a", "FROM t" }, view.Query);
    }

    [Fact]
    public void View_DeleteField_RemovesSelectedFieldFromView()
    {
        var a = new Field { Name = "a" };
        var view = new View { Name = "V", DbName = "D", Fields = { a, new Field { Name = "b" } } };
        var panel = new DesDbView_Edit(view, null);
        PressOk(panel, () =>
        {
            // The fields grid is used only after switching to the second tab.
            Fld<TabControl>(panel, "tabControl1").SelectedIndex = 1;
            var grid = Fld<MyGrid<Field>>(panel, "grid_fields");
            // Focusing a makes the delete button remove it, leaving only b.
            grid.FocusItem(a);
            Fld<Button>(panel, "btn_fields_delete").PerformClick();
        });
        Assert.Equal("b", Assert.Single(view.Fields).Name);
    }

    [Fact]
    public void Grid_ProcessColumns_KeepsThePropertyOfAnAddedColumn()
    {
        var grid = new MyGrid<Field>(new Panel(), new DataGridView());
        // Adds a column from the Name property; ProcessColumns must keep "Name" as its
        // DataPropertyName.
        grid.AddColummn(x => x.Name, "Name", 100);
        grid.ProcessColumns();
        Assert.Equal("Name", grid.GridView.Columns[0].DataPropertyName);
    }

    [Fact]
    public void List_New_TakesGridItems_AndAnEditKeepsThem()
    {
        var app = new App();
        var list = new ListHead { IsNewDoc = true };
        var panel = new DesList_Edit(list, app);
        var ok = PressOk(panel, () =>
        {
            Fld<TextBox>(panel, "fld_name").Text = " Status ";
            Fld<TextBox>(panel, "fld_type").Text = "CO";
            var grid = Fld<DataGridView>(panel, "fld_items");
            // " A " is expected to be trimmed and "2" parsed to an order. Items are expected in
            // grid row order, A then P, not sorted by Ord.
            grid.Rows.Add(" A ", "2", "Active");
            grid.Rows.Add("P", "1", "Passive");
        });
        Assert.Equal((true, 0), ok);
        Assert.Same(list, Assert.Single(app.Lists));
        Assert.Equal(("Status", "CO", false), (list.Name, list.Type, list.IsNewDoc));
        Assert.Equal(new[] { "A/2/Active", "P/1/Passive" }, list.Items.Select(x => $"{x.Code}/{x.Ord}/{x.Text}"));

        // Pressing OK on a fresh edit panel keeps the items, so the panel must load them back into
        // its grid from the list.
        PressOk(new DesList_Edit(list, null));
        Assert.Single(app.Lists);
        Assert.Equal(new[] { "A/2/Active", "P/1/Passive" }, list.Items.Select(x => $"{x.Code}/{x.Ord}/{x.Text}"));
    }

    [Fact]
    public void PermAndParam_New_AreAddedTrimmed_AndEditRenamesInPlace()
    {
        var app = new App();
        var perm = new Perm { IsNewDoc = true };
        var param = new Param { IsNewDoc = true };
        var p1 = new DesPerm_Edit(perm, app);
        var p2 = new DesParam_Edit(param, app);
        Assert.Equal((true, 0), PressOk(p1, () => Fld<TextBox>(p1, "fld_name").Text = " ADMIN "));
        Assert.Equal((true, 0), PressOk(p2, () => Fld<TextBox>(p2, "fld_name").Text = " MAIL_HOST "));
        Assert.Equal(("ADMIN", false), (Assert.Single(app.Perms).Name, perm.IsNewDoc));
        Assert.Equal(("MAIL_HOST", false), (Assert.Single(app.Params).Name, param.IsNewDoc));

        var e1 = new DesPerm_Edit(perm, null);
        var e2 = new DesParam_Edit(param, null);
        // With a null app the panels rename the existing objects, and each collection still holds
        // one item.
        PressOk(e1, () => Fld<TextBox>(e1, "fld_name").Text = "USER");
        PressOk(e2, () => Fld<TextBox>(e2, "fld_name").Text = "SMTP");
        Assert.Equal("USER", Assert.Single(app.Perms).Name);
        Assert.Equal("SMTP", Assert.Single(app.Params).Name);
    }

    [Fact]
    public void Db_New_IsAddedToData_AndEditWithoutDataOnlyChangesIt()
    {
        var data = new Data();
        var db = new Database();
        var panel = new DesDb_Edit(db, data);
        Assert.Equal((true, 0), PressOk(panel, () =>
        {
            Fld<TextBox>(panel, "fld_dbname").Text = " SHOP ";
            Fld<CheckBox>(panel, "fld_is_main_db").Checked = true;
        }));
        Assert.Same(db, Assert.Single(data.Databases));
        Assert.Equal(("SHOP", true), (db.DbName, db.IsMainDb));

        var edit = new DesDb_Edit(db, null);
        // Without data the panel only changes the object, so Databases keeps its single entry.
        PressOk(edit, () => Fld<CheckBox>(edit, "fld_is_main_db").Checked = false);
        Assert.Single(data.Databases);
        Assert.Equal(("SHOP", false), (db.DbName, db.IsMainDb));
    }

    [Theory]
    [InlineData("view")]
    [InlineData("list")]
    [InlineData("perm")]
    [InlineData("param")]
    [InlineData("db")]
    public void EmptyName_Alerts_KeepsPanelOpen_AndAddsNothing(string kind)
    {
        var app = new App();
        var data = new Data();
        // Every case is a panel for a new object. The view also gets a DbName, so only its name is
        // left blank.
        IfrmCtrlContainer panel = kind switch
        {
            "view" => new DesDbView_Edit(new View { IsNewDoc = true, DbName = "D" }, app),
            "list" => new DesList_Edit(new ListHead { IsNewDoc = true }, app),
            "perm" => new DesPerm_Edit(new Perm { IsNewDoc = true }, app),
            "param" => new DesParam_Edit(new Param { IsNewDoc = true }, app),
            _ => new DesDb_Edit(new Database(), data),
        };
        var nameField = kind == "db" ? "fld_dbname" : "fld_name";
        // A whitespace-only name counts as empty: the panel stays open and exactly one alert
        // appears.
        Assert.Equal((false, 1), PressOk(panel, () => Fld<TextBox>(panel, nameField).Text = "  "));
        // Joins all five collections so that a single check shows none of them gained an item.
        Assert.Empty(app.Views.Cast<object>().Concat(app.Lists).Concat(app.Perms).Concat(app.Params).Concat(data.Databases));
    }
}
