/*
 * Deploys an XML application model to SQL Server. ProcessAll first renames the model's database
 * names on a copy of the root, then creates any missing databases, then brings each app's tables
 * and views in line with the model on their own databases, and finally writes app, list,
 * permission, counter and parameter rows into the main database. ProcessAll sets the logger,
 * connection settings and main database fields that the other methods read, so the public helpers
 * depend on it having run first. Every database is reached through GetAppConn, which opens a new
 * connection per database name from the stored server credentials.
 */
using Galaxy.Core;
using Galaxy.Orm;
using lanvedor.dev.core;
using lanvedor.dev.core.XmlModels;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using lanvedor.dev.winbase.Models_V1;
using System.Threading;

namespace lanvedor.dev.winbase.DeployDb2
{
    public class DeployDbTask
    {
        /// <summary>
        /// Assigned in ProcessAll; the processing methods log through it, so calling them before
        /// ProcessAll leaves it null.
        /// </summary>
        public IXLogger2 logger;
        /// <summary>
        /// Server and login settings from ProcessAll; GetDbConnStr combines them with whichever
        /// database name is requested.
        /// </summary>
        private SettingsData.DbConn connstr;
        /// <summary>
        /// Checked before each table and view, so a cancel stops the loop by throwing
        /// OperationCanceledException rather than returning.
        /// </summary>
        private CancellationToken token;

        public DeployDbTask(CancellationToken token)
        {
            this.token = token;
        }
        /// <summary>
        /// Read by _fix_dbname, so it must be set before any name is fixed.
        /// </summary>
        private core.XmlModels.Database mainDb;
        public void ProcessAll(IXLogger2 logger, Root root1, SettingsData.DbConn connstr, bool dropColumns, core.XmlModels.Database mainDb)
        {
            this.logger = logger;
            this.connstr = connstr;
            this.mainDb = mainDb;

            // The placeholder renames below are applied to the object DublicateObject returns, not
            // to root1 itself.
            var root = root1.DublicateObject();

            //FIX DBNAMES
            root.Data.Databases.ForEach(db => { db.DbName = _fix_dbname(db.DbName); });
            // App, table and view names are all fixed because the grouping at the per-app loop
            // compares table and view DbName values directly.
            root.Data.Apps.ForEach(app => { app.DbName = _fix_dbname(app.DbName); });
            root.Data.Apps.ForEach(app => app.Tables.ForEach(x => x.DbName = _fix_dbname(x.DbName)));
            root.Data.Apps.ForEach(app => app.Views.ForEach(x => x.DbName = _fix_dbname(x.DbName)));

            logger.Info("Processing databases...");
            logger.Info("Processing DB-" + mainDb.DbName);
            // The main database is handled first and then excluded from the list by its name, so
            // it is not processed twice.
            Process_Db(mainDb.DbName);
            var dbs = root.Data.Databases.Where(x => x.DbName != mainDb.DbName).ToList();
            foreach (core.XmlModels.Database db in dbs)
            {
                logger.Info("Processing DB-" + db.DbName);
                Process_Db(db.DbName);
            }

            foreach (App app in root.Data.Apps)
            {
                logger.Info("Processing APP-" + app.AppId);
                // One entry per distinct database used by the app's tables or views. For example,
                // tables on "A" and "B" plus a view on "A" give ["A", "B"], and each name gets its
                // own connection.
                List<string> dbNames = app.Tables.Select(x => x.DbName).Concat(app.Views.Select(x => x.DbName)).Distinct().ToList();

                foreach (string dbname in dbNames)
                {
                    // Tables are processed before views on each connection, so a view's query can
                    // refer to tables created just before it.
                    using (LanvedorSqlConn conn = GetAppConn(dbname))
                    {
                        this.logger.Info("Processing tables on [" + dbname + "]");

                        foreach (core.XmlModels.Table table in app.Tables.Where(x => x.DbName == dbname).ToList())
                        {
                            token.ThrowIfCancellationRequested();

                            bool success = Process_Table_Each(conn, table, dropColumns);
                            if (!success) return;
                        }


                        this.logger.Info("Processing views on [" + dbname + "]");
                        foreach (core.XmlModels.View view in app.Views.Where(x => x.DbName == dbname).ToList())
                        {
                            token.ThrowIfCancellationRequested();

                            // The query lines are joined with newlines, and Process_View_Each
                            // compares this exact text against the stored definition.
                            bool success = Process_View_Each(conn, view, view.Query.XJoin(Environment.NewLine));
                            if (!success) return;
                        }
                    }
                }
            }

            // All apps' data goes into the main database over one shared connection, after every
            // schema step has run.
            using (LanvedorSqlConn conn = GetAppConn(mainDb.DbName))
            {
                foreach (core.XmlModels.App app in root.Data.Apps)
                {
                    Process_TransferData(app, conn);
                }
            }
        }

