/*
 * Maps rows of several design tables onto record classes for the Galaxy.Orm layer, with one nested
 * class per table. Each class names its table through RecordAttrib and has one typed field per
 * column. FieldAttrib marks key columns and their position in the composite key, flags columns
 * that hold Unicode text, and attaches a lookup query to some coded columns. The classes hold no
 * logic of their own, so reading and writing rest on RecordBase and these attributes.
 */
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.core
{
    /// <summary>
    /// Static holder only, so the record types are reached as OldModels.APP, OldModels.LSTD and so
    /// on.
    /// </summary>
    public static class OldModels
    {
        /// <summary>
        /// The table comes from this attribute, not from the class name, so renaming the class
        /// leaves the mapping unchanged.
        /// </summary>
        [RecordAttrib(TableName = "DES2..APP")]
        public class APP : RecordBase
        {
            /// <summary>
            /// APPID alone is the key here, while the other keyed tables below combine APPID with a
            /// second or third column.
            /// </summary>
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            public TextField ASSIGNEE;
            public TextField BIZPERSON;
            public TextField CONNSTR;
            public TextField DBNAME;
            [FieldAttrib(Unicode = true)]
            public TextField DESCR;
            public TextField DEV_SRV;
            [FieldAttrib(Unicode = true)]
            public TextField NAME;
            public TextField PROD_SRV1;
            public TextField PROD_SRV2;
            /// <summary>
            /// STATUS holds a code, and the attached query selects the first TEXT from the
            /// list-item table whose list NAME is APSTAT and whose CODE matches the %CODE% token.
            /// </summary>
            [FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM GLXDB01..LANVEDOR_LIST_ITEM WHERE APPID='DES' AND NAME='APSTAT' AND CODE='%CODE%' ")]
            public TextField STATUS;
            public TextField TEST_SRV;
        }
        /// <summary>
        /// Class and table names differ here: DSG_COUNTER maps to EFCOUNTER, and DSG_PARAM and
        /// DSG_PERM below map to EFPARAM and EFROLE.
        /// </summary>
        [RecordAttrib(TableName = "des2..EFCOUNTER")]
        public class DSG_COUNTER : RecordBase
        {
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            /// <summary>
            /// KeyOrder 2 puts the counter name second in the key after APPID, so one application
            /// can hold several counters with distinct names.
            /// </summary>
            [FieldAttrib(IsKey = true, KeyOrder = 2)]
            public TextField counterNAME;
            public NumField FULL_LEN;
            [FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM GLXDB01..LANVEDOR_LIST_ITEM WHERE APPID='DES' AND NAME='NMRT_TYPE' AND CODE='%CODE%' ")]
            public TextField NMRT_TYPE;
        }
        /// <summary>
        /// No column in this class carries IsKey, so no key for DFIELD rows is declared through
        /// these attributes.
        /// </summary>
        [RecordAttrib(TableName = "des2..DFIELD")]
        public class DSG_FIELD : RecordBase
        {
            public TextField APPID;
            public TextField AUTONUMBER;
            public NumField DBLEN;
            public TextField DBTYPE;
            public TextField DESCR;
            public TextField ENCRYPTED;
            public TextField FLDID;
            [FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM GLXDB01..LANVEDOR_LIST_ITEM WHERE APPID='DES' AND NAME='FLDTYPE' AND CODE='%CODE%' ")]
            public TextField FLDTYPE;
            public TextField FORMAT;
            public TextField GRP1;
            public TextField GRP2;
            public TextField GRP3;
            public TextField GRP4;
            public TextField IS_PROCESSED;
            public TextField ISKEY;
            public NumField KEYORDER;
            public TextField MDLID;
            public TextField MODEL;
            public TextField MULTIVAL;
            public TextField NO_CALC;
            public TextField REF_APP;
            public TextField REF_FLD;
            public TextField REF_TAB;
            /// <summary>
            /// Uses the same APSTAT list as APP.STATUS, so both status columns read their texts
            /// from one set of codes.
            /// </summary>
            [FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM GLXDB01..LANVEDOR_LIST_ITEM WHERE APPID='DES' AND NAME='APSTAT' AND CODE='%CODE%' ")]
            public TextField STATUS;
            [FieldAttrib(Unicode = true)]
            public TextField TITLE;
            public TextField TXT_APP;
            public TextField TXT_CODE;
            public TextField TXT_LIST;
            public TextField TXT_OBJ;
            [FieldAttrib(Unicode = true)]
            public TextField TXT_SQL;
            public TextField TXT_TEXT;
            [FieldAttrib(TxtSql = "SELECT TOP 1 TEXT FROM GLXDB01..LANVEDOR_LIST_ITEM WHERE APPID='DES' AND NAME='TXT_TYPE' AND CODE='%CODE%' ")]
            public TextField TXT_TYPE;
            public TextField WEBONLY;
        }
        /// <summary>
        /// Item rows of a list: APPID, NAME and CODE in that key order identify one entry, ORD
        /// holds its position and TEXT holds Unicode text.
        /// </summary>
        [RecordAttrib(TableName = "DES2..LSTD")]
        public class LSTD : RecordBase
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
        /// Header rows of a list, keyed by APPID and NAME, the same two columns that lead the key
        /// of LSTD.
        /// </summary>
        [RecordAttrib(TableName = "DES2..LSTM")]
        public class LSTM : RecordBase
        {
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            [FieldAttrib(IsKey = true, KeyOrder = 2)]
            public TextField NAME;
            public TextField TYPEA;
        }
        [RecordAttrib(TableName = "des2..EFPARAM")]
        public class DSG_PARAM : RecordBase
        {
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            [FieldAttrib(IsKey = true, KeyOrder = 2)]
            public TextField NAME;
        }
        [RecordAttrib(TableName = "des2..EFROLE")]
        public class DSG_PERM : RecordBase
        {
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            [FieldAttrib(IsKey = true, KeyOrder = 2)]
            public TextField ROLENAME;
            public TextField RTYPE;
        }
        [RecordAttrib(TableName = "des2..DTABLE")]
        public class DTABLE : RecordBase
        {
            [FieldAttrib(IsKey = true, KeyOrder = 1)]
            public TextField APPID;
            [FieldAttrib(IsKey = true, KeyOrder = 2)]
            public TextField MDLID;
            public BoolField ONLY_TABLENAME;
            public TextField BASE_MODEL;
            [FieldAttrib(Unicode = true)]
            public TextField QUERY;
            public TextField TTYPE;
        }
    }
}
