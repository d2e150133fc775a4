/*
 * Defines the object tree that XmlSerializer reads and writes: a Root element holding a Data
 * section that lists databases and applications, where each application carries its tables, views,
 * lists, permissions, counters and parameters. Collection properties use XmlArray and
 * XmlArrayItem, so each list becomes a wrapper element with one named child element per entry.
 * Every collection starts as an empty list, so a tree built in code can be filled directly. Apart
 * from the in-memory IsNewDoc flag and the GetOrdStr sort helper, the types are plain data.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace lanvedor.dev.core
{
    namespace XmlModels
    {
        /// <summary>
        /// Shared base for the serialized design objects; it adds only the IsNewDoc flag.
        /// </summary>
        public class IDesObj
        {
            /// <summary>
            /// XmlIgnore keeps this flag out of the XML, so it lives only in memory and is false on
            /// every object created while reading a file.
            /// </summary>
            [XmlIgnore]
            public bool IsNewDoc = false;
        }
        /// <summary>
        /// XmlRoot fixes the document element name to Root.
        /// </summary>
        [XmlRoot("Root")]
        public class Root
        {
            public string TimeStamp { get; set; }
            /// <summary>
            /// Newly created trees get "2.1"; a FileVersion element read from a file replaces it.
            /// </summary>
            public string FileVersion { get; set; } = "2.1";
            public Data Data { get; set; } = new Data();
        }
        public class Data
        {
            public int Version { get; set; }
            /// <summary>
            /// Written as a Databases wrapper element with one Database element per entry; the
            /// other XmlArray pairs in this file follow the same pattern.
            /// </summary>
            [XmlArray("Databases")]
            [XmlArrayItem("Database")]
            public List<Database> Databases { get; set; } = new List<Database>();
            [XmlArray("Apps")]
            [XmlArrayItem("App")]
            public List<App> Apps { get; set; } = new List<App>();
        }
        public class Database
        {
            public string DbName { get; set; }
            public bool IsMainDb { get; set; }
        }
        public class App : IDesObj
        {
            public string AppId { get; set; }
            public string DbName { get; set; }
            public string Name { get; set; }
            [XmlArray("Tables")]
            [XmlArrayItem("Table")]
            public List<Table> Tables { get; set; } = new List<Table>();
            [XmlArray("Views")]
            [XmlArrayItem("View")]
            public List<View> Views { get; set; } = new List<View>();
            [XmlArray("Lists")]
            [XmlArrayItem("List")]
            public List<ListHead> Lists { get; set; } = new List<ListHead>();
            [XmlArray("Perms")]
            [XmlArrayItem("Perm")]
            public List<Perm> Perms { get; set; } = new List<Perm>();
            [XmlArray("Counters")]
            [XmlArrayItem("Counter")]
            public List<Counter> Counters { get; set; } = new List<Counter>();
            [XmlArray("Params")]
            [XmlArrayItem("Param")]
            public List<Param> Params { get; set; } = new List<Param>();
        }
        public class Table : IDesObj
        {
            public string Name { get; set; }
            public string DbName { get; set; }
            public bool CgExclude { get; set; }
            [XmlArray("Fields")]
            [XmlArrayItem("Field")]
            public List<Field> Fields { get; set; } = new List<Field>();
            [XmlArray("Indexes")]
            [XmlArrayItem("Index")]
            public List<Index> Indexes { get; set; } = new List<Index>();
        }
        public class Index : IDesObj
        {
            public string Name { get; set; }
            [XmlArray("Columns")]
            [XmlArrayItem("Column")]
            public List<Column> Columns { get; set; } = new List<Column>();
            /// <summary>
            /// Nested type, referenced as Index.Column and written under the Columns wrapper as
            /// Column elements.
            /// </summary>
            public class Column
            {
                public string ColName { get; set; }
                public int SortOrder { get; set; }
            }
        }
        public class View : IDesObj
        {
            public string Name { get; set; }
            public string DbName { get; set; }
            /// <summary>
            /// Has no XmlArray attributes, so XmlSerializer writes it as a Query element with one
            /// string child element per line.
            /// </summary>
            public List<string> Query { get; set; } = new List<string>();
            [XmlArray("Fields")]
            [XmlArrayItem("Field")]
            public List<Field> Fields { get; set; } = new List<Field>();
        }
        public class Field : IDesObj
        {
            /// <summary>
            /// Builds a sort key: a field with KeyOrder above zero returns "0000000_" plus the
            /// number, so KeyOrder 2 gives "0000000_2", and any other field returns its Name, so
            /// key fields sort ahead of names that start with a letter. Compared as strings,
            /// "0000000_10" comes before "0000000_2".
            /// </summary>
            public string GetOrdStr()
            {
                if (KeyOrder > 0)
                    return "0000000_" + KeyOrder.ToString();
                else
                    return Name;
            }
            public string Name { get; set; }
            public string Type { get; set; }
            public string Format { get; set; }
            public int KeyOrder { get; set; }
            public string DbType { get; set; }
            public int DbLen { get; set; }
            public bool NoCalc { get; set; }
            public bool AutoNumber { get; set; }
            public bool WebOnly { get; set; }
            public bool MultiVal { get; set; }
            public string Descr { get; set; }
            public string TxtType { get; set; }
            public string TxtApp { get; set; }
            public string TxtList { get; set; }
            public string TxtObj { get; set; }
            public string TxtCode { get; set; }
            public string TxtText { get; set; }
            public string RefApp { get; set; }
            public string RefTab { get; set; }
            public string RefFld { get; set; }
        }
        /// <summary>
        /// Header of a code list, with its entries under an Items wrapper, where each ListItem
        /// pairs a Code with its Ord and Text.
        /// </summary>
        public class ListHead : IDesObj
        {
            public string Name { get; set; }
            public string Type { get; set; }
            [XmlArray("Items")]
            [XmlArrayItem("Item")]
            public List<ListItem> Items { get; set; } = new List<ListItem>();
        }
        public class ListItem : IDesObj
        {
            public string Code { get; set; }
            public int Ord { get; set; }
            public string Text { get; set; }
        }
        public class Perm : IDesObj
        {
            public string Name { get; set; }
        }
        public class Counter : IDesObj
        {
            public string Name { get; set; }
            public int FullLen { get; set; }
            public string NmrtType { get; set; }
        }
        public class Param : IDesObj
        {
            public string Name { get; set; }
        }
    }
}
