/*
 * Locates, creates, loads and saves the per-user settings XML and opens the settings dialog. The
 * load and save paths both call GetSettingsFilePath, so the folder and a default file exist before
 * any read. Loading falls back to a fresh SettingsData when deserialization yields null. Saving
 * first gives new ids to products that lack one.
 */
using Galaxy.Core;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace lanvedor.dev.winbase
{
  public static class SettingsFuncs
  {
    public static string GetSettingsFilePath()
    {
      // Takes the parent of the roaming AppData folder and appends Roaming again below it. If
      // there is no parent, the empty fallback makes the path relative.
      string appdataDir = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))?.FullName ?? "";
      string rootdir = Path.Combine(appdataDir, "Roaming\\LanvedorDesigner");

      if (!Directory.Exists(rootdir))
        Directory.CreateDirectory(rootdir);

      string settingsfile = Path.Combine(rootdir, "UserSettings.xml");
      // On first use this writes a serialized empty SettingsData, so the read in
      // GetUserSettingsData has a file to open.
      if (!File.Exists(settingsfile)) {
        SettingsData data = new SettingsData();
        string xml = CoreFuncs.SerializeXml_UTF8(data, true, true);
        File.WriteAllText(settingsfile, xml, Encoding.UTF8);
      }
      return settingsfile;
    }

    public static SettingsData GetUserSettingsData()
    {
      string filepath = SettingsFuncs.GetSettingsFilePath();

      string xml = File.ReadAllText(filepath);
      SettingsData sdata = CoreFuncs.DeserializeXml_UTF8<SettingsData>(xml, false);
      if (sdata == null)
        sdata = new SettingsData();

      return sdata;
    }

    public static void SaveSettingsData(SettingsData settings)
    {
      foreach (var p in settings.Products) {
        // Products whose PkId IsInitial get a fresh GUID string before writing, so stored products
        // carry an id.
        if (p.PkId.IsInitial())
          p.PkId = Guid.NewGuid().ToString();
      }
      string filepath = SettingsFuncs.GetSettingsFilePath();
      string xml = CoreFuncs.SerializeXml_UTF8(settings, true, true);
      File.WriteAllText(filepath, xml, Encoding.UTF8);
    }

    public static DialogResult ShowSettingsForm()
    {
      using (var dlg = new frmSettings()) {
        // Init runs before ShowDialog. The using block disposes the form after the dialog closes,
        // then the dialog result is returned.
        dlg.Init();
        return dlg.ShowDialog();
      }
    }
  }
}
