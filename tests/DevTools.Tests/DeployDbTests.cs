/*
 * Deploys designs with both DeployDb1 and DeployDb2 and reads the results back from the databases.
 * Each test first gives SqlFolder's environment variable a fresh temporary folder and restores it
 * afterwards. Design.Make builds a version 1 or 2 root: a main and an app database, a SYS app
 * whose tables mirror the matching record classes, and APP1 with one table, two views, a list,
 * perms, a counter and a parameter. Deploy runs the chosen task and fails the test on any error
 * line. Columns, Keys, ViewText and All then query schema and system rows through Open, which
 * swaps the database name into ConnStr. The redeploy tests change the design in place and deploy
 * again.
 */
using Galaxy.Core;
using System.Reflection;
using Galaxy.Orm;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;
using Table = lanvedor.dev.core.XmlModels.Table;
using View = lanvedor.dev.core.XmlModels.View;
using V1 = lanvedor.dev.winbase.Models_V1;
using V2 = lanvedor.dev.winbase.Models_V2;

namespace DevTools.Tests;

/// <summary>
/// Collects log output with a one-letter level prefix, so Deploy can reject any "E " line and tests
/// can look for exact warnings. Colored info is logged as plain info.
/// </summary>
class TestLog : IXLogger2
{
    public readonly List<string> Lines = new();
    public void Error(string msg) => Lines.Add("E " + msg);
    public void Info(string msg) => Lines.Add("I " + msg);
    public void Info(string msg, Color color) => Info(msg);
    public void Warn(string msg) => Lines.Add("W " + msg);
}

/// <summary>Points the SQL Server stand-in at a fresh folder for one test.</summary>
sealed class SqlFolder : IDisposable
{
    const string Var = "DEVTOOLS_SQLSTANDIN_DIR";
    /// <summary>
    /// Field initializers run before the constructor, so the previous value is captured before it
    /// is overwritten and Dispose can put it back.
    /// </summary>
    readonly string old = Environment.GetEnvironmentVariable(Var);
    readonly string dir = Path.Combine(Path.GetTempPath(), "sqlstandin_" + Guid.NewGuid().ToString("N"));
    public SqlFolder() => Environment.SetEnvironmentVariable(Var, dir);
    public void Dispose()
    {
        Environment.SetEnvironmentVariable(Var, old);
        // The folder is deleted only if something created it during the test.
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}

static class Design
{
    /// <summary>
    /// Open replaces "maindb" in this string to reach another database, e.g. Open("appdb") connects
    /// to appdb with the same server and login.
    /// </summary>
    public const string ConnStr = "server=srv;database=maindb;user=sa;pwd=pw";
    /// <summary>
    /// The deploy tasks receive only server and login. Each database name comes from the design.
    /// </summary>
    static readonly SettingsData.DbConn Conn = new() { Server = "srv", Username = "sa", Password = "pw" };
    /// <summary>
    /// The SYS tables are built from these record classes, so the deployed system tables match the
    /// types All&lt;T&gt; later reads. Make picks SysV2 for version 2 and SysV1 otherwise.
    /// </summary>
    static readonly Type[] SysV1 = { typeof(V1.LANVEDOR_APP), typeof(V1.LANVEDOR_LIST_ITEM), typeof(V1.LANVEDOR_PERM), typeof(V1.LANVEDOR_COUNTER), typeof(V1.LANVEDOR_PARAM) };
    static readonly Type[] SysV2 = { typeof(V2.LANVEDOR_APP), typeof(V2.LANVEDOR_LIST_ITEM), typeof(V2.LANVEDOR_PERM), typeof(V2.LANVEDOR_COUNTER), typeof(V2.LANVEDOR_PARAM) };

    public static LanvedorSqlConn Open(string db) => CmmHelper.NewConn(ConnStr.Replace("maindb", db));

