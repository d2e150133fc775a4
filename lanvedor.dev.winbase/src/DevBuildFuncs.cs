/*
 * Runs an external program with no window and returns its process id at once, without waiting for
 * it to exit. Its standard output lines go to the logger as info and its error lines as errors.
 * When a file copier is passed in, any output line containing "Now listening on" switches that
 * copier into copying mode.
 */
using System.Diagnostics;
using lanvedor.dev.core;
using Galaxy.Core;

namespace lanvedor.dev.winbase
{
    public static class DevBuildFuncs
    {
        public static int RunExternalProcess_Async(IXLogger2 logger, string fileName,
            string arguments = "",
            string workfolder = "",
            IFileCopier _fileCopier = null)
        {

            // When IsInitial holds for workfolder, the program runs in its own folder; for
            // example, C:\tools\app.exe runs in C:\tools.
            if (workfolder.IsInitial()) workfolder = Path.GetDirectoryName(fileName);
            logger.Info("Running " + fileName);
            logger.Info("Arguments " + arguments);


            var p = new Process();
            p.StartInfo.FileName = fileName;
            p.StartInfo.Arguments = arguments;
            p.StartInfo.WorkingDirectory = workfolder;
            p.StartInfo.CreateNoWindow = true;
            // Process can only redirect the output streams when UseShellExecute is false.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            // The Exited event is raised only when EnableRaisingEvents is true.
            p.EnableRaisingEvents = true;
            p.Exited += (sender, e) =>
            {
                logger.Info("Process_Exited");
                // Process has exited
            };
            p.OutputDataReceived += (sender, e) =>
            {
                // A null Data value marks the end of the stream, so it is neither logged nor
                // matched.
                if (e.Data != null)
                {
                    logger.Info(e.Data);
                    if (_fileCopier != null
                        && e.Data.Contains("Now listening on"))
                    {
                        _fileCopier.SetWebStarted(true);
                    }
                }
            };
            p.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data != null)
                {
                    logger.Error(e.Data);
                }
            };
            p.Start();
            // The handlers fire only after these calls, which must come after Start.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            // The Process object is not kept, so the caller has only the id to work with.
            return p.Id;
        }
    }
}
