/*
 * Mirrors web asset files from a source tree into a target folder, polling twice a second on a
 * background task. Start records the folders and launches the loop, which copies nothing until
 * SetWebStarted(true) is called, and ends after Stop or a later Start. Each pass scans the "a0"
 * and "apps" subfolders, filters files by extension and folder, and copies any that are missing in
 * the target or whose last-write time differs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using lanvedor.dev.core;

namespace lanvedor.dev.winbase;

public class FileCopier_v2:IFileCopier {
    private IXLogger2 _logger;

    string[] _inclExtentions=new string[] {".html", ".css", ".js", ".woff", ".png", ".ttf", ".gif", ".jpg"};
    string[] _exclExtentions = new string[] {".cache"};
    string[] _exclFolders = new string[] { "node_modules" };

    private string _srcFolder;
    private string _trgFolder;
    private bool _stop_request;
    private int _run;
    public bool IsWebStarted;
    public void SetWebStarted(bool value) {
        _logger.Info("WEB STARTED set true!");
        IsWebStarted = value;
    }
    public void Start(IXLogger2 logger,  string srcFolder, string trgFolder) {
        _stop_request = false;
        // Each Start takes a new run number, so a loop from an earlier Start sees run != _run and
        // exits, leaving one active loop.
        var run = ++_run;
        // Copying waits for SetWebStarted(true) after every Start.
        IsWebStarted = false;

        _logger = logger;
        _srcFolder = srcFolder;
        _trgFolder = trgFolder;

        Task.Run(() => {
            _logger.Info("FileCopier-v2 started!");
            _logger.Info("Source Folder : " + _srcFolder);
            _logger.Info("Target Folder : " + _trgFolder);

            while (true) {
                if (_stop_request || run != _run) {
                    _logger.Info("FileCopier stopped!");
                        
                    return;
                }

                if (IsWebStarted) {
                    _doOperation();
                }

                Thread.Sleep(500);
            }
        });

    }
    void _doOperation() {
        try {
            var container_dirs = new string[] { "a0", "apps" };

            foreach (var dir in container_dirs) {
                var theDir = Path.Combine(_srcFolder, dir);
                var files = new DirectoryInfo(theDir).GetFiles("*.*", SearchOption.AllDirectories).ToList();

                foreach (var srcFileInfo in files) {
                    // Extension checks use exact string matching, so ".PNG" does not match ".png".
                    if (_exclExtentions.Contains(srcFileInfo.Extension)) continue;

                    // Matches the folder name anywhere in the full path, ignoring case, so
                    // "Node_Modules" in a parent folder also excludes the file.
                    var exclFolders = _exclFolders.Where(x => srcFileInfo.FullName.IndexOf(x,StringComparison.InvariantCultureIgnoreCase) >= 0);
                    if(exclFolders.Any()) continue;

                    if (!_inclExtentions.Contains(srcFileInfo.Extension)) continue;


                    // Strips the container folder and its separator, so src/apps/x/y.js maps to
                    // trg/x/y.js and both containers share one target root.
                    string filePath = srcFileInfo.FullName.Substring(theDir.Length + 1);
                    string trgFileName = Path.Combine(_trgFolder, filePath);
                    var trgFileInfo = new FileInfo(trgFileName);

                    if (!(trgFileInfo != null && trgFileInfo.Exists) || trgFileInfo.LastWriteTime != srcFileInfo.LastWriteTime) {
                        var trgPath = Path.GetDirectoryName(trgFileInfo.FullName);
                        if (!Directory.Exists(trgPath)) Directory.CreateDirectory(trgPath);

                        File.Copy(srcFileInfo.FullName, trgFileInfo.FullName, true);
                        _logger.Info($"File Synced /SRC: {srcFileInfo.FullName} /TRG: {trgFileInfo.FullName}");
                    }
                }
            }
        }
        catch (Exception ex) {
            // Any failure ends the whole pass; the next pass 500 ms later starts the scan again.
            _logger.Error(ex.Message);
        }
    }
    public void Stop() {
        // The loop sees this only at its next check, up to 500 ms later or after a running pass
        // ends.
        _stop_request = true;
    }

}
