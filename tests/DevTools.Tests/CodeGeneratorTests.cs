/*
 * Tests code generation from an in-memory design. Design builds a Root holding one business app,
 * whose fields, tables, list, counters and parameter each take a different generator branch, and a
 * SYS app with one file-data table. Generate runs CodeGeneratorTask.Execute, splits the single
 * result string into lines and strips trailing carriage returns, so assertions hold whatever line
 * ending is emitted. AssertBlock finds a block by its first line and compares the lines that
 * follow. The two versions differ in column names and the file-data database, and a dangling
 * reference field must make generation fail.
 */
using lanvedor.dev.core.XmlModels;
using lanvedor.dev.winbase.CodeGenerator;
using View = lanvedor.dev.core.XmlModels.View;

namespace DevTools.Tests;

public class CodeGeneratorTests
{
    /// <summary>
    /// The version number goes into Root.Data.Version, which the generator reads to choose between
    /// the version 1 and version 2 names checked by the two tests.
    /// </summary>
    static Root Design(int version)
    {
        var shop = new App { AppId = "shop", DbName = "SHOPDB", Name = "Shop" };
        // ITEM's fields are added out of name order on purpose: the expected class puts the key ID
        // first and then the rest by name. Each TxtType gets its own TxtSql. "L" reads the
        // list-item table, "T" with TxtApp reads the app table in its own database (CUSTOMER lives
        // in CRMDB), "T" without TxtApp reads ~~maindb~~, and "S" gives an empty TxtSql. DT has no
        // Type and takes DateField and its format from CUSTOMER.CREATED.
        shop.Tables.Add(new Table { Name = "ITEM", DbName = "SHOPDB", Fields = {
            new Field { Name = "TITLE", Type = "T", DbType = "nvarchar(50)" },
            new Field { Name = "CODE", Type = "T", DbType = "VARCHAR(10)" },
            new Field { Name = "ID", Type = "N", KeyOrder = 1, AutoNumber = true },
            new Field { Name = "STATUS", Type = "T", TxtType = "L", TxtApp = "shop", TxtList = "STATUS" },
            new Field { Name = "CUST", Type = "T", TxtType = "T", TxtApp = "shop", TxtObj = "CUSTOMER", TxtCode = "ID", TxtText = "NAME" },
            new Field { Name = "USR", Type = "T", TxtType = "T", TxtObj = "lanvedor_user", TxtCode = "ID", TxtText = "NAME" },
            new Field { Name = "Q", Type = "T", TxtType = "S" },
            new Field { Name = "DT", RefApp = "shop", RefTab = "CUSTOMER", RefFld = "CREATED" } } });
        // CUSTOMER sits in a different database from its app, so the generated RecordAttrib and
        // ITEM.CUST's lookup both use CRMDB rather than SHOPDB.
        shop.Tables.Add(new Table { Name = "CUSTOMER", DbName = "CRMDB", Fields = { new Field { Name = "CREATED", Type = "D", Format = "dd.MM.yyyy" } } });
        // A table with no fields gets a marker comment instead of a class.
        shop.Tables.Add(new Table { Name = "EMPTY", DbName = "SHOPDB" });
        // CgExclude removes the table from the output entirely, including every mention of its
        // name.
        shop.Tables.Add(new Table { Name = "SKIPPED", CgExclude = true, Fields = { new Field { Name = "X" } } });
        // The only field has the same name as the table, and the expected class is named NOTE_.
        shop.Tables.Add(new Table { Name = "NOTE", DbName = "SHOPDB", Fields = { new Field { Name = "NOTE", Type = "B" } } });
        shop.Views.Add(new View { Name = "V_ITEM", DbName = "SHOPDB", Fields = { new Field { Name = "ID", Type = "N" } } });
        // The items are given in reverse Ord and code order, and A's text holds a quote and a
        // CRLF. The expected constants come out as A then B. The summary shows the CRLF as two
        // spaces, while AddItem gets C# escape sequences.
        shop.Lists.Add(new ListHead { Name = "STATUS", Type = "CO", Items = { new ListItem { Code = "B", Ord = 2, Text = "Blocked" }, new ListItem { Code = "A", Ord = 1, Text = "Active \"now\"\r\nonly" } } });
        shop.Perms.Add(new Perm { Name = "ADMIN" });
        // NmrtType "1" produces a GetDocNo call, and with FullLen 10 the expected call passes 7.
        // NmrtType "2" on the next line produces GetNewNumber instead.
        shop.Counters.Add(new Counter { Name = "INV", FullLen = 10, NmrtType = "1" });
        shop.Counters.Add(new Counter { Name = "NUM", NmrtType = "2" });
        shop.Params.Add(new Param { Name = "CURRENCY" });
        // The SYS app has no DbName, yet its namespace comes out lowercased as sys_lib. Its
        // table's database is "X" in the design, but the output uses ~~maindb~~_F01 in version 1
        // and ~~maindb~~ in version 2.
        var sys = new App { AppId = "SYS", Tables = { new Table { Name = "LANVEDOR_FILE_DATA", DbName = "X", Fields = { new Field { Name = "ID", Type = "N" } } } } };
        var root = new Root();
        root.Data.Version = version;
        root.Data.Apps.AddRange(new[] { shop, sys });
        return root;
    }

