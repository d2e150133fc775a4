/*
 * Deploy form that inherits everything from the DeployDb1 form and changes only the deploy step,
 * which here runs DeployDbTask with the caller's cancellation token.
 */
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;

namespace lanvedor.dev.winbase.DeployDb2
{
    public class frmDeployDB : DeployDb1.frmDeployDB
    {
        public frmDeployDB(SettingsData.Product product, bool isSystem) : base(product, isSystem)
        {
        }

        protected override void RunDeploy(CancellationToken token, IXLogger2 logger, Root root, SettingsData.DbConn dbConn, bool dropColumns, Database mainDb)
        {
            new DeployDbTask(token).ProcessAll(logger, root, dbConn, dropColumns, mainDb);
        }
    }
}
