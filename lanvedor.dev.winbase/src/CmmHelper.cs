/*
 * Holds shared designer state and helpers. Static fields keep the main connection string, the
 * designer form, the XML data handler and an optional override for the home folder. The methods
 * build ORM connections, resolve folders relative to the entry assembly, load and save the
 * designer model, and show small modal dialogs. Saving runs in a fixed order: empty strings are
 * nulled, collections are sorted by Name, and the Root is serialized with LocalXmlSerializer and
 * written as UTF-8. The selection and numeric-entry helpers attach event handlers to existing
 * TextBoxes rather than creating controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Galaxy.Core;
using Galaxy.Orm;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;

namespace lanvedor.dev.winbase
{
    public static partial class CmmHelper
    {
        public static string MainConnStr;
        public static frmDesignerMain DesForm;
        public static XmlDataHandler XmlData;
        /// <summary>
        /// When this holds a non-initial value, GetHomeFolder returns it instead of deriving the
        /// folder from the entry assembly.
        /// </summary>
        public static string HomeFolderPrm;

        #region sql conn

        /// <summary>
        /// Builds new ORM metadata on every call from three marker types, one from each of
        /// Galaxy.Orm, lanvedor.dev.core and this namespace. It then wraps that metadata and the
        /// connection string in a LanvedorSqlConn.
        /// </summary>
        public static LanvedorSqlConn NewConn(string connstr)
        {
            var types = new List<System.Type>();
            types.Add(typeof(Galaxy.Orm._asm_loader));
            types.Add(typeof(lanvedor.dev.core._asm_loader));
            types.Add(typeof(_asm_loader));

            var meta = OrmFuncs.New_MetaData(types);
            var conn = new LanvedorSqlConn(meta, connstr);
            return conn;
        }

        #endregion

        #region paths
        /// <summary>
        /// Without an override, the home folder is the parent of the entry assembly's folder, so an
        /// executable in root\bin gives root.
        /// </summary>
        public static string GetHomeFolder()
        {
            if (HomeFolderPrm.IsNotInitial()) return HomeFolderPrm;

            var workingDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            DirectoryInfo info = new DirectoryInfo(workingDirectory);
            return info.Parent.FullName;
        }
        /// <summary>
        /// Creates the appsettings folder under home on first use, so callers receive an existing
        /// directory.
        /// </summary>
        public static string GetAppSettingsFolder()
        {
            var home = GetHomeFolder();
            var set = Path.Combine(home, "appsettings");
            if (!Directory.Exists(set)) Directory.CreateDirectory(set);
            return set;
        }
        /// <summary>
        /// The toggle depends only on whether the file exists; its content is never read.
        /// </summary>
        public static bool CheckToggler(string filename)
        {
            var folder = GetAppSettingsFolder();
            var file = Path.Combine(folder, filename);
            if (File.Exists(file)) return true;
            else return false;
        }
        #endregion

        #region DialogResult
        /// <summary>
        /// Clearing ActiveControl takes focus off the focused control while the form closes, so
        /// that control leaves focus before the dialog returns.
        /// </summary>
        private static void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            (sender as Form).ActiveControl = null;
        }
        /// <summary>
        /// Attaches the focus-clearing handler and shows the form modally. The form is not disposed
        /// here, so the caller still owns it.
        /// </summary>
        public static DialogResult OpenDialog(Form form)
        {
            form.FormClosing += Form_FormClosing;
            var result = form.ShowDialog();
            return result;
        }
        #endregion

        #region xml ops

        /// <summary>
        /// Lowercases every table name and field name in all apps, in place. Field names are also
        /// trimmed, table names are not, and views are left untouched.
        /// </summary>
        public static void FixNamings(Root root)
        {
            foreach (var app in root.Data.Apps)
            {
                foreach (var item in app.Tables)
                {
                    item.Name = item.Name.ToLower();
                    foreach (var fld in item.Fields)
                    {
                        fld.Name = fld.Name.XTrim().ToLower();
                    }
                }
            }
        }
        /// <summary>
        /// Changes root before writing it. Empty strings become null, and the Tables, Views, Lists,
        /// Perms, Counters and Params lists, plus the fields of each table and view, are replaced
        /// by copies sorted by Name. The caller's model therefore sees the new order too, and the
        /// saved element order follows names rather than insertion order.
        /// </summary>
        public static void SaveDesignerData(Root root, string filePath)
        {
            _clean_empty_strings(root);
            // sort collections
            root.Data.Apps.ForEach(app =>
            {
                app.Tables = app.Tables.OrderBy(x => x.Name).ToList();
                app.Views = app.Views.OrderBy(x => x.Name).ToList();
                app.Lists = app.Lists.OrderBy(x => x.Name).ToList();
                app.Perms = app.Perms.OrderBy(x => x.Name).ToList();
                app.Counters = app.Counters.OrderBy(x => x.Name).ToList();
                app.Params = app.Params.OrderBy(x => x.Name).ToList();

                app.Tables.ForEach(table =>
                {
                    table.Fields = table.Fields.OrderBy(x => x.Name).ToList();
                });

                app.Views.ForEach(view =>
                {
                    view.Fields = view.Fields.OrderBy(x => x.Name).ToList();
                });
            });

            var xml = SerializeXmlLocal(root);
            // Encoding.UTF8 writes a byte order mark, which matches the utf-8 declaration that
            // LocalXmlSerializer puts at the top of the text.
            File.WriteAllText(filePath, xml, Encoding.UTF8);
        }
        /// <summary>
        /// A missing file shows an alert and yields an empty Root, and a null result from
        /// deserialization also becomes an empty Root, so callers always get a non-null object.
        /// </summary>
        public static Root GetDesignerData(string filePath)
        {
            if (!File.Exists(filePath))
            {
                WinFuncs.Alert("File not found-" + filePath);
                return new Root();
            }
            var xml = File.ReadAllText(filePath, Encoding.UTF8);
            var root = xml.DeserializeXml_UTF8<Root>(false);
            if (root == null) root = new Root();
            return root;
        }
        /// <summary>
        /// Visits every table, view and list with their fields or items, then the perms, counters
        /// and params, and nulls each empty string property it finds.
        /// </summary>
        private static void _clean_empty_strings(Root root)
        {
            foreach (var app in root.Data.Apps)
            {
                foreach (var tb in app.Tables)
                {
                    _clean_empty_strings_each(tb);
                    foreach (var fld in tb.Fields)
                    {
                        _clean_empty_strings_each(fld);
                    };
                }
                foreach (var view in app.Views)
                {
                    _clean_empty_strings_each(view);
                    foreach (var fld in view.Fields)
                    {
                        _clean_empty_strings_each(fld);
                    };
                }
                foreach (var item in app.Lists)
                {
                    _clean_empty_strings_each(item);
                    foreach (var lit in item.Items)
                    {
                        _clean_empty_strings_each(lit);
                    }
                }
                app.Perms.ForEach(x => _clean_empty_strings_each(x));
                app.Counters.ForEach(x => _clean_empty_strings_each(x));
                app.Params.ForEach(x => _clean_empty_strings_each(x));
                app.Lists.ForEach(x => _clean_empty_strings_each(x));

            }
        }
        /// <summary>
        /// Reflects over the object's public properties and sets every string property that
        /// IsInitial accepts to null. Properties of other types are left alone.
        /// </summary>
        private static void _clean_empty_strings_each(object obj)
        {
            var props = obj.GetType().GetProperties();
            foreach (var item in props)
            {
                if (item.PropertyType == typeof(string))
                {
                    var v = (string)item.GetValue(obj, null);
                    if (v.IsInitial()) item.SetValue(obj, null);
                }
            }
        }

        #endregion

        #region open custom form

        /// <summary>
        /// Marks any key press that is neither a digit nor a control character such as Backspace as
        /// handled, which stops it from being typed.
        /// </summary>
        public static void SetNumStuff(TextBox control)
        {
            control.KeyPress += (sender, e) =>
            {
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            };
        }

        /// <summary>
        /// When the dialog is cancelled, the default instance is returned, so IsOk stays false and
        /// Value stays null.
        /// </summary>
        public class OpenSelection_Result
        {
            public bool IsOk;
            public string Value;
        }
        /// <summary>
        /// Shows SelectionControl centred on its parent and returns Retval only on DialogResult.OK.
        /// allowNewVal is passed to the control as given.
        /// </summary>
        public static OpenSelection_Result OpenSelection(List<string> values, bool allowNewVal = false)
        {
            using var form = new SelectionControl(values, allowNewVal);
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                return new OpenSelection_Result { IsOk = true, Value = form.Retval };
            }
            else return new OpenSelection_Result();
        }
        /// <summary>
        /// Turns a TextBox into a click-to-pick field: read-only, with a hand cursor and a yellow
        /// background. Each click on an enabled box calls itemFuncs again to get a fresh list and
        /// opens the selection dialog. On OK it writes the choice into the box and then invokes
        /// successFunc.
        /// </summary>
        public static void SetSelection(TextBox control, Func<List<string>> itemFuncs, Action successFunc = null, bool allowNewVal = false)
        {
            control.Cursor = Cursors.Hand;
            control.ReadOnly = true;
            control.BackColor = System.Drawing.Color.LightYellow;
            control.MouseClick += (sender, e) =>
            {
                if (!control.Enabled) return;

                var values = itemFuncs();
                var ret = OpenSelection(values, allowNewVal);
                if (ret.IsOk)
                {
                    control.Text = ret.Value;
                    successFunc?.Invoke();
                }
            };
        }

        #endregion

        #region prompt

        /// <summary>
        /// Builds a fixed-size modal input box centred on the screen. OK, or Enter through
        /// AcceptButton, returns the typed text. Any other way of closing returns an empty string,
        /// so the caller cannot tell an empty answer from a cancel.
        /// </summary>
        public static string Prompt(string text, string caption)
        {
            using Form prompt = new Form()
            {
                Width = 500,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen
            };
            Label textLabel = new Label() { Left = 50, Top = 20, Text = text };
            TextBox textBox = new TextBox() { Left = 50, Top = 50, Width = 400 };
            Button confirmation = new Button() { Text = "Ok", Left = 350, Width = 100, Top = 70, DialogResult = DialogResult.OK };

            confirmation.Click += (sender, e) => { prompt.Close(); };
            prompt.Controls.Add(textBox);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(textLabel);
            prompt.AcceptButton = confirmation;

            return prompt.ShowDialog() == DialogResult.OK ? textBox.Text : "";
        }

        /// <summary>
        /// Joins the messages with one per line and shows them in a single alert.
        /// </summary>
        public static void Alert(List<string> errors)
        {
            var msg = errors.XJoin(Environment.NewLine);
            Alert(msg);
        }
        public static void Alert(string msg)
        {
            var frm = new frmMessage();
            frm.Init(msg);
            frm.ShowDialog();
        }

        #endregion
    }
}
