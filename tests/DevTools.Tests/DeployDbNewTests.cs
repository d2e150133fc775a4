using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public class DeployDbNewTests
{
    private class Log : IXLogger2
    {
        public readonly List<string> Lines = new();
        public void Error(string msg) => Lines.Add(msg);
        public void Info(string msg) => Lines.Add(msg);
        public void Info(string msg, Color color) => Lines.Add(msg);
        public void Warn(string msg) => Lines.Add(msg);
    }

    private class Form2 : lanvedor.dev.winbase.DeployDb2.frmDeployDB
    {
        public Form2() : base(new SettingsData.Product(), false) { }
        public void Run(IXLogger2 log) => RunDeploy(CancellationToken.None, log, new Root(), null, false, new Database { DbName = "main" });
    }

    [Fact]
    public void DeployDbNewForm_RunsDeployDb2Task()
    {
        var log = new Log();
        using (var frm = new Form2())
            Record.Exception(() => frm.Run(log));
        // Only DeployDb2.DeployDbTask logs before it first connects (the null DbConn stops it there).
        Assert.Equal(new[] { "Processing databases...", "Processing DB-main" }, log.Lines);
    }
}
