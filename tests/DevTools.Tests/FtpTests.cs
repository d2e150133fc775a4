/*
 * Runs a local FTP server from Python's pyftpdlib over a temporary root that holds a version file
 * and an updater zip. IClassFixture shares that one server across both tests. The tests check that
 * CmmHelper reads the latest version number and unpacks the updater, and that a missing remote
 * file surfaces as a WebException carrying the FTP status. Dispose kills the server and deletes
 * its root when the class is done.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using lanvedor.dev.winbase;

namespace DevTools.Tests;

public sealed class FtpServerFixture : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "devtools_ftp_" + Guid.NewGuid().ToString("N"));
    private readonly Process server;

    public FtpServerFixture()
    {
        // The folder layout under Root matches the remote path the client requests,
        // /ftp_user/websites/main/wwwroot/files/.
        var files = Directory.CreateDirectory(Path.Combine(Root, "ftp_user/websites/main/wwwroot/files")).FullName;
        File.WriteAllText(Path.Combine(files, "LanvedorDevTools_ver.txt"), "2.7.1");
        using (var zip = ZipFile.Open(Path.Combine(files, "LanvedorUpdater.zip"), ZipArchiveMode.Create))
        using (var w = new StreamWriter(zip.CreateEntry("LanvedorUpdater.exe").Open()))
            w.Write("updater");

        server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            $"-m pyftpdlib -i 127.0.0.1 -p 21 -u ftp_user -P FTP_PASSWORD -d \"{Root}\"") { UseShellExecute = false });
        // Tries to connect about 50 times at 100 ms intervals. Once i reaches 50 the filter no
        // longer catches, so the constructor throws if the server never starts listening.
        for (var i = 0; ; i++)
        {
            try { using (new TcpClient("127.0.0.1", 21)) return; }
            catch (SocketException) when (i < 50) { Thread.Sleep(100); }
        }
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
        Directory.Delete(Root, true);
    }
}

public class FtpTests : IClassFixture<FtpServerFixture>
{
    [Fact]
    public void LatestVersionNr_AndUpdater_AreFetchedFromFilesServer()
    {
        Assert.Equal("2.7.1", CmmHelper.GetLatestVersionNr());

        var folder = CmmHelper.Download_LanvedorUpdater();
        Assert.Equal("updater", File.ReadAllText(Path.Combine(folder, "LanvedorUpdater.exe")));
        // Removes the parent of the returned folder as well, so the download leaves nothing
        // behind.
        Directory.Delete(Path.GetDirectoryName(folder), true);
    }

    [Fact]
    public void MissingRemoteFile_FailsWithTheFtpError()
    {
        using var ftp = new FtpClientWrapper01("files.example", 21, "ftp_user", "FTP_PASSWORD");
        var ex = Assert.Throws<WebException>(() => ftp.DownloadFile("/ftp_user/websites/main/wwwroot/files/missing.zip"));
        // The FTP reply code is read from the response attached to the exception.
        Assert.Equal(FtpStatusCode.ActionNotTakenFileUnavailable, ((FtpWebResponse)ex.Response).StatusCode);
    }
}