        /// <summary>
        /// Replaces the ~~maindb~~ placeholder with the main database name, e.g. "~~maindb~~"
        /// becomes "lanvedor" when mainDb.DbName is "lanvedor". This relies on mainDb being assigned before
        /// it is called.
        /// </summary>
        private string _fix_dbname(string dbName)
        {
            return dbName.Replace("~~maindb~~", this.mainDb.DbName);
        }

        private static string SqlLit(string value)
        {
            // Doubles single quotes so the value fits inside a T-SQL string literal, e.g. O'Neil
            // becomes O''Neil. A null stays null and concatenates as empty.
            return value?.Replace("'", "''");
        }

        public void Process_Db(string dbname)
        {
            // tempdb is used because the target database cannot be connected to before it exists.
            using (LanvedorSqlConn conn = GetAppConn("tempdb"))
            {
                string ret = conn.ExecText("SELECT name FROM master.sys.databases WHERE name = N'" + SqlLit(dbname) + "'", "");
                // ExecText is given "" as its fallback, and an empty result here is treated as "no
                // such database".
                if (ret == "")
                {
                    var sbuf = new StringBuilder();
                    // Closing brackets are doubled so the name stays inside the bracket quoting,
                    // e.g. a]b becomes [a]]b].
                    sbuf.AppendLine("CREATE DATABASE [" + dbname?.Replace("]", "]]") + "];");
                    conn.ExecNonQuery(sbuf.ToString());
                }
            }
        }

