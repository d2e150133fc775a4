/*
 * Static helpers for the designer's Windows Forms front end. Each Open_ method wraps one editing
 * control in a frmCtrlContainer and shows it modally. NewFieldGrid configures a grid of fields,
 * and the remaining tools copy objects, produce XML through LocalXmlSerializer, read the local
 * build version and fetch updater files over FTP. None of these members shares state. Each FTP
 * helper opens and disposes its own FtpClientWrapper01, and each dialog is disposed by its using
 * declaration once ShowDialog returns.
 */
using Galaxy.Core;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Index = lanvedor.dev.core.XmlModels.Index;
using View = lanvedor.dev.core.XmlModels.View;

namespace lanvedor.dev.winbase
{
    public static partial class CmmHelper
    {
        #region designer-forms

        /// <summary>
        /// Shows the index editor modally and blocks until it closes. The callback goes to
        /// DesDbTableIndex_Edit, which decides when to invoke it. The same wrap, show and dispose
        /// pattern repeats in every Open_ method below; only the control and the title change.
        /// </summary>
        public static void Open_EditIndex_T(Index index, Table item, Action action)
        {
            var ctrl = new DesDbTableIndex_Edit(index, item, action);
            using var form = new frmCtrlContainer(ctrl, "Edit Index");

            form.ShowDialog();
        }
        /// <summary>
        /// item and action default to null and are passed to DesDbCmmField_Edit as given.
        /// Open_EditField_V does the same with a View in place of a Table.
        /// </summary>
        public static void Open_EditField_T(Field field, Table item = null, Action action = null)
        {
            var ctrl = new DesDbCmmField_Edit(field, item, action);
            using var form = new frmCtrlContainer(ctrl, "Edit Field");

            form.ShowDialog();
        }
        public static void Open_EditField_V(Field field, View item = null, Action action = null)
        {
            var ctrl = new DesDbCmmField_Edit(field, item, action);
            using var form = new frmCtrlContainer(ctrl, "Edit Field");

            form.ShowDialog();
        }
        public static void Open_Table_EditForm(Table item, App app = null)
        {
            var ctrl = new DesDbTable_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit Model");

            form.ShowDialog();
        }
        public static void Open_View_EditForm(View item, App app = null)
        {
            var ctrl = new DesDbView_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit View");

            form.ShowDialog();
        }
        public static void Open_Table_MoveForm(Table item)
        {
            var ctrl = new DesDbTable_Move(item);
            using var form = new frmCtrlContainer(ctrl, "Move Table");

            form.ShowDialog();
        }
        public static void Open_Table_CopyForm(Table item)
        {
            var ctrl = new DesDbTable_Copy(item);
            using var form = new frmCtrlContainer(ctrl, "Copy Table");

            form.ShowDialog();
        }
        public static void Open_List_EditForm(ListHead item, App app = null)
        {
            var ctrl = new DesList_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit List");

            form.ShowDialog();
        }
        public static void Open_Perm_EditForm(Perm item, App app = null)
        {
            var ctrl = new DesPerm_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit Perm");

            form.ShowDialog();
        }
        public static void Open_Counter_EditForm(Counter item, App app = null)
        {
            var ctrl = new DesCounter_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit Counter");

            form.ShowDialog();
        }
        public static void Open_Param_EditForm(Param item, App app = null)
        {
            var ctrl = new DesParam_Edit(item, app);
            using var form = new frmCtrlContainer(ctrl, "Edit Param");

            form.ShowDialog();
        }
        /// <summary>
        /// Unlike the other editors, the second argument is the parent Data node rather than an
        /// App.
        /// </summary>
        public static void Open_Database_EditForm(Database item, Data parent = null)
        {
            var ctrl = new DesDb_Edit(item, parent);
            using var form = new frmCtrlContainer(ctrl, "Edit Database");

            form.ShowDialog();
        }

