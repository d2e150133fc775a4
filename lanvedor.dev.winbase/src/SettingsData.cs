/*
 * Holds the per-user settings as an XML document with root element Settings: the selected product
 * id, a list of products with their source and webroot folders, and a list of database
 * connections. SettingsFuncs reads and writes it as UserSettings.xml.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace lanvedor.dev.winbase
{
  [XmlRoot("Settings")]
  public class SettingsData
  {
    public string SelectedProductId { get; set; }
    /// <summary>
    /// The private setter leaves the initialized list in place, and no code in this class replaces
    /// it, so it is not null after construction.
    /// </summary>
    public List<Product> Products { get; private set; } = new List<Product>();
    public List<DbConn> DbConns { get; private set; } = new List<DbConn>();

    public class Product
    {
      public string PkId { get; set; }
      public int Order { get; set; }
      public string Name { get; set; }

      public string SourceFolder { get; set; }
      public string WebrootFolder { get; set; }

      /// <summary>
      /// Returns 2 when Name contains either substring, otherwise 1. The match is ordinal and
      /// case-sensitive, so "crown-test" gives 2 and "Crown" gives 1. Name must not be null, or
      /// Contains throws.
      /// </summary>
      public int GetVersion()
      {
        if (Name.Contains("crown") || Name.Contains("snidemo"))
          return 2;
        else
          return 1;

      }
    }

    public class DbConn
    {
      public string PkId { get; set; }
      public string Server { get; set; }
      public string Username { get; set; }
      public string Password { get; set; }
    }
  }
}
