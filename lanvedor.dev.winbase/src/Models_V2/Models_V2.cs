/*
 * Declares record classes for the system tables in the main database, in the same shape
 * Generate_Models writes. Each RecordBase subclass carries a RecordAttrib with the
 * database-qualified table name, and fields with key, auto-number, format, lookup-query or Unicode
 * settings carry a FieldAttrib. The ~~maindb~~ token in the names is kept as written.
 */
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.winbase.Models_V2
{
	/// <summary>
	/// The key is the auto-numbered PK_ID, and both APPID and MDLID columns are present. STATUS
	/// carries a lookup query that reads TEXT from LANVEDOR_LIST_ITEM for list APSTAT, with the
	/// row's code put in place of %CODE%.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_APP")]
	public class LANVEDOR_APP : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField APPID;

		public TextField MDLID;

		/// <summary>
		/// Unicode = true is the attribute Generate_Models writes for NVARCHAR columns.
		/// </summary>
		[FieldAttrib(Unicode = true)]
		public TextField NAME;

		[FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM ~~maindb~~..LANVEDOR_LIST_ITEM WHERE APPID='SYS' AND NAME='APSTAT' AND CODE='%CODE%' ")]
		public TextField STATUS;
	}

	/// <summary>
	/// Counter rows: VALUE is numeric and LAST_USED is a date with a Format string. The key and
	/// STATUS lookup match LANVEDOR_APP.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_COUNTER")]
	public class LANVEDOR_COUNTER : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField APPID;

		[FieldAttrib(Format = "HH:NN:SS")]
		public DateField LAST_USED;

		public TextField MDLID;

		public TextField NAME;

		[FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM ~~maindb~~..LANVEDOR_LIST_ITEM WHERE APPID='SYS' AND NAME='APSTAT' AND CODE='%CODE%' ")]
		public TextField STATUS;

		public NumField VALUE;
	}

	/// <summary>
	/// File metadata keyed by FILE_ID, which is not auto-numbered, so each new row needs a FILE_ID
	/// set before saving.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_FILE")]
	public class LANVEDOR_FILE : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField FILE_ID;

		public TextField APPID;

		[FieldAttrib(Unicode = true)]
		public TextField CATEGORY;

		public TextField CMPBY;

		[FieldAttrib(Format = "HH:NN")]
		public DateField CMPON;

		[FieldAttrib(Unicode = true)]
		public TextField FILE_EXT;

		public TextField FILE_GRP;

		[FieldAttrib(Unicode = true)]
		public TextField FILE_NAME;

		public NumField FILE_SIZE;

		public TextField MDLID;

		public TextField PARID;

		public TextField TABLENAME;

		[FieldAttrib(Unicode = true)]
		public TextField TEXT_ENCODING;
	}

	/// <summary>
	/// The file data table sits in the separate _F01 database, apart from the LANVEDOR_FILE metadata.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~_F01..LANVEDOR_FILE_DATA")]
	public class LANVEDOR_FILE_DATA : RecordBase
	{
		/// <summary>
		/// The key is the auto-numbered PK_ID, and BINARY_DATA is declared as a TextField.
		/// </summary>
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField BINARY_DATA;

		[FieldAttrib(Unicode = true)]
		public TextField FILE_ID;
	}

	/// <summary>
	/// One row per job run, keyed by the auto-numbered LOGID. Duration is kept both as minutes and
	/// as seconds, each with the Format string 0.00.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_JOBRUNNER_LOG")]
	public class LANVEDOR_JOBRUNNER_LOG : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField LOGID;

		public TextField APPID;

		[FieldAttrib(Format = "HH:NN:SS.FFF")]
		public DateField BEGDATE;

		[FieldAttrib(Format = "0.00")]
		public NumField DURA_MIN;

		[FieldAttrib(Format = "0.00")]
		public NumField DURA_SEC;

		[FieldAttrib(Format = "HH:NN:SS.FFF")]
		public DateField ENDDATE;

		public TextField JOBID;

		public TextField MACHINE_NAME;

		public TextField MDLID;

		public TextField PROGNAME;

		[FieldAttrib(Unicode = true)]
		public TextField RESULT;
	}

	/// <summary>
	/// Job definitions keyed by JOBID, which is not auto-numbered. WT_ST is a text column that
	/// still carries a Format string.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_JOBRUNNER_TASK")]
	public class LANVEDOR_JOBRUNNER_TASK : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1)]
		public TextField JOBID;

		public TextField APPID;

		public BoolField APPLIED;

		public NumField AVG_DURA_SECS;

		public TextField CMPBY;

		[FieldAttrib(Format = "HH:NN:SS")]
		public DateField CMPON;

		public BoolField DISABLED;

		public TextField MDLID;

		public TextField MODBY;

		[FieldAttrib(Format = "HH:NN:SS")]
		public DateField MODON;

		public TextField NAME;

		public TextField PROGNAME;

		public NumField WT_MO;

		public TextField WT_SC;

		[FieldAttrib(Format = "HH:NN")]
		public TextField WT_ST;
	}

	/// <summary>
	/// The table that type-L lookup queries read: TEXT is found by APPID or MDLID together with
	/// NAME and CODE, and ORD holds each item's position.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_LIST_ITEM")]
	public class LANVEDOR_LIST_ITEM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField APPID;

		public TextField CODE;

		public TextField MDLID;

		public TextField NAME;

		public NumField ORD;

		[FieldAttrib(Unicode = true)]
		public TextField TEXT;
	}

	/// <summary>
	/// Permission rows keyed by the auto-numbered PK_ID, with PERM_ID and STATUS as plain text
	/// columns.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_PERM")]
	public class LANVEDOR_PERM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField APPID;

		public TextField MDLID;

		public TextField PERM_ID;

		public TextField STATUS;
	}

	/// <summary>
	/// Parameter rows keyed by the auto-numbered PK_ID, with VALUE stored as a Unicode column.
	/// </summary>
	[RecordAttrib(TableName = "~~maindb~~..LANVEDOR_PARAM")]
	public class LANVEDOR_PARAM : RecordBase
	{
		[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]
		public TextField PK_ID;

		public TextField APPID;

		public TextField MDLID;

		public TextField NAME;

		public TextField STATUS;

		[FieldAttrib(Unicode = true)]
		public TextField VALUE;
	}
}