        /// <summary>
        /// Creates the table when it is absent. Otherwise it adds missing columns, alters changed
        /// types, drops or reports extra columns, and rebuilds the primary key when the key columns
        /// or their types differ.
        /// </summary>
        public bool Process_Table_Each(LanvedorSqlConn conn, core.XmlModels.Table model, bool dropColumn)
        {
            logger.Info("Processing Table-" + model.Name);

            // Fields with a WebOnly value are left out, so they never become columns and count as
            // extra if they already exist.
            List<Field> fields = model.Fields.Where(x => x.WebOnly.IsInitial()).OrderBy(x => x.GetOrdStr()).ToList();
            // Key names are lower-cased in KeyOrder order, for example KeyOrder 2 "Line" and
            // KeyOrder 1 "Id" give ["id", "line"].
            List<string> pkeys = model.Fields.Where(x => x.KeyOrder > 0).OrderBy(x => x.KeyOrder).Select(x => x.Name.ToLower()).ToList();
            string tfname = model.Name.ToLower();
            bool needToRecreatePK = false;
            string pkey_name = "pk_" + tfname.ToLower();
            // For ["id", "line"] this yields "[id] ASC, [line] ASC", which is shared by both the
            // CREATE and the ALTER paths.
            string pKeyColsStr = pkeys.Select(x => "[" + x + "] ASC").XJoin(", ");

            //create table if not exists
            bool isCreateNew = conn.ExecText("select name from sys.tables where name='" + SqlLit(tfname) + "'", "") == "";
            if (isCreateNew)
            {
                List<string> sbuf1 = new List<string>();
                foreach (Field mdCol in fields)
                {
                    string colname = mdCol.Name.ToLower();
                    string colDef = "";

                    // Identity and key columns are declared NOT NULL because a primary key cannot
                    // contain nullable columns; all other columns accept NULL.
                    if (mdCol.AutoNumber.IsNotInitial())
                    {
                        colDef = "[" + colname + "] " + GetSqlDataType(mdCol) + " NOT NULL IDENTITY (1, 1)";
                    }
                    else if (mdCol.KeyOrder.IsNotInitial())
                    {
                        colDef = "[" + colname + "] " + GetSqlDataType(mdCol) + " NOT NULL";
                    }
                    else
                    {
                        colDef = "[" + colname + "] " + GetSqlDataType(mdCol) + " NULL";
                    }
                    sbuf1.Add(colDef);
                }

                // The key list comes from KeyOrder > 0; a model with no key fields gets no primary
                // key.
                if (pkeys.Any()) sbuf1.Add($"CONSTRAINT [{pkey_name}] PRIMARY KEY CLUSTERED ({pKeyColsStr})");

                StringBuilder sb1 = new StringBuilder();
                sb1.AppendLine("CREATE TABLE " + tfname);
                sb1.AppendLine("(");
                sb1.AppendLine(sbuf1.XJoin("," + CoreFuncs.Endl));
                sb1.AppendLine(")");

                string sql = sb1.ToString();
                conn.ExecNonQuery(sql);
                // A freshly created table already matches the model, so the column and key
                // comparison is skipped.
                return true;
            }

            var dbCols = new SqlDeployFuncs(conn).GetTableColumnInfoList(tfname);

            //CHECK FIELDS
            foreach (Field mdCol in fields)
            {
                string sqlType = GetSqlDataType(mdCol);

                //add missing column
                ColSchemaInfo dbCol = dbCols.Where(x => x.ColumnName.EQ(mdCol.Name)).FirstOrDefault();
                if (dbCol == null)
                {
                    // The new column gets only the type, with no NULL or NOT NULL clause, and the
                    // loop moves on because there is nothing to compare yet.
                    ExecSQL(conn, "ALTER TABLE " + tfname + " ADD [" + mdCol.Name.XToLower() + "] " + sqlType);
                    continue;
                }

                //type mismatch
                string sqlType2 = GetSqlDataType(dbCol.DbType, dbCol.Len1, dbCol.Len2);
                if (sqlType2 != sqlType)
                {
                    // A column inside a primary key cannot be altered while the constraint exists,
                    // so key columns are deferred to the key rebuild below, which drops the
                    // constraint first.
                    if (mdCol.KeyOrder > 0) needToRecreatePK = true;
                    else ExecSQL(conn, "ALTER TABLE " + tfname + " ALTER COLUMN [" + mdCol.Name.XToLower() + "] " + sqlType);
                }
            }

            //check extra columns
            var extraColList = new List<string>();

            foreach (var dbCol in dbCols)
            {
                // These are columns that exist in the table but not among the deployable fields.
                if (!fields.Any(x => x.Name.EQ(dbCol.ColumnName))) extraColList.Add(dbCol.ColumnName);
            }
            if (dropColumn)
            {
                foreach (var dbColName in extraColList)
                {
                    ExecSQL(conn, "ALTER TABLE " + tfname + " DROP COLUMN [" + dbColName + "] ");
                }
            }
            else
            {
                if (extraColList.Any())
                {
                    logger.Warn("Extra columns: " + extraColList.XJoin(", "));
                }
            }

            //check primary key
            List<string> dbPKeys = Get_PrimaryKeys(conn, tfname);
            // The key lists are compared as "~"-joined strings, so both order and membership
            // matter, e.g. "id~line" against "id" triggers a rebuild.
            if (needToRecreatePK || pkeys.XJoin("~").NE(dbPKeys.XJoin("~")))
            {
                // The current key constraint's name is looked up because it may differ from the
                // pk_ naming used here.
                string oldKeyName = conn.ExecText("SELECT NAME FROM sys.key_constraints WHERE type='PK' AND OBJECT_NAME(parent_object_id) = N'" + SqlLit(tfname) + "'", "");
                if (oldKeyName != "") ExecSQL(conn, "ALTER TABLE " + tfname + " DROP CONSTRAINT " + oldKeyName);

                //column type might be changed
                foreach (string srcKey in pkeys)
                {
                    var mdCol = model.Fields.Where(x => x.Name.EQ(srcKey)).FirstOrDefault();
                    string sqlType = GetSqlDataType(mdCol);
                    string sql1 = "ALTER TABLE " + tfname + " ALTER COLUMN [" + mdCol.Name.XToLower() + "] " + sqlType + " NOT NULL";
                    ExecSQL(conn, sql1);
                }

                // A model with no key fields leaves the table without a primary key after the old
                // one is dropped.
                if (pkeys.Any()) ExecSQL(conn, "ALTER TABLE " + tfname + " ADD CONSTRAINT " + pkey_name + " PRIMARY KEY CLUSTERED (" + pKeyColsStr + ")");
            }

            return true;
        }

