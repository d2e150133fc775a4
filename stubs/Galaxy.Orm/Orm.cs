// Stand-in for the maker's Galaxy.Orm (not served by any registry): only the members this project calls, on the SQL Server stand-in in SqlServer/.
using System.Data.SqlClient;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Galaxy.Orm.SqlServer;

namespace Galaxy.Orm
{
    public class _asm_loader { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RecordAttrib : Attribute { public string TableName { get; set; } }

    [AttributeUsage(AttributeTargets.Field)]
    public class FieldAttrib : Attribute
    {
        public bool IsKey { get; set; }
        public int KeyOrder { get; set; }
        public bool AutoNumber { get; set; }
        public bool Unicode { get; set; }
        public string TxtSql { get; set; }
        public string Format { get; set; }
    }

    public abstract class FieldBase
    {
        internal abstract string GetDb();
        internal abstract void SetDb(string value);

        internal static string ToDb(object v) => v switch
        {
            null => null,
            bool b => b ? "1" : "0",
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => v.ToString(),
        };
    }
    public class TextField : FieldBase
    {
        public string Val { get; set; } = "";
        public bool EQ(string v) => Val == v;
        internal override string GetDb() => Val;
        internal override void SetDb(string value) => Val = value ?? "";
    }
    public class NumField : FieldBase
    {
        public decimal Val { get; set; }
        public bool EQ(decimal v) => Val == v;
        internal override string GetDb() => ToDb(Val);
        internal override void SetDb(string value) => Val = value == null ? 0 : decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
    public class BoolField : FieldBase
    {
        public bool Val { get; set; }
        public bool EQ(bool v) => Val == v;
        internal override string GetDb() => ToDb(Val);
        internal override void SetDb(string value) => Val = value == "1";
    }
    public class DateField : FieldBase
    {
        public DateTime Val { get; set; }
        public bool EQ(DateTime v) => Val == v;
        internal override string GetDb() => ToDb(Val);
        internal override void SetDb(string value) => Val = value == null ? default : DateTime.Parse(value, CultureInfo.InvariantCulture);
    }

    public abstract class RecordBase
    {
        internal LanvedorSqlConn Conn;
        public bool IsNewDoc { get; set; }
        public void Save() => Conn.Save(this);

        internal IEnumerable<(FieldAttrib Attr, string Name, FieldBase Field)> Fields(MetaData meta) =>
            meta.Fields(GetType()).Select(f => (f.GetCustomAttribute<FieldAttrib>() ?? new FieldAttrib(), f.Name, (FieldBase)f.GetValue(this)));
    }

    public class MetaData
    {
        internal readonly Dictionary<Type, string> TableNames = new Dictionary<Type, string>();
        internal List<FieldInfo> Fields(Type t) => t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => typeof(FieldBase).IsAssignableFrom(f.FieldType)).ToList();
    }

    public static class OrmFuncs
    {
        public static MetaData New_MetaData(List<Type> types)
        {
            var meta = new MetaData();
            foreach (var t in types.Select(x => x.Assembly).Distinct().SelectMany(a => a.GetTypes()))
            {
                var attr = t.GetCustomAttribute<RecordAttrib>();
                if (attr != null && typeof(RecordBase).IsAssignableFrom(t)) meta.TableNames[t] = attr.TableName;
            }
            return meta;
        }
    }

    public class Row
    {
        readonly Dictionary<string, string> values;
        internal Row(Dictionary<string, string> values) { this.values = values; }
        public string GetTextVal(string column) => values[column] ?? "";
    }
    public class Table { public List<Row> Rows { get; } = new List<Row>(); }

    public class Query<T> where T : RecordBase, new()
    {
        readonly LanvedorSqlConn conn;
        readonly List<KeyValuePair<string, string>> where = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, string>> sets = new List<KeyValuePair<string, string>>();
        internal Query(LanvedorSqlConn conn) { this.conn = conn; }

        public Query<T> Where(Expression<Func<T, bool>> expr)
        {
            AddCondition(expr.Body);
            return this;
        }

        void AddCondition(Expression e)
        {
            if (e is BinaryExpression b && b.NodeType == ExpressionType.AndAlso)
            {
                AddCondition(b.Left);
                AddCondition(b.Right);
            }
            else if (e is MethodCallExpression m && m.Method.Name == "EQ" && m.Object is MemberExpression f && f.Expression is ParameterExpression)
                where.Add(new KeyValuePair<string, string>(f.Member.Name, FieldBase.ToDb(Expression.Lambda(m.Arguments[0]).Compile().DynamicInvoke())));
            else
                throw new NotSupportedException("Where takes x.FIELD.EQ(value) joined by &&: " + e);
        }