    static List<string> Generate(Root root) => new CodeGeneratorTask(root).Execute().Split('\n').Select(x => x.TrimEnd('\r')).ToList();

    /// <summary>
    /// IndexOf matches only the first occurrence of block[0]. If that line appears more than once,
    /// the block is compared at its earliest position.
    /// </summary>
    static void AssertBlock(List<string> lines, params string[] block)
    {
        var at = lines.IndexOf(block[0]);
        Assert.True(at >= 0, "missing: " + block[0]);
        Assert.Equal(block, lines.Skip(at).Take(block.Length));
    }

    [Fact]
    public void Version1_EmitsModelsAndHelpersAsEachBranchDecides()
    {
        var lines = Generate(Design(1));
        // The trimmed copy ignores indentation. It is used where nesting depth is not under test,
        // and the untrimmed lines are used where tabs matter.
        var trimmed = lines.Select(x => x.Trim()).ToList();

        // The first record class after the namespace is CUSTOMER even though ITEM was added first,
        // so classes are emitted in name order. EMPTY, which sorts between them, yields no
        // RecordAttrib.
        AssertBlock(lines,
            "namespace shop_lib.Models",
            "{",
            "",
            "\t[RecordAttrib(TableName = \"CRMDB..CUSTOMER\")]");
        // Only fields with attributes are preceded by a blank line. CODE is varchar and gets no
        // attribute, so it follows ID directly, while TITLE's nvarchar type gives Unicode = true.
        AssertBlock(lines,
            "\t[RecordAttrib(TableName = \"SHOPDB..ITEM\")]",
            "\tpublic partial class ITEM : RecordBase",
            "\t{",
            "",
            "\t\t[FieldAttrib(IsKey = true, KeyOrder = 1, AutoNumber = true)]",
            "\t\tpublic NumField ID;",
            "\t\tpublic TextField CODE;",
            "",
            "\t\t[FieldAttrib(TxtSql = \"SELECT TOP 1 NAME FROM CRMDB..CUSTOMER WHERE ID='%CODE%' \")]",
            "\t\tpublic TextField CUST;",
            "",
            "\t\t[FieldAttrib(Format = \"dd.MM.yyyy\")]",
            "\t\tpublic DateField DT;",
            "",
            "\t\t[FieldAttrib(TxtSql = \"\")]",
            "\t\tpublic TextField Q;",
            "",
            "\t\t[FieldAttrib(TxtSql = \"SELECT TOP 1 TEXT FROM ~~maindb~~..LANVEDOR_LIST_ITEM WHERE APPID='shop' AND NAME='STATUS' AND CODE='%CODE%' \")]",
            "\t\tpublic TextField STATUS;",
            "",
            "\t\t[FieldAttrib(Unicode = true)]",
            "\t\tpublic TextField TITLE;",
            "",
            "\t\t[FieldAttrib(TxtSql = \"SELECT TOP 1 NAME FROM ~~maindb~~..lanvedor_user WHERE ID='%CODE%' \")]",
            "\t\tpublic TextField USR;",
            "\t}");
        Assert.Contains("/*************** NO FIELD IS DEFINED for ObjName:EMPTY *************/", trimmed);
        Assert.Contains("public partial class NOTE_ : RecordBase", trimmed);
        Assert.DoesNotContain(trimmed, x => x.Contains("SKIPPED"));
        Assert.Contains("[RecordAttrib(TableName = \"SHOPDB..V_ITEM\")]", trimmed);
        Assert.Contains("[RecordAttrib(TableName = \"~~maindb~~_F01..LANVEDOR_FILE_DATA\")]", trimmed);

        // Each constant gets a summary of "code-text". CodeTextPack is created with true, and the
        // list lines keep the escaped quote and CRLF.
        AssertBlock(trimmed,
            "public static class STATUS",
            "{",
            "///<summary>A-Active \"now\"  only</summary>",
            "public const string _A = \"A\";",
            "///<summary>B-Blocked</summary>",
            "public const string _B = \"B\";",
            "public static CodeTextPack Items()",
            "{",
            "var list = new CodeTextPack(true);",
            "list.AddItem(\"A\", \"Active \\\"now\\\"\\r\\nonly\");");
        Assert.Contains("public static string RoleId = \"ADMIN\";", trimmed);
        // This is the FullLen 10 counter: 7 is the length the generated doc-number call is
        // expected to pass.
        Assert.Contains("return lanvedor.GetDocNo(lanvedor.AppCode, \"INV\", 7);", trimmed);
        Assert.Contains("return lanvedor.GetNewNumber(lanvedor.AppCode, \"NUM\");", trimmed);
        AssertBlock(lines,
            "\tpublic static class Prms",
            "\t{",
            "\t\tpublic static class CURRENCY",
            "\t\t{",
            "\t\t\tpublic const string Name = \"CURRENCY\";",
            "\t\t\t[Obsolete()]",
            "\t\t\tpublic static string Val(LanvedorSqlConn conn)",
            "\t\t\t{",
            "\t\t\t\treturn conn.GetParamVal(\"shop\", \"CURRENCY\");",
            "\t\t\t}");
        // An app with no perms and no lists still gets empty Perms and Lsts classes, which close
        // the namespace.
        AssertBlock(lines,
            "namespace sys_lib.Others",
            "{",
            "\tpublic static class Perms",
            "\t{",
            "\t}",
            "\tpublic static class Lsts",
            "\t{",
            "\t}",
            "}");
    }

