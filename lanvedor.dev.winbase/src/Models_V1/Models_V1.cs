/*
 * ORM record classes for five tables, each mapped by RecordAttrib to a table name with a
 * ~~maindb~~ prefix. FieldAttrib marks key columns, where KeyOrder gives the position in a
 * composite key, and columns stored as Unicode. Perm, counter and param rows are keyed by APPID
 * plus a second column, so such names are unique only within one app.
 */
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.winbase.Models_V1
{
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_APP")]
	public class LANVEDOR_APP : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField APPID;

		[FieldAttrib(Unicode = true)]
		public TextField NAME;

		public TextField STATUS;
	}

	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_LIST_ITEM")]
	public class LANVEDOR_LIST_ITEM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField PK_ID;

		/// <summary>
		/// Not a key column here, so list items are identified by PK_ID alone.
		/// </summary>
		public TextField APPID;

		public TextField CODE;

		public TextField NAME;

		public NumField ORD;

		[FieldAttrib(Unicode = true)]
		public TextField TEXT;
	}

	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_PERM")]
	public class LANVEDOR_PERM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField APPID;

		[FieldAttrib(IsKey = true, KeyOrder = 2)]
		public TextField PERM_ID;

		public TextField STATUS;
	}

	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_COUNTER")]
	public class LANVEDOR_COUNTER : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField APPID;

		[FieldAttrib(IsKey = true, KeyOrder = 2)]
		public TextField NAME;

		public TextField STATUS;

		public NumField VALUE;
	}

	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_PARAM")]
	public class LANVEDOR_PARAM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField APPID;

		[FieldAttrib(IsKey = true, KeyOrder = 2)]
		public TextField NAME;

		public TextField STATUS;

		[FieldAttrib(Unicode = true)]
		public TextField VALUE;
	}
}
