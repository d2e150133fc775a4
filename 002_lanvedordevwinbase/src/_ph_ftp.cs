// PLACEHOLDER (issue 8 helper replaces)
namespace lanvedor.dev.winbase
{
    public class FtpClientWrapper01 : IDisposable
    {
        public FtpClientWrapper01(string host, int port, string user, string password) { }
        public string DownloadFile(string remotePath) => null;
        public void Dispose() { }
    }
}