    /// <summary>
    /// With version 2, the list lookup filters on MDLID instead of APPID and the counters pass
    /// MdlId instead of AppCode. The file-data table moves from ~~maindb~~_F01 to ~~maindb~~.
    /// </summary>
    [Fact]
    public void Version2_SwitchesAppColumnsAndFileDataDatabase()
    {
        var trimmed = Generate(Design(2)).Select(x => x.Trim()).ToList();

        Assert.Contains(trimmed, x => x.Contains("LANVEDOR_LIST_ITEM WHERE MDLID='shop'"));
        Assert.Contains("return lanvedor.GetDocNo(lanvedor.MdlId, \"INV\", 7);", trimmed);
        Assert.Contains("return lanvedor.GetNewNumber(lanvedor.MdlId, \"NUM\");", trimmed);
        Assert.Contains("[RecordAttrib(TableName = \"~~maindb~~..LANVEDOR_FILE_DATA\")]", trimmed);
    }

    [Fact]
    public void MissingRefField_Throws()
    {
        var root = Design(1);
        // BAD points at a CUSTOMER field that does not exist.
        root.Data.Apps[0].Tables[0].Fields.Add(new Field { Name = "BAD", RefApp = "shop", RefTab = "CUSTOMER", RefFld = "NOPE" });

        // The failure surfaces wrapped in an AggregateException, whose message must still name the
        // offending field.
        var ex = Assert.Throws<AggregateException>(() => new CodeGeneratorTask(root).Execute());
        Assert.Contains("fldname = BAD", ex.Message);
    }
}
