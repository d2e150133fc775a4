/*
 * Checks two process helpers using Linux tools. RunExternalProcess_Async runs a shell that prints
 * a line, sleeps four seconds and then prints a "Now listening on" line. The copier's web-started
 * flag must be off before that line, and the index file must be copied after it.
 * KillProcessAndChildren is given the id of a shell that has a background sleep child, and both
 * processes must end.
 */
using System.Diagnostics;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public class ProcessTests
{
    [Fact]
    public void RunExternalProcess_StartsCopierAtNowListeningOn()
    {
        string src = FileCopierTests.NewDir(), trg = FileCopierTests.NewDir();
        File.WriteAllText(Path.Combine(src, "index.html"), "x");
        var log = new CopierLog();
        var copier = new FileCopier_v1();
        copier.Start(log, src, trg);
        try
        {
            DevBuildFuncs.RunExternalProcess_Async(log, "sh", "-c \"echo starting; sleep 4; echo Now listening on: http://localhost:5000\"", src, copier);
            Assert.True(CopierLog.WaitFor(() => log.Lines.Contains("starting")));
            Assert.False(copier.IsWebStarted);
            Assert.True(CopierLog.WaitFor(() => File.Exists(Path.Combine(trg, "index.html"))));
            Assert.True(copier.IsWebStarted);
        }
        finally
        {
            copier.Stop();
        }
    }

    /// <summary>
    /// A pid whose /proc entry is missing throws an IOException and counts as dead, and so does a
    /// zombie.
    /// </summary>
    static bool Alive(int pid)
    {
        try
        {
            var stat = File.ReadAllText($"/proc/{pid}/stat");
            // The state letter follows the ") " that closes the command name. LastIndexOf is used
            // because the name itself may contain ')'. 'Z' marks a zombie.
            return stat[stat.LastIndexOf(')') + 2] != 'Z';
        }
        catch (IOException) { return false; }
    }

    [Fact]
    public void KillProcessAndChildren_EndsTheChildToo()
    {
        // The shell's first output line is the background child's pid ($!); the shell then sleeps
        // in the foreground.
        var p = Process.Start(new ProcessStartInfo("sh", "-c \"sleep 60 & echo $!; sleep 60\"") { UseShellExecute = false, RedirectStandardOutput = true });
        var child = int.Parse(p.StandardOutput.ReadLine());
        Assert.True(Alive(child));

        WinFuncs.KillProcessAndChildren(p.Id);

        Assert.True(p.WaitForExit(5000));
        Assert.True(CopierLog.WaitFor(() => !Alive(child), 5000));
    }
}
