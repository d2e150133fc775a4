/*
 * Drives the WinForms designer against a temporary product folder. The constructor saves
 * CmmHelper's statics, redirects its home folder and creates apps\cmm.data. It also starts a timer
 * that records the text of each open message box and answers it, so prompts cannot block the test;
 * Dispose restores the saved statics. OpenDesigner writes a small design file and opens
 * frmDesignerMain on it. DesignFileTests round-trips the design XML and checks SerializeXmlLocal,
 * and XLoggerConsoleTests checks cross-thread logging order and cancellation.
 */
using System.Reflection;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

[Collection("static")]
public class DesignerTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "devtools_des_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// These four initializers capture CmmHelper's static state before the constructor and the
    /// designer change it, so Dispose can restore it.
    /// </summary>
    readonly string home = CmmHelper.HomeFolderPrm;
    readonly XmlDataHandler xmlData = CmmHelper.XmlData;
    readonly frmDesignerMain desForm = CmmHelper.DesForm;
    readonly string mainConnStr = CmmHelper.MainConnStr;
    readonly List<string> prompts = new List<string>();
    /// <summary>
    /// Every intercepted message box is closed with this result. Tests set it before the action
    /// that raises the prompt.
    /// </summary>
    DialogResult answer = DialogResult.OK;
    /// <summary>
    /// A WinForms timer ticks on the UI thread. A modal message box runs its own message loop, so
    /// ticks still arrive while the box waits.
    /// </summary>
    readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };

    public DesignerTests()
    {
        CmmHelper.HomeFolderPrm = Path.Combine(dir, "home");
        Directory.CreateDirectory(Path.Combine(dir, "apps", "cmm.data"));
        closer.Tick += (s, e) =>
        {
            // ToList takes a snapshot, because setting DialogResult closes the form and changes
            // OpenForms during enumeration.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
            {
                // Reads the box text from a private field, recording null if the field is missing.
                prompts.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string);
                f.DialogResult = answer;
            }
        };
        closer.Start();
    }

    public void Dispose()
    {
        closer.Dispose();
        CmmHelper.HomeFolderPrm = home;
        CmmHelper.XmlData = xmlData;
        CmmHelper.DesForm = desForm;
        CmmHelper.MainConnStr = mainConnStr;
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Reads a private instance field. A misspelled name throws when GetValue is called on null.
    /// </summary>
    static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    string DesignFile => Path.Combine(dir, "apps\\cmm.data\\design_data.xml");

    /// <summary>
    /// The design has a shop app and an empty crm app. OTHER lives in MAINDB rather than shop's
    /// SHOPDB, so the tree shows "(MAINDB)" after it. SourceFolder is dir, so the designer reads
    /// and writes under dir\apps\cmm.data, where DesignFile points.
    /// </summary>
    frmDesignerMain OpenDesigner()
    {
        var shop = new App { AppId = "shop", DbName = "SHOPDB", Name = "Shop" };
        shop.Tables.Add(new Table { Name = "ITEM", DbName = "SHOPDB", Fields = { new Field { Name = "ID", Type = "N", KeyOrder = 1 } } });
        shop.Tables.Add(new Table { Name = "OTHER", DbName = "MAINDB" });
        shop.Views.Add(new lanvedor.dev.core.XmlModels.View { Name = "V_ITEM", DbName = "SHOPDB" });
        shop.Lists.Add(new ListHead { Name = "STATUS" });
        shop.Perms.Add(new Perm { Name = "ADMIN" });
        shop.Counters.Add(new Counter { Name = "INV", NmrtType = "1" });
        shop.Params.Add(new Param { Name = "CURRENCY" });
        var root = new Root();
        root.Data.Databases.Add(new Database { DbName = "MAINDB", IsMainDb = true });
        root.Data.Apps.AddRange(new[] { shop, new App { AppId = "crm", DbName = "MAINDB", Name = "Crm" } });
        CmmHelper.SaveDesignerData(root, DesignFile);
        var product = new SettingsData.Product { Name = "p", SourceFolder = dir, WebrootFolder = dir + "\\webroot" };
        return new frmDesignerMain(product, false).init_form();
    }

    [Fact]
    public void Designer_BuildsTreeWithIconsFromDesignFile()
    {
        using var frm = OpenDesigner();
        var tree = Get<TreeView>(frm, "treeView1");
        var images = Get<ImageList>(frm, "imageList1");

        // crm is listed before shop even though shop was added first.
        Assert.Equal(new[] { "Databases", "crm-Crm (MAINDB)", "shop-Shop (SHOPDB)" }, tree.Nodes.Cast<TreeNode>().Select(x => x.Text));
        Assert.Equal("MAINDB", tree.Nodes[0].Nodes[0].Text);
        foreach (var app in new[] { tree.Nodes[1], tree.Nodes[2] })
            Assert.Equal(new[] { "Tables", "Views", "Lists", "Permissions", "Counters", "Params" }, app.Nodes.Cast<TreeNode>().Select(x => x.Text));
        var shop = tree.Nodes[2];
        Assert.Equal(new[] { "ITEM", "OTHER (MAINDB)" }, shop.Nodes[0].Nodes.Cast<TreeNode>().Select(x => x.Text));
        // Skip(1) passes over Tables. Each remaining group holds exactly one item, which is its
        // first child.
        Assert.Equal(new[] { "V_ITEM", "STATUS", "ADMIN", "INV", "CURRENCY" }, shop.Nodes.Cast<TreeNode>().Skip(1).Select(x => x.Nodes[0].Text));

        Assert.Equal(10, images.Images.Count);
        var all = new List<TreeNode>();
        void Walk(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { all.Add(n); Walk(n.Nodes); } }
        Walk(tree.Nodes);
        // Every node, at any depth, must use an image key present in the image list.
        Assert.All(all, n => Assert.True(images.Images.IndexOfKey(n.ImageKey) >= 0, n.Text + " has no icon " + n.ImageKey));
    }

    [Fact]
    public void SaveCode_SavesPendingChangesAndWritesModelBesideDesignFile()
    {
        using var frm = OpenDesigner();
        frm.Show();
        // Editing the shared design object in place is what makes the designer see a pending
        // change.
        CmmHelper.XmlData.Root.Data.Apps[0].Params.Add(new Param { Name = "AAA" });
        // Yes answers the "changes will be saved" prompt, so the export first saves the design,
        // which puts AAA into the XML, and then writes design_model.cs beside it.
        answer = DialogResult.Yes;

        Get<Button>(frm, "btn_export_code").PerformClick();

        var code = File.ReadAllText(Path.Combine(dir, "apps\\cmm.data\\design_model.cs"));
        Assert.Contains("namespace shop_lib.Models", code);
        Assert.Contains("public static class AAA", code);
        Assert.Contains("<Name>AAA</Name>", File.ReadAllText(DesignFile));
        Assert.StartsWith("Your changes will be saved!", prompts[0]);
    }

    [Fact]
    public void Closing_WithUnsavedChanges_AsksAndStaysOpenOnNo()
    {
        // No using here, because the test checks IsDisposed after Close.
        var frm = OpenDesigner();
        frm.Show();
        frm.Close();
        // Closing without changes disposes the form and shows no prompt.
        Assert.True(frm.IsDisposed);
        Assert.Empty(prompts);

        frm = OpenDesigner();
        frm.Show();
        CmmHelper.XmlData.Root.Data.Apps[0].Tables.Clear();
        answer = DialogResult.No;
        frm.Close();
        // Answering No cancels the close, so the form stays alive. Answering Yes next lets it
        // close.
        Assert.False(frm.IsDisposed);
        Assert.StartsWith("You have made some changes.", Assert.Single(prompts));

        answer = DialogResult.Yes;
        frm.Close();
        Assert.True(frm.IsDisposed);
    }
}

