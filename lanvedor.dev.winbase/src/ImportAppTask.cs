/*
 * Reads one application's design from the DSG_* tables over an ORM connection into a Root object
 * graph, then merges that graph into an existing Root. ImportDesign builds tables from TTYPE "1"
 * rows and views from TTYPE "4" rows, along with lists and their items, permissions, counters and
 * parameters. It derives the database list from the tables' database names. TransferData merges
 * databases, the app, tables, views, permissions and lists into the target by key. It either adds
 * the new object or copies properties onto the existing one. frmImportApp calls ImportDesign and
 * then TransferData, with the form's design root as the target.
 */
using lanvedor.dev.core.NewModels;
using lanvedor.dev.core.XmlModels;
using Table = lanvedor.dev.core.XmlModels.Table;
using View = lanvedor.dev.core.XmlModels.View;
using Galaxy.Core;
using Galaxy.Orm;

namespace lanvedor.dev.winbase
{
    public class ImportAppTask
    {
        /// <summary>
        /// All queries share one connection, which is disposed on return. There is one query for
        /// the app, one per table type, one field query per table and per view, one item query per
        /// list, and one each for permissions, counters and parameters.
        /// </summary>
        public Root ImportDesign(string mainConnstr, string appid)
        {
            using (var conn = CmmHelper.NewConn(mainConnstr))
            {
                var rootDesign = new Root();
                var appblock = new App();
                // This record's DBNAME is reused for every table and view below, so they all carry
                // the app's database name.
                var rec = conn.NewQuery<DSG_APP>().
                    Where(x => x.APPID.EQ(appid)).DoGetFirstRec();
                appblock.AppId = rec.APPID.Val;
                appblock.DbName = rec.DBNAME.Val;
                appblock.Name = rec.NAME.Val;

                // Only TTYPE "1" rows become tables here, and TTYPE "4" rows become views further
                // down; rows of any other type are not imported.
                var recs = conn.NewQuery<DSG_TABLE>()
                    .Where(x => x.APPID.EQ(appid) && x.TTYPE.EQ("1")).DoGetRecs();

                foreach (var tableRec in recs)
                {
                    Table table = new Table();
                    table.Name = tableRec.MDLID.Val;
                    table.DbName = rec.DBNAME.Val;

                    // Fields are selected by app and by an MDLID equal to the table's name.
                    var recsTableFld = conn.NewQuery<DSG_FIELD>()
                    .Where(x => x.APPID.EQ(appid) && x.MDLID.EQ(tableRec.MDLID.Val)).DoGetRecs();

                    foreach (var fldRec in recsTableFld)
                    {
                        Field fld = new Field();
                        fld.Name = fldRec.FLDID.Val;
                        fld.Type = fldRec.FLDTYPE.Val;
                        fld.Format = fldRec.FORMAT.Val;
                        fld.KeyOrder = (int)fldRec.KEYORDER.Val;
                        fld.DbType = fldRec.DBTYPE.Val;
                        fld.DbLen = (int)fldRec.DBLEN.Val;
                        fld.NoCalc = fldRec.NO_CALC.Val;
                        fld.AutoNumber = fldRec.AUTONUMBER.Val;
                        fld.WebOnly = fldRec.WEBONLY.Val;
                        fld.MultiVal = fldRec.MULTIVAL.Val;
                        fld.Descr = fldRec.DESCR.Val;
                        fld.TxtType = fldRec.TXT_TYPE.Val;
                        fld.TxtApp = fldRec.TXT_APP.Val;
                        fld.TxtList = fldRec.TXT_LIST.Val;
                        fld.TxtObj = fldRec.TXT_OBJ.Val;
                        fld.TxtCode = fldRec.TXT_CODE.Val;
                        fld.TxtText = fldRec.TXT_TEXT.Val;
                        fld.RefApp = fldRec.REF_APP.Val;
                        fld.RefTab = fldRec.REF_TAB.Val;
                        fld.RefFld = fldRec.REF_FLD.Val;
                        table.Fields.Add(fld);
                    }
                    appblock.Tables.Add(table);
                }


                recs = conn.NewQuery<DSG_TABLE>()
                    .Where(x => x.APPID.EQ(appid) && x.TTYPE.EQ("4")).DoGetRecs();

                foreach (var viewRec in recs)
                {
                    View view = new View();
                    view.Name = viewRec.MDLID.Val;
                    view.DbName = rec.DBNAME.Val;
                    // The stored query text is split on Environment.NewLine with XSplit into a
                    // list of lines.
                    view.Query = viewRec.QUERY.Val.XSplit(Environment.NewLine).ToList();

                    var fieldRecs = conn.NewQuery<DSG_FIELD>()
                        .Where(x => x.APPID.EQ(appid) && x.MDLID.EQ(viewRec.MDLID.Val)).DoGetRecs();
                    // This field mapping repeats the one used for tables, so a change to one
                    // should be made to both.
                    foreach (var fldRec in fieldRecs)
                    {
                        Field fld = new Field();
                        fld.Name = fldRec.FLDID.Val;
                        fld.Type = fldRec.FLDTYPE.Val;
                        fld.Format = fldRec.FORMAT.Val;
                        fld.KeyOrder = (int)fldRec.KEYORDER.Val;
                        fld.DbType = fldRec.DBTYPE.Val;
                        fld.DbLen = (int)fldRec.DBLEN.Val;
                        fld.NoCalc = fldRec.NO_CALC.Val;
                        fld.AutoNumber = fldRec.AUTONUMBER.Val;
                        fld.WebOnly = fldRec.WEBONLY.Val;
                        fld.MultiVal = fldRec.MULTIVAL.Val;
                        fld.Descr = fldRec.DESCR.Val;
                        fld.TxtType = fldRec.TXT_TYPE.Val;
                        fld.TxtApp = fldRec.TXT_APP.Val;
                        fld.TxtList = fldRec.TXT_LIST.Val;
                        fld.TxtObj = fldRec.TXT_OBJ.Val;
                        fld.TxtCode = fldRec.TXT_CODE.Val;
                        fld.TxtText = fldRec.TXT_TEXT.Val;
                        fld.RefApp = fldRec.REF_APP.Val;
                        fld.RefTab = fldRec.REF_TAB.Val;
                        fld.RefFld = fldRec.REF_FLD.Val;
                        view.Fields.Add(fld);
                    }
                    appblock.Views.Add(view);

                }

                var listRecs = conn.NewQuery<DSG_LSTM>().Where(x => x.APPID.EQ(appid)).DoGetRecs();
                foreach (var mainRec in listRecs)
                {
                    var listHead = new ListHead();
                    listHead.Name = mainRec.NAME.Val;
                    listHead.Type = mainRec.TYPEA.Val;
                    // A list's items are matched by the list's NAME within the same app.
                    var items = conn.NewQuery<DSG_LSTD>()
                        .Where(x => x.APPID.EQ(appid) && x.NAME.EQ(mainRec.NAME.Val)).DoGetRecs();
                    foreach (var itemRec in items)
                    {
                        var item = new ListItem();
                        item.Code = itemRec.CODE.Val;
                        item.Ord = Convert.ToInt32(itemRec.ORD.Val);
                        item.Text = itemRec.TEXT.Val;
                        listHead.Items.Add(item);
                    }
                    appblock.Lists.Add(listHead);
                }

                // Only the permission id is carried over, as the Perm's Name.
                var permRecs = conn.NewQuery<DSG_PERM>().Where(x => x.APPID.EQ(appid)).DoGetRecs();
                foreach (var permRec in permRecs)
                {
                    var item = new Perm();
                    item.Name = permRec.PERM_ID.Val;
                    appblock.Perms.Add(item);

                }

                var counterRecs = conn.NewQuery<DSG_COUNTER>().Where(x => x.APPID.EQ(appid)).DoGetRecs();
                foreach (var counterRec in counterRecs)
                {
                    var counter = new Counter();
                    counter.Name = counterRec.NAME.Val;
                    counter.FullLen = (int)counterRec.FULL_LEN.Val;
                    counter.NmrtType = counterRec.NMRT_TYPE.Val;
                    appblock.Counters.Add(counter);
                }

                var paramRecs = conn.NewQuery<DSG_PARAM>().Where(x => x.APPID.EQ(appid)).DoGetRecs();
                foreach (var paramRec in paramRecs)
                {
                    var param = new Param();
                    param.Name = paramRec.NAME.Val;
                    appblock.Params.Add(param);
                }
                rootDesign.Data.Apps.Add(appblock);
                // Databases come from the distinct DbNames of the tables only. Because every table
                // got the app's DBNAME, this gives one entry when the app has at least one table
                // and an empty list when it has none.
                rootDesign.Data.Databases = appblock.Tables.Select(x => x.DbName).Distinct()
                    .Select(x => new Database() { DbName = x }).ToList();

                return rootDesign;
            }
        }

