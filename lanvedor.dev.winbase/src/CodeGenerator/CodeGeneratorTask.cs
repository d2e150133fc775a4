/*
 * Turns the loaded application definitions into one block of C# source text. Execute goes through
 * each app in root.Data.Apps. Inside a Models namespace it writes a RecordBase class for each
 * table that is not excluded and for each view. Inside an Others namespace it writes the Perms,
 * Lsts, Nmrts and Prms static classes. GetModels first copies table and field definitions into
 * DataModel objects, and fields that point to another field are resolved by searching all apps.
 * The version read once in the constructor decides which column names and member names appear in
 * the emitted SQL and counter calls.
 */
using lanvedor.dev.core.XmlModels;
using Galaxy.Core;
using Galaxy.Orm;
using Newtonsoft.Json;
using Table = lanvedor.dev.core.XmlModels.Table;
using View = lanvedor.dev.core.XmlModels.View;

namespace lanvedor.dev.winbase.CodeGenerator;

public class CodeGeneratorTask
{
	/// <summary>
	/// Both fields are set once in the constructor. version is copied from root.Data.Version and is
	/// compared with 1 and 2 further down.
	/// </summary>
	Root root;
	int version;
	public CodeGeneratorTask(Root root)
	{
		this.root = root;
		version = root.Data.Version;
	}

	/// <summary>
	/// Writes the two using lines once. Then, for each app, it writes a Models namespace followed
	/// by an Others namespace, in that fixed order, into one buffer and returns the buffer's text.
	/// </summary>
	public string Execute()
	{
		CodeBuffer buffer = new CodeBuffer();
		buffer.AddLine("using Galaxy.Core;");
		buffer.AddLine("using Galaxy.Orm;");
		buffer.AddLine("");
		foreach (var app in root.Data.Apps)
		{
			// The namespace is the lowercased AppId followed by _lib. For example, AppId SYS gives
			// sys_lib.Models.
			using (buffer.Indent("namespace " + app.AppId.ToLower() + "_lib.Models"))
				Generate_Models(buffer, app);
			using (buffer.Indent("namespace " + app.AppId.ToLower() + "_lib.Others"))
			{
				Generate_Perms(buffer, app);
				Generate_Lsts(buffer, app);
				Generate_Counters(buffer, app);
				Generate_Prms(buffer, app);
			}
		}
		return buffer.GetAllLines();
	}
	/// <summary>
	/// Maps the one-letter type code to the field class named in the output: D, N, B and T give
	/// DateField, NumField, BoolField and TextField. Any other code, including an empty one, also
	/// gives TextField.
	/// </summary>
	string GetType(DataModel.Field tovField)
	{
		if (tovField.Type == "D") return "DateField";
		else if (tovField.Type == "N") return "NumField";
		else if (tovField.Type == "B") return "BoolField";
		else if (tovField.Type == "T") return "TextField";
		else return "TextField";
	}

	/// <summary>
	/// Returns the DbName of the first table named txtObj in the first app whose AppId equals
	/// txtApp, using ordinal string equality. Returns an empty string when nothing matches.
	/// </summary>
	string _get_db_name(string txtApp, string txtObj)
	{
		foreach (var app in root.Data.Apps.Where(x => x.AppId == txtApp).ToList())
			foreach(var tab in app.Tables.Where(x => x.Name == txtObj))
				return tab.DbName;
		return "";
	}
	/// <summary>
	/// Uses the same first-match search as _get_db_name, one level deeper. Returns null if no app,
	/// table or field matches.
	/// </summary>
	Field _get_ref_field(string refApp, string refTab, string refFld)
	{
		foreach (var app in root.Data.Apps.Where(x => x.AppId == refApp).ToList())
			foreach (var tab in app.Tables.Where(x => x.Name == refTab).ToList())
				foreach (var fld in tab.Fields.Where(x => x.Name == refFld).ToList())
					return fld;
		return null;
	}

