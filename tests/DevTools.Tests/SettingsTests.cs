/*
 * Tests a round trip through the settings form. Each test points XDG_CONFIG_HOME at a fresh temp
 * folder, the constructor asserts that the settings path lands inside it, and Dispose restores the
 * old value. The test saves one product and opens frmSettings modally. A timer drives the form: it
 * deletes the old product, adds a product and a connection, fills their cells and saves. Reading
 * the settings back must yield exactly the new product, with a Guid PkId, and the new connection.
 */
using lanvedor.dev.winbase;

namespace DevTools.Tests;

[Collection("static")]
public class SettingsTests : IDisposable
{
    readonly string _old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string _dir = FileCopierTests.NewDir();

    public SettingsTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, ".config"));
        // Fails before anything is written if the settings path does not follow the variable.
        Assert.StartsWith(_dir, SettingsFuncs.GetSettingsFilePath());
    }

    public void Dispose() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _old);

    /// <summary>
    /// Searches all nested controls and requires exactly one match.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    [Fact]
    public void SettingsForm_DeletesAndAddsProductAndConnection_SavedWithPkId()
    {
        var data = new SettingsData();
        data.Products.Add(new SettingsData.Product { Name = "old" });
        SettingsFuncs.SaveSettingsData(data);

        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        // ShowSettingsForm blocks while the form is modal, so the form is driven from timer ticks.
        // The timer stops once the form is found, so the steps run only once.
        timer.Tick += (s, e) =>
        {
            var f = Application.OpenForms.OfType<frmSettings>().FirstOrDefault();
            if (f == null) return;
            timer.Stop();
            Find<Button>(f, "btn_del_product").PerformClick();
            Find<Button>(f, "btn_add_product").PerformClick();
            // After the delete and the add, the first row is the new product.
            var row = Find<DataGridView>(f, "fld_products").Rows[0];
            row.Cells["col_Name"].Value = "crm";
            row.Cells["col_Order"].Value = 3;
            row.Cells["col_SourceFolder"].Value = "/src";
            row.Cells["col_WebrootFolder"].Value = "/web";
            Find<Button>(f, "btn_add_dbconn").PerformClick();
            var conn = Find<DataGridView>(f, "fld_dbconns").Rows[0];
            conn.Cells["col_Server"].Value = "srv";
            conn.Cells["col_Username"].Value = "sa";
            conn.Cells["col_Password"].Value = "pw";
            Find<Button>(f, "btn_save").PerformClick();
        };
        timer.Start();
        Assert.Equal(DialogResult.OK, SettingsFuncs.ShowSettingsForm());

        var saved = SettingsFuncs.GetUserSettingsData();
        var p = Assert.Single(saved.Products);
        Assert.Equal(("crm", 3, "/src", "/web"), (p.Name, p.Order, p.SourceFolder, p.WebrootFolder));
        // The test never sets PkId, so saving must assign a Guid string.
        Assert.True(Guid.TryParse(p.PkId, out _));
        var c = Assert.Single(saved.DbConns);
        Assert.Equal(("srv", "sa", "pw"), (c.Server, c.Username, c.Password));
    }
}
