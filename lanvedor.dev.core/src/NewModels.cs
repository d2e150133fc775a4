/*
 * Galaxy.Orm record classes for the DSG_ design tables, each named in its RecordAttrib with the
 * same ~~maindb~~.. prefix. Fields marked IsKey form the table's key in KeyOrder sequence. Every
 * table's key starts with APPID, so each row belongs to one app. The text columns flagged Unicode
 * are NAME, QUERY, DESCR and TEXT; the others use the default text setting.
 */
using Galaxy.Orm;

namespace lanvedor.dev.core.NewModels
{
    [RecordAttrib(TableName = "~~maindb~~..DSG_APP")]
    public class DSG_APP : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        public TextField DBNAME;
        [FieldAttrib(Unicode = true)]
        public TextField NAME;
        public TextField STATUS;
    }
    /// <summary>
    /// One row per model of an app, keyed by APPID and MDLID.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_TABLE")]
    public class DSG_TABLE : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField MDLID;
        [FieldAttrib(Unicode = true)]
        public TextField QUERY;
        public TextField TTYPE;
    }
    /// <summary>
    /// One row per field of a model; its columns match by name the Field properties edited in
    /// DesDbCmmField_Edit, with FLDTYPE holding Type.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_FIELD")]
    public class DSG_FIELD : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField MDLID;
        [FieldAttrib(IsKey = true, KeyOrder = 3)]
        public TextField FLDID;
        public BoolField AUTONUMBER;
        public NumField DBLEN;
        public TextField DBTYPE;
        [FieldAttrib(Unicode = true)]
        public TextField DESCR;
        public TextField FLDTYPE;
        public TextField FORMAT;
        public NumField KEYORDER;
        public BoolField MULTIVAL;
        public BoolField NO_CALC;
        public TextField REF_APP;
        public TextField REF_FLD;
        public TextField REF_TAB;
        public TextField TXT_APP;
        public TextField TXT_CODE;
        public TextField TXT_LIST;
        public TextField TXT_OBJ;
        public TextField TXT_TEXT;
        public TextField TXT_TYPE;
        public BoolField WEBONLY;
    }
    /// <summary>
    /// List header keyed by APPID and NAME.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_LSTM")]
    public class DSG_LSTM : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField NAME;
        public TextField TYPEA;
    }
    /// <summary>
    /// List entries share DSG_LSTM's two key columns and add CODE, so one list name can have many
    /// codes.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_LSTD")]
    public class DSG_LSTD : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField NAME;
        [FieldAttrib(IsKey = true, KeyOrder = 3)]
        public TextField CODE;
        public NumField ORD;
        [FieldAttrib(Unicode = true)]
        public TextField TEXT;
    }
    /// <summary>
    /// Permission ids of an app, with no other columns.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_PERM")]
    public class DSG_PERM : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField PERM_ID;
    }
    /// <summary>
    /// Counters keyed by app and name, with FULL_LEN and NMRT_TYPE as data.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_COUNTER")]
    public class DSG_COUNTER : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField NAME;
        public NumField FULL_LEN;
        public TextField NMRT_TYPE;
    }
    /// <summary>
    /// Parameter names per app; the key is the whole record.
    /// </summary>
    [RecordAttrib(TableName = "~~maindb~~..DSG_PARAM")]
    public class DSG_PARAM : RecordBase
    {
        [FieldAttrib(IsKey = true, KeyOrder = 1)]
        public TextField APPID;
        [FieldAttrib(IsKey = true, KeyOrder = 2)]
        public TextField NAME;
    }
}