    /// <summary>
    /// DbLen 0 leaves the column without a length, and KeyOrder 0 keeps it out of the primary key.
    /// </summary>
    public static Field F(string name, string type, int len = 0, int key = 0, bool auto = false) =>
        new() { Name = name, DbType = type, DbLen = len, KeyOrder = key, AutoNumber = auto };

    /// <summary>A main-database table shaped like a record class, as the SYS design holds them.</summary>
    public static Table Rec(Type t) => new()
    {
        Name = t.Name,
        DbName = "~~maindb~~",
        Fields = t.GetFields().Select(f =>
        {
            // Fields without FieldAttrib get a default one, i.e. no key and no auto number.
            var a = f.GetCustomAttribute<FieldAttrib>() ?? new FieldAttrib();
            // Auto-number wins over the field type: an auto-number field becomes INT even if it is
            // a NumField. Otherwise TextField maps to NVARCHAR, NumField to DECIMAL(18,2),
            // BoolField to BIT, and any other field type to DATETIME2(7).
            var type = a.AutoNumber ? "INT" : f.FieldType == typeof(TextField) ? "NVARCHAR" : f.FieldType == typeof(NumField) ? "DECIMAL(18,2)"
                : f.FieldType == typeof(BoolField) ? "BIT" : "DATETIME2(7)";
            // Every column gets length 200, which only shows up on NVARCHAR columns.
            return F(f.Name, type, 200, a.KeyOrder, a.AutoNumber);
        }).ToList(),
    };

    public static Root Make(int version)
    {
        var root = new Root();
        root.Data.Version = version;
        root.Data.Databases.Add(new Database { DbName = "maindb", IsMainDb = true });
        root.Data.Databases.Add(new Database { DbName = "appdb" });
        root.Data.Apps.Add(new App { AppId = "SYS", DbName = "~~maindb~~", Name = "System", Tables = (version == 2 ? SysV2 : SysV1).Select(Rec).ToList() });
        // ORDERS keys on ORDER_NO then the auto-number LINE_ID. WEB_TOTAL is WebOnly and is absent
        // from the deployed columns asserted later. V_SAME never changes between deploys, which
        // gives the single "view content not changed" line.
        root.Data.Apps.Add(new App
        {
            AppId = "APP1", DbName = "appdb", Name = "Orders",
            Tables = { new Table { Name = "ORDERS", DbName = "appdb", Fields = { F("ORDER_NO", "NVARCHAR", 20, 1), F("LINE_ID", "INT", 0, 2, true),
                F("AMOUNT", "DECIMAL(18,2)"), F("CREATED", "DATETIME2(7)"), F("NOTE", "NVARCHAR", 100), new Field { Name = "WEB_TOTAL", DbType = "INT", WebOnly = true } } } },
            Views = { new View { Name = "V_ORDERS", DbName = "appdb", Query = { "SELECT ORDER_NO, AMOUNT", "FROM ORDERS" } },
                new View { Name = "V_SAME", DbName = "appdb", Query = { "SELECT NOTE FROM ORDERS" } } },
            Lists = { new ListHead { Name = "STATUS", Items = { new ListItem { Code = "O", Text = "Open", Ord = 1 }, new ListItem { Code = "C", Text = "Closed", Ord = 2 } } } },
            Perms = { new Perm { Name = "EDIT" }, new Perm { Name = "VIEW" } },
            Counters = { new Counter { Name = "ORDER_NO" } },
            Params = { new Param { Name = "MAIL" } },
        });
        return root;
    }

    public static TestLog Deploy(int task, Root root, bool dropColumns = false)
    {
        var log = new TestLog();
        // Databases[0] is maindb, the one marked IsMainDb, and is passed as the main database.
        var mainDb = root.Data.Databases[0];
        // task 1 selects DeployDb1. Any other value runs DeployDb2.
        if (task == 1) new lanvedor.dev.winbase.DeployDb1.DeployDbTask(CancellationToken.None).ProcessAll(log, root, Conn, dropColumns, mainDb);
        else new lanvedor.dev.winbase.DeployDb2.DeployDbTask(CancellationToken.None).ProcessAll(log, root, Conn, dropColumns, mainDb);
        // Any logged error fails the test here. Warnings pass and stay in the returned log for
        // callers to check.
        Assert.DoesNotContain(log.Lines, x => x.StartsWith("E "));
        return log;
    }