	/// <summary>
	/// Builds the lookup query written into a field's TxtSql attribute, leaving %CODE% as a
	/// placeholder for the field's value. Type L reads TEXT from the list-item table, T reads
	/// txtRetFld from the named object, S returns txtSql unchanged and any other type gives an
	/// empty string. For example, type L with version 1, app SYS and list APSTAT gives the query on
	/// STATUS in Models_V2.
	/// </summary>
	string GetTextSql(string txtType, string txtList, string txtApp, string txtObj, string txtCodeFld, string txtRetFld, string txtSql)
	{
		if (txtType == "L")
		{
			// Version 2 filters list items by MDLID; every other version filters by APPID.
			var txtAppCol = version == 2 ? "MDLID" : "APPID";
			return $"SELECT TOP 1 TEXT FROM ~~maindb~~..LANVEDOR_LIST_ITEM WHERE {txtAppCol}='{txtApp}' AND NAME='{txtList}' AND CODE='%CODE%' ";
		}
		else if (txtType == "T")
		{
			var dbName = "";
			// lanvedor_ and dsg_ objects live in the main database; other objects take the database of
			// their own table entry.
			if(txtObj.XStartsWith("lanvedor_") || txtObj.XStartsWith("dsg_") ) {
				dbName = "~~maindb~~";
			} else {
				// If the table is not found, dbName stays empty and the query reads FROM
				// ..objname.
				dbName = _get_db_name(txtApp, txtObj);
			}
			return $"SELECT TOP 1 {txtRetFld} FROM {dbName}..{txtObj} WHERE {txtCodeFld}='%CODE%' ";
		}
		else if (txtType == "S")
			return txtSql;
		else return "";
	}
	/// <summary>
	/// Unpacks a copied field into the seven-argument overload. TxtCode is the column compared with
	/// %CODE%, and TxtText is the column returned.
	/// </summary>
	string GetTextSql(DataModel.Field field)
	{
		return GetTextSql(field.TxtType, field.TxtList, field.TxtApp, field.TxtObj, field.TxtCode, field.TxtText, field.TxtSql);
	}

	/// <summary>
	/// Tables marked CgExclude are skipped, while views have no such filter. Tables come first and
	/// views second, each group sorted by name, and this sets the order of the classes in the
	/// output.
	/// </summary>
	List<DataModel> GetModels(App app)
	{
		var tovs = new List<DataModel>();

		var tabModels = app.Tables.Where(x => !x.CgExclude).OrderBy(x => x.Name).ToList();
		foreach (var tabModel in tabModels)
		{
			var tov = GetTable_Each(tabModel, app);
			tovs.Add(tov);
		}
		var viewModels = app.Views.OrderBy(x => x.Name).ToList();
		foreach (var viewModel in viewModels)
		{
			var tov = GetView_Each(viewModel, app);
			tovs.Add(tov);
		}

		return tovs;
	}

	/// <summary>
	/// Copies a table definition into a DataModel of type T, adding fields in GetOrdStr order.
	/// </summary>
	DataModel GetTable_Each(Table model, App app)
	{
		var tov = new DataModel();
		tov.ClassName = model.Name;
		tov.DbName = model.DbName;
		tov.TableName = model.Name;
		tov.AppName = app.AppId;
		tov.Type = ModelTypes.T;

		var fields = model.Fields.OrderBy(x => x.GetOrdStr()).ToList();
		foreach (var field in fields)
		{
			var tovField = GetTovField(field);
			tov.AddField(tovField);
		}

		// A C# member cannot have the same name as its class. When a field name matches the class
		// name (checked with EQ), the class gets a trailing underscore: table ITEM with a field
		// ITEM becomes class ITEM_, while TableName keeps ITEM.
		if (tov.Fields.Any(x => x.Name.EQ(tov.ClassName)))
			tov.ClassName = tov.ClassName + "_";
		return tov;
	}
	/// <summary>
	/// Works like GetTable_Each, but for a view: it uses type V and there is no exclusion flag.
	/// </summary>
	DataModel GetView_Each(View model, App app)
	{
		var tov = new DataModel();
		tov.ClassName = model.Name;
		tov.DbName = model.DbName;
		tov.TableName = model.Name;
		tov.AppName = app.AppId;
		tov.Type = ModelTypes.V;

		var fields = model.Fields.OrderBy(x => x.GetOrdStr()).ToList();
		foreach (var field in fields)
		{
			var tovField = GetTovField(field);
			tov.AddField(tovField);
		}

		if (tov.Fields.Any(x => x.Name.EQ(tov.ClassName)))
			tov.ClassName = tov.ClassName + "_";
		return tov;
	}
	/// <summary>
	/// Name, KeyOrder and AutoNumber always come from the field itself, and IsKey is true for any
	/// KeyOrder above zero. When RefApp, RefTab and RefFld are all set, the type, flags, format,
	/// DbType and text-lookup settings come from the referenced field instead.
	/// </summary>
	DataModel.Field GetTovField(Field orgField)
	{
		var tovField = new DataModel.Field();
		tovField.Name = orgField.Name;
		tovField.IsKey = orgField.KeyOrder > 0;
		tovField.KeyOrder = orgField.KeyOrder;
		tovField.AutoNumber = orgField.AutoNumber;

		var myField = orgField;
		if (orgField.RefApp.IsNotInitial() && orgField.RefTab.IsNotInitial() && orgField.RefFld.IsNotInitial())
		{
			myField = _get_ref_field(orgField.RefApp, orgField.RefTab, orgField.RefFld);
			// A reference to a field that does not exist stops generation with an exception that
			// names the field.
			if (myField == null)
				throw new AggregateException("REF Field Not found! - fldname = " + orgField.Name);
		}

		tovField.Type = myField.Type;
		tovField.WebOnly = myField.WebOnly;
		tovField.MultiVal = myField.MultiVal;
		tovField.Format = myField.Format;
		// Title and TxtSql are not copied from the definition; both are set to empty strings.
		tovField.Title = "";
		tovField.DbType = myField.DbType;
		tovField.TxtType = myField.TxtType;
		tovField.TxtList = myField.TxtList;
		tovField.TxtApp = myField.TxtApp;
		tovField.TxtObj = myField.TxtObj;
		tovField.TxtCode = myField.TxtCode;
		tovField.TxtText = myField.TxtText;
		tovField.TxtSql = "";
		return tovField;
	}

