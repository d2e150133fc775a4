// PLACEHOLDER (issue 6 helper replaces)
namespace lanvedor.dev.winbase.DeployDb2
{
    public class frmDeployDB : DeployDb1.frmDeployDB { public frmDeployDB(SettingsData.Product p, bool s) : base(p, s) { } }
}
