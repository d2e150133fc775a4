// PLACEHOLDER
namespace lanvedor.dev.core
{
    public interface IFileCopier { void SetWebStarted(bool started); void Start(IXLogger2 logger, string src, string trg); void Stop(); }
    public class ColSchemaInfo { public string ColumnName; public string DbType; public double Len1; public int Len2; }
    public class SqlDeployFuncs { public SqlDeployFuncs(Galaxy.Orm.LanvedorSqlConn conn) { } public List<ColSchemaInfo> GetTableColumnInfoList(string t) => null; }
}