    public static string Columns(string db, string table)
    {
        using var conn = Open(db);
        // Each column is rendered as "name TYPE" with DeployDb1's GetSqlDataType and joined by ",
        // ". As the assertions show, names come back lowercase.
        return new SqlDeployFuncs(conn).GetTableColumnInfoList(table)
            .Select(x => x.ColumnName + " " + lanvedor.dev.winbase.DeployDb1.DeployDbTask.GetSqlDataType(x.DbType, x.Len1, x.Len2)).XJoin(", ");
    }

    public static string Keys(string db, string table)
    {
        using var conn = Open(db);
        // Primary-key columns come back in the order sp_pkeys returns them. A table without a
        // primary key gives "".
        return conn.ExecTable($"EXEC sys.sp_pkeys '{table}'").Rows.Select(x => x.GetTextVal("COLUMN_NAME")).XJoin(",");
    }

    public static string ViewText(string db, string view)
    {
        using var conn = Open(db);
        // Returns "" when no such view exists.
        return conn.ExecText($"select VIEW_DEFINITION from INFORMATION_SCHEMA.VIEWS where TABLE_NAME='{view}'", "");
    }

    public static List<T> All<T>() where T : RecordBase, new()
    {
        using var conn = Open("maindb");
        return conn.NewQuery<T>().DoGetRecs();
    }
}

[Collection("static")]
public class DeployDbTests
{
    /// <summary>
    /// The read-back view text ends each line with Environment.NewLine, so expected view text is
    /// built with it.
    /// </summary>
    static readonly string NL = Environment.NewLine;

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ProcessAll_CreatesDatabasesTablesKeysViews_AndTransfersApp(int task)
    {
        using var _ = new SqlFolder();
        // The design is always version 1 here; only the deploy task varies.
        var root = Design.Make(1);
        // ORDER_LOG has no key field, so its part after the "/" below stays empty.
        root.Data.Apps[1].Tables.Add(new Table { Name = "ORDER_LOG", DbName = "appdb", Fields = { Design.F("MSG", "NVARCHAR", 200) } });
        // A view declared in ~~maindb~~ ends up in maindb.
        root.Data.Apps[1].Views.Add(new View { Name = "V_MAIN", DbName = "~~maindb~~", Query = { "SELECT 1 AS ONE" } });
        Design.Deploy(task, root);

        // The column list excludes web_total. Lengths come from DbLen for NVARCHAR only.
        Assert.Equal("order_no NVARCHAR(20), line_id INT, amount DECIMAL(18,2), created DATETIME2(7), note NVARCHAR(100)", Design.Columns("appdb", "orders"));
        Assert.Equal("order_no,line_id", Design.Keys("appdb", "orders"));
        Assert.Equal("msg NVARCHAR(200)/", Design.Columns("appdb", "order_log") + "/" + Design.Keys("appdb", "order_log"));
        Assert.Equal($"CREATE VIEW v_main{NL}AS{NL}SELECT 1 AS ONE{NL}", Design.ViewText("maindb", "v_main"));
        Assert.Equal("pk_id", Design.Keys("maindb", "lanvedor_list_item"));
        Assert.Equal($"CREATE VIEW v_orders{NL}AS{NL}SELECT ORDER_NO, AMOUNT{NL}FROM ORDERS{NL}", Design.ViewText("appdb", "v_orders"));
        var app = Design.All<V1.LANVEDOR_APP>().Single(x => x.APPID.Val == "APP1");
        Assert.Equal("Orders/A", app.NAME.Val + "/" + app.STATUS.Val);
        Assert.Equal("C:Closed:2,O:Open:1", Design.All<V1.LANVEDOR_LIST_ITEM>().Select(x => $"{x.CODE.Val}:{x.TEXT.Val}:{x.ORD.Val}").OrderBy(x => x).XJoin(","));
        Assert.Equal("EDIT,VIEW", Design.All<V1.LANVEDOR_PERM>().Select(x => x.PERM_ID.Val).OrderBy(x => x).XJoin(","));
        // A newly deployed counter starts at 0.
        Assert.Equal(0, Design.All<V1.LANVEDOR_COUNTER>().Single().VALUE.Val);
        Assert.Equal("MAIL", Design.All<V1.LANVEDOR_PARAM>().Single().NAME.Val);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(1, true)]
    [InlineData(2, false)]
    [InlineData(2, true)]
    public void Redeploy_AltersAddsAndDropsColumns_RebuildsChangedKey_RecreatesOnlyChangedView(int task, bool dropColumns)
    {
        using var _ = new SqlFolder();
        var root = Design.Make(1);
        var app = root.Data.Apps[1];
        app.Tables.Add(new Table { Name = "ORDER_LOG", DbName = "appdb", Fields = { Design.F("MSG", "NVARCHAR", 200, 1) } });
        Design.Deploy(task, root);
        // ORDER_LOG's only key field leaves the key, so the redeploy must drop that primary key.
        app.Tables[1].Fields[0].KeyOrder = 0;
        var fields = app.Tables[0].Fields;
        // CREATED leaves the design. Without dropColumns the column stays in place and is reported
        // as an extra column.
        fields.Remove(fields.Single(x => x.Name == "CREATED"));
        fields.Single(x => x.Name == "NOTE").DbLen = 200;
        fields.Single(x => x.Name == "ORDER_NO").DbLen = 30;
        // LINE_ID leaves the key, so the key shrinks to ORDER_NO and is rebuilt.
        fields.Single(x => x.Name == "LINE_ID").KeyOrder = 0;
        fields.Add(Design.F("REMARK", "NVARCHAR", 50));
        // Only V_ORDERS changes. V_SAME stays identical and must not be recreated.
        app.Views[0].Query.Add("WHERE AMOUNT > 0");

        var log = Design.Deploy(task, root, dropColumns);

        // A kept CREATED column stays in its original position, while the new REMARK column is
        // appended at the end.
        var created = dropColumns ? "" : "created DATETIME2(7), ";
        Assert.Equal($"order_no NVARCHAR(30), line_id INT, amount DECIMAL(18,2), {created}note NVARCHAR(200), remark NVARCHAR(50)", Design.Columns("appdb", "orders"));
        Assert.Equal(!dropColumns, log.Lines.Contains("W Extra columns: created"));
        Assert.Equal("order_no", Design.Keys("appdb", "orders"));
        Assert.Equal("", Design.Keys("appdb", "order_log"));
        Assert.EndsWith($"FROM ORDERS{NL}WHERE AMOUNT > 0{NL}", Design.ViewText("appdb", "v_orders"));
        // Exactly one view is dropped and rebuilt (V_ORDERS), and exactly one is found unchanged
        // (V_SAME).
        Assert.Single(log.Lines, x => x.Contains("DROP VIEW"));
        Assert.Single(log.Lines, x => x.Contains("view content not changed"));
        // System tables whose names start with the prefix in this assertion are not altered on
        // redeploy.
        Assert.DoesNotContain(log.Lines, x => x.Contains("ALTER TABLE lanvedor_"));
    }

