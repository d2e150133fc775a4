// Stand-in for the maker's Galaxy.Orm (not served by any registry): only the members this project calls. SKELETON
using System.Linq.Expressions;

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

    public abstract class FieldBase { }
    public class TextField : FieldBase { public string Val { get; set; } public bool EQ(string v) => throw new NotImplementedException(); }
    public class NumField : FieldBase { public decimal Val { get; set; } public bool EQ(decimal v) => throw new NotImplementedException(); }
    public class BoolField : FieldBase { public bool Val { get; set; } public bool EQ(bool v) => throw new NotImplementedException(); }
    public class DateField : FieldBase { public DateTime Val { get; set; } public bool EQ(DateTime v) => throw new NotImplementedException(); }

    public abstract class RecordBase
    {
        public bool IsNewDoc { get; set; }
        public void Save() => throw new NotImplementedException();
    }

    public class MetaData { }
    public static class OrmFuncs { public static MetaData New_MetaData(List<Type> types) => throw new NotImplementedException(); }

    public class Row { public string GetTextVal(string column) => throw new NotImplementedException(); }
    public class Table { public List<Row> Rows { get; } = new List<Row>(); }

    public class Query<T> where T : RecordBase
    {
        public Query<T> Where(Expression<Func<T, bool>> expr) => throw new NotImplementedException();
        public List<T> DoGetRecs() => throw new NotImplementedException();
        public T DoGetFirstRec() => throw new NotImplementedException();
        public T DoGetFirstRecOrNew() => throw new NotImplementedException();
        public int DoDeleteRecs() => throw new NotImplementedException();
        public Query<T> SetTextVal(Expression<Func<T, TextField>> field, string value) => throw new NotImplementedException();
        public int DoUpdateRecs() => throw new NotImplementedException();
    }

    public class LanvedorSqlConn : IDisposable
    {
        public LanvedorSqlConn(MetaData meta, string connstr) => throw new NotImplementedException();
        public string ExecText(string sql, string defaultValue) => throw new NotImplementedException();
        public int ExecNonQuery(string sql) => throw new NotImplementedException();
        public Table ExecTable(string sql) => throw new NotImplementedException();
        public T NewRec<T>() where T : RecordBase, new() => throw new NotImplementedException();
        public Query<T> NewQuery<T>() where T : RecordBase, new() => throw new NotImplementedException();
        public void Dispose() { }
    }
}
