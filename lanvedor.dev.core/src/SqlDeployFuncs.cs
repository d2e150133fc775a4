/*
 * Reads a table's column layout from INFORMATION_SCHEMA.COLUMNS through the connection given to
 * the constructor, and returns one ColSchemaInfo per column in ordinal order.
 */
using System.Data.SqlClient;
using System.Globalization;
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.core
{
    public class SqlDeployFuncs
    {
        private readonly LanvedorSqlConn conn;

        public SqlDeployFuncs(LanvedorSqlConn conn)
        {
            this.conn = conn;
        }

        /// <summary>
        /// Len1 is the character length (-1 for MAX), else the datetime precision, else the numeric
        /// precision; Len2 is the numeric scale.
        /// </summary>
        public List<ColSchemaInfo> GetTableColumnInfoList(string tableName)
        {
            // The table name is passed as a parameter, so it is never spliced into the SQL text.
            var tbl = conn.ExecTable("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, DATETIME_PRECISION "
                + "FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table ORDER BY ORDINAL_POSITION", new SqlParameter("@table", tableName));
            // For example, NVARCHAR(50) gives Len1 50, NVARCHAR(MAX) gives -1, DATETIME2(7) gives
            // 7, and DECIMAL(18,2) gives 18 with Len2 2. DbType is upper-cased, and Len1 is parsed
            // with the invariant culture so the machine's locale does not matter.
            return tbl.Rows.Select(row => new ColSchemaInfo
            {
                ColumnName = row.GetTextVal("COLUMN_NAME"),
                DbType = row.GetTextVal("DATA_TYPE").ToUpperInvariant(),
                Len1 = double.Parse(CoreFuncs.GetFirstNonEmptyString(new[] { row.GetTextVal("CHARACTER_MAXIMUM_LENGTH"),
                    row.GetTextVal("DATETIME_PRECISION"), row.GetTextVal("NUMERIC_PRECISION"), "0" }), CultureInfo.InvariantCulture),
                Len2 = row.GetTextVal("NUMERIC_SCALE").ToInt32(),
            }).ToList();
        }
    }
}
