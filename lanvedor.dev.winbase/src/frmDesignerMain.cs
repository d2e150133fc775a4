/*
 * Runs the main designer window: a tree on the left lists databases and apps, each app with its
 * tables, views, lists, permissions, counters and params, and selecting a node shows a control for
 * that item in the right-hand panel. The form keeps no model of its own; init_form places the
 * form, the loaded design data and the main connection string in static CmmHelper members, and
 * item nodes carry objects from that shared data in their Tag. Context menus and the Delete key
 * change the in-memory data and then rebuild the whole tree. Saving, deploying and code export
 * work against the stored file, and unsaved edits are detected by loading the file again and
 * comparing serialized XML.
 */
using Galaxy.Core;
using Galaxy.Orm;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using Table = lanvedor.dev.core.XmlModels.Table;
using View = lanvedor.dev.core.XmlModels.View;
using lanvedor.dev.winbase.CodeGenerator;
using lanvedor.dev.winbase.DeployDb1;


namespace lanvedor.dev.winbase
{
    public partial class frmDesignerMain : Form
    {
        /// <summary>
        /// Passed on, together with product, to every XmlDataHandler and deploy form, so the data
        /// reloaded for comparison comes from the same source as the live copy.
        /// </summary>
        bool isSystem;
        SettingsData.Product product;
        /// <summary>
        /// Marks which group folder a node is, so add_new_node can give it the matching "Add New
        /// ..." menu.
        /// </summary>
        public enum FolderTypes { Table, View, List, Perm, Counter, Param }
        /// <summary>
        /// Each name becomes an image key by turning underscores into hyphens and adding ".png", so
        /// a member only gets an icon if that key was set in imageList1.
        /// </summary>
        public enum LocalIcons { icons8_cube_18, icons8_data_sheet_18, icons8_data_sheet_18_purple, icons8_database_18_black, icons8_database_18, icons8_folder_18, icons8_access_18, icons8_counter_18, icons8_form_18, icons8_list_18 };

        /// <summary>
        /// Tag for the group folders under an app; ParObj holds the owning App, which the "Add New"
        /// actions pass on as the parent.
        /// </summary>
        public class FolderData
        {
            public object ParObj;
            public FolderTypes Type;
        }


        /// <summary>
        /// Only stores the arguments and sets up the window; no data is loaded until init_form is
        /// called.
        /// </summary>
        public frmDesignerMain(SettingsData.Product item, bool isSystem)
        {
            this.InitializeComponent();

            this.isSystem = isSystem;
            this.product = item;

            var xspliter = new XSplitterHandler(splitContainer1, 300);

            // The DeployDbNew button stays visible only when this toggler check passes.
            if (!CmmHelper.CheckToggler("debug_devtools_developer.toggler"))
            {
                btn_deploy_db2.Visible = false;
            }
        }
        /// <summary>
        /// Order matters: XmlData must be set before _refresh, because _build_tree reads
        /// CmmHelper.XmlData. Returns the form itself so creation and initialisation can be
        /// chained.
        /// </summary>
        public frmDesignerMain init_form()
        {
            CmmHelper.DesForm = this;
            CmmHelper.XmlData = new XmlDataHandler(product, isSystem);
            CmmHelper.MainConnStr = _get_main_connstr(product);

            _refresh();
            return this;
        }

        /// <summary>
        /// Drops the last backslash-separated segment of the webroot folder and looks for the
        /// settings file in the parent folder, e.g. "C:\site\web" gives
        /// "C:\site\appsettings\WebAppSettings.xml"; the connection string is read from there.
        /// </summary>
        string _get_main_connstr(SettingsData.Product item)
        {
            var appPath = item.WebrootFolder.XSplit("\\");
            var mainPath = appPath.Take(appPath.Length - 1).XJoin("\\");
            var appsettingsPath = Path.Combine(mainPath, "appsettings", "WebAppSettings.xml");
            var appsettingsData = CoreFuncs.GetAppSettingsData(appsettingsPath);
            return appsettingsData.lanvedor_connstr;
        }

