// Stand-in for SQL Server: an in-process server keeping each database as a JSON file <DEVTOOLS_SQLSTANDIN_DIR or temp/devtools_sqlstandin>/<server>/<database>.json; it answers only the statement shapes this project sends.
using System.Text.RegularExpressions;
using Galaxy.Core;
using Newtonsoft.Json;

namespace Galaxy.Orm.SqlServer
{
    /// <summary>
    /// In-process imitation of SQL Server that keeps every value as a string in a JSON file and
    /// loads and rewrites the whole database for each statement, so unlike SQL Server there is no
    /// locking between connections and no type conversion of stored values.
    /// </summary>
    public class SqlDb
    {
        public string Name;
        public List<SqlTable> Tables = new List<SqlTable>();
        public List<SqlView> Views = new List<SqlView>();
    }
    public class SqlTable
    {
        public string Name;
        public List<SqlColumn> Columns = new List<SqlColumn>();
        public SqlKey PrimaryKey;
        public long LastIdentity;
        public List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();
    }
    public class SqlColumn
    {
        public string Name;
        public string DataType;
        public int? CharMaxLength;
        public int? NumericPrecision;
        public int? NumericScale;
        public int? DatetimePrecision;
        public bool Nullable;
        public bool Identity;
    }
    public class SqlKey
    {
        public string Name;
        public List<string> Columns = new List<string>();
    }
    public class SqlView
    {
        public string Name;
        public string Definition;
    }

    public class SqlServerError : Exception { public SqlServerError(string message) : base(message) { } }

    public class SqlResult
    {
        public List<string> Columns = new List<string>();
        public List<string[]> Rows = new List<string[]>();
        public int RowsAffected = -1;
    }

    public class SqlServerStandIn
    {
        const string Lit = @"N?'((?:[^']|'')*)'";
        const string Br = @"\[((?:[^\]]|\]\])+)\]";
        const string Id = @"([^\s\[\]()',;]+)";
        const string Ty = @"(\w+(?:\s*\(\s*(?:MAX|\d+)\s*(?:,\s*\d+\s*)?\))?)";
        static readonly Dictionary<string, int> IntegerPrecision = new Dictionary<string, int> { ["int"] = 10, ["bigint"] = 19, ["smallint"] = 5, ["tinyint"] = 3, ["float"] = 53 };

        readonly string folder;
        readonly List<(Regex Shape, Func<string, Match, Dictionary<string, string>, SqlResult> Run)> statements;

