/*
 * Checks that both file copier versions copy only certain files from a temporary source tree to a
 * temporary target, and only after the web server is flagged as started. CopierLog puts every
 * logged line into a thread-safe queue, so the copier's background work can be checked from the
 * test thread, and its WaitFor polls a condition until a deadline. Sync builds the source tree and
 * starts the copier. It asserts that nothing is copied before SetWebStarted(true), then waits for
 * the expected count, stops the copier and returns the target's relative paths.
 */
using System.Collections.Concurrent;
using lanvedor.dev.core;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public class CopierLog : IXLogger2
{
    public readonly ConcurrentQueue<string> Lines = new();
    public void Error(string msg) => Lines.Enqueue(msg);
    public void Info(string msg) => Lines.Enqueue(msg);
    public void Info(string msg, Color color) => Lines.Enqueue(msg);
    public void Warn(string msg) => Lines.Enqueue(msg);

    /// <summary>
    /// Polls cond every 100 ms until it holds or ms have passed, then evaluates it once more so
    /// that a condition turning true at the deadline still counts.
    /// </summary>
    public static bool WaitFor(Func<bool> cond, int ms = 15000)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (!cond() && DateTime.Now < end) Thread.Sleep(100);
        return cond();
    }
}

public class FileCopierTests
{
    public static string NewDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fc_" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// root.Length + 1 also drops the separator after root, and backslashes become '/', so the
    /// sorted result compares the same on either platform.
    /// </summary>
    public static List<string> Files(string root) => Directory.GetFiles(root, "*", SearchOption.AllDirectories)
        .Select(x => x.Substring(root.Length + 1).Replace('\\', '/')).OrderBy(x => x).ToList();

    static List<string> Sync(IFileCopier copier, string[] srcFiles, int expected)
    {
        string src = NewDir(), trg = NewDir();
        foreach (var f in srcFiles)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(src, f)));
            // Each file's content is its own relative path.
            File.WriteAllText(Path.Combine(src, f), f);
        }
        var log = new CopierLog();
        copier.Start(log, src, trg);
        // Gives the copier time to copy if it ignored the web-started flag, so the empty check
        // below means something.
        Thread.Sleep(1200);
        Assert.Empty(Files(trg));

        copier.SetWebStarted(true);
        Assert.True(CopierLog.WaitFor(() => Files(trg).Count == expected));
        // The extra wait lets any surplus copies show up before the final count of "File Synced"
        // lines.
        Thread.Sleep(1200);
        copier.Stop();
        Assert.True(CopierLog.WaitFor(() => log.Lines.Contains("FileCopier stopped!")));
        Assert.Equal(expected, log.Lines.Count(x => x.StartsWith("File Synced")));
        return Files(trg);
    }

    [Fact]
    public void V1_CopiesStaticFilesOfTheWholeSource_A0PrefixDropped()
    {
        var copied = Sync(new FileCopier_v1(),
            new[] { "a0/css/x.css", "index.html", "img/a.png", "img/b.PNG", "node_modules/m.js", "b.cache", "c.txt" }, 3);
        Assert.Equal(new[] { "css/x.css", "img/a.png", "index.html" }, copied);
    }

    [Fact]
    public void V2_CopiesOnlyA0AndApps_ToTargetRoot()
    {
        var copied = Sync(new FileCopier_v2(),
            new[] { "a0/css/x.css", "a0/q.cache", "apps/app1/y.js", "apps/node_modules/z.js", "index.html" }, 2);
        Assert.Equal(new[] { "app1/y.js", "css/x.css" }, copied);
    }
}
