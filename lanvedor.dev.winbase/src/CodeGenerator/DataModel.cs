/*
 * Holds the generator's in-memory form of one table or view: its names, its kind and an ordered
 * list of fields, each carrying attribute settings and text-lookup parts.
 */
namespace lanvedor.dev.winbase.CodeGenerator;

public class DataModel
{
	/// <summary>
	/// String members start as empty strings rather than null.
	/// </summary>
	public class Field
	{
		public DataModel Parent;
		public string Name = "";
		public bool IsKey;
		public decimal KeyOrder;
		public bool AutoNumber;
		public bool WebOnly;
		public bool MultiVal;
		public string Type = "";
		public string Title = "";
		public string Format = "";
		public string TxtType = "";
		public string TxtSql = "";
		public string TxtList = "";
		public string TxtApp = "";
		public string TxtObj = "";
		public string TxtCode = "";
		public string TxtText = "";

		public string DbType = "";
	}
	List<Field> _fields = new List<Field>();
	public string AppName;
	public string ClassName;
	public string TableName;
	public string BaseTable;
	public ModelTypes Type;
	public string DbName;
	public bool OnlyTableName;

	/// <summary>
	/// Fields yields the list in insertion order through an iterator, so callers cannot change it
	/// through this property. AddField is the only way to add a field, and it sets Parent.
	/// </summary>
	public IEnumerable<Field> Fields { get { foreach (var field in _fields) yield return field; } }

	public void AddField(Field field)
	{
		field.Parent = this;
		_fields.Add(field);
	}
}
