/*
 * Lets a user deploy a product's SYS and/or APP database modules to a saved server connection. The
 * work runs on a background thread, and progress goes to an embedded log console. The constructor
 * only stores the product and the mode, so init_form must be called next. It loads user settings,
 * builds the SYS and APP XML handlers, fills the MainDb and DbConn fields and hands ctsLogger's
 * token to the logger. Start validates the inputs and launches the thread, Stop cancels it through
 * ctsOper, and closing is refused while that thread is alive.
 */
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using Galaxy.Core;

namespace lanvedor.dev.winbase.DeployDb1
{
    public partial class frmDeployDB : Form
    {
        #region DataFeild

        /// <summary>
        /// Created in init_form and given to the logger console; it is cancelled only when the form
        /// is actually allowed to close.
        /// </summary>
        private CancellationTokenSource? ctsLogger;
        /// <summary>
        /// Replaced on every start; its token goes to each RunDeploy call of that run.
        /// </summary>
        private CancellationTokenSource? ctsOper;

        public SettingsData userSettings;

        private Thread? operThread;
        private SettingsData.Product product;
        private XmlDataHandler xmlHandlerSys;
        private XmlDataHandler xmlHandlerApp;
        /// <summary>
        /// Decides only which deploy checkbox starts checked; the user may change both afterwards.
        /// </summary>
        private bool isSystem;

        #endregion

        #region Constructor and Validation

        public frmDeployDB(SettingsData.Product product, bool isSystem)
        {
            InitializeComponent();
            this.product = product;
            this.isSystem = isSystem;
        }

        public frmDeployDB init_form()
        {
            ctsLogger = new CancellationTokenSource();
            logger.SetCancelToken(ctsLogger.Token);

            if (isSystem)
            {
                fld_deploy_sys.Checked = true;
            }
            else
            {
                fld_deploy_apps.Checked = true;
            }

            userSettings = SettingsFuncs.GetUserSettingsData();

            xmlHandlerApp = new XmlDataHandler(product, false);
            xmlHandlerSys = new XmlDataHandler(product, true);

            // Takes the first database flagged as main in the APP XML. If none is flagged, the
            // field ends up empty and do_oper_start refuses to run.
            fld_maindb.Text = xmlHandlerApp.Root.Data.Databases.Where(x => x.IsMainDb).Select(x => x.DbName).FirstOrDefault();

            // The connection choices are the server names of the saved user DbConns.
            CmmHelper.SetSelection(fld_dbconn, () => userSettings.DbConns.Select(x => x.Server).ToList());

            return this;
        }

        #endregion

        #region OperationMethods

        private void btn_deploy_db_Click(object sender, EventArgs e)
        {
            do_oper_start();
        }

        private void btn_stop_Click(object sender, EventArgs e)
        {
            do_oper_stop();
        }

        /// <summary>
        /// 1. First validate the inputs.
        /// 2. Initialize the Operation Cancellation.
        /// 3. Start the job in the background.
        /// 4. ctsOper is created before the job starts and is accessed to stop in the foreground operation.
        /// </summary>
        private void do_oper_start()
        {
            if (fld_maindb.Text.IsInitial())
            {
                MessageBox.Show("MainDb can not be empty!");
                return;
            }

            if (fld_dbconn.Text.IsInitial())
            {
                MessageBox.Show("DbConn can not be empty!");
                return;
            }
            
            // The typed text must equal a saved Server exactly to match; with no match dbConn is
            // null.
            var dbConn = userSettings.DbConns.Where(x => x.Server == fld_dbconn.Text).FirstOrDefault();
            var mainDb = xmlHandlerApp.Root.Data.Databases.Where(x=>x.IsMainDb).FirstOrDefault();

            if(mainDb     == null)
            {
                MessageBox.Show("MainDb could not be found. Please set main db.");
                return;
            }    

            // The buttons switch before the thread starts, so Start cannot be clicked twice for
            // overlapping runs.
            btn_deploy.Enabled = false;
            btn_stop.Enabled = true;
            ctsOper = new CancellationTokenSource();

            operThread = new Thread(() =>
            {
                try
                {
                    logger.Info("job started...");

                    logger.Info("version = " + product.GetVersion());

                    // When both boxes are checked, SYS runs before APP with the same token,
                    // connection, drop-columns flag and main database.
                    if(fld_deploy_sys.Checked)
                    {
                        logger.Info("Deploying SYS modules...");
                        RunDeploy(ctsOper.Token, logger, xmlHandlerSys.Root, dbConn, fld_drop_columns.Checked, mainDb);
                    }


                    if (fld_deploy_apps.Checked)
                    {
                        logger.Info("Deploying APP modules...");
                        RunDeploy(ctsOper.Token, logger, xmlHandlerApp.Root,dbConn,  fld_drop_columns.Checked, mainDb);
                    }

                    logger.Info("job finished...");
                }
                catch (OperationCanceledException)
                {
                    logger.Warn("Operation stopped!");
                }
                catch (Exception ex)
                {
                    var errText = ex.GetErrorText();
                    CmmHelper.Alert(errText);
                }
                // Invoke moves the button reset onto the UI thread. It runs after success,
                // cancellation or an error, because both catch blocks fall through to it.
                Invoke(() =>
                {
                    btn_deploy.Enabled = true;
                    btn_stop.Enabled = false;
                });
            });

            operThread.Start();
        }


        private void do_oper_stop()
        {
            //ctsOper will only work when the job is running.
            ctsOper?.Cancel();
            // Start comes back only when the worker thread reaches its Invoke, not here.
            btn_stop.Enabled = false;
        }

        /// <summary>
        /// Derived forms can override this step. The default builds a new DeployDbTask bound to the
        /// token on every call.
        /// </summary>
        protected virtual void RunDeploy(CancellationToken token, IXLogger2 logger, Root root, SettingsData.DbConn dbConn, bool dropColumns, Database mainDb)
        {
            new DeployDbTask(token).ProcessAll(logger, root, dbConn, dropColumns, mainDb);
        }

        #endregion

        #region Events
        private void btn_clear_Click(object sender, EventArgs e)
        {
            logger.ClearConsole();
        }


        ///When the main window is closed, ctsLogger is cancelled.
        private void frmDeployDB_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When closing is refused, ctsLogger stays active so the running job can keep logging.
            if (operThread?.IsAlive is true)
            {
                MessageBox.Show("You need to stop the operation before closing!");
                e.Cancel = true;
                return;
            }

            ctsLogger?.Cancel();
        }


        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }


        #endregion


    }
}