        /// <summary>
        /// Mutates currDes in place, with newDes as the source. Every key match uses ==, so it is
        /// ordinal and case-sensitive.
        /// </summary>
        public void TransferData(Root newDes, Root currDes)
        {
            foreach (var database in newDes.Data.Databases)
            {
                var currDb = currDes.Data.Databases.Where(x => x.DbName == database.DbName).FirstOrDefault();
                if (currDb == null)
                {
                    // With no match, the source object itself is added, so the target then shares
                    // that instance with newDes.
                    currDb = database;
                    currDes.Data.Databases.Add(currDb);
                }
                CoreFuncs.CopyCorrespondingProps<Database>(database, currDb);
            }

            // ImportDesign always adds exactly one app, so FirstOrDefault returns it; the match in
            // the target is by AppId.
            var newApp = newDes.Data.Apps.FirstOrDefault();
            var currApp = currDes.Data.Apps.Where(x => x.AppId == newApp.AppId).FirstOrDefault();
            if (currApp == null)
            {
                currApp = newApp;
                currDes.Data.Apps.Add(currApp);
            }
            CoreFuncs.CopyCorrespondingProps<App>(newApp, currApp);

            // Tables, views, permissions and lists are matched by Name. Target items that are
            // absent from the new design are left as they are, and nothing is removed.
            foreach (var table in newApp.Tables)
            {
                var currTable = currApp.Tables.Where(x => x.Name == table.Name).FirstOrDefault();
                if (currTable == null)
                {
                    currTable = table;
                    currApp.Tables.Add(currTable);
                }
                CoreFuncs.CopyCorrespondingProps<Table>(table, currTable);
            }

            foreach (var view in newApp.Views)
            {
                var currView = currApp.Views.Where(x => x.Name == view.Name).FirstOrDefault();
                if (currView == null)
                {
                    currView = view;
                    currApp.Views.Add(currView);
                }
                CoreFuncs.CopyCorrespondingProps<View>(view, currView);
            }

            foreach (var newRole in newApp.Perms)
            {
                var currRole = currApp.Perms.Where(x => x.Name == newRole.Name).FirstOrDefault();
                if (currRole == null)
                {
                    currRole = newRole;
                    currApp.Perms.Add(currRole);
                }
                CoreFuncs.CopyCorrespondingProps<Perm>(newRole, currRole);
            }

            foreach (var newList in newApp.Lists)
            {
                var currList = currApp.Lists.Where(x => x.Name == newList.Name).FirstOrDefault();
                if (currList == null)
                {
                    currList = newList;
                    currApp.Lists.Add(currList);
                }
                CoreFuncs.CopyCorrespondingProps<ListHead>(newList, currList);
                // A list's items are replaced wholesale by the new list's items rather than merged
                // by code.
                currList.Items = newList.Items;
            }
        }
    }
}
