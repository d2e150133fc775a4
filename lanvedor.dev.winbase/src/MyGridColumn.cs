/*
 * Property bag describing one grid column: name, title, width, value type and a PropertyInfo.
 */
using System.Reflection;

namespace lanvedor.dev.winbase;

public class MyGridColumn {
    public string Name { get; set; }
    public string Title { get; set; }
    public int Width { get; set; }
    public Type Type { get; set; }
    public PropertyInfo Prop { get; set; }
}