        /// <summary>
        /// Returns a MyGrid bound to the given panel and grid view, with six Field columns in
        /// display order and their widths in pixels. Search columns are registered on Name and
        /// Descr only.
        /// </summary>
        public static MyGrid<Field> NewFieldGrid(Panel panel, DataGridView gridView)
        {
            var grid = new MyGrid<Field>(panel, gridView);
            grid.AddColummn(x => x.Name, "Name", 180);
            grid.AddColummn(x => x.Type, "Type", 50);
            grid.AddColummn(x => x.KeyOrder, "KeyOrder", 70);
            grid.AddColummn(x => x.DbType, "DbType", 120);
            grid.AddColummn(x => x.DbLen, "DbLen", 60);
            grid.AddColummn(x => x.Descr, "Descr", 300);
            grid.AddSearchColumn(x => x.Name);
            grid.AddSearchColumn(x => x.Descr);
            return grid;
        }

        #endregion

        #region tools

        /// <summary>
        /// Copies the object by round-tripping it through Json.NET. The result is a new object
        /// graph that shares no references with obj1, but it holds only what Json.NET serializes,
        /// so any member it skips comes back at its default.
        /// </summary>
        public static T DublicateObject<T>(this T obj1) where T : new()
        {
            var str = JsonConvert.SerializeObject(obj1);
            var obj2 = JsonConvert.DeserializeObject<T>(str);
            return obj2;
        }

        #endregion

        #region new serialize methods

        /// <summary>
        /// Gives callers the tab-indented XML of LocalXmlSerializer, which leaves out default
        /// values. SaveDesignerData uses it to build the text it writes.
        /// </summary>
        public static string SerializeXmlLocal(object obj)
        {
            var xml = new LocalXmlSerializer().Serialize(obj);
            return xml;
        }

        #endregion

        #region app version
        /// <summary>
        /// Builds a display version from BuildInfo.txt in the entry assembly's folder, and returns
        /// the fixed string v0.0 when that file is missing. The trimmed content is split on spaces.
        /// The token at position 1 (as XGetAt counts) has its slashes turned into dots. The token
        /// at position 2 is split on commas and its piece at position 1 is kept. The two results
        /// are joined with a space.
        /// </summary>
        public static string GetAppVersion()
        {
            var folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var filePath = Path.Combine(folder, "BuildInfo.txt");
            if (!File.Exists(filePath)) return "v0.0";

            var content = File.ReadAllText(filePath).XTrim();
            var x1 = content.XSplit(" ").XGetAt(1);
            var x2 = content.XSplit(" ").XGetAt(2).XSplit(",").XGetAt(1);

            var ret = x1.Replace("/", ".") + " " + x2;
            return ret;
        }
        #endregion

        #region new update update functions via ftp

        /// <summary>
        /// Downloads the updater archive into a new GUID-named folder under the system temp path,
        /// extracts it into a LanvedorUpdater subfolder and returns that subfolder's path. Because
        /// the parent folder is unique, ZipFile.ExtractToDirectory never meets files from an
        /// earlier run; that call refuses to overwrite existing files.
        /// </summary>
        public static string Download_LanvedorUpdater()
        {
            var tempPath = Path.Combine(Path.GetTempPath(), "_lanvedor_" + System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(tempPath);

            var folder = Path.Combine(tempPath, "LanvedorUpdater");

            using (var ftpClient = new FtpClientWrapper01(
                "files.example",
                21,
                "ftp_user",
                "FTP_PASSWORD"))
            {
                // download zip file
                var zipfile = ftpClient.DownloadFile("/ftp_user/websites/main/wwwroot/files/LanvedorUpdater.zip");

                // extract zip file in folder
                ZipFile.ExtractToDirectory(zipfile, folder);
            }

            return folder;
        }

        /// <summary>
        /// Downloads the version text file and returns its whole content exactly as read, with no
        /// trimming or parsing.
        /// </summary>
        public static string GetLatestVersionNr()
        {
            using (var ftpClient = new FtpClientWrapper01(
                "files.example",
                21,
                "ftp_user",
                "FTP_PASSWORD"))
            {
                var filepath = ftpClient.DownloadFile("/ftp_user/websites/main/wwwroot/files/LanvedorDevTools_ver.txt");
                var content = File.ReadAllText(filepath);
                return content;
            }
        }

        #endregion
    }
}
