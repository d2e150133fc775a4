// PLACEHOLDER (issue 3 helper replaces)
namespace lanvedor.dev.core
{
    public class ColSchemaInfo { public string ColumnName; public string DbType; public double Len1; public int Len2; }
    public class SqlDeployFuncs { public SqlDeployFuncs(Galaxy.Orm.LanvedorSqlConn conn) { } public List<ColSchemaInfo> GetTableColumnInfoList(string t) => null; }
}
