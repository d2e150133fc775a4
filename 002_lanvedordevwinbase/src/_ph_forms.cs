// PLACEHOLDER (issue 4 helper replaces)
using lanvedor.dev.core;
namespace lanvedor.dev.winbase
{
    public class frmMessage : Form, IXForm { public void Init(object item) { } }
    public class SelectionControl : Form { public string Retval; public SelectionControl(List<string> values, bool allowNewVal) { } }
    public class FrmVersion : Form { public int Retval; public FrmVersion(int version) { } }
    public class DummyControl : UserControl { }
    public class frmTest01 : Form { }
    public class XLoggerConsole : UserControl, IXLogger2
    {
        public bool lanvedor_HideClearBtn { get; set; }
        public void SetCancelToken(CancellationToken token) { }
        public void ClearConsole() { }
        public void Error(string msg) { }
        public void Info(string msg) { }
        public void Info(string msg, Color color) { }
        public void Warn(string msg) { }
    }
}
namespace lanvedor.dev.winbase.CodeGenerator
{
    public enum ModelTypes { T, V, M }
    public class CodeBuffer
    {
        public void AddLine(string line) { }
        public IDisposable Indent() => null;
        public IDisposable Indent(string header) => null;
        public IDisposable Indent(List<string> header) => null;
        public string GetAllLines() => null;
    }
}
