// Stand-in for Windows WMI's System.Management (not implemented under Mono): answers the Win32_Process queries of WinFuncs from /proc.
using System.Collections;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Builds Win32_Process results from the /proc entries each time Get is called. Unlike WMI, the
    /// WHERE clause takes only a single column = value test, and Name and Caption come from the
    /// process name in /proc/&lt;pid&gt;/stat, which Linux cuts to 15 characters, not from the
    /// executable file name.
    /// </summary>
    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(Dictionary<string, object> props)
        {
            foreach (var p in props) _props[p.Key] = p.Value;
        }

        public object this[string propertyName] => _props.TryGetValue(propertyName, out var v) ? v : throw new ManagementException("Not found");
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        readonly List<ManagementBaseObject> _items;
        internal ManagementObjectCollection(List<ManagementBaseObject> items) { _items = items; }
        public int Count => _items.Count;
        public IEnumerator<ManagementBaseObject> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        static readonly Regex QueryRx = new Regex(@"^\s*SELECT\s+(?<cols>.+?)\s+FROM\s+Win32_Process(\s+WHERE\s+(?<col>\w+)\s*=\s*(?<val>.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        readonly string _query;

        public ManagementObjectSearcher(string queryString) { _query = queryString; }

        public ManagementObjectCollection Get()
        {
            var m = QueryRx.Match(_query);
            if (!m.Success) throw new ManagementException("Invalid query");
            var cols = m.Groups["cols"].Value.Trim() == "*" ? null : m.Groups["cols"].Value.Split(',').Select(x => x.Trim()).ToList();
            string filterCol = m.Groups["col"].Success ? m.Groups["col"].Value : null;
            string filterVal = m.Groups["val"].Success ? Unquote(m.Groups["val"].Value.Trim()) : null;

            var items = new List<ManagementBaseObject>();
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                if (!int.TryParse(Path.GetFileName(dir), out var pid)) continue;
                var props = ReadProcess(dir, pid);
                if (props == null) continue;
                if (filterCol != null)
                {
                    if (!props.TryGetValue(filterCol, out var v)) throw new ManagementException("Invalid query");
                    if (!string.Equals(Convert.ToString(v), filterVal, StringComparison.OrdinalIgnoreCase)) continue;
                }
                if (cols != null)
                {
                    var sel = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (var c in cols)
                    {
                        if (!props.TryGetValue(c, out var v)) throw new ManagementException("Invalid query");
                        sel[c] = v;
                    }
                    props = sel;
                }
                items.Add(new ManagementBaseObject(props));
            }
            return new ManagementObjectCollection(items);
        }

        static string Unquote(string s)
        {
            if (s.Length >= 2 && (s[0] == '\'' || s[0] == '"') && s[s.Length - 1] == s[0])
                return s.Substring(1, s.Length - 2).Replace("\\\\", "\\").Replace("\\" + s[0], s[0].ToString());
            return s;
        }

        static Dictionary<string, object> ReadProcess(string dir, int pid)
        {
            try
            {
                var stat = File.ReadAllText(Path.Combine(dir, "stat"));
                var close = stat.LastIndexOf(')');
                var name = stat.Substring(stat.IndexOf('(') + 1, close - stat.IndexOf('(') - 1);
                var ppid = uint.Parse(stat.Substring(close + 2).Split(' ')[1]);
                var cmd = File.ReadAllText(Path.Combine(dir, "cmdline")).TrimEnd('\0').Replace('\0', ' ');
                string exe = null;
                try { exe = new FileInfo(Path.Combine(dir, "exe")).Exists ? ReadLink(Path.Combine(dir, "exe")) : null; } catch { }
                return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    ["ProcessId"] = (uint)pid,
                    ["ParentProcessId"] = ppid,
                    ["Name"] = name,
                    ["Caption"] = name,
                    ["CommandLine"] = cmd.Length == 0 ? null : cmd,
                    ["ExecutablePath"] = exe,
                };
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        [Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        static extern int readlink(string path, byte[] buf, int bufsiz);

        static string ReadLink(string path)
        {
            var buf = new byte[4096];
            var n = readlink(path, buf, buf.Length);
            return n <= 0 ? null : Text.Encoding.UTF8.GetString(buf, 0, n);
        }

        public void Dispose() { }
    }
}