	/// <summary>
	/// sys and des tables live in the main database; in version 1 LANVEDOR_FILE_DATA sits in the
	/// separate _F01 database. Other apps use their own DbName.
	/// </summary>
	string _get_table_name(App app, DataModel tov)
	{
		// App sys with table LANVEDOR_APP gives ~~maindb~~..LANVEDOR_APP. Any other app with
		// DbName D and table T gives D..T.
		if(app.AppId.IN("sys", "des")) {
			if (tov.TableName == "LANVEDOR_FILE_DATA" && version == 1) return "~~maindb~~_F01.." + tov.TableName;
			else return "~~maindb~~.." + tov.TableName;
		} else return tov.DbName + ".." + tov.TableName;
	}
	/// <summary>
	/// A model with no fields becomes a marker comment instead of a class. Otherwise each field
	/// becomes a public member, preceded by a FieldAttrib that lists only the settings that are
	/// set.
	/// </summary>
	void Generate_Models(CodeBuffer buffer, App app)
	{
		var models = GetModels(app);
		foreach (var model in models)
		{
			buffer.AddLine("");
			if (model.Fields.Count() == 0)
				buffer.AddLine("/*************** NO FIELD IS DEFINED for ObjName:" + model.TableName + " *************/");
			else
			{
				var tabName = _get_table_name(app, model);
				buffer.AddLine("[RecordAttrib(TableName = \"" + tabName + "\")]");
				buffer.AddLine("public partial class " + model.ClassName + " : RecordBase");
				buffer.AddLine("{");
				foreach (var field in model.Fields)
				{
					var fldAttrs = new List<string>();
					if (field.IsKey) { fldAttrs.Add("IsKey = true"); fldAttrs.Add("KeyOrder = " + field.KeyOrder); }
					if (field.AutoNumber) fldAttrs.Add("AutoNumber = true");
					// Fields of type-M models are also marked WebOnly, although GetModels only
					// produces T and V models.
					if (field.WebOnly || model.Type == ModelTypes.M) fldAttrs.Add("WebOnly = true");
					if (field.MultiVal) fldAttrs.Add("MultiVal = true");
					if (field.Format.IsNotInitial()) fldAttrs.Add("Format = \"" + field.Format + "\"");
					if (field.TxtType.IsNotInitial()) fldAttrs.Add("TxtSql = \"" + GetTextSql(field) + "\"");
					if (field.Title.IsNotInitial()) fldAttrs.Add("Title = \"" + field.Title + "\"");
					// Any DbType whose first eight characters match NVARCHAR (checked with EQ),
					// such as NVARCHAR(50), adds Unicode = true.
					if (field.DbType.XLeft(8).EQ("NVARCHAR")) fldAttrs.Add("Unicode = true");
					using (buffer.Indent())
					{
						// A field with no settings gets neither a blank line nor an attribute.
						if (fldAttrs.Count > 0)
						{
							buffer.AddLine("");
							buffer.AddLine("[FieldAttrib(" + fldAttrs.XJoin(", ") + ")]");
						}
						buffer.AddLine($"public {GetType(field)} {field.Name};");
					}

				}
				buffer.AddLine("}");
			}
		}
	}