public class DesignFileTests
{
    [Fact]
    public void SaveDesignerData_SortsCollectionsAndDropsEmptyStrings_AndReadsBack()
    {
        var file = Path.Combine(Path.GetTempPath(), "devtools_design_" + Guid.NewGuid().ToString("N") + ".xml");
        // The empty strings test that saving turns "" into null. The tables and fields are out of
        // name order to test sorting.
        var app = new App { AppId = "shop", Name = "", Tables = {
            new Table { Name = "B", Fields = { new Field { Name = "Z", Descr = "" }, new Field { Name = "Y", Descr = "d" } } },
            new Table { Name = "A" } } };
        // The null query line is dropped on the way back, leaving only "SELECT 1".
        app.Views.AddRange(new[] { new lanvedor.dev.core.XmlModels.View { Name = "V2" }, new lanvedor.dev.core.XmlModels.View { Name = "V1", Query = { null, "SELECT 1" } } });
        app.Lists.AddRange(new[] { new ListHead { Name = "L2", Type = "" }, new ListHead { Name = "L1" } });
        app.Perms.AddRange(new[] { new Perm { Name = "P2" }, new Perm { Name = "P1" } });
        app.Counters.AddRange(new[] { new Counter { Name = "C2" }, new Counter { Name = "C1", NmrtType = "" } });
        app.Params.AddRange(new[] { new Param { Name = "R2" }, new Param { Name = "R1" } });
        var root = new Root();
        root.Data.Apps.Add(app);
        try
        {
            CmmHelper.SaveDesignerData(root, file);
            var xml = File.ReadAllText(file);
            var back = CmmHelper.GetDesignerData(file).Data.Apps.Single();

            // Saving sorts and cleans the in-memory objects too. After sorting, Tables[1] is B and
            // its Fields[1] is Z, whose "" Descr is now null. Likewise Lists[1] is L2 with Type
            // null.
            Assert.Null(app.Tables[1].Fields[1].Descr);
            Assert.Null(app.Lists[1].Type);
            // An empty NmrtType is not written as an element at all.
            Assert.DoesNotContain("<NmrtType", xml);
            Assert.Equal(new[] { "A", "B" }, back.Tables.Select(x => x.Name));
            Assert.Equal(new[] { "Y", "Z" }, back.Tables[1].Fields.Select(x => x.Name));
            Assert.Null(back.Tables[1].Fields[1].Descr);
            Assert.Equal("d", back.Tables[1].Fields[0].Descr);
            Assert.Equal(new[] { "V1", "V2" }, back.Views.Select(x => x.Name));
            Assert.Equal(new[] { "SELECT 1" }, back.Views[0].Query);
            Assert.Equal(new[] { "L1", "L2" }, back.Lists.Select(x => x.Name));
            Assert.Equal(new[] { "P1", "P2" }, back.Perms.Select(x => x.Name));
            Assert.Equal(new[] { "C1", "C2" }, back.Counters.Select(x => x.Name));
            Assert.Equal(new[] { "R1", "R2" }, back.Params.Select(x => x.Name));
        }
        finally
        {
            File.Delete(file);
        }
    }