        public SqlServerStandIn(string server)
        {
            var root = Environment.GetEnvironmentVariable("DEVTOOLS_SQLSTANDIN_DIR");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "devtools_sqlstandin");
            folder = Path.Combine(root, FileName(server));
            statements = new List<(Regex, Func<string, Match, Dictionary<string, string>, SqlResult>)>
            {
                (Shape($"SELECT name FROM master\\.sys\\.databases WHERE name = {Lit}"), (d, m, p) => Answer("name", Exists(Unq(m, 1)) ? Unq(m, 1) : null)),
                (Shape($"CREATE DATABASE {Br}"), (d, m, p) => CreateDatabase(Unb(m, 1))),
                (Shape($"select name from sys\\.tables where name = {Lit}"), (d, m, p) => Answer("name", FindTable(Load(d), Unq(m, 1))?.Name)),
                (Shape($"CREATE TABLE {Id} \\((.*)\\)"), (d, m, p) => Change(d, db => CreateTable(db, m.Groups[1].Value, m.Groups[2].Value))),
                (Shape($"ALTER TABLE {Id} ADD CONSTRAINT {Id} PRIMARY KEY CLUSTERED \\((.*)\\)"), (d, m, p) => Alter(d, m, t => AddKey(t, m.Groups[2].Value, m.Groups[3].Value))),
                (Shape($"ALTER TABLE {Id} ADD {Br} {Ty}"), (d, m, p) => Alter(d, m, t => AddColumn(t, Unb(m, 2), m.Groups[3].Value))),
                (Shape($"ALTER TABLE {Id} ALTER COLUMN {Br} {Ty}( NOT NULL)?"), (d, m, p) => Alter(d, m, t => AlterColumn(d, t, Unb(m, 2), m.Groups[3].Value, m.Groups[4].Success))),
                (Shape($"ALTER TABLE {Id} DROP COLUMN {Br}"), (d, m, p) => Alter(d, m, t => DropColumn(t, Unb(m, 2)))),
                (Shape($"ALTER TABLE {Id} DROP CONSTRAINT {Id}"), (d, m, p) => Alter(d, m, t => DropKey(t, m.Groups[2].Value))),
                (Shape($"SELECT NAME FROM sys\\.key_constraints WHERE type = 'PK' AND OBJECT_NAME\\(parent_object_id\\) = {Lit}"), (d, m, p) => Answer("NAME", FindTable(Load(d), Unq(m, 1))?.PrimaryKey?.Name)),
                (Shape($"EXEC sys\\.sp_pkeys {Lit}"), (d, m, p) => PrimaryKeyColumns(d, Unq(m, 1))),
                (Shape($"select name from sys\\.views where name = {Lit}"), (d, m, p) => Answer("name", FindView(Load(d), Unq(m, 1))?.Name)),
                (new Regex($@"^\s*CREATE\s+VIEW\s+{Id}\s+AS\s.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline), (d, m, p) => Change(d, db => CreateView(db, m.Groups[1].Value, m.Value))),
                (Shape($"select VIEW_DEFINITION from INFORMATION_SCHEMA\\.VIEWS where TABLE_NAME = {Lit}"), (d, m, p) => ViewDefinition(d, Unq(m, 1))),
                (Shape($"DROP VIEW {Id}"), (d, m, p) => Change(d, db => DropView(db, m.Groups[1].Value))),
                (Shape("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, DATETIME_PRECISION FROM INFORMATION_SCHEMA\\.COLUMNS WHERE TABLE_NAME = @(\\w+) ORDER BY ORDINAL_POSITION"), (d, m, p) => ColumnInfo(d, Param(p, m.Groups[1].Value))),
            };
        }

        static Regex Shape(string pattern) =>
            new Regex("^\\s*" + pattern.Replace(" = ", "\\s*=\\s*").Replace(" ", "\\s+") + "\\s*;?\\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static string Unq(Match m, int g) => m.Groups[g].Value.Replace("''", "'");
        static string Unb(Match m, int g) => m.Groups[g].Value.Replace("]]", "]");
        static string FileName(string name) => string.Concat(name.ToLowerInvariant().Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' || c == '/' ? '_' : c));
        static bool Same(string a, string b) => string.Equals(a?.TrimEnd(), b?.TrimEnd(), StringComparison.OrdinalIgnoreCase);
        string PathOf(string db) => Path.Combine(folder, FileName(db) + ".json");

        public bool Exists(string db) => Same(db, "tempdb") || File.Exists(PathOf(db));

        public SqlDb Load(string db)
        {
            if (!Exists(db)) throw new SqlServerError($"Cannot open database \"{db}\" requested by the login. The login failed.");
            return File.Exists(PathOf(db)) ? JsonConvert.DeserializeObject<SqlDb>(File.ReadAllText(PathOf(db))) : new SqlDb { Name = "tempdb" };
        }

        void Save(SqlDb db)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(PathOf(db.Name), JsonConvert.SerializeObject(db, Formatting.Indented));
        }

        /// <summary>
        /// Parameters are read only by the INFORMATION_SCHEMA.COLUMNS shape and ignored by every
        /// other shape, which takes its values written into the text; SQL Server binds parameters
        /// in any statement.
        /// </summary>
        public SqlResult Execute(string database, string sql, Dictionary<string, string> prms)
        {
            foreach (var (shape, run) in statements)
            {
                var m = shape.Match(sql);
                if (m.Success) return run(database, m, prms);
            }
            var first = Regex.Match(sql, @"\S+").Value;
            throw new SqlServerError($"Incorrect syntax near '{first}'. (the SQL Server stand-in does not answer this statement)");
        }

        static SqlResult Answer(string column, string value)
        {
            var res = new SqlResult { Columns = { column } };
            if (value != null) res.Rows.Add(new[] { value });
            return res;
        }

        static string Param(Dictionary<string, string> prms, string name) =>
            prms != null && prms.TryGetValue(name, out var v) ? v : throw new SqlServerError($"Must declare the scalar variable \"@{name}\".");

        SqlResult Change(string database, Action<SqlDb> change)
        {
            var db = Load(database);
            change(db);
            Save(db);
            return new SqlResult();
        }

        SqlResult Alter(string database, Match m, Action<SqlTable> change) => Change(database, db =>
            change(FindTable(db, m.Groups[1].Value) ?? throw new SqlServerError($"Cannot find the object \"{m.Groups[1].Value}\" because it does not exist or you do not have permissions.")));

        static SqlTable FindTable(SqlDb db, string name) => db.Tables.FirstOrDefault(x => Same(x.Name, name));
        static SqlView FindView(SqlDb db, string name) => db.Views.FirstOrDefault(x => Same(x.Name, name));
        static SqlColumn FindColumn(SqlTable t, string name) => t.Columns.FirstOrDefault(x => Same(x.Name, name));

        SqlResult CreateDatabase(string name)
        {
            if (Exists(name)) throw new SqlServerError($"Database '{name}' already exists. Choose a different database name.");
            Save(new SqlDb { Name = name });
            return new SqlResult();
        }

        static void CheckNewObject(SqlDb db, string name)
        {
            if (FindTable(db, name) != null || FindView(db, name) != null)
                throw new SqlServerError($"There is already an object named '{name}' in the database.");
        }

        static void CreateTable(SqlDb db, string name, string body)
        {
            CheckNewObject(db, name);
            var table = new SqlTable { Name = name };
            string key = null, keyName = null;
            foreach (var item in Regex.Split(body, @",(?![^()]*\))").Select(x => x.Trim()))
            {
                var c = Regex.Match(item, $@"^{Br}\s+{Ty}(?:\s+(NOT\s+)?NULL)?(\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\))?$", RegexOptions.IgnoreCase);
                var k = Regex.Match(item, $@"^CONSTRAINT\s+{Br}\s+PRIMARY\s+KEY\s+CLUSTERED\s*\((.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (c.Success)
                {
                    if (FindColumn(table, Unb(c, 1)) != null) throw new SqlServerError($"Column names in each table must be unique. Column name '{Unb(c, 1)}' in table '{name}' is specified more than once.");
                    var col = NewColumn(Unb(c, 1), c.Groups[2].Value);
                    col.Nullable = !c.Groups[3].Success && !c.Groups[4].Success;
                    col.Identity = c.Groups[4].Success;
                    table.Columns.Add(col);
                }
                else if (k.Success && key == null)
                {
                    keyName = Unb(k, 1);
                    key = k.Groups[2].Value;
                }
                else throw new SqlServerError($"Incorrect syntax near '{item}'.");
            }
            if (key != null) AddKey(table, keyName, key);
            db.Tables.Add(table);
        }

        static SqlColumn NewColumn(string name, string type)
        {
            var m = Regex.Match(type, @"^(\w+)\s*(?:\(\s*(MAX|\d+)\s*(?:,\s*(\d+)\s*)?\))?$", RegexOptions.IgnoreCase);
            var typeName = m.Groups[1].Value.ToLowerInvariant();
            int? arg1 = !m.Groups[2].Success ? (int?)null : m.Groups[2].Value.Equals("MAX", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(m.Groups[2].Value);
            int? arg2 = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : (int?)null;
            var col = new SqlColumn { Name = name, DataType = typeName };
            // Only the types named in this chain are known, so types SQL Server has, such as text,
            // money or varbinary, fail here with "Cannot find data type".
            if (typeName.IN("char", "varchar", "nchar", "nvarchar")) col.CharMaxLength = arg1 ?? 1;
            else if (typeName.IN("decimal", "numeric")) { col.NumericPrecision = arg1 ?? 18; col.NumericScale = arg2 ?? 0; }
            else if (IntegerPrecision.TryGetValue(typeName, out var precision)) { col.NumericPrecision = precision; col.NumericScale = typeName == "float" ? (int?)null : 0; }
            else if (typeName == "datetime2") col.DatetimePrecision = arg1 ?? 7;
            else if (typeName == "datetime") col.DatetimePrecision = 3;
            else if (typeName == "date") col.DatetimePrecision = 0;
            else if (!typeName.IN("bit", "uniqueidentifier")) throw new SqlServerError($"Column, parameter, or variable #1: Cannot find data type {m.Groups[1].Value}.");
            return col;
        }

        static string KeyValue(SqlTable t, Dictionary<string, string> row) => string.Join(", ", t.PrimaryKey.Columns.Select(c => row[FindColumn(t, c).Name] ?? "<NULL>"));

        static void AddKey(SqlTable t, string name, string columns)
        {
            if (t.PrimaryKey != null) throw new SqlServerError($"Table '{t.Name}' already has a primary key defined on it.{Environment.NewLine}Could not create constraint or index. See previous errors.");
            var items = columns.Split(',').Select(x => Regex.Match(x.Trim(), $@"^{Br}(?:\s+ASC)?$", RegexOptions.IgnoreCase)).ToList();
            if (items.Any(x => !x.Success)) throw new SqlServerError("Incorrect syntax near ')'.");
            var key = new SqlKey { Name = name };
            foreach (var col in items.Select(x => Unb(x, 1)))
            {
                var c = FindColumn(t, col) ?? throw new SqlServerError($"Column name '{col}' does not exist in the target table or view.{Environment.NewLine}Could not create constraint or index. See previous errors.");
                if (c.Nullable) throw new SqlServerError($"Cannot define PRIMARY KEY constraint on nullable column in table '{t.Name}'.{Environment.NewLine}Could not create constraint or index. See previous errors.");
                key.Columns.Add(c.Name);
            }
            t.PrimaryKey = key;
            var dup = t.Rows.GroupBy(r => KeyValue(t, r), StringComparer.OrdinalIgnoreCase).FirstOrDefault(g => g.Count() > 1);
            if (dup != null) throw new SqlServerError($"The CREATE UNIQUE INDEX statement terminated because a duplicate key was found for the object name 'dbo.{t.Name}' and the index name '{name}'. The duplicate key value is ({dup.Key}).");
        }

        static void AddColumn(SqlTable t, string name, string type)
        {
            if (FindColumn(t, name) != null) throw new SqlServerError($"Column names in each table must be unique. Column name '{name}' in table '{t.Name}' is specified more than once.");
            var col = NewColumn(name, type);
            col.Nullable = true;
            t.Columns.Add(col);
            foreach (var r in t.Rows) r[name] = null;
        }

        static SqlColumn KeyFreeColumn(SqlTable t, string name, string statement)
        {
            if (t.PrimaryKey != null && t.PrimaryKey.Columns.Any(x => Same(x, name)))
                throw new SqlServerError($"The object '{t.PrimaryKey.Name}' is dependent on column '{name}'.{Environment.NewLine}ALTER TABLE {statement} {name} failed because one or more objects access this column.");
            return FindColumn(t, name);
        }

        /// <summary>
        /// Unlike SQL Server, stored values are neither converted to the new type nor checked
        /// against a new length; only the NOT NULL check runs.
        /// </summary>
        static void AlterColumn(string database, SqlTable t, string name, string type, bool notNull)
        {
            var col = KeyFreeColumn(t, name, "ALTER COLUMN") ?? throw new SqlServerError($"Invalid column name '{name}'.");
            if (notNull && t.Rows.Any(r => r[col.Name] == null))
                throw new SqlServerError($"Cannot insert the value NULL into column '{col.Name}', table '{database}.dbo.{t.Name}'; column does not allow nulls. UPDATE fails.");
            var changed = NewColumn(col.Name, type);
            changed.Nullable = !notNull;
            changed.Identity = col.Identity;
            t.Columns[t.Columns.IndexOf(col)] = changed;
        }

        static void DropColumn(SqlTable t, string name)
        {
            var col = KeyFreeColumn(t, name, "DROP COLUMN") ?? throw new SqlServerError($"ALTER TABLE DROP COLUMN failed because column '{name}' does not exist in table '{t.Name}'.");
            t.Columns.Remove(col);
            foreach (var r in t.Rows) r.Remove(col.Name);
        }

        static void DropKey(SqlTable t, string name)
        {
            if (t.PrimaryKey == null || !Same(t.PrimaryKey.Name, name)) throw new SqlServerError($"'{name}' is not a constraint.{Environment.NewLine}Could not drop constraint. See previous errors.");
            t.PrimaryKey = null;
        }

        SqlResult PrimaryKeyColumns(string database, string table)
        {
            var res = new SqlResult { Columns = { "TABLE_QUALIFIER", "TABLE_OWNER", "TABLE_NAME", "COLUMN_NAME", "KEY_SEQ", "PK_NAME" } };
            var t = FindTable(Load(database), table);
            if (t?.PrimaryKey != null)
                res.Rows.AddRange(t.PrimaryKey.Columns.Select((c, i) => new[] { database, "dbo", t.Name, c, (i + 1).ToString(), t.PrimaryKey.Name }));
            return res;
        }

        static void CreateView(SqlDb db, string name, string sql)
        {
            CheckNewObject(db, name);
            db.Views.Add(new SqlView { Name = name, Definition = sql });
        }

        SqlResult ViewDefinition(string database, string name)
        {
            var def = FindView(Load(database), name)?.Definition;
            return Answer("VIEW_DEFINITION", def?.Substring(0, Math.Min(def.Length, 4000)));
        }

        static void DropView(SqlDb db, string name)
        {
            db.Views.Remove(FindView(db, name) ?? throw new SqlServerError($"Cannot drop the view '{name}', because it does not exist or you do not have permission."));
        }

        SqlResult ColumnInfo(string database, string table)
        {
            var res = new SqlResult { Columns = { "COLUMN_NAME", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE", "DATETIME_PRECISION" } };
            var t = FindTable(Load(database), table);
            if (t != null)
                res.Rows.AddRange(t.Columns.Select(c => new[] { c.Name, c.DataType, c.CharMaxLength?.ToString(), c.NumericPrecision?.ToString(), c.NumericScale?.ToString(), c.DatetimePrecision?.ToString() }));
            return res;
        }

        SqlTable RecordTable(SqlDb db, string table, string written) =>
            FindTable(db, table) ?? throw new SqlServerError($"Invalid object name '{written}'.");

        SqlDb RecordDb(string database, string written) =>
            Exists(database) ? Load(database) : throw new SqlServerError($"Invalid object name '{written}'.");

        static string Column(SqlTable t, string name) =>
            FindColumn(t, name)?.Name ?? throw new SqlServerError($"Invalid column name '{name}'.");

        /// <summary>
        /// Values are compared as text, case-insensitively and ignoring trailing spaces, so a
        /// stored "1" does not match "1.0", whereas SQL Server compares numeric and date columns by
        /// value.
        /// </summary>
        static List<Dictionary<string, string>> Matching(SqlTable t, List<KeyValuePair<string, string>> where)
        {
            var conds = where.Select(w => new { Col = Column(t, w.Key), w.Value }).ToList();
            return t.Rows.Where(r => conds.All(c => r[c.Col] != null && Same(r[c.Col], c.Value))).ToList();
        }

        public List<Dictionary<string, string>> Select(string database, string table, string written, List<string> columns, List<KeyValuePair<string, string>> where)
        {
            var t = RecordTable(RecordDb(database, written), table, written);
            var cols = columns.Select(c => Column(t, c)).ToList();
            return Matching(t, where).Select(r => columns.Select((c, i) => new { c, v = r[cols[i]] }).ToDictionary(x => x.c, x => x.v)).ToList();
        }

        /// <summary>
        /// Values are stored as given, with no conversion to the column type and no check of
        /// CharMaxLength; SQL Server converts each value and rejects strings longer than the
        /// column.
        /// </summary>
        public string Insert(string database, string table, string written, Dictionary<string, string> values)
        {
            var db = RecordDb(database, written);
            var t = RecordTable(db, table, written);
            var given = values.ToDictionary(v => Column(t, v.Key), v => v.Value, StringComparer.OrdinalIgnoreCase);
            string identity = null;
            var row = new Dictionary<string, string>();
            foreach (var c in t.Columns)
            {
                given.TryGetValue(c.Name, out var v);
                if (c.Identity)
                {
                    if (given.ContainsKey(c.Name)) throw new SqlServerError($"Cannot insert explicit value for identity column in table '{t.Name}' when IDENTITY_INSERT is set to OFF.");
                    // The incremented LastIdentity is kept only when the row is saved, because
                    // each statement reloads the database from its file, so a failed insert does
                    // not use up a number; in SQL Server a failed insert still consumes an
                    // identity value.
                    v = identity = (++t.LastIdentity).ToString();
                }
                if (v == null && !c.Nullable) throw new SqlServerError($"Cannot insert the value NULL into column '{c.Name}', table '{db.Name}.dbo.{t.Name}'; column does not allow nulls. INSERT fails.");
                row[c.Name] = v;
            }
            if (t.PrimaryKey != null && t.Rows.Any(r => Same(KeyValue(t, r), KeyValue(t, row))))
                throw new SqlServerError($"Violation of PRIMARY KEY constraint '{t.PrimaryKey.Name}'. Cannot insert duplicate key in object 'dbo.{t.Name}'. The duplicate key value is ({KeyValue(t, row)}).");
            t.Rows.Add(row);
            Save(db);
            return identity;
        }

        /// <summary>
        /// Unlike SQL Server, this does not reject a NULL in a NOT NULL column, a duplicate primary
        /// key, or a change to an identity column.
        /// </summary>
        public int Update(string database, string table, string written, List<KeyValuePair<string, string>> where, List<KeyValuePair<string, string>> sets)
        {
            var db = RecordDb(database, written);
            var t = RecordTable(db, table, written);
            var cols = sets.Select(s => new { Col = Column(t, s.Key), s.Value }).ToList();
            var rows = Matching(t, where);
            foreach (var r in rows)
                foreach (var c in cols) r[c.Col] = c.Value;
            Save(db);
            return rows.Count;
        }

        public int Delete(string database, string table, string written, List<KeyValuePair<string, string>> where)
        {
            var db = RecordDb(database, written);
            var t = RecordTable(db, table, written);
            var rows = Matching(t, where);
            t.Rows.RemoveAll(rows.Contains);
            Save(db);
            return rows.Count;
        }
    }
}
