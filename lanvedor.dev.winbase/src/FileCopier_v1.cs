/*
 * Polls a source folder every 500 ms on a background task and copies selected web asset files into
 * a target folder. Copying happens only once SetWebStarted(true) has been called. Start stores the
 * folders and launches the loop, and Stop or any later Start ends it. A file is copied when it is
 * missing from the target or its last-write time differs from the source.
 */
using lanvedor.dev.core;

namespace lanvedor.dev.winbase
{
    public class FileCopier_v1 : IFileCopier
    {
        /// <summary>
        /// Extensions are compared, dot included, with exact case, so a file named "logo.PNG" is
        /// skipped.
        /// </summary>
        string[] _inclExtentions = new[] { ".html", ".css", ".js", ".woff", ".png", ".ttf", ".gif", ".jpg" };
        string[] _exclExtentions = new[] { ".cache" };
        /// <summary>
        /// Excluded folder names are matched case-insensitively as substrings of the whole path.
        /// </summary>
        string[] _exclFolders = new[] { "node_modules" };

        IXLogger2 _logger;
        string _srcFolder;
        string _trgFolder;
        /// <summary>
        /// Start resets this flag to false, and the polling loop reads it on every pass.
        /// </summary>
        public bool IsWebStarted;

        public void SetWebStarted(bool value)
        {
            _logger.Info("WEB STARTED set true!");
            IsWebStarted = value;
        }

        private bool _stop_request;
        /// <summary>
        /// Counts calls to Start. Each loop captures its own number and exits once a newer Start
        /// raises it, so only the latest loop keeps copying.
        /// </summary>
        private int _run;
        public void Start(IXLogger2 logger, string srcFolder, string trgFolder)
        {
            // Clearing the flag lets the copier be restarted after Stop.
            _stop_request = false;
            // For example, the first Start gets run 1 and a second Start gets run 2; loop 1 then
            // sees 1 != 2 and exits on its next check.
            var run = ++_run;
            IsWebStarted = false;
            _logger = logger;
            _srcFolder = srcFolder;
            _trgFolder = trgFolder;

            Task.Run(() =>
            {
                _logger.Info("FileCopier-v1 started!");
                _logger.Info("Source Folder : " + _srcFolder);
                _logger.Info("Target Folder : " + _trgFolder);
                while (true)
                {
                    if (_stop_request || run != _run)
                    {
                        _logger.Info("FileCopier stopped!");
                        break;
                    }
                    if (IsWebStarted)
                    {
                        _doOperation();
                    }
                    Thread.Sleep(500);
                }

            });
        }

        void _doOperation()
        {
            try
            {
                // Every pass rescans the whole source tree.
                var files = new DirectoryInfo(_srcFolder).GetFiles("*.*", SearchOption.AllDirectories).ToList();
                foreach (var srcFileInfo in files)
                {
                    if (_exclExtentions.Contains(srcFileInfo.Extension))
                    {
                        continue;
                    }

                    if (_exclFolders.Where(x => srcFileInfo.FullName.IndexOf(x, StringComparison.InvariantCultureIgnoreCase) >= 0).Any())
                    {
                        continue;
                    }

                    if (!_inclExtentions.Contains(srcFileInfo.Extension))
                    {
                        continue;
                    }

                    // Cuts off the source folder and one separator to get the relative path: with
                    // source C:\site, the file C:\site\css\a.css becomes css\a.css. _srcFolder is
                    // expected to have no trailing separator.
                    var from_fileName = srcFileInfo.FullName.Substring(_srcFolder.Length + 1, srcFileInfo.FullName.Length - _srcFolder.Length - 1);
                    if (from_fileName.StartsWith("a0" + Path.DirectorySeparatorChar))
                        from_fileName = from_fileName.Substring(3);
                    var trgFile = Path.Combine(_trgFolder, from_fileName);
                    var trgFileInfo = new FileInfo(trgFile);
                    // Only timestamps are compared. On Windows, File.Copy keeps the source's
                    // last-write time, so a copied file matches on the next pass and is not copied
                    // again.
                    if (trgFileInfo == null || !trgFileInfo.Exists || trgFileInfo.LastWriteTime != srcFileInfo.LastWriteTime)
                    {
                        var destFileDir = Path.GetDirectoryName(trgFileInfo.FullName);
                        if (!Directory.Exists(destFileDir))
                            Directory.CreateDirectory(destFileDir);
                        File.Copy(srcFileInfo.FullName, trgFileInfo.FullName, true);
                        _logger.Info($"File Synced /SRC: {srcFileInfo.FullName} /TRG: {trgFileInfo.FullName}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the current pass; the next pass retries after the 500 ms
                // pause.
                _logger.Error(ex.Message);
            }


        }

        public void Stop()
        {
            // The loop sees this flag at its next check, which comes after the current pass and
            // its sleep.
            _stop_request = true;
        }
    }
}
