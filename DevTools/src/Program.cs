/*
 * Starts the desktop application by initializing configuration, routing unhandled UI-thread
 * exceptions to an alert, storing the homeFolder command-line value in CmmHelper, and then running
 * the main form.
 */
using Galaxy.Core;
using lanvedor.dev.winbase;

namespace DevTools;

public static class Program
{
    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        ApplicationConfiguration.Initialize();
        Application.ThreadException += Application_ThreadException;

        var command_params = new CommandLineParser(args);
        // Set before the main form is created; if no homeFolder parameter is given, FirstOrDefault
        // leaves it at its default.
        CmmHelper.HomeFolderPrm = command_params.Params.Where(x => x.Name.EQ("homeFolder")).Select(x => x.Value).FirstOrDefault();

        frmDevToolsMainForm f = new();
        Application.Run(f);
    }

    private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
        if (e.Exception != null) {
            var msg = CoreFuncs.GetErrorText(e.Exception);
            CmmHelper.Alert(msg);
        }
    }
}
