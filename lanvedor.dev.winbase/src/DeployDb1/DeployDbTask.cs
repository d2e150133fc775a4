/*
 * Brings SQL Server in line with a deployment model and then records each app's metadata rows in
 * the main database. ProcessAll is the entry point and must run first, because it sets the logger,
 * connection settings, main database and version fields that every other instance method reads.
 * ProcessAll deep-copies the model and resolves placeholder database names. It then creates
 * missing databases (main first), builds each app's tables and then its views one database at a
 * time, and finally transfers app, list, permission, counter and parameter rows. The transfer uses
 * the V1 or V2 record classes, chosen by the model version.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

using System.Xml.Serialization;
using System.Data.SqlClient;
using Galaxy.Orm;
using lanvedor.dev.core;
using System.Text;
using static Galaxy.Core.CoreFuncs;
using Galaxy.Core;
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase;
using lanvedor.dev.winbase.Models_V1;
using lanvedor.dev.winbase.Models_V2;
using Table = lanvedor.dev.core.XmlModels.Table;
using View = lanvedor.dev.core.XmlModels.View;


namespace lanvedor.dev.winbase.DeployDb1
{
    public class DeployDbTask
    {
        /// <summary>
        /// Set by ProcessAll and used by every logging call, including ExecSQL, which logs each
        /// statement before it runs.
        /// </summary>
        public IXLogger2 logger;
        /// <summary>
        /// Server, user name and password that GetDbConnStr combines with a database name to build
        /// each connection.
        /// </summary>
        SettingsData.DbConn connstr;
        /// <summary>
        /// Checked before each table and view; once cancellation is requested,
        /// ThrowIfCancellationRequested throws OperationCanceledException out of ProcessAll.
        /// </summary>
        CancellationToken token;
        /// <summary>
        /// Its DbName replaces the placeholder in model database names, is created first, and
        /// receives all transferred metadata rows.
        /// </summary>
        Database mainDb;
        /// <summary>
        /// Copied from the model; 2 selects Process_TransferData_v2, and any other value selects
        /// Process_TransferData_v1.
        /// </summary>
        int version = 0;

        public DeployDbTask(CancellationToken token)
        {
            this.token = token;
        }

        public void ProcessAll(IXLogger2 logger, Root root1, SettingsData.DbConn connstr, bool dropColumns, Database mainDb)
        {
            this.logger = logger;
            this.connstr = connstr;
            this.mainDb = mainDb;

            this.version = root1.Data.Version;

            // Serializing and deserializing with Newtonsoft gives a separate object graph, so the
            // database-name rewrites below do not touch the caller's root1.
            var strRoot = JsonConvert.SerializeObject(root1);
            var newRoot1 = JsonConvert.DeserializeObject<Root>(strRoot);

            // Every occurrence of the placeholder is replaced in databases, apps, tables and
            // views; with a main database named SHOP, "~~maindb~~_log" becomes "SHOP_log".
            newRoot1.Data.Databases.ForEach(db =>
            {
                db.DbName = _fix_dbname(db.DbName);
            });

            newRoot1.Data.Apps.ForEach(app =>
            {
                app.DbName = _fix_dbname(app.DbName);
            });

            newRoot1.Data.Apps.ForEach(app =>
            {
                app.Tables.ForEach(x => x.DbName = _fix_dbname(x.DbName));
            });
            
            newRoot1.Data.Apps.ForEach(app =>
            {
                app.Views.ForEach(x => x.DbName = _fix_dbname(x.DbName));
            });

            // The main database is handled first; the filter below excludes it by exact name so
            // that it is not checked twice.
            Process_Db(mainDb.DbName);

            List<Database> databases = newRoot1.Data.Databases.Where(x => x.DbName != mainDb.DbName).ToList();
            foreach (var db in databases)
            {
                Process_Db(db.DbName);
            }

            foreach (var app in newRoot1.Data.Apps)
            {
                // Tables and views are grouped by database so each database gets one connection,
                // and its tables are built before its views, which may select from them.
                var apptables = app.Tables.Select(x => x.DbName).Concat(app.Views.Select(x => x.DbName)).Distinct().ToList();
                foreach (var dbname in apptables)
                {
                    // Each database gets its own connection, disposed after that database's tables
                    // and views are processed.
                    using (var conn = this.GetAppConn(dbname))
                    {
                        this.logger.Info("processing tables on [" + dbname + "]");
                        foreach (var table in app.Tables.Where(x => x.DbName == dbname).ToList())
                        {
                            token.ThrowIfCancellationRequested();
                            var success = Process_Table_Each(conn, table, dropColumns);
                            // A false result ends ProcessAll at once, skipping the remaining apps
                            // and the whole data transfer.
                            if (!success) return;
                        }

                        this.logger.Info("processing views on [" + dbname + "]");
                        foreach (var view in app.Views.Where(x => x.DbName == dbname).ToList())
                        {
                            token.ThrowIfCancellationRequested();
                            // Query lines stored in the model are joined with newlines to form the
                            // view body.
                            var success = Process_View_Each(conn, view, view.Query.XJoin(Environment.NewLine));
                            if (!success) return;
                        }
                    }
                }
            }

            // All apps' metadata goes through one connection to the main database, wherever each
            // app's tables live.
            using (var conn = this.GetAppConn(mainDb.DbName))
            {
                foreach (var app in newRoot1.Data.Apps)
                {
                    if (this.version == 2)
                    {
                        Process_TransferData_v2(app, conn);
                    }
                    else
                    {
                        Process_TransferData_v1(app, conn);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every occurrence of the placeholder with the main database name; it needs
        /// mainDb to be set, and a null dbName throws.
        /// </summary>
        string _fix_dbname(string dbName)
        {
            return dbName.Replace("~~maindb~~", this.mainDb.DbName);
        }

        /// <summary>
        /// Connects to tempdb because the target database may not exist yet. It checks
        /// master.sys.databases and issues CREATE DATABASE only when the lookup returns empty text.
        /// Single quotes are doubled for the string literal and ']' for the bracketed name, so
        /// O'Brien is looked up as N'O''Brien'.
        /// </summary>
        public void Process_Db(string dbname)
        {
            using (var conn = this.GetAppConn("tempdb"))
            {
                var txt = conn.ExecText($"SELECT name FROM master.sys.databases WHERE name = N'{dbname.Replace("'", "''")}'", "");
                if (txt == "")
                {
                    var sb = new StringBuilder();
                    sb.AppendLine("CREATE DATABASE [" + dbname.Replace("]", "]]") + "];");
                    conn.ExecNonQuery(sb.ToString());
                }
            }

        }

        /// <summary>
        /// Creates the table when no table of that name exists. Otherwise it adds missing columns,
        /// changes mismatched types, drops or reports extra columns, and rebuilds the primary key
        /// when the key differs. Column and table names are lowercased.
        /// </summary>
        public bool Process_Table_Each(LanvedorSqlConn conn, Table model, bool dropColumn)
        {
            this.logger.Info("Processing Table-" + model.DbName + "." + model.Name);
            // Only fields whose WebOnly IsInitial become columns: key fields first in KeyOrder,
            // followed by non-key fields ordered by GetOrdStr.
            var srcCols = model.Fields.Where(x => x.WebOnly.IsInitial()).Where(x => x.KeyOrder > 0)
                .OrderBy(x => x.KeyOrder).ToList();
            var srcNonKeyCols = model.Fields.Where(x => x.WebOnly.IsInitial()).Where(x => x.KeyOrder == 0)
                .OrderBy(x => x.GetOrdStr()).ToList();
            srcCols.AddRange(srcNonKeyCols);
            // Unlike the column list, keys come from all fields whatever their WebOnly value; they
            // define the primary key and are compared against the database's keys.
            var keys = model.Fields.Where(x => x.KeyOrder > 0).OrderBy(x => x.KeyOrder).Select(x => x.Name.ToLower()).ToList();
            var tablename = model.Name.ToLower();
            var needToRecreatePK = false;


            var pkName = "pk_" + tablename.ToLower();
            // For keys id and line on table orders, this yields "[id] ASC, [line] ASC" and pkName
            // "pk_orders".
            var pk1 = keys.Select(x => "[" + x + "] ASC").XJoin(", ");

            // Looks the table up by name alone in sys.tables of the database this connection is
            // open on.
            var rows = conn.ExecText($"select name from sys.tables where name='{tablename.Replace("'", "''")}'", "");
            if (rows == "")
            {
                var ls = new List<string>();
                foreach (var mdCol in srcCols)
                {
                    var sqlDatatype = "";
                    var colName = mdCol.Name.ToLower();
                    // AutoNumber fields become IDENTITY(1,1) columns, and key fields are NOT NULL
                    // because a primary key cannot include nullable columns; all other columns
                    // allow NULL.
                    if (mdCol.AutoNumber.IsNotInitial())
                        sqlDatatype = "[" + colName + "] " + GetSqlDataType(mdCol) + " NOT NULL IDENTITY (1, 1)";
                    else if (mdCol.KeyOrder.IsNotInitial())
                        sqlDatatype = "[" + colName + "] " + GetSqlDataType(mdCol) + " NOT NULL";
                    else
                        sqlDatatype = "[" + colName + "] " + GetSqlDataType(mdCol) + " NULL";
                    ls.Add(sqlDatatype);
                }

                // A model with no key fields gets no primary key.
                if (keys.Any()) ls.Add($"CONSTRAINT [{pkName}] PRIMARY KEY CLUSTERED ({pk1} )");

                var sb = new StringBuilder();
                sb.AppendLine("CREATE TABLE " + tablename);
                sb.AppendLine("(");
                sb.AppendLine(ls.XJoin("," + Endl));
                sb.AppendLine(")");
                var sql = sb.ToString();
                conn.ExecNonQuery(sql);
            }
            else
            {
                // Reads the existing columns with their types and lengths, which are used to find
                // additions, type changes and extras.
                var dbCols = new SqlDeployFuncs(conn).GetTableColumnInfoList(tablename);

                // add new column
                foreach (var mdCol in srcCols)
                {
                    var sqlDatatype = GetSqlDataType(mdCol);
                    var dbCol = dbCols.Where(x => x.ColumnName.EQ(mdCol.Name)).FirstOrDefault();
                    if (dbCol == null)
                    {
                        // A column missing from the table is added with the model's type text.
                        ExecSQL(conn, "ALTER TABLE " + tablename + " ADD [" + mdCol.Name.XToLower() + "] " + sqlDatatype);
                    }
                    else
                    {
                        // Rebuilds the database type in the same text form as the model, so a
                        // plain string compare detects changes; NVARCHAR of length 50 gives
                        // "NVARCHAR(50)" on both sides, and no ALTER follows.
                        var dbsqlDatatype = GetSqlDataType(dbCol.DbType, dbCol.Len1, dbCol.Len2);
                        if (dbsqlDatatype != sqlDatatype)
                        {
                            // SQL Server will not alter a column that is part of the primary key,
                            // so a changed key column only flags the key for rebuilding below.
                            if (mdCol.KeyOrder > 0)
                                needToRecreatePK = true;
                            else
                                ExecSQL(conn, "ALTER TABLE " + tablename + " ALTER COLUMN [" + mdCol.Name.XToLower() + "] " + sqlDatatype);
                        }
                    }
                }

                // Table columns with no matching model column, including columns for fields that
                // were left out as WebOnly.
                var extraCols = new List<string>();
                foreach (var dbCol in dbCols)
                {
                    if (!srcCols.Any(x => x.Name.EQ(dbCol.ColumnName)))
                        extraCols.Add(dbCol.ColumnName);
                }

                // With dropColumn set, extra columns are dropped together with their data;
                // otherwise they stay and are only reported.
                if (dropColumn)
                {
                    foreach(var x in extraCols)
                    {
                        ExecSQL(conn, "ALTER TABLE " + tablename + " DROP COLUMN [" + x + "] ");
                    }                    
                }
                else
                {
                    if (extraCols.Any())
                    {
                        logger.Warn("Extra columns: " + extraCols.XJoin(", "));
                    }
                }


                // check PK exist
                {
                    // Compares key lists joined with "~", so column order matters: model keys
                    // "id~line" against a database key "id" differ, and the key is rebuilt.
                    var dbKeys = this.Get_PrimaryKeys(conn, tablename);
                    if (needToRecreatePK || keys.XJoin("~").NE(dbKeys.XJoin("~")))
                    {
                        // The existing constraint is looked up by its real name, which need not
                        // match pk_<table>.
                        var pkName2 = conn.ExecText($"SELECT NAME FROM sys.key_constraints WHERE type='PK' AND OBJECT_NAME(parent_object_id) = N'{tablename.Replace("'", "''")}'", "");
                        if (pkName2 != "")
                            ExecSQL(conn, "ALTER TABLE " + tablename + " DROP CONSTRAINT " + pkName2);

                        // Each key column is set to its model type and NOT NULL before the key is
                        // added, since a primary key needs non-null columns.
                        foreach (var srcKey in keys)
                        {
                            var mdCol = model.Fields.Where(x => x.Name.EQ(srcKey)).FirstOrDefault();
                            var sqlDatatype = GetSqlDataType(mdCol);

                            var sql = "ALTER TABLE " + tablename + " ALTER COLUMN [" + mdCol.Name.XToLower() + "] " + sqlDatatype + " NOT NULL";
                            ExecSQL(conn, sql);
                        }
                        // When the model has no keys, the old key is dropped and no new one is
                        // added.
                        if (keys.Any()) ExecSQL(conn, "ALTER TABLE " + tablename + " ADD CONSTRAINT " + pkName + " PRIMARY KEY CLUSTERED (" + pk1 + ")");
                    }
                }



            }

            var success = true;
            return success;
        }

        /// <summary>
        /// Builds a CREATE VIEW statement and runs it when the view is new. An existing view is
        /// dropped and recreated only when its stored definition differs from the built text. Any
        /// exception is logged with the query and swallowed, and the method returns true, so
        /// ProcessAll goes on to the next view.
        /// </summary>
        public bool Process_View_Each(LanvedorSqlConn conn, View model, string query)
        {
            try
            {
                logger.Info("Processing View-" + model.DbName + "." + model.Name);

                var sql = "";
                var viewName = model.Name.ToLower();
                var isNew = false;
                {
                    var sb2 = new StringBuilder();
                    sb2.AppendLine("CREATE VIEW " + model.Name.ToLower());
                    sb2.AppendLine("AS");
                    sb2.AppendLine(query);
                    sql = sb2.ToString();
                }

                {
                    {
                        // isNew is true when sys.views has no view of that name.
                        isNew = conn.ExecText($"select name from sys.views where name='{viewName.Replace("'", "''")}'", "") == "";
                    }
                }
                if (isNew)
                {
                    ExecSQL(conn, sql);
                }
                else
                {
                    var compareSQL = conn.ExecText($"select VIEW_DEFINITION from INFORMATION_SCHEMA.VIEWS where TABLE_NAME='{viewName.Replace("'", "''")}'", "");
                    // Exact string comparison, so any difference in case, whitespace or line
                    // breaks, including the trailing newline from AppendLine, causes a drop and
                    // recreate.
                    var same = sql == compareSQL;

                    if (!same)
                    {
                        ExecSQL(conn, "DROP VIEW " + model.Name.ToLower());
                        ExecSQL(conn, sql);
                    }
                    else
                    {
                        logger.Info($"view content not changed. skipping...");
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex.Message);
                this.logger.Error("Query:" + query);
            }
            return true;

        }

        /// <summary>
        /// Logging before execution means that the last logged statement is the one that failed.
        /// </summary>
        void ExecSQL(LanvedorSqlConn conn, string sql)
        {
            this.logger.Info(sql);
            conn.ExecNonQuery(sql);
        }


        /// <summary>
        /// Runs sys.sp_pkeys for the table and returns the column_name values in the order the rows
        /// come back.
        /// </summary>
        List<string> Get_PrimaryKeys(LanvedorSqlConn conn, string tablename)
        {
            var dt = conn.ExecTable("EXEC sys.sp_pkeys '" + tablename.Replace("'", "''") + "'");
            return dt.Rows.Select(x => x.GetTextVal("column_name")).ToList();
        }
        #region sql data type

        /// <summary>
        /// Builds type text from catalog lengths: VARCHAR with -1 gives VARCHAR(MAX), DATETIME2
        /// with 7 gives DATETIME2(7), and DECIMAL with 18 and 2 gives DECIMAL(18,2); any other
        /// type, such as INT, is returned as given.
        /// </summary>
        public static string GetSqlDataType(string type, double len1, int len2)
        {
            if (type.IN("VARCHAR", "NVARCHAR"))
            {
                if (len1 == -1)
                    type += "(MAX)";
                else
                    type += "(" + len1 + ")";
            }
            else if (type.IN("DATETIME2"))
            {
                type += "(" + len1 + ")";
            }
            else if (type.IN("DECIMAL"))
            {
                type += "(" + len1 + "," + len2 + ")";
            }
            return type;
        }


        /// <summary>
        /// Only VARCHAR and NVARCHAR get DbLen appended in parentheses; every other model type is
        /// returned bare. This text is used for both CREATE and ALTER and for the type comparison.
        /// </summary>
        public static string GetSqlDataType(Field field)
        {
            var dbType = field.DbType;
            var dbLen = field.DbLen;

            if (DeployDbTask.IsNType(field.DbType))
                return dbType + "(" + dbLen + ")";
            else
                return dbType;
        }

        #endregion

        /// <summary>
        /// Case-sensitive exact match, so "nvarchar" in lower case returns false and gets no
        /// length.
        /// </summary>
        public static bool IsNType(string p)
        {
            if (p == "VARCHAR") return true;
            else if (p == "NVARCHAR") return true;
            return false;
        }

        #region transfer data

        /// <summary>
        /// Upserts the app row by APPID. List items are matched by list name and code, saved only
        /// when changed, and deleted when absent from the model. Permissions, counters and params
        /// are first all set to status "P", then those in the model are set back to "A", so removed
        /// entries stay marked "P" and are not deleted.
        /// </summary>
        public void Process_TransferData_v1(App app, LanvedorSqlConn trgConn)
        {
            logger.Info($"Transferring data for {app.AppId}...");

            var appid = app.AppId;

            logger.Info("Transferring APP");
            {
                var trgRec = trgConn.NewQuery<Models_V1.LANVEDOR_APP>().Where(x => x.APPID.EQ(appid)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.APPID.Val = appid;
                }
                trgRec.NAME.Val = app.Name;
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }


            logger.Info("Transferring List");
            var srcItemIds = new List<string>();
            var trgList = trgConn.NewQuery<Models_V1.LANVEDOR_LIST_ITEM>().Where(x => x.APPID.EQ(appid)).DoGetRecs();
            foreach (var srcList in app.Lists)
            {
                foreach (var srcListItem in srcList.Items)
                {
                    // Compares name/code/text/order signatures; "STATUS/A/Active/1" against a
                    // stored "STATUS/A/Active/2" differs, so text and order are rewritten and
                    // saved, while identical items are not saved again.
                    var src = $"{srcList.Name}/{srcListItem.Code}/{srcListItem.Text}/{srcListItem.Ord}";
                    var dst = "";
                    var trgRec = trgList.Where(x => x.NAME.Val == srcList.Name && x.CODE.Val == srcListItem.Code).FirstOrDefault();
                    if (trgRec == null)
                    {
                        trgRec = trgConn.NewRec<Models_V1.LANVEDOR_LIST_ITEM>();
                        // New V1 list items get a fresh GUID as PK_ID, which the id collection
                        // below relies on.
                        trgRec.PK_ID.Val = System.Guid.NewGuid().ToString();
                        trgRec.APPID.Val = appid;
                        trgRec.NAME.Val = srcList.Name;
                        trgRec.CODE.Val = srcListItem.Code;
                    }
                    else
                    {
                        dst = $"{trgRec.NAME.Val}/{trgRec.CODE.Val}/{trgRec.TEXT.Val}/{trgRec.ORD.Val}";
                    }
                    if (src != dst)
                    {
                        trgRec.TEXT.Val = srcListItem.Text;
                        trgRec.ORD.Val = srcListItem.Ord;
                        trgRec.Save();
                    }
                    // Each model item's id is collected, including unchanged ones, so that only
                    // stored items missing from the model are deleted.
                    srcItemIds.Add(trgRec.PK_ID.Val);
                }
            }

            // Stored items for this app whose id was not collected are deleted one by one by
            // PK_ID.
            foreach (var trgRec in trgList)
            {
                if (!srcItemIds.Contains(trgRec.PK_ID.Val))
                {
                    trgConn.NewQuery<Models_V1.LANVEDOR_LIST_ITEM>().Where(x => x.PK_ID.EQ(trgRec.PK_ID.Val)).DoDeleteRecs();
                }
            }


            logger.Info("Transferring Permissions");
            // All permissions of the app are marked "P" before the loop reactivates those still in
            // the model.
            trgConn.NewQuery<Models_V1.LANVEDOR_PERM>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcPerm in app.Perms)
            {
                var trgRec = trgConn.NewQuery<Models_V1.LANVEDOR_PERM>().Where(x => x.APPID.EQ(appid) && x.PERM_ID.EQ(srcPerm.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.APPID.Val = appid;
                    trgRec.PERM_ID.Val = srcPerm.Name;
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

            logger.Info("Transferring Counters");
            trgConn.NewQuery<Models_V1.LANVEDOR_COUNTER>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcCntr in app.Counters)
            {
                // New counters start at 0; existing counters keep their current VALUE and only
                // have their status reset.
                var trgRec = trgConn.NewQuery<Models_V1.LANVEDOR_COUNTER>().Where(x => x.APPID.EQ(appid) && x.NAME.EQ(srcCntr.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.APPID.Val = appid;
                    trgRec.NAME.Val = srcCntr.Name;
                    trgRec.VALUE.Val = 0;
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

            logger.Info("Transferring Params");
            trgConn.NewQuery<Models_V1.LANVEDOR_PARAM>().Where(x => x.APPID.EQ(appid)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcPrm in app.Params)
            {
                // New params start with an empty VALUE; existing values are left untouched.
                var trgRec = trgConn.NewQuery<Models_V1.LANVEDOR_PARAM>().Where(x => x.APPID.EQ(appid) && x.NAME.EQ(srcPrm.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.APPID.Val = appid;
                    trgRec.NAME.Val = srcPrm.Name;
                    trgRec.VALUE.Val = "";
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

        }

        /// <summary>
        /// Does the same work as Process_TransferData_v1, but with the V2 record classes, which are
        /// keyed by MDLID instead of APPID.
        /// </summary>
        public void Process_TransferData_v2(App app, LanvedorSqlConn trgConn)
        {
            logger.Info($"Transferring data for Module={app.AppId}...");
            logger.Info("version 2...");

            var mdlId = app.AppId;

            logger.Info("Transferring Module");
            {
                var trgRec = trgConn.NewQuery<Models_V2.LANVEDOR_APP>().Where(x => x.MDLID.EQ(mdlId)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.MDLID.Val = mdlId;
                }
                trgRec.NAME.Val = app.Name;
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }


            logger.Info("Transferring List");
            var srcItemIds = new List<string>();
            var trgList = trgConn.NewQuery<Models_V2.LANVEDOR_LIST_ITEM>().Where(x => x.MDLID.EQ(mdlId)).DoGetRecs();
            foreach (var srcList in app.Lists)
            {
                foreach (var srcListItem in srcList.Items)
                {
                    var src = $"{srcList.Name}/{srcListItem.Code}/{srcListItem.Text}/{srcListItem.Ord}";
                    var dst = "";
                    var trgRec = trgList.Where(x => x.NAME.Val == srcList.Name && x.CODE.Val == srcListItem.Code).FirstOrDefault();
                    if (trgRec == null)
                    {
                        // Unlike V1, no PK_ID is assigned here before the record is saved.
                        trgRec = trgConn.NewRec<Models_V2.LANVEDOR_LIST_ITEM>();
                        trgRec.MDLID.Val = mdlId;
                        trgRec.NAME.Val = srcList.Name;
                        trgRec.CODE.Val = srcListItem.Code;
                    }
                    else
                    {
                        dst = $"{trgRec.NAME.Val}/{trgRec.CODE.Val}/{trgRec.TEXT.Val}/{trgRec.ORD.Val}";
                    }
                    if (src != dst)
                    {
                        trgRec.TEXT.Val = srcListItem.Text;
                        trgRec.ORD.Val = srcListItem.Ord;
                        trgRec.Save();
                    }
                    srcItemIds.Add(trgRec.PK_ID.Val);
                }
            }

            foreach (var trgRec in trgList)
            {
                if (!srcItemIds.Contains(trgRec.PK_ID.Val))
                {
                    trgConn.NewQuery<Models_V2.LANVEDOR_LIST_ITEM>().Where(x => x.PK_ID.EQ(trgRec.PK_ID.Val)).DoDeleteRecs();
                }
            }


            logger.Info("Transferring Permissions");
            trgConn.NewQuery<Models_V2.LANVEDOR_PERM>().Where(x => x.MDLID.EQ(mdlId)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcPerm in app.Perms)
            {
                var trgRec = trgConn.NewQuery<Models_V2.LANVEDOR_PERM>().Where(x => x.MDLID.EQ(mdlId) && x.PERM_ID.EQ(srcPerm.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.MDLID.Val = mdlId;
                    trgRec.PERM_ID.Val = srcPerm.Name;
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

            logger.Info("Transferring Counters");
            trgConn.NewQuery<Models_V2.LANVEDOR_COUNTER>().Where(x => x.MDLID.EQ(mdlId)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcCntr in app.Counters)
            {
                var trgRec = trgConn.NewQuery<Models_V2.LANVEDOR_COUNTER>().Where(x => x.MDLID.EQ(mdlId) && x.NAME.EQ(srcCntr.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.MDLID.Val = mdlId;
                    trgRec.NAME.Val = srcCntr.Name;
                    trgRec.VALUE.Val = 0;
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

            logger.Info("Transferring Params");
            trgConn.NewQuery<Models_V2.LANVEDOR_PARAM>().Where(x => x.MDLID.EQ(mdlId)).SetTextVal(x => x.STATUS, "P").DoUpdateRecs();
            foreach (var srcPrm in app.Params)
            {
                var trgRec = trgConn.NewQuery<Models_V2.LANVEDOR_PARAM>().Where(x => x.MDLID.EQ(mdlId) && x.NAME.EQ(srcPrm.Name)).DoGetFirstRecOrNew();
                if (trgRec.IsNewDoc)
                {
                    trgRec.MDLID.Val = mdlId;
                    trgRec.NAME.Val = srcPrm.Name;
                    trgRec.VALUE.Val = "";
                }
                trgRec.STATUS.Val = "A";
                trgRec.Save();
            }

        }

        #endregion

        #region db conn

        /// <summary>
        /// Builds a SQL Server connection string from the stored server, user and password, with
        /// the given database name inserted as is.
        /// </summary>
        public string GetDbConnStr(string dbname)
        {
            var connstr = $"server={this.connstr.Server};database={dbname};user={this.connstr.Username};pwd={this.connstr.Password}";
            return connstr;
        }

        /// <summary>
        /// Returns a new connection on each call; the callers in this class dispose it with using
        /// blocks.
        /// </summary>
        public LanvedorSqlConn GetAppConn(string dbname)
        {
            var connstr = GetDbConnStr(dbname);
            return CmmHelper.NewConn(connstr);
        }

        #endregion


    }
}
