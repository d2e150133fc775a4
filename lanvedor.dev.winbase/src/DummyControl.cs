/*
 * Empty user control that is kept out of the designer toolbox and declares no members.
 */
using System.ComponentModel;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class DummyControl : UserControl
    {
    }
}
