/*
 * Static Windows Forms and process helpers: message boxes, URI joining, and binding TextBox,
 * ComboBox and CheckBox controls to an object property. They also cover owner-drawn drop-down
 * lists and WMI-based process lookup and killing. The InitControl overloads clear bindings when
 * given a null object; otherwise they apply options and bind through BindToObject. With
 * OnPropertyChanged updates, the object changes on each edit rather than on leaving the control.
 * The process helpers query Win32_Process through System.Management, and KillProcessAndChildren
 * recurses so that children are killed before their parent.
 */
using Galaxy.Core;
using lanvedor.dev.winbase.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
  public class WinFuncs
  {
    [System.Runtime.InteropServices.DllImport("User32")]
    private static extern int ShowWindow(int hwnd, int nCmdShow);

    /// <summary>
    /// Win32 show command passed to the native ShowWindow call.
    /// </summary>
    static int SW_SHOW = 5;

    #region DESIGNER

    /// <summary>
    /// True only when LicenseManager reports design-time use, as when a form is opened in the
    /// Windows Forms designer.
    /// </summary>
    public static bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

    #endregion

    #region FILES
    public static string GetTempFolder()
    {
      return Path.GetTempPath();
    }
    #endregion


    #region MESSAGE BOX

    public static void Alert(string msg)
    {
      MessageBox.Show(msg);
    }

    public static void Error(string msg)
    {
      MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    #endregion

    #region WEB

    public static Uri GetUri(params string[] parts)
    {
      var url = parts.Select(x => x.TrimEnd('/').TrimStart('/')).XJoin("/");
      return new Uri(url);
    }

    #endregion

    #region BIND_TO_CONTROLS

    public static void BindToObject(TextBox control, object obj, string fldname)
    {
      // Clearing first lets a control be rebound, because adding a second binding to the same
      // property raises an ArgumentException.
      control.DataBindings.Clear();
      control.DataBindings.Add("Text", obj, fldname, false,
          DataSourceUpdateMode.OnPropertyChanged);
    }

    public static void BindToObject(ComboBox control, object obj, string fldname)
    {
      control.DataBindings.Clear();
      control.DataBindings.Add("Text", obj, fldname, false,
          DataSourceUpdateMode.OnPropertyChanged);
    }

    public static void BindToObject(CheckBox control, object obj, string fldname)
    {
      control.DataBindings.Clear();
      // Binds Checked rather than Text, so the named property must be a bool.
      control.DataBindings.Add("Checked", obj, fldname, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    #endregion


    public static void InitControl(ComboBox control, object obj, string fldname)
    {
      if (obj == null) {
        control.DataBindings.Clear();
        return;
      }

      BindToObject(control, obj, fldname);
      // Only DropDownList combos are switched to owner drawing with a white back color. Other
      // styles keep default drawing.
      if (control.DropDownStyle == ComboBoxStyle.DropDownList) {
        control.DrawMode = DrawMode.OwnerDrawFixed;
        control.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White);
        control.DrawItem += _Combobox_DrawItem;
      }
    }

    #region INITCONTROL_TEXTBOX

    public class LanvedorOps_TextBox
    {
      public bool? Readonly;
    }

    public static void InitControl(TextBox control, object obj, string fldname, LanvedorOps_TextBox options = null)
    {
      if (obj == null) {
        control.DataBindings.Clear();
        return;
      }

      // fldname must name a public property of obj. GetProperty returns null otherwise, and
      // reading PropertyType then throws.
      var pinfo = obj.GetType().GetProperty(fldname);
      if (pinfo.PropertyType == typeof(int)
          || pinfo.PropertyType == typeof(int?)
          || pinfo.PropertyType == typeof(decimal)
          || pinfo.PropertyType == typeof(decimal?)
          ) {
        // For int and decimal properties, keystrokes are limited to digits, control keys and one
        // '.'. For example, '.' typed into "1.5" is rejected, and so is any letter.
        control.KeyPress += (sender, e) => {
          // only allow one decimal point
          if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.')) {
            e.Handled = true;
          }
          if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1) {
            e.Handled = true;
          }
        };
      }

      options = options ?? new LanvedorOps_TextBox();

      // A null Readonly leaves the control's current ReadOnly state unchanged.
      if (options.Readonly != null)
        control.ReadOnly = options.Readonly.Value;

      BindToObject(control, obj, fldname);
    }

    #endregion

    #region INITCONTROL_CHECKBOX

    public class LanvedorOps_Checkbox
    {
      public bool? Readonly;
    }

    public static void InitControl(CheckBox control, object obj, string fldname, LanvedorOps_Checkbox options = null)
    {
      if (obj == null) {
        control.DataBindings.Clear();
        return;
      }

      options = options ?? new LanvedorOps_Checkbox();

      // CheckBox has no ReadOnly property, so read-only is mapped to disabling the control.
      if (options.Readonly.HasValue)
        control.Enabled = !options.Readonly.Value;

      BindToObject(control, obj, fldname);
    }

    /// <summary>
    /// Makes a TextBox act as a check mark: Space toggles its text between "X" and empty. Every key
    /// is marked handled, but the key press is not suppressed.
    /// </summary>
    private static void _Checkbox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyValue == (int)Keys.Space) {
        var ctrl = (TextBox)sender;
        ctrl.Text = ctrl.Text == "X" ? "" : "X";
      }
      e.Handled = true;
      e.SuppressKeyPress = false;
    }
    /// <summary>
    /// Each mouse click toggles the same "X" marker as the Space key.
    /// </summary>
    private static void _Checkbox_MouseClick(object sender, MouseEventArgs e)
    {
      var ctrl = (TextBox)sender;
      ctrl.Text = ctrl.Text == "X" ? "" : "X";
    }


    #endregion


    #region CONTROL_DRW

    private static void _Combobox_DrawItem(object sender, DrawItemEventArgs e)
    {
      var combobox = (ComboBox)sender;
      if (combobox is null)
        return;

      // -1 stands for a draw request with no item. In that case only the background and focus
      // rectangle are painted.
      var itemIndex = e.Index >= 0 ? e.Index : -1;
      // A selected item uses the shared system highlight brush, which must not be disposed. Other
      // items get a new brush in the combo's fore color, which is disposed at the end.
      var foreBrush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : new SolidBrush(combobox.ForeColor);

      e.DrawBackground();

      if (itemIndex != -1) {
        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        e.Graphics.DrawString(combobox.Items[itemIndex].ToString(), e.Font, foreBrush, e.Bounds, StringFormat.GenericDefault);
      }
      e.DrawFocusRectangle();
      if ((e.State & DrawItemState.Selected) == 0) foreBrush.Dispose();
    }

    #endregion

    #region KILL_PROCESS

    public static void KillProcessAndChildren(int pid)
    {
      // Stops at id 0, the system idle process, before any WMI query is made.
      if (pid == 0) {
        return;
      }

      // Children are found by ParentProcessID and handled recursively first, so a whole subtree is
      // killed bottom-up and the parent last.
      using (var searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid))
      using (var moc = searcher.Get()) {
        foreach (ManagementBaseObject mo in moc) {
          KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
        }
      }

      try {
        var proc = Process.GetProcessById(pid);
        proc.Kill();
      } catch (Exception e) when (e is ArgumentException || e is InvalidOperationException) {
        // Process already exited, or exited once its children were killed.
      }
    }

    public static void ShowWindow(Process _process)
    {
      var _mainWindowhWnd = _process.MainWindowHandle.ToInt32(); //IntPtr is signed 32 or 64 bit integer - dependening on the platform our app runs on
      ShowWindow(_mainWindowhWnd, SW_SHOW);
    }

    public static IEnumerable<int> GetIdsByCommandLine(string commandLine)
    {
      // commandLine is inserted into the WQL text as given, so the caller supplies the quoting.
      // The query runs only when the sequence is enumerated, and the searcher stays open until
      // enumeration ends.
      using (var searcher = new ManagementObjectSearcher("SELECT ProcessID FROM Win32_Process WHERE CommandLine = " + commandLine)) {
        using (var objects = searcher.Get()) {
          foreach (var element in objects) {
            yield return Convert.ToInt32(element["ProcessId"]);
          }
        }
      }
    }


    public static bool KillProcessByName(string processName)
    {
      var processFound = false;
      // ProcessName carries no ".exe" extension, and the == match is exact and case-sensitive. The
      // method returns true once any match has been killed. A failing Kill propagates its
      // exception.
      var listOfProcesses = Process.GetProcesses().Where(pr => pr.ProcessName == processName).ToList();
      foreach (var process in listOfProcesses) {
        process.Kill();
        processFound = true;
      }

      return processFound;
    }

    /// <summary>
    /// Flat string snapshot of one Win32_Process row. Convert.ToString turns a missing (null) WMI
    /// value into an empty string.
    /// </summary>
    public class XProcessInfo
    {
      public string Name { get; set; }
      public string CommandLine { get; set; }
      public string ProcessId { get; set; }
      public string Caption { get; set; }
      public string ExecutablePath { get; set; }
    }

    /// <summary>
    /// Lazily yields one XProcessInfo per process. The WMI collection is disposed when enumeration
    /// completes or the enumerator is disposed.
    /// </summary>
    public static IEnumerable<XProcessInfo> GetAllProcessInfo()
    {
      using (var searcher = new ManagementObjectSearcher("SELECT Name, CommandLine, ProcessId, Caption, ExecutablePath FROM Win32_Process")) {
        using (var objects = searcher.Get()) {
          foreach (var element in objects) {
            var obj = new XProcessInfo {
              Name = Convert.ToString(element["Name"]),
              CommandLine = Convert.ToString(element["CommandLine"]),
              ProcessId = Convert.ToString(element["ProcessId"]),
              Caption = Convert.ToString(element["Caption"]),
              ExecutablePath = Convert.ToString(element["ExecutablePath"]),
            };
            yield return obj;
          }
        }
      }
    }

    #endregion

  }
}