        public List<T> DoGetRecs() => conn.Select<T>(where);
        public T DoGetFirstRec() => DoGetRecs().FirstOrDefault();
        public T DoGetFirstRecOrNew() => DoGetFirstRec() ?? conn.NewRec<T>();
        public int DoDeleteRecs() => conn.Delete<T>(where);
        public Query<T> SetTextVal(Expression<Func<T, TextField>> field, string value)
        {
            sets.Add(new KeyValuePair<string, string>(((MemberExpression)field.Body).Member.Name, value));
            return this;
        }
        public int DoUpdateRecs() => conn.Update<T>(where, sets);
    }

    public class LanvedorSqlConn : IDisposable
    {
        readonly MetaData meta;
        readonly SqlServerStandIn server;
        readonly string database;

        public LanvedorSqlConn(MetaData meta, string connstr)
        {
            this.meta = meta;
            var parts = connstr.Split(';').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2)
                .ToDictionary(x => x[0].Trim().ToLowerInvariant(), x => x[1].Trim());
            if (!parts.TryGetValue("server", out var srv) || !parts.TryGetValue("database", out database))
                throw new ArgumentException("The connection string needs server=…;database=…");
            server = new SqlServerStandIn(srv);
            server.Load(database);
        }

        public string ExecText(string sql, string defaultValue)
        {
            var res = server.Execute(database, sql, null);
            return res.Rows.Count == 0 ? defaultValue : res.Rows[0][0] ?? defaultValue;
        }
        public int ExecNonQuery(string sql) => server.Execute(database, sql, null).RowsAffected;
        public Table ExecTable(string sql) => ExecTable(sql, new SqlParameter[0]);
        public Table ExecTable(string sql, params SqlParameter[] prms)
        {
            var res = server.Execute(database, sql, prms.ToDictionary(p => p.ParameterName.TrimStart('@'), p => FieldBase.ToDb(p.Value), StringComparer.OrdinalIgnoreCase));
            var table = new Table();
            foreach (var r in res.Rows)
                table.Rows.Add(new Row(res.Columns.Select((c, i) => new { c, i }).ToDictionary(x => x.c, x => r[x.i], StringComparer.OrdinalIgnoreCase)));
            return table;
        }

        public T NewRec<T>() where T : RecordBase, new()
        {
            var rec = new T { Conn = this, IsNewDoc = true };
            foreach (var f in meta.Fields(typeof(T))) f.SetValue(rec, Activator.CreateInstance(f.FieldType));
            return rec;
        }
        public Query<T> NewQuery<T>() where T : RecordBase, new() => new Query<T>(this);
        public void Dispose() { }

        (string Db, string Table, string Written) Target(Type t)
        {
            if (!meta.TableNames.TryGetValue(t, out var written)) throw new InvalidOperationException(t.FullName + " is not a record type of the meta data");
            var name = written.Replace("~~maindb~~", database);
            var i = name.IndexOf("..", StringComparison.Ordinal);
            return i < 0 ? (database, name, name) : (name.Substring(0, i), name.Substring(i + 2), name);
        }

        internal List<T> Select<T>(List<KeyValuePair<string, string>> where) where T : RecordBase, new()
        {
            var (db, table, written) = Target(typeof(T));
            var names = meta.Fields(typeof(T)).Select(f => f.Name).ToList();
            return server.Select(db, table, written, names, where).Select(row =>
            {
                var rec = NewRec<T>();
                rec.IsNewDoc = false;
                foreach (var f in rec.Fields(meta)) f.Field.SetDb(row[f.Name]);
                return rec;
            }).ToList();
        }

        internal int Delete<T>(List<KeyValuePair<string, string>> where)
        {
            var (db, table, written) = Target(typeof(T));
            return server.Delete(db, table, written, where);
        }

        internal int Update<T>(List<KeyValuePair<string, string>> where, List<KeyValuePair<string, string>> sets)
        {
            var (db, table, written) = Target(typeof(T));
            return server.Update(db, table, written, where, sets);
        }

        internal void Save(RecordBase rec)
        {
            var (db, table, written) = Target(rec.GetType());
            var fields = rec.Fields(meta).ToList();
            if (rec.IsNewDoc)
            {
                var identity = server.Insert(db, table, written, fields.Where(f => !f.Attr.AutoNumber).ToDictionary(f => f.Name, f => f.Field.GetDb()));
                foreach (var f in fields.Where(f => f.Attr.AutoNumber)) f.Field.SetDb(identity);
                rec.IsNewDoc = false;
            }
            else
            {
                server.Update(db, table, written,
                    fields.Where(f => f.Attr.IsKey).Select(f => new KeyValuePair<string, string>(f.Name, f.Field.GetDb())).ToList(),
                    fields.Where(f => !f.Attr.IsKey).Select(f => new KeyValuePair<string, string>(f.Name, f.Field.GetDb())).ToList());
            }
        }
    }
}