    /// <summary>
    /// The pairs are (task, design version): DeployDb1 runs both versions, and DeployDb2 runs
    /// version 1.
    /// </summary>
    [Theory]
    [InlineData(1, 1)]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void Redeploy_KeepsCounterAndParamValues_MarksRemovedPermsP_SyncsListItems(int task, int version)
    {
        using var _ = new SqlFolder();
        var root = Design.Make(version);
        Design.Deploy(task, root);
        using (var conn = Design.Open("maindb"))
        {
            // Version 2 record classes identify the app by MDLID, and version 1 by APPID.
            if (version == 2)
            {
                var cntr = conn.NewQuery<V2.LANVEDOR_COUNTER>().Where(x => x.MDLID.EQ("APP1") && x.NAME.EQ("ORDER_NO")).DoGetFirstRec();
                // The counter value and parameter are set directly in the database. The redeploy
                // must keep both, i.e. 42 and "x@y".
                cntr.VALUE.Val = 42;
                cntr.Save();
                conn.NewQuery<V2.LANVEDOR_PARAM>().Where(x => x.MDLID.EQ("APP1")).SetTextVal(x => x.VALUE, "x@y").DoUpdateRecs();
            }
            else
            {
                var cntr = conn.NewQuery<V1.LANVEDOR_COUNTER>().Where(x => x.APPID.EQ("APP1") && x.NAME.EQ("ORDER_NO")).DoGetFirstRec();
                cntr.VALUE.Val = 42;
                cntr.Save();
                conn.NewQuery<V1.LANVEDOR_PARAM>().Where(x => x.APPID.EQ("APP1")).SetTextVal(x => x.VALUE, "x@y").DoUpdateRecs();
            }
        }
        var app = root.Data.Apps[1];
        // Index 1 is VIEW, which the design drops, and ADMIN is new.
        app.Perms.RemoveAt(1);
        app.Perms.Add(new Perm { Name = "ADMIN" });
        // Closed is removed, Open is renamed to Opened, and X is added.
        app.Lists[0].Items.RemoveAt(1);
        app.Lists[0].Items[0].Text = "Opened";
        app.Lists[0].Items.Add(new ListItem { Code = "X", Text = "Other", Ord = 3 });

        Design.Deploy(task, root);

        string Sorted(IEnumerable<string> items) => items.OrderBy(x => x).XJoin(",");
        if (version == 2)
        {
            Assert.Equal("APP1:Orders,SYS:System", Sorted(Design.All<V2.LANVEDOR_APP>().Select(x => x.MDLID.Val + ":" + x.NAME.Val)));
            // A perm removed from the design stays in the table with status P, while current perms
            // have A. List items removed from the design are deleted instead.
            Assert.Equal("ADMIN:A,EDIT:A,VIEW:P", Sorted(Design.All<V2.LANVEDOR_PERM>().Select(x => x.PERM_ID.Val + ":" + x.STATUS.Val)));
            Assert.Equal("O:Opened:1,X:Other:3", Sorted(Design.All<V2.LANVEDOR_LIST_ITEM>().Select(x => $"{x.CODE.Val}:{x.TEXT.Val}:{x.ORD.Val}")));
            Assert.Equal("42:A", Design.All<V2.LANVEDOR_COUNTER>().Select(x => x.VALUE.Val + ":" + x.STATUS.Val).Single());
            Assert.Equal("x@y:A", Design.All<V2.LANVEDOR_PARAM>().Select(x => x.VALUE.Val + ":" + x.STATUS.Val).Single());
        }
        else
        {
            Assert.Equal("ADMIN:A,EDIT:A,VIEW:P", Sorted(Design.All<V1.LANVEDOR_PERM>().Select(x => x.PERM_ID.Val + ":" + x.STATUS.Val)));
            Assert.Equal("O:Opened:1,X:Other:3", Sorted(Design.All<V1.LANVEDOR_LIST_ITEM>().Select(x => $"{x.CODE.Val}:{x.TEXT.Val}:{x.ORD.Val}")));
            Assert.Equal("42:A", Design.All<V1.LANVEDOR_COUNTER>().Select(x => x.VALUE.Val + ":" + x.STATUS.Val).Single());
            Assert.Equal("x@y:A", Design.All<V1.LANVEDOR_PARAM>().Select(x => x.VALUE.Val + ":" + x.STATUS.Val).Single());
        }
    }
}
