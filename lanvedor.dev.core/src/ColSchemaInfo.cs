/*
 * Holds one table column's name, its SQL type, and its length or precision values.
 */
namespace lanvedor.dev.core
{
    public class ColSchemaInfo
    {
        public string ColumnName { get; set; }
        public string DbType { get; set; }
        public double Len1 { get; set; }
        public int Len2 { get; set; }
    }
}
