/*
 * Base user control holding the IXContainer host that edit panels call to close themselves.
 */
using lanvedor.dev.core;

namespace lanvedor.dev.winbase
{
    public class IfrmCtrlContainer : UserControl
    {
        public IXContainer _container;
    }
}
