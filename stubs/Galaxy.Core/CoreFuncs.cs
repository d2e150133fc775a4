// Stand-in for the maker's Galaxy.Core framework (not served by any registry): only the members this project calls.
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Galaxy.Core
{
    public class AppSettingsData
    {
        public string lanvedor_connstr { get; set; }
    }

    public static class CoreFuncs
    {
        public static readonly string Endl = Environment.NewLine;
        public static readonly DateTime DefDate = new DateTime(1900, 1, 1);

        public static string GetErrorText(this Exception ex)
        {
            var parts = new List<string>();
            for (var e = ex; e != null; e = e.InnerException) parts.Add(e.Message);
            return string.Join(Environment.NewLine, parts);
        }

        public static string SerializeXml_UTF8(object obj, bool indent = true, bool omitNamespaces = true)
        {
            var ns = new XmlSerializerNamespaces();
            if (omitNamespaces) ns.Add("", "");
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = indent };
            using (var ms = new MemoryStream())
            {
                using (var w = XmlWriter.Create(ms, settings))
                    new XmlSerializer(obj.GetType()).Serialize(w, obj, ns);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T DeserializeXml_UTF8<T>(this string xml, bool throwOnError = true) where T : class
        {
            try
            {
                using (var r = new StringReader(xml ?? ""))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(r);
            }
            catch
            {
                if (throwOnError) throw;
                return null;
            }
        }

        public static void CopyCorrespondingProps<T>(T src, T trg)
        {
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime))
                    p.SetValue(trg, p.GetValue(src, null), null);
            }
        }

        public static string HidePassword(string connstr)
        {
            var parts = (connstr ?? "").Split(';').Select(part =>
            {
                var key = part.Split('=')[0].Trim();
                return key.IN("pwd", "password") ? key + "=*****" : part;
            });
            return string.Join(";", parts);
        }

        public static AppSettingsData GetAppSettingsData(string path)
        {
            if (!File.Exists(path)) return new AppSettingsData();
            var doc = XDocument.Load(path);
            var el = doc.Descendants().FirstOrDefault(x => x.Name.LocalName.EQ("lanvedor_connstr"));
            return new AppSettingsData { lanvedor_connstr = el?.Value };
        }

        public static void SaveFile(string path, string text)
        {
            var dir = Path.GetDirectoryName(path);
            if (dir.IsNotInitial() && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, text, Encoding.UTF8);
        }

        public static string GetFirstNonEmptyString(string[] values)
        {
            return values.FirstOrDefault(x => x.IsNotInitial()) ?? "";
        }

        public static bool EQ(this string a, string b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        public static bool NE(this string a, string b) => !a.EQ(b);
        public static bool IN(this string a, params string[] values) => values.Any(v => a.EQ(v));

        public static bool IsInitial(this string s) => string.IsNullOrWhiteSpace(s);
        public static bool IsNotInitial(this string s) => !s.IsInitial();
        public static bool IsInitial(this bool b) => !b;
        public static bool IsNotInitial(this bool b) => b;
        public static bool IsInitial(this int i) => i == 0;
        public static bool IsNotInitial(this int i) => i != 0;

        public static string XTrim(this string s) => (s ?? "").Trim();
        public static string XToLower(this string s) => (s ?? "").ToLower();
        public static string[] XSplit(this string s, string separator) => (s ?? "").Split(new[] { separator }, StringSplitOptions.None);
        public static string XJoin(this IEnumerable<string> items, string separator) => string.Join(separator, items ?? Enumerable.Empty<string>());
        public static string XGetAt(this string[] items, int index) => items != null && index >= 0 && index < items.Length ? items[index] : "";
        public static string XFirst(this string[] items) => items.XGetAt(0);
        public static string XLeft(this string s, int len) => (s ?? "").Length <= len ? s ?? "" : s.Substring(0, len);
        public static bool XStartsWith(this string s, string prefix) => (s ?? "").StartsWith(prefix ?? "", StringComparison.OrdinalIgnoreCase);
        public static bool XContains(this string s, string part) => (s ?? "").IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;

        public static int ToInt32(this string s) => int.TryParse((s ?? "").Trim(), out var i) ? i : 0;

        public static PropertyInfo GetPropertyInfo<T>(this Expression<Func<T, object>> expr)
        {
            var body = expr.Body is UnaryExpression u ? u.Operand : expr.Body;
            return (PropertyInfo)((MemberExpression)body).Member;
        }
    }

    public class CommandLineParser
    {
        public class Param
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        public List<Param> Params { get; } = new List<Param>();

        public CommandLineParser(string[] args)
        {
            foreach (var arg in args ?? new string[0])
            {
                var a = arg.TrimStart('-', '/');
                var i = a.IndexOfAny(new[] { '=', ':' });
                Params.Add(i < 0 ? new Param { Name = a, Value = "" } : new Param { Name = a.Substring(0, i), Value = a.Substring(i + 1) });
            }
        }
    }
}