    public class Sample
    {
        public long Big { get; set; }
        public double Rate { get; set; }
        public DayOfWeek Day { get; set; }
    }

    [Fact]
    public void SerializeXmlLocal_WritesLongDoubleAndEnumValues()
    {
        // 5000000000 is beyond the int range, so it checks the long value is written in full.
        // Enums are written by name.
        var xml = CmmHelper.SerializeXmlLocal(new Sample { Big = 5000000000, Rate = 0.5, Day = DayOfWeek.Friday });

        Assert.Contains("<Big>5000000000</Big>", xml);
        Assert.Contains("<Rate>0.5</Rate>", xml);
        Assert.Contains("<Day>Friday</Day>", xml);
    }
}

public class XLoggerConsoleTests
{
    /// <summary>
    /// Twenty rounds of DoEvents with a 10 ms sleep give queued cross-thread updates about 200 ms
    /// to reach the control.
    /// </summary>
    static void Pump() { for (var i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(10); } }

    [Fact]
    public void Messages_FromAnyThread_AppearInOrder_UntilCancelled()
    {
        using var host = new Form();
        var logger = new XLoggerConsole { Dock = DockStyle.Fill };
        host.Controls.Add(logger);
        var cts = new CancellationTokenSource();
        logger.SetCancelToken(cts.Token);
        // "first" is logged before the host form is shown and must still appear first.
        logger.Info("first");
        host.Show();

        var worker = new Thread(() => { for (var i = 0; i < 20; i++) logger.Info("w" + i); logger.Error("last"); });
        worker.Start();
        // Join ensures all worker messages are queued before the pump.
        worker.Join();
        Pump();
        cts.Cancel();
        // Once the token is cancelled, this warning must not appear.
        logger.Warn("after cancel");
        Pump();

        var console = (RichTextBox)typeof(XLoggerConsole).GetField("fld_console", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logger);
        var expected = new[] { "first" }.Concat(Enumerable.Range(0, 20).Select(i => "w" + i)).Concat(new[] { "last" });
        // Blank lines are ignored. The rest must match exactly, in the order logged.
        Assert.Equal(expected, console.Lines.Where(x => x != ""));
    }
}
