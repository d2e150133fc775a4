/*
 * Loads one product's designer XML into a Root model and answers lookups over its apps, tables,
 * lists, fields and other items. The constructor picks the system or application design file under
 * the product's SourceFolder and loads it at once. Every query then works on the in-memory Root,
 * so edits persist only through SaveData. ReLoadData discards unsaved changes by replacing Root.
 * Apps are filtered by AppId and tables by Name with exact string equality, and the getters return
 * new lists holding the same item objects.
 */
using lanvedor.dev.core.XmlModels;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace lanvedor.dev.winbase
{
  public class XmlDataHandler
  {
    public string DesignFilePath;
    public lanvedor.dev.core.XmlModels.Root Root;

    public XmlDataHandler(SettingsData.Product product, bool isSystem)
    {
      // isSystem selects the system design file under a0\Galaxy.Orm; otherwise
      // apps\cmm.data\design_data.xml is used. Both paths are relative to SourceFolder.
      DesignFilePath = isSystem ? Path.Combine(product.SourceFolder, "a0\\Galaxy.Orm\\_sys_design_data.xml")
          : Path.Combine(product.SourceFolder, "apps\\cmm.data\\design_data.xml");
      ReLoadData();
    }

    public void ReLoadData()
    {
      // Replaces Root with whatever CmmHelper reads. Objects obtained earlier stay attached to the
      // old Root.
      Root = CmmHelper.GetDesignerData(DesignFilePath);
    }

    /// <summary>
    /// Writes the current Root back to DesignFilePath, including edits made to objects handed out
    /// by the getters.
    /// </summary>
    public void SaveData()
    {
      Root.TimeStamp = "";
      CmmHelper.SaveDesignerData(Root, DesignFilePath);
    }

    public List<lanvedor.dev.core.XmlModels.App> GetApps()
    {
      // Copies the app references into a new list. Adding to or removing from the result leaves
      // Root unchanged, while editing an app in it changes Root.
      var _apps = new List<lanvedor.dev.core.XmlModels.App>();
      foreach (var x in Root.Data.Apps) {
        _apps.Add(x);
      }
      return _apps;
    }


    public List<lanvedor.dev.core.XmlModels.Table> GetModels(string appName)
    {
      var _models = new List<lanvedor.dev.core.XmlModels.Table>();
      // If several apps share the AppId, their tables are concatenated. An unknown AppId yields an
      // empty list.
      foreach (var app in Root.Data.Apps.Where(x => x.AppId == appName).ToList()) {
        foreach (var table in app.Tables) {
          _models.Add(table);
        }
      }
      return _models;
    }

    public List<lanvedor.dev.core.XmlModels.ListHead> GetLists(string appName)
    {
      var _lists = new List<lanvedor.dev.core.XmlModels.ListHead>();
      foreach (var app in Root.Data.Apps.Where(x => x.AppId == appName).ToList()) {
        foreach (var list in app.Lists) {
          _lists.Add(list);
        }
      }
      return _lists;
    }


    public List<lanvedor.dev.core.XmlModels.Field> GetAllFields(string appName, string modelName)
    {
      var _fields = new List<lanvedor.dev.core.XmlModels.Field>();
      foreach (var app in Root.Data.Apps.Where(x => x.AppId == appName).ToList()) {
        // Fields of every table named modelName in the matching apps are merged in document order.
        foreach (var table in app.Tables.Where(x => x.Name == modelName).ToList()) {
          foreach (var field in table.Fields) {
            _fields.Add(field);
          }
        }
      }
      return _fields;
    }

    /// <summary>
    /// The FindParent overloads match with ==. Unless the model class overloads that operator, this
    /// is reference identity, so an item taken from an earlier Root, before ReLoadData, returns
    /// null.
    /// </summary>
    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.Table xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Tables) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.View xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Views) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.ListHead xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Lists) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.Perm xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Perms) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.Counter xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Counters) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    public lanvedor.dev.core.XmlModels.App FindParent(lanvedor.dev.core.XmlModels.Param xitem)
    {
      foreach (var app in Root.Data.Apps) {
        foreach (var x in app.Params) {
          if (xitem == x)
            return app;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the first field named fldname in the first matching table that has one. Returns null
    /// when the app, table or field is missing.
    /// </summary>
    public lanvedor.dev.core.XmlModels.Field FindTableField(string appid, string tablename, string fldname)
    {
      foreach (var xapp in Root.Data.Apps.Where(x => x.AppId == appid).ToList()) {
        foreach (var xtbl in xapp.Tables.Where(x => x.Name == tablename).ToList()) {
          foreach (var xfld in xtbl.Fields) {
            if (xfld.Name == fldname) {
              return xfld;
            }
          }
        }
      }
      return null;
    }
  }
}
