// PLACEHOLDER (panel helpers replace)
using lanvedor.dev.core.XmlModels;
using View = lanvedor.dev.core.XmlModels.View;
namespace lanvedor.dev.winbase
{
    public class DesDbTable_Read : UserControl { public DesDbTable_Read(Table t) { } }
    public class DesDbTable_Edit : IfrmCtrlContainer { public DesDbTable_Edit(Table t, App a) { } }
    public class DesDbCmmField_Edit : IfrmCtrlContainer { public DesDbCmmField_Edit(Field f, Table t, Action a) { } public DesDbCmmField_Edit(Field f, View t, Action a) { } }
    public class DesDbTable_Move : IfrmCtrlContainer { public DesDbTable_Move(Table t) { } }
    public class XTableIndexColGridControl : UserControl { }
}