        /// <summary>
        /// Rebuilds every node from the current in-memory data, so the previous expansion and
        /// selection are lost on each call; the right-hand panel is not touched.
        /// </summary>
        private void _build_tree()
        {
            this.treeView1.Nodes.Clear();

            // The "Databases" folder has a null tag, so it gets no context menu and selecting it
            // shows the empty control.
            var cube = this.add_new_node(treeView1.Nodes, "Databases", LocalIcons.icons8_folder_18, null);
            foreach (var item in CmmHelper.XmlData.Root.Data.Databases)
            {
                var anode = this.add_new_node(cube.Nodes, item.DbName, LocalIcons.icons8_database_18, item);
            }

            // Apps are listed by AppId, and within each app every group is sorted by Name, so the
            // display order does not follow the order stored in the data.
            var apps = CmmHelper.XmlData.Root.Data.Apps.OrderBy(x => x.AppId).ToList();
            foreach (var appItem in apps)
            {
                // The app node's Tag is the App itself, which treeView1_KeyDown relies on to
                // delete it.
                var anode = this.add_new_node(treeView1.Nodes, $"{appItem.AppId}-{appItem.Name} ({appItem.DbName})", LocalIcons.icons8_folder_18, appItem);

                var tables_node = this.add_new_node(anode.Nodes, "Tables", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.Table, ParObj = appItem });
                foreach (var tableItem in appItem.Tables.OrderBy(x => x.Name).ToList())
                {
                    // The database is shown only when it differs from the app's, e.g. app database
                    // "main" and table "Orders" in "archive" give "Orders (archive)", while a
                    // table in "main" shows as just "Orders".
                    var label = tableItem.DbName == appItem.DbName ? tableItem.Name : $"{tableItem.Name} ({tableItem.DbName})";
                    var child1 = this.add_new_node(tables_node.Nodes, label, LocalIcons.icons8_data_sheet_18, tableItem);
                }

                var views_node = this.add_new_node(anode.Nodes, "Views", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.View, ParObj = appItem });
                foreach (var viewItem in appItem.Views.OrderBy(x => x.Name).ToList())
                {
                    var label = viewItem.DbName == appItem.DbName ? viewItem.Name : $"{viewItem.Name} ({viewItem.DbName})";
                    var child1 = this.add_new_node(views_node.Nodes, label, LocalIcons.icons8_data_sheet_18_purple, viewItem);
                }

                var lists_node = this.add_new_node(anode.Nodes, "Lists", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.List, ParObj = appItem });
                foreach (var listItem in appItem.Lists.OrderBy(x => x.Name).ToList())
                {
                    var child1 = this.add_new_node(lists_node.Nodes, listItem.Name, LocalIcons.icons8_list_18, listItem);
                }