	/// <summary>
	/// For each permission, sorted by name, writes a nested class holding the app id and role id,
	/// plus Check, GetMembers and CheckAny wrappers. CheckAny emits the same call as Check.
	/// </summary>
	void Generate_Perms(CodeBuffer buffer, App app)
	{
		using (buffer.Indent("public static class Perms")) {
			var perms = app.Perms.OrderBy(x => x.Name).ToList();
			foreach(var perm in perms)
			{
				using (buffer.Indent("public static class " + perm.Name))
				{
					buffer.AddLine("public static string AppId = \"" + app.AppId + "\";");
					buffer.AddLine("public static string RoleId = \"" + perm.Name + "\";");
					using (buffer.Indent("public static bool Check(LanvedorWebReqCtx lanvedor)"))
					{
						buffer.AddLine("return lanvedor.CheckAppRole(AppId, RoleId);");
					}
					using (buffer.Indent("public static List<string> GetMembers(LanvedorWebReqCtx lanvedor)"))
					{
						buffer.AddLine("return lanvedor.GetRoleMembers(AppId, RoleId);");
					}
					buffer.AddLine("public static bool CheckAny(LanvedorWebReqCtx lanvedor) { return lanvedor.CheckAppRole(AppId, RoleId); }");
				}
			}
		}
	}
	void Generate_Lsts(CodeBuffer buffer, App app)
	{
		using (buffer.Indent("public static class Lsts")) {
			// Lists stay in definition order, but their items are sorted by Ord both for the
			// constants and for Items().
			foreach (var list in app.Lists)
			{
				using (buffer.Indent("public static class " + list.Name))
				{
					var items = list.Items.OrderBy(x => x.Ord).ToList();
					foreach (var item in items)
					{
						// Line breaks in the item text become spaces so the doc comment stays on
						// one line.
						buffer.AddLine($"///<summary>{item.Code}-{item.Text?.Replace("\r", " ").Replace("\n", " ")}</summary>");
						// Constant names get a leading underscore so codes that start with a digit
						// are still valid identifiers; the values are written as escaped literals.
						buffer.AddLine($"public const string _{item.Code} = {JsonConvert.ToString(item.Code)};");
					}
					using(buffer.Indent("public static CodeTextPack Items()"))
					{
						// The CodeTextPack argument is true only for list type CO, written as
						// lowercase true or false.
						buffer.AddLine("var list = new CodeTextPack(" + list.Type.EQ("CO").ToString().ToLower() + ");");
						foreach(var item in items)
						{
							buffer.AddLine($"list.AddItem({JsonConvert.ToString(item.Code)}, {JsonConvert.ToString(item.Text)});");
						}
						buffer.AddLine("return list;");
					}
					
				}
			}
		}
	}
	void Generate_Counters(CodeBuffer buffer, App app)
	{
		// An app with no counters gets no Nmrts class, and Generate_Prms does the same for an app
		// with no parameters.
		if (app.Counters.Any() == false) return;

		// Version 2 emits lanvedor.MdlId as the first argument; other versions emit
		// lanvedor.AppCode.
		var cntAppCol = version == 2 ? "lanvedor.MdlId" : "lanvedor.AppCode";
		using (buffer.Indent("public static class Nmrts")) {
			foreach (var cnt in app.Counters)
			{
				// For example, FullLen 10 with counter name INV passes a length of 7 to GetDocNo.
				var fullLenDefault = cnt.FullLen - cnt.Name.Length;
				using (buffer.Indent("public static class _" + cnt.Name))
				{
					// Counter type 1 gets GetNextDocNo and type 2 gets GetNextNum; any other type
					// leaves the nested class empty.
					if (cnt.NmrtType.EQ("1"))
						using (buffer.Indent("public static string GetNextDocNo(LanvedorWebReqCtx lanvedor)"))
							buffer.AddLine($"return lanvedor.GetDocNo({cntAppCol}, \"{cnt.Name}\", " + fullLenDefault + ");");
					else if (cnt.NmrtType.EQ("2"))
						using (buffer.Indent("public static decimal GetNextNum(LanvedorWebReqCtx lanvedor)"))
							buffer.AddLine($"return lanvedor.GetNewNumber({cntAppCol}, \"{cnt.Name}\");");
				}
			}
		}
	}
	/// <summary>
	/// Each parameter, sorted by name, gets a Name constant and two Val overloads that read the
	/// same app and name pair. The overload taking a connection is marked Obsolete, and the other
	/// goes through the request context's Conn.
	/// </summary>
	void Generate_Prms(CodeBuffer buffer, App app)
	{
		if (app.Params.Any() == false) return;
		using (buffer.Indent("public static class Prms"))
		{
			foreach (var prm in app.Params.OrderBy(x => x.Name))
			{
				using (buffer.Indent("public static class " + prm.Name))
				{
					buffer.AddLine("public const string Name = \"" + prm.Name + "\";");
					using (buffer.Indent(new List<string> { "[Obsolete()]", "public static string Val(LanvedorSqlConn conn)" }))
					{
						buffer.AddLine($"return conn.GetParamVal(\"{app.AppId}\", \"{prm.Name}\");");
					}
					using (buffer.Indent("public static string Val(LanvedorWebReqCtx _lanvedor)"))
					{
						buffer.AddLine($"return _lanvedor.Conn.GetParamVal(\"{app.AppId}\", \"{prm.Name}\");");
					}

				}
			}
		}
	}
}
