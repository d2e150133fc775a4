// PLACEHOLDER (issue 7 helper replaces)
namespace DevTools;
public class frmDevToolsMainForm : Form { }
