// PLACEHOLDER (panel helpers replace)
using lanvedor.dev.core.XmlModels;
using View = lanvedor.dev.core.XmlModels.View;
namespace lanvedor.dev.winbase
{
    public class DesDbView_Read : UserControl { public DesDbView_Read(View t) { } }
    public class DesList_Read : UserControl { public DesList_Read(ListHead t) { } }
    public class DesPerm_Read : UserControl { public DesPerm_Read(Perm t) { } }
    public class DesParam_Read : UserControl { public DesParam_Read(Param t) { } }
    public class DesDb_Read : UserControl { public DesDb_Read(Database t) { } }
    public class DesDbView_Edit : IfrmCtrlContainer { public DesDbView_Edit(View t, App a) { } }
    public class DesList_Edit : IfrmCtrlContainer { public DesList_Edit(ListHead t, App a) { } }
    public class DesPerm_Edit : IfrmCtrlContainer { public DesPerm_Edit(Perm t, App a) { } }
    public class DesParam_Edit : IfrmCtrlContainer { public DesParam_Edit(Param t, App a) { } }
    public class DesDb_Edit : IfrmCtrlContainer { public DesDb_Edit(Database t, Data a) { } }
}
