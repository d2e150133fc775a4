/*
 * An empty form with no controls or behaviour of its own.
 */
namespace lanvedor.dev.winbase
{
    public class frmTest01 : Form
    {
    }
}