                var perms_node = this.add_new_node(anode.Nodes, "Permissions", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.Perm, ParObj = appItem });
                foreach (var permItem in appItem.Perms.OrderBy(x => x.Name).ToList())
                {
                    var child1 = this.add_new_node(perms_node.Nodes, permItem.Name, LocalIcons.icons8_access_18, permItem);
                }

                var counters_node = this.add_new_node(anode.Nodes, "Counters", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.Counter, ParObj = appItem });
                foreach (var counterItem in appItem.Counters.OrderBy(x => x.Name).ToList())
                {
                    var child1 = this.add_new_node(counters_node.Nodes, counterItem.Name, LocalIcons.icons8_counter_18, counterItem);
                }

                var params_node = this.add_new_node(anode.Nodes, "Params", LocalIcons.icons8_folder_18, new FolderData() { Type = FolderTypes.Param, ParObj = appItem });
                foreach (var paramItem in appItem.Params.OrderBy(x => x.Name).ToList())
                {
                    var child1 = this.add_new_node(params_node.Nodes, paramItem.Name, LocalIcons.icons8_form_18, paramItem);
                }
            }

            // Expanding everything after the rebuild means each refresh shows the full tree open.
            treeView1.ExpandAll();
        }
        /// <summary>
        /// Creates the node, sets its icon from the enum name and attaches a context menu chosen by
        /// the tag; folder checks and item type checks each cover one kind, and tags that match
        /// none of them, such as App or null, get no menu.
        /// </summary>
        private TreeNode add_new_node(TreeNodeCollection nodes, string title, LocalIcons icon, object tag)
        {
            // For example icons8_folder_18 becomes "icons8-folder-18.png", one of the keys set in
            // imageList1.
            string iconKey = icon.ToString().Replace("_", "-") + ".png";

            var node = new TreeNode();
            node.Text = title;
            node.Tag = tag;
            node.ImageKey = iconKey;
            node.SelectedImageKey = iconKey;
            nodes.Add(node);

            // For tags that are not FolderData this is null, so every folderData?.Type comparison
            // below is false and only the type tests can match.
            var folderData = tag as FolderData;
            if (folderData?.Type == FolderTypes.Table)
            {
                _add_menu_item(node, "Add New Table", () =>
                {
                    // New items are flagged IsNewDoc and the edit form gets the owning App from
                    // the folder tag; the "Edit" actions below pass null as the parent instead.
                    var item = new Table();
                    item.IsNewDoc = true;
                    CmmHelper.Open_Table_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is Table)
            {
                // The lambdas capture this exact object, so menu actions always act on the item
                // the node was built for, even after other edits.
                var item = tag as Table;
                _add_menu_item(node, "Edit Table", () =>
                {
                    CmmHelper.Open_Table_EditForm(item, null);
                });
                _add_menu_item(node, "Delete Table", () =>
                {
                    // Deletion asks for no confirmation: the owner App is looked up, the item is
                    // removed from its list and the tree is rebuilt; the file changes only when
                    // Save XML is used.
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Tables.Remove(item);
                    _refresh();
                });
                _add_menu_item(node, "Move Table", () =>
                {
                    CmmHelper.Open_Table_MoveForm(item);
                });
                _add_menu_item(node, "Copy Table", () =>
                {
                    CmmHelper.Open_Table_CopyForm(item);
                });
            }
            else if (folderData?.Type == FolderTypes.View)
            {
                _add_menu_item(node, "Add New View", () =>
                {
                    var item = new View();
                    item.IsNewDoc = true;
                    CmmHelper.Open_View_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is View)
            {
                // Same menu pattern as tables, but without move and copy.
                var item = tag as View;
                _add_menu_item(node, "Edit View", () =>
                {
                    CmmHelper.Open_View_EditForm(item, null);
                });
                _add_menu_item(node, "Delete View", () =>
                {
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Views.Remove(item);
                    _refresh();
                });
            }
            else if (folderData?.Type == FolderTypes.List)
            {
                _add_menu_item(node, "Add New List", () =>
                {
                    var item = new ListHead();
                    item.IsNewDoc = true;
                    CmmHelper.Open_List_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is ListHead)
            {
                var item = tag as ListHead;
                _add_menu_item(node, "Edit List", () =>
                {
                    CmmHelper.Open_List_EditForm(item, null);
                });
                _add_menu_item(node, "Delete List", () =>
                {
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Lists.Remove(item);
                    _refresh();
                });
            }
            else if (folderData?.Type == FolderTypes.Perm)
            {
                _add_menu_item(node, "Add New Permission", () =>
                {
                    var item = new Perm();
                    item.IsNewDoc = true;
                    CmmHelper.Open_Perm_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is Perm)
            {
                var item = tag as Perm;
                _add_menu_item(node, "Edit Permission", () =>
                {
                    CmmHelper.Open_Perm_EditForm(item, null);
                });
                _add_menu_item(node, "Delete Permission", () =>
                {
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Perms.Remove(item);
                    _refresh();
                });
            }
            else if (folderData?.Type == FolderTypes.Counter)
            {
                _add_menu_item(node, "Add New Counter", () =>
                {
                    var item = new Counter();
                    item.IsNewDoc = true;
                    CmmHelper.Open_Counter_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is Counter)
            {
                var item = tag as Counter;

                _add_menu_item(node, "Edit Counter", () =>
                {
                    CmmHelper.Open_Counter_EditForm(item, null);
                });
                _add_menu_item(node, "Delete Counter", () =>
                {
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Counters.Remove(item);
                    _refresh();
                });
            }
            else if (folderData?.Type == FolderTypes.Param)
            {
                _add_menu_item(node, "Add New Param", () =>
                {
                    var item = new Param();
                    item.IsNewDoc = true;
                    CmmHelper.Open_Param_EditForm(item, folderData.ParObj as App);
                });
            }
            else if (tag is Param)
            {
                var item = tag as Param;
                _add_menu_item(node, "Edit Param", () =>
                {
                    CmmHelper.Open_Param_EditForm(item, null);
                });
                _add_menu_item(node, "Delete Param", () =>
                {
                    var app = CmmHelper.XmlData.FindParent(item);
                    app.Params.Remove(item);
                    _refresh();
                });
            }
            else if (tag is Database)
            {
                // Databases come from the top-level Databases list rather than from an App, so
                // their edit form also receives null as the parent.
                var item = tag as Database;

                _add_menu_item(node, "Edit Database", () =>
                {
                    CmmHelper.Open_Database_EditForm(item, null);
                });
                _add_menu_item(node, "Delete Database", () =>
                {
                    MessageBox.Show("not implemented!");
                });
            }
            return node;
        }
        /// <summary>
        /// Each node gets its own ContextMenuStrip, created on its first item; items appear in the
        /// order they are added.
        /// </summary>
        private void _add_menu_item(TreeNode node, string caption, Action action)
        {
            if (node.ContextMenuStrip == null) node.ContextMenuStrip = new ContextMenuStrip();


            var item = new ToolStripMenuItem();
            item.Text = caption;
            item.Click += (sender, e) =>
            {
                action.Invoke();
            };
            node.ContextMenuStrip.Items.Add(item);
        }


        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Keyboard and mouse selection both end up here, keeping the panel in step with the
        /// selected node.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            do_activate_item();
        }


        /// <summary>
        /// Clearing first keeps exactly one control in the panel; the new control is docked to fill
        /// it.
        /// </summary>
        private void _replace_window(UserControl control)
        {
            control.Dock = DockStyle.Fill;
            this.panel1.Controls.Clear();
            this.panel1.Controls.Add(control);
        }
        /// <summary>
        /// Only rebuilds the tree; the data is neither reloaded nor saved.
        /// </summary>
        private void _refresh()
        {
            this._build_tree();
        }
        /// <summary>
        /// Public so other code can empty the right-hand panel.
        /// </summary>
        public void do_close_panel()
        {
            this.panel1.Controls.Clear();
        }


        private void btn_test01_Click(object sender, EventArgs e)
        {
            var frm = new frmTest01();
            frm.Show();
        }
        /// <summary>
        /// Writes the in-memory data back; after this check_any_changes reports no difference until
        /// the next edit.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            CmmHelper.XmlData.SaveData();
            WinFuncs.Alert("Done!");
        }
        private void btn_Import_Click(object sender, EventArgs e)
        {
            // The import dialog works on the live root and the main connection string; the tree is
            // rebuilt only when it returns OK.
            var frm = new frmImportApp(CmmHelper.XmlData.Root, CmmHelper.MainConnStr);
            var retval = frm.ShowDialog();
            if (retval != DialogResult.OK) return;
            _refresh();
        }

        private void btn_delete_database_Click(object sender, EventArgs e)
        {

        }
        private void btn_generate_guid_Click(object sender, EventArgs e)
        {
            MessageBox.Show("disabled!");
        }
        private void btn_fix_namings_Click(object sender, EventArgs e)
        {
            MessageBox.Show("disabled!");
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            this._refresh();
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            this._refresh();
        }
        private void btn_reload_Click(object sender, EventArgs e)
        {
            var retVal = MessageBox.Show("Your changes will be lost. Are you sure?", "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (retVal != DialogResult.Yes) return;
            // Replaces the in-memory data with the stored version, discarding every unsaved edit,
            // then redraws the tree.
            CmmHelper.XmlData.ReLoadData();
            this._refresh();
        }


        /// <summary>
        /// The deploy form is built from product and isSystem, not from CmmHelper.XmlData. Unsaved
        /// edits are written first only if the user agrees; answering No cancels the deployment
        /// entirely.
        /// </summary>
        private void btn_DeployDB_Click(object sender, EventArgs e)
        {
            if (check_any_changes())
            {
                var retVal1 = MessageBox.Show("Your changes will be saved! Do you want to continue?", "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (retVal1 != DialogResult.Yes) return;
                CmmHelper.XmlData.SaveData();
            }

            var frm1 = new DeployDb1.frmDeployDB(product, isSystem).init_form();
            frm1.Show();
        }

        private void btn_DeployDB2_Click(object sender, EventArgs e)
        {
            if (check_any_changes())
            {
                var retVal1 = MessageBox.Show("Your changes will be saved! Do you want to continue?", "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (retVal1 != DialogResult.Yes) return;
                CmmHelper.XmlData.SaveData();
            }

            // Same save-first rule as the other deploy button, but this form is opened through
            // CmmHelper.OpenDialog rather than shown modelessly.
            var frm = new DeployDb2.frmDeployDB(product, isSystem).init_form();
            CmmHelper.OpenDialog(frm);
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete works only on app nodes; group folders are refused with a message, and every
            // other node ignores the key.
            if (e.KeyCode == Keys.Delete)
            {
                if (treeView1.SelectedNode?.Tag is App)
                {
                    var retVal = MessageBox.Show("Are you sure?", "delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (retVal != DialogResult.Yes) return;

                    var app = (App)treeView1.SelectedNode.Tag;
                    // Removes every app with the selected AppId, so any other entry sharing that
                    // id disappears too.
                    CmmHelper.XmlData.Root.Data.Apps.RemoveAll(x => x.AppId == app.AppId);
                    _refresh();
                }
                else if (treeView1.SelectedNode?.Tag is FolderData fd)
                {
                    MessageBox.Show("You can not remove this node!");
                }
            }

        }


        private void btn_refresh_Click_1(object sender, EventArgs e)
        {
            _refresh();
        }


        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("hello");
        }

        private void btn_export_code_Click(object sender, EventArgs e)
        {
            if (check_any_changes())
            {
                var retVal1 = MessageBox.Show("Your changes will be saved! Do you want to continue?", "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (retVal1 != DialogResult.Yes) return;
                CmmHelper.XmlData.SaveData();
            }

            // The output file sits beside the design file, e.g. "x\shop_data.xml" becomes
            // "x\shop_model.cs"; if the name lacks "_data.xml", Replace returns the same path and
            // the code is written there.
            string path = CmmHelper.XmlData.DesignFilePath.Replace("_data.xml", "_model.cs");

            // Code is generated from the in-memory root, which after the optional save above
            // matches the stored file.
            var task = new CodeGeneratorTask(CmmHelper.XmlData.Root);
            string code = task.Execute();

            CoreFuncs.SaveFile(path, code);

            MessageBox.Show(path);
        }

        /// <summary>
        /// Clicking also activates, so the panel is rebuilt even when the clicked node is already
        /// selected and AfterSelect does not fire.
        /// </summary>
        private void treeView1_Click(object sender, EventArgs e)
        {
            this.do_activate_item();
        }

        /// <summary>
        /// Picks the panel control by the runtime type of the selected node's Tag; apps, folders,
        /// the Databases root and no selection all fall through to DummyControl, so the panel never
        /// keeps a control for an item that is no longer selected.
        /// </summary>
        private void do_activate_item()
        {
            if (treeView1?.SelectedNode?.Tag is Table)
            {
                var tag1 = treeView1.SelectedNode.Tag as Table;
                this._replace_window(new DesDbTable_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is View)
            {
                var tag1 = treeView1.SelectedNode.Tag as View;
                this._replace_window(new DesDbView_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is ListHead)
            {
                var tag1 = treeView1.SelectedNode.Tag as ListHead;
                this._replace_window(new DesList_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is Perm)
            {
                var tag1 = treeView1.SelectedNode.Tag as Perm;
                this._replace_window(new DesPerm_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is Param)
            {
                var tag1 = treeView1.SelectedNode.Tag as Param;
                this._replace_window(new DesParam_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is Counter)
            {
                var tag1 = treeView1.SelectedNode.Tag as Counter;
                this._replace_window(new DesCounter_Read(tag1));
            }
            else if (treeView1?.SelectedNode?.Tag is Database)
            {
                var tag1 = treeView1.SelectedNode.Tag as Database;
                this._replace_window(new DesDb_Read(tag1));
            }
            else
            {
                this._replace_window(new DummyControl());
            }
        }

        /// <summary>
        /// Closing goes ahead without a prompt only when nothing changed; otherwise anything but
        /// Yes cancels the close. A failed comparison also counts as changed.
        /// </summary>
        private void frmDesignerMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            var isChanged = check_any_changes();
            if (isChanged)
            {
                var retVal = MessageBox.Show("You have made some changes. Your changes will be lost.\r\n Do you want to continue without saving changes?", "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (retVal != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Loads a fresh copy from storage, serializes both it and the live data and compares the
        /// strings, so any difference in the serialized XML, ordering included, counts as a change.
        /// Each call reads and serializes the full data again.
        /// </summary>
        private bool check_any_changes()
        {
            try
            {
                var xmlData = new XmlDataHandler(product, isSystem);
                var str1 = CmmHelper.SerializeXmlLocal(xmlData.Root.Data);
                var str2 = CmmHelper.SerializeXmlLocal(CmmHelper.XmlData.Root.Data);
                if (str1 != str2)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                string err = CoreFuncs.GetErrorText(ex);
                CmmHelper.Alert(err);
                // Errors are shown and reported as changes, so callers ask before saving or
                // closing instead of going ahead silently.
                return true;
            }

            return false;
        }

        private void btn_show_plain_xml_Click(object sender, EventArgs e)
        {
            // Shows the stored version, not the in-memory edits; tabs are replaced by two spaces
            // for display.
            var xmlData = new XmlDataHandler(product, isSystem);
            var data = CmmHelper.DublicateObject(xmlData.Root.Data);
            var xml = CmmHelper.SerializeXmlLocal(data).Replace("\t", "  ");
            var frm = new frmMessage();
            frm.Init(xml);
            frm.Show();
        }

        private void btn_version_change_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmVersion(CmmHelper.XmlData.Root.Data.Version))
            {
                var retVal1 = frm.ShowDialog();
                // The version changes only in memory and only when the dialog returns OK; Retval
                // is read before the using block disposes the dialog.
                if (retVal1 == DialogResult.OK)
                {
                    CmmHelper.XmlData.Root.Data.Version = frm.Retval;
                }
            }
        }
    }
}
