// PLACEHOLDER (helpers replace)
using lanvedor.dev.core;
namespace lanvedor.dev.winbase
{
    public class FtpClientWrapper01 : IDisposable
    {
        public FtpClientWrapper01(string host, int port, string user, string password) { }
        public string DownloadFile(string remotePath) => null;
        public void Dispose() { }
    }
    public class frmSettings : Form { public void Init() { } }
}
namespace lanvedor.dev.winbase.DeployDb2
{
    public class frmDeployDB : DeployDb1.frmDeployDB { public frmDeployDB(SettingsData.Product p, bool s) : base(p, s) { } }
}
