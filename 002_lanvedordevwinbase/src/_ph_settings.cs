// PLACEHOLDER (issue 7 helper replaces)
namespace lanvedor.dev.winbase
{
    public class frmSettings : Form { public void Init() { } }
}
