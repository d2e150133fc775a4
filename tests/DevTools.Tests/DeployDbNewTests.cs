/*
 * Checks that the newer deploy form hands RunDeploy to the DeployDb2 task. Form2 calls the
 * protected method with an empty design, no connection and one database "main". The test ignores
 * the resulting exception and compares only the two lines logged before it.
 */
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public class DeployDbNewTests
{
    private class Form2 : lanvedor.dev.winbase.DeployDb2.frmDeployDB
    {
        public Form2() : base(new SettingsData.Product(), false) { }
        public void Run(IXLogger2 log) => RunDeploy(CancellationToken.None, log, new Root(), null, false, new Database { DbName = "main" });
    }

    [Fact]
    public void DeployDbNewForm_RunsDeployDb2Task()
    {
        var log = new CopierLog();
        using (var frm = new Form2())
            Record.Exception(() => frm.Run(log));
        // Only DeployDb2.DeployDbTask logs before it first connects (the null DbConn stops it there).
        Assert.Equal(new[] { "Processing databases...", "Processing DB-main" }, log.Lines);
    }
}
