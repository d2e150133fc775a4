/*
 * Seeds a temporary SQL design database with DSG_* rows and checks three steps of importing an
 * app. frmImportApp must list only the active app. ImportAppTask.ImportDesign must turn the rows
 * into an App model. TransferData must merge that model into an existing Root whose same-id app
 * has an old name, a permission and a different list item. The "static" collection makes xUnit run
 * it serially with the other classes in that collection.
 */
using Galaxy.Core;
using Galaxy.Orm;
using lanvedor.dev.core.NewModels;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

[Collection("static")]
public class ImportTests
{
    /// <summary>
    /// Creates a record of type T through the connection, lets the caller fill its fields, and
    /// saves it at once.
    /// </summary>
    static void Add<T>(LanvedorSqlConn conn, Action<T> set) where T : RecordBase, new()
    {
        var rec = conn.NewRec<T>();
        set(rec);
        rec.Save();
    }

    [Fact]
    public void ImportDesign_ReadsAppFromDsgRows_AndTransferDataMergesItIntoTheDesign()
    {
        using var _ = new SqlFolder();
        var sys = Design.Make(1);
        // Adds the eight DSG_* record types to the first app of system design 1 before it is
        // deployed, so the rows below have tables to go into.
        sys.Data.Apps[0].Tables.AddRange(new[] { typeof(DSG_APP), typeof(DSG_TABLE), typeof(DSG_FIELD), typeof(DSG_LSTM), typeof(DSG_LSTD),
            typeof(DSG_PERM), typeof(DSG_COUNTER), typeof(DSG_PARAM) }.Select(Design.Rec));
        Design.Deploy(1, sys);
        using (var conn = Design.Open("maindb"))
        {
            Add<DSG_APP>(conn, x => { x.APPID.Val = "APP1"; x.DBNAME.Val = "appdb"; x.NAME.Val = "Orders"; x.STATUS.Val = "A"; });
            // OLD has status "P" instead of "A". The combo check below expects only APP1, so this
            // row must be filtered out.
            Add<DSG_APP>(conn, x => { x.APPID.Val = "OLD"; x.STATUS.Val = "P"; });
            Add<DSG_TABLE>(conn, x => { x.APPID.Val = "APP1"; x.MDLID.Val = "ORDERS"; x.TTYPE.Val = "1"; });
            // TTYPE "4" with a query is expected to come back as a view and TTYPE "1" as a table.
            // The two-line query is expected to be split into one entry per line.
            Add<DSG_TABLE>(conn, x => { x.APPID.Val = "APP1"; x.MDLID.Val = "V_ORDERS"; x.TTYPE.Val = "4"; x.QUERY.Val = "SELECT ORDER_NO" + Environment.NewLine + "FROM ORDERS"; });
            Add<DSG_FIELD>(conn, x => { x.APPID.Val = "APP1"; x.MDLID.Val = "ORDERS"; x.FLDID.Val = "ORDER_NO"; x.DBTYPE.Val = "NVARCHAR"; x.DBLEN.Val = 20; x.KEYORDER.Val = 1; });
            // LINE_ID sets no DBLEN, so the field summary below expects 0 for it.
            Add<DSG_FIELD>(conn, x => { x.APPID.Val = "APP1"; x.MDLID.Val = "ORDERS"; x.FLDID.Val = "LINE_ID"; x.DBTYPE.Val = "INT"; x.KEYORDER.Val = 2; x.AUTONUMBER.Val = true; });
            Add<DSG_FIELD>(conn, x => { x.APPID.Val = "APP1"; x.MDLID.Val = "V_ORDERS"; x.FLDID.Val = "ORDER_NO"; x.WEBONLY.Val = true; });
            Add<DSG_LSTM>(conn, x => { x.APPID.Val = "APP1"; x.NAME.Val = "STATUS"; x.TYPEA.Val = "S"; });
            Add<DSG_LSTD>(conn, x => { x.APPID.Val = "APP1"; x.NAME.Val = "STATUS"; x.CODE.Val = "O"; x.ORD.Val = 1; x.TEXT.Val = "Open"; });
            Add<DSG_PERM>(conn, x => { x.APPID.Val = "APP1"; x.PERM_ID.Val = "EDIT"; });
            Add<DSG_COUNTER>(conn, x => { x.APPID.Val = "APP1"; x.NAME.Val = "ORDER_NO"; x.FULL_LEN.Val = 8; x.NMRT_TYPE.Val = "N"; });
            Add<DSG_PARAM>(conn, x => { x.APPID.Val = "APP1"; x.NAME.Val = "MAIL"; });
        }
        var cur = new Root();
        cur.Data.Apps.Add(new App
        {
            AppId = "APP1", Name = "Old name",
            Perms = { new Perm { Name = "EDIT" } },
            Lists = { new ListHead { Name = "STATUS", Items = { new ListItem { Code = "Z" } } } },
        });
        using (var frm = new frmImportApp(cur, Design.ConnStr))
        {
            Assert.Equal(new object[] { "APP1" }, ((ComboBox)frm.Controls.Find("fld_app", true).Single()).Items.Cast<object>());
            frm.Show();
            ((Button)frm.Controls.Find("btn_close", true).Single()).PerformClick();
            Assert.True(frm.IsDisposed);
        }

        var task = new ImportAppTask();
        var imported = task.ImportDesign(Design.ConnStr, "APP1");

        var app = imported.Data.Apps.Single();
        // Each field is rendered as Name:DbType:DbLen:KeyOrder:AutoNumber and the results are
        // sorted, so LINE_ID:INT:0:2:True comes before ORDER_NO.
        Assert.Equal("LINE_ID:INT:0:2:True,ORDER_NO:NVARCHAR:20:1:False",
            app.Tables.Single().Fields.Select(f => $"{f.Name}:{f.DbType}:{f.DbLen}:{f.KeyOrder}:{f.AutoNumber}").OrderBy(x => x).XJoin(","));
        Assert.Equal(new[] { "SELECT ORDER_NO", "FROM ORDERS" }, app.Views.Single().Query);
        Assert.True(app.Views[0].Fields.Single().WebOnly);
        Assert.Equal("ORDER_NO:8:N", app.Counters.Select(c => $"{c.Name}:{c.FullLen}:{c.NmrtType}").Single());
        Assert.Equal("MAIL", app.Params.Single().Name);

        // Merges into cur. The assertions expect the imported name and database to replace the old
        // values, an appdb entry to be added to Databases, and EDIT to remain a single permission.
        task.TransferData(imported, cur);

        var merged = cur.Data.Apps.Single();
        Assert.Equal("appdb", cur.Data.Databases.Single().DbName);
        Assert.Equal("Orders/appdb", merged.Name + "/" + merged.DbName);
        Assert.Equal("ORDERS/V_ORDERS", merged.Tables.Single().Name + "/" + merged.Views.Single().Name);
        Assert.Equal("EDIT", merged.Perms.Single().Name);
        // The old list item Z is expected to be gone, leaving only the imported item O with its
        // text and order.
        Assert.Equal("O:Open:1", merged.Lists.Single().Items.Select(i => $"{i.Code}:{i.Text}:{i.Ord}").Single());
    }
}