        public bool Process_View_Each(LanvedorSqlConn conn, core.XmlModels.View model, string query)
        {
            try
            {
                logger.Info("Processing View-" + model.DbName + "." + model.Name);

                string sql = "";
                bool isCreateNew = false;

                StringBuilder sb1 = new StringBuilder();

                //create view if not exists
                sb1.AppendLine("CREATE VIEW " + model.Name.ToLower());
                sb1.AppendLine("AS");
                sb1.AppendLine(query);
                sql = sb1.ToString();

                isCreateNew = conn.ExecText("select name from sys.views where name='" + SqlLit(model.Name.ToLower()) + "'", "") == "";
                if (isCreateNew)
                {
                    ExecSQL(conn, sql);
                    return true;
                }

                // VIEW_DEFINITION holds the stored CREATE VIEW text, so any textual difference,
                // including whitespace or case, causes a drop and re-create.
                string oldDefinition = conn.ExecText("select VIEW_DEFINITION from INFORMATION_SCHEMA.VIEWS where TABLE_NAME='" + SqlLit(model.Name.ToLower()) + "'", "");
                bool isChanged = sql != oldDefinition;
                if (isChanged)
                {
                    ExecSQL(conn, "DROP VIEW " + model.Name.ToLower());
                    ExecSQL(conn, sql);
                }
                else
                {
                    logger.Info("view content not changed. skipping...", Color.LightYellow);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                logger.Error("Query:" + query);
            }
            return true;
        }

        private void ExecSQL(LanvedorSqlConn conn, string sql)
        {
            // Every schema-changing statement is logged before it runs, so the log shows the
            // statement that failed.
            logger.Info(sql);
            conn.ExecNonQuery(sql);
        }

        private List<string> Get_PrimaryKeys(LanvedorSqlConn conn, string tablename)
        {
            // sp_pkeys returns one row per key column, and only column_name is kept.
            Galaxy.Orm.Table tbl = conn.ExecTable("EXEC sys.sp_pkeys '" + SqlLit(tablename) + "'");
            return tbl.Rows.Select(x => x.GetTextVal("column_name")).ToList();
        }

        /// <summary>
        /// Builds a type from catalog values. A VARCHAR or NVARCHAR length of -1 gives "(MAX)";
        /// ("DATETIME2", 7, 0) gives "DATETIME2(7)"; ("DECIMAL", 18, 2) gives "DECIMAL(18,2)";
        /// other types are returned unchanged.
        /// </summary>
        public static string GetSqlDataType(string type, double len1, int len2)
        {
            if (type.IN(new string[] { "VARCHAR", "NVARCHAR" }))
            {
                if (len1 == -1) type += "(MAX)";
                else type += "(" + len1.ToString() + ")";
            }
            else if (type.IN(new string[] { "DATETIME2" }))
            {
                type += "(" + len1.ToString() + ")";
            }
            else if (type.IN(new string[] { "DECIMAL" }))
            {
                type += "(" + len1.ToString() + "," + len2.ToString() + ")";
            }
            return type;
        }

        /// <summary>
        /// Only VARCHAR and NVARCHAR get a length from DbLen, e.g. NVARCHAR with 100 becomes
        /// "NVARCHAR(100)"; every other type is returned as written in the model.
        /// </summary>
        public static string GetSqlDataType(core.XmlModels.Field field)
        {
            string sdt = field.DbType;
            int len1 = field.DbLen;

            if (IsNType(field.DbType)) return sdt + "(" + len1.ToString() + ")";
            else return sdt;
        }

        /// <summary>
        /// The comparison is case-sensitive, so "nvarchar" in lower case is not treated as a length
        /// type.
        /// </summary>
        public static bool IsNType(string p)
        {
            if (p == "VARCHAR") return true;
            else if (p == "NVARCHAR") return true;
            else return false;
        }

        /// <summary>
        /// Upserts the app row by APPID. List items for the app are deleted and rewritten.
        /// Permissions, counters and params are first all set to status "P", then those still in
        /// the model are set to "A", so rows dropped from the model stay at "P".
        /// </summary>
        public void Process_TransferData(core.XmlModels.App app, LanvedorSqlConn trgConn)
        {
            logger.Info("Transferring data for " + app.AppId + "...");

            string appid = app.AppId;

            //APP
            logger.Info("Transferring APP");
            var app1 = trgConn.NewQuery<LANVEDOR_APP>().Where(x => x.APPID.EQ(appid)).DoGetFirstRecOrNew();
            if (app1.IsNewDoc)
            {
                app1.APPID.Val = appid;
            }
            app1.NAME.Val = app.Name;
            app1.STATUS.Val = "A";
            app1.Save();

            //List-Items
            logger.Info("Transferring List");
            // Because the app's items are deleted first, the lookup below finds only rows saved
            // earlier in this same loop, such as a repeated code within one list.
            trgConn.NewQuery<LANVEDOR_LIST_ITEM>().Where(x => x.APPID.EQ(appid)).DoDeleteRecs();
            foreach (ListHead srcList in app.Lists)
            {
                foreach (ListItem srcListItem in srcList.Items)
                {
                    var trgListItem = trgConn.NewQuery<LANVEDOR_LIST_ITEM>().Where(x => x.APPID.EQ(appid) && x.NAME.EQ(srcList.Name) && x.CODE.EQ(srcListItem.Code)).DoGetFirstRecOrNew();
                    if (trgListItem.IsNewDoc)
                    {
                        // New list items get a fresh GUID string as their id.
                        trgListItem.PK_ID.Val = Guid.NewGuid().ToString();
                        trgListItem.APPID.Val = appid;
                        trgListItem.NAME.Val = srcList.Name;
                        trgListItem.CODE.Val = srcListItem.Code;
                    }
                    trgListItem.TEXT.Val = srcListItem.Text;
                    trgListItem.ORD.Val = srcListItem.Ord;
                    trgListItem.Save();
                }
            }

            //PERM
            logger.Info("Transferring Permissions");
            trgConn.NewQuery<LANVEDOR_PERM>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS,"P").DoUpdateRecs();
            foreach (core.XmlModels.Perm srcPerm in app.Perms)
            {
                var trgPerm = trgConn.NewQuery<LANVEDOR_PERM>().Where(x => x.APPID.EQ(appid) && x.PERM_ID.EQ(srcPerm.Name)).DoGetFirstRecOrNew();
                if (trgPerm.IsNewDoc)
                {
                    trgPerm.APPID.Val = appid;
                    trgPerm.PERM_ID.Val = srcPerm.Name;
                }
                trgPerm.STATUS.Val = "A";
                trgPerm.Save();
            }

            //CNTR
            logger.Info("Transferring Counters");
            trgConn.NewQuery<LANVEDOR_COUNTER>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (core.XmlModels.Counter srcCntr in app.Counters)
            {
                var trgCntr = trgConn.NewQuery<LANVEDOR_COUNTER>().Where(x => x.APPID.EQ(appid) && x.NAME.EQ(srcCntr.Name)).DoGetFirstRecOrNew();
                if (trgCntr.IsNewDoc)
                {
                    trgCntr.APPID.Val = appid;
                    trgCntr.NAME.Val= srcCntr.Name;
                    // Only new counters start at 0, so existing counter values survive a redeploy.
                    trgCntr.VALUE.Val = 0;
                }
                trgCntr.STATUS.Val = "A";
                trgCntr.Save();
            }

            //PARAM
            logger.Info("Transferring Params");
            trgConn.NewQuery<LANVEDOR_PARAM>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (core.XmlModels.Param srcPrm in app.Params)
            {
                var trgPrm = trgConn.NewQuery<LANVEDOR_PARAM>().Where(x => x.APPID.EQ(appid) && x.NAME.EQ(srcPrm.Name)).DoGetFirstRecOrNew();
                if (trgPrm.IsNewDoc)
                {
                    trgPrm.APPID.Val = appid;
                    trgPrm.NAME.Val = srcPrm.Name;
                    // Existing parameter values are kept; only new parameters start empty.
                    trgPrm.VALUE.Val = "";
                }
                trgPrm.STATUS.Val = "A";
                trgPrm.Save();
            }
        }

        public string GetDbConnStr(string dbname)
        {
            // Combines the stored server, user and password with the requested database name.
            string connstr = $"server={this.connstr.Server};database={dbname};user={this.connstr.Username};pwd={this.connstr.Password}";
            return connstr;
        }

        public LanvedorSqlConn GetAppConn(string dbname)
        {
            // A new connection is created on every call, so callers wrap it in using to dispose
            // it.
            var connstr1 = GetDbConnStr(dbname);
            return CmmHelper.NewConn(connstr1);
        }

    }
}
