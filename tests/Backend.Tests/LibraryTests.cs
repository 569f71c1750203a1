/*
 * Exercises library helpers directly rather than through commands. The Excel tests build workbooks
 * in a temporary folder with the Open XML SDK, call ExcelHelper, then reopen the package read-only
 * to check the XML it left behind. The other tests cover MyCmn's conversions, argument parsing,
 * maps and hashes, the CV text and index helpers, and the web-disk tree and resume models stored
 * through mor. The last group covers ExecApp's city lookups, reflection accessors and console
 * writer. The Mongo-backed test calls Hosts.Mongo() before touching mor, and the test that
 * replaces a static hook restores it in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MyCmn;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The library jobs of 004 that no command runs.
    /// </summary>
    public class ExcelTests
    {
        static Cell Text(string reference, int sharedIndex)
        {
            // Builds a cell whose value is an index into the shared string table, not the text
            // itself, so Text("A4", 2) shows the table's third string.
            return new Cell { CellReference = reference, DataType = CellValues.SharedString, CellValue = new CellValue(sharedIndex.ToString()) };
        }

        /// <summary>
        /// A workbook as Excel leaves it: Sheet1 with table T1 (header Name, Age and one empty row) and a
        /// note below it, and Sheet2 with the note in table T2.
        /// </summary>
        static string MakeWorkbook()
        {
            var file = Path.Combine(Hosts.TempDir("xlsx"), "book.xlsx");
            // Disposing the document at the end of the using block writes the parts to disk, so
            // the file is closed before ExcelHelper opens it.
            using (var doc = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new Workbook(new Sheets(), new CalculationProperties { CalculationId = 191029 });
                var sst = wb.AddNewPart<SharedStringTablePart>();
                // Shared strings hold Name at 0, Age at 1 and note at 2; the Text calls below
                // point at these indexes.
                sst.SharedStringTable = new SharedStringTable(new[] { "Name", "Age", "note" }.Select(o => new SharedStringItem(new Text(o))));
                var sheets = wb.Workbook.GetFirstChild<Sheets>();

                var ws = wb.AddNewPart<WorksheetPart>();
                // Row 2 is the table's empty data row and row 3 is absent, so the note in A4 sits
                // one blank row below the table's A1:B2 range; the save test checks that this gap
                // is kept after the table grows.
                ws.Worksheet = new Worksheet(new SheetDimension { Reference = "A1:B4" }, new SheetData(
                    new Row(Text("A1", 0), Text("B1", 1)) { RowIndex = 1 },
                    new Row { RowIndex = 2 },
                    new Row(Text("A4", 2)) { RowIndex = 4 }));
                var table = ws.AddNewPart<TableDefinitionPart>();
                // The AutoFilter and the table share the reference A1:B2: the header row plus one
                // data row.
                table.Table = new Table(new AutoFilter { Reference = "A1:B2" },
                    new TableColumns(new TableColumn { Id = 1, Name = "Name" }, new TableColumn { Id = 2, Name = "Age" }) { Count = 2 },
                    new TableStyleInfo { Name = "TableStyleMedium2", ShowRowStripes = true })
                { Id = 1, Name = "T1", DisplayName = "T1", Reference = "A1:B2", TotalsRowShown = false };
                // TableParts links the sheet to the table part through its relationship id;
                // without it the table is not part of the sheet.
                ws.Worksheet.Append(new TableParts(new TablePart { Id = ws.GetIdOfPart(table) }) { Count = 1 });
                // The Sheet's Id is the relationship id of the worksheet part, which is how the
                // workbook reaches the sheet named Sheet1.
                sheets.Append(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = "Sheet1" });

                var ws2 = wb.AddNewPart<WorksheetPart>();
                // Sheet2's only cell uses shared string 2, so both T2's single column header and
                // the sheet's first cell read as note.
                ws2.Worksheet = new Worksheet(new SheetData(new Row(Text("A1", 2)) { RowIndex = 1 }));
                var table2 = ws2.AddNewPart<TableDefinitionPart>();
                table2.Table = new Table(new AutoFilter { Reference = "A1:A2" }, new TableColumns(new TableColumn { Id = 1, Name = "note" }) { Count = 1 })
                { Id = 2, Name = "T2", DisplayName = "T2", Reference = "A1:A2", TotalsRowShown = false };
                ws2.Worksheet.Append(new TableParts(new TablePart { Id = ws2.GetIdOfPart(table2) }) { Count = 1 });
                sheets.Append(new Sheet { Id = wb.GetIdOfPart(ws2), SheetId = 2, Name = "Sheet2" });
            }
            return file;
        }

        [Fact]
        public void ATableIsWrittenToTheWorkbookAndReadBack()
        {
            var file = MakeWorkbook();
            var dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Age");
            dt.Rows.Add("张三", "30");
            dt.Rows.Add("李四", "41");
            dt.Rows.Add("张三", "25");

            // Three rows replace the one empty data row of T1, so the table must grow by two rows.
            Assert.True(ExcelHelper.Save2Exl(file, "T1", dt));

            // GetTables lists the table names of every sheet, in sheet order.
            Assert.Equal(new[] { "T1", "T2" }, ExcelHelper.GetTables(file));
            var back = ExcelHelper.GetDataTable(file, "T1");
            Assert.Equal(new[] { "Name", "Age" }, back.Columns.Cast<DataColumn>().Select(o => o.ColumnName));
            // Rows come back in insertion order, the repeated name stays as two separate rows, and
            // the empty row that was in T1 is not among them.
            Assert.Equal(new[] { "张三|30", "李四|41", "张三|25" }, back.Rows.Cast<DataRow>().Select(o => o[0] + "|" + o[1]));

            // ReadAllAsTable names its columns F0, F1 and so on; the last row read from Sheet1 is
            // the note, which moved down with the table.
            var sheet = ExcelHelper.ReadAllAsTable(file, "Sheet1");
            Assert.Equal("note", sheet.Rows.Cast<DataRow>().Last()["F0"]);
            // The numeric overload takes a zero-based sheet index: 1 reaches Sheet2, whose first
            // row holds the note.
            Assert.Equal("note", ExcelHelper.ReadAllAsTable(file, 1).Rows[0]["F0"]);

            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                // The sheet is found through its table parts, by the table name T1, not by the
                // sheet name.
                var part = doc.WorkbookPart.WorksheetParts.First(o => o.TableDefinitionParts.Any(t => t.Table.Name == "T1"));
                // The table's reference grows from A1:B2 to A1:B4: the header plus three data
                // rows.
                Assert.Equal("A1:B4", part.TableDefinitionParts.Single().Table.Reference.Value);
                var rows = part.Worksheet.Descendants<Row>().ToList();
                // Data fills rows 2 to 4, and the note moves from row 4 to row 6. That is two rows
                // down, the same as the table's growth, so the blank row 5 between them is kept
                // and no Row element is written for it.
                Assert.Equal(new uint[] { 1, 2, 3, 4, 6 }, rows.Select(o => o.RowIndex.Value));
                Assert.Equal("A6", rows.Last().Elements<Cell>().Single().CellReference.Value);
                // Each cell's reference must match its row's index after the shift; a moved row
                // whose cells kept their old references fails here.
                Assert.All(rows.SelectMany(o => o.Elements<Cell>()), c => Assert.Equal(c.CellReference.Value.Substring(1), ((Row)c.Parent).RowIndex.Value.ToString()));
                var sst = doc.WorkbookPart.SharedStringTablePart.SharedStringTable;
                // New strings are appended after the existing three, and a name written twice is
                // stored once. The ages are not added to the shared strings, so five items remain.
                Assert.Equal(new[] { "Name", "Age", "note", "张三", "李四" }, sst.Elements<SharedStringItem>().Select(o => o.InnerText));
                // Both counters equal the number of items, five here.
                Assert.Equal(5u, sst.Count.Value);
                Assert.Equal(5u, sst.UniqueCount.Value);
            }
        }

        [Fact]
        public void StyleRowsGiveTheirStyleAndFormulaToInsertedRows()
        {
            // T3 (A1:C3): header Name, Age, {Style}; row 2 is the style row "s1" with a formula in B and no cell in A
            var file = Path.Combine(Hosts.TempDir("xlsx"), "styled.xlsx");
            using (var doc = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                // The sheet names its relationship id r1 up front, and the worksheet part below is
                // added under that same id so the link holds.
                wb.Workbook = new Workbook(new Sheets(new Sheet { Id = "r1", SheetId = 1, Name = "Sheet1" }), new CalculationProperties { CalculationId = 191029 });
                wb.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable(new[] { "Name", "Age", "{Style}", "s1" }.Select(o => new SharedStringItem(new Text(o))));
                var ws = wb.AddNewPart<WorksheetPart>("r1");
                ws.Worksheet = new Worksheet(new SheetDimension { Reference = "A1:C3" }, new SheetData(
                    new Row(Text("A1", 0), Text("B1", 1), Text("C1", 2)) { RowIndex = 1 },
                    new Row(new Cell { CellReference = "B2", StyleIndex = 1, CellFormula = new CellFormula("1+1") }, Text("C2", 3)) { RowIndex = 2 },
                    new Row { RowIndex = 3 }));
                var table = ws.AddNewPart<TableDefinitionPart>();
                table.Table = new Table(new AutoFilter { Reference = "A1:C3" },
                    new TableColumns(new TableColumn { Id = 1, Name = "Name" }, new TableColumn { Id = 2, Name = "Age" }, new TableColumn { Id = 3, Name = "{Style}" }) { Count = 3 })
                { Id = 1, Name = "T3", DisplayName = "T3", Reference = "A1:C3", TotalsRowShown = false };
                ws.Worksheet.Append(new TableParts(new TablePart { Id = ws.GetIdOfPart(table) }) { Count = 1 });
            }
            // The {Style} column holds the name of the style row each new row copies, here s1 for
            // both rows.
            var dt = new DataTable { Columns = { "Name", "Age", "{Style}" } };
            dt.Rows.Add("张三", "30", "s1");
            dt.Rows.Add("李四", "41", "s1");

            Assert.True(ExcelHelper.Save2Exl(file, "T3", dt));

            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                // The styled workbook has a single worksheet, so Single finds it.
                var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().ToList();
                // Row 4 lies past the table's old end at row 3, so its cells were created by the
                // save and can only have their formula and style from the s1 row.
                var inserted = rows.Single(o => o.RowIndex.Value == 4).Elements<Cell>().ToList();
                Assert.Equal("1+1", inserted.Single(o => o.CellReference == "B4").CellFormula.Text);
                Assert.Equal(1u, inserted.Single(o => o.CellReference == "B4").StyleIndex.Value);
                // Row 2 still has the formula in its first cell after the save, so copying from it
                // left the source in place.
                Assert.Equal("1+1", rows.Single(o => o.RowIndex.Value == 2).Elements<Cell>().First().CellFormula.Text);
            }
        }

        [Fact]
        public void RowsAndCellsAddedBeforeTheFirstAndSharedStringIndexes()
        {
            // SafeAdd inserts by position, not at the end: a row with index 1 added to a sheet
            // holding row 2 goes before it.
            var sheet = new SheetData(new Row { RowIndex = 2 });
            sheet.SafeAdd(new Row { RowIndex = 1 });
            Assert.Equal(new uint[] { 1, 2 }, sheet.Elements<Row>().Select(o => o.RowIndex.Value));
            // Cells are ordered the same way by their reference, so A1 ends up before B1.
            var row = new Row(new Cell { CellReference = "B1" });
            row.SafeAdd(new Cell { CellReference = "A1" });
            Assert.Equal(new[] { "A1", "B1" }, row.Elements<Cell>().Select(o => o.CellReference.Value));

            // ExcelHelperCore opens the workbook it is given and is disposable, so the using block
            // closes it.
            using (var helper = new ExcelHelperCore(MakeWorkbook()))
            {
                // A string already in the table returns its own index as text.
                Assert.Equal("0", helper.GetStringIdFromSharedStringTable("Name"));
                // A string not yet in the table is added and gets the next index, 3, after the
                // three items MakeWorkbook wrote.
                Assert.Equal("3", helper.GetStringIdFromSharedStringTable("新"));
            }
        }

        [Fact]
        public void AnEmptyTableOrNoNameSavesNothing()
        {
            var file = MakeWorkbook();
            // A DataTable with no columns or rows makes Save2Exl return false.
            Assert.False(ExcelHelper.Save2Exl(file, "T1", new DataTable()));
            // A table name missing from the workbook also returns false, even when the DataTable
            // has a column.
            Assert.False(ExcelHelper.Save2Exl(file, "NoSuchTable", new DataTable { Columns = { "Name" }, Rows = { } }));
            // Reading T1 back finds no row with a non-empty first cell, so neither call wrote
            // data.
            Assert.Empty(ExcelHelper.GetDataTable(file, "T1").Rows.Cast<DataRow>().Where(o => o[0].AsString() != ""));
        }
    }
}

namespace Backend.Tests
{
    public class MyCmnLibraryTests
    {
        [Fact]
        public void FingerprintsOfAFileAndOfAString()
        {
            var file = Path.Combine(Hosts.TempDir("code"), "a.txt");
            File.WriteAllText(file, "abc");
            // File and string codes take the form hex digest, colon, number, and the same helper
            // accepts either a path or a stream.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d:294", ValidateCodeHelper.GetFileCode(file));
            // An empty stream still yields a code, with 0 as its number part.
            Assert.Equal("da39a3ee5e6b4b0d3255bfef95601890afd80709:0", ValidateCodeHelper.GetFileCode(new MemoryStream()));
            Assert.Equal("da23614e02469a0d7c7bd1bdab5c9c474b1904dc:195", ValidateCodeHelper.GetStringCode("ab"));
            // A null string gives the empty string rather than a code.
            Assert.Equal("", ValidateCodeHelper.GetStringCode(null));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ValidateCodeHelper.GetMd5StringCode("abc"));
            // The MD5 of a stream and the MD5 of a string are both asserted to give the same
            // 32-digit lowercase hex string.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ValidateCodeHelper.GetMd5FileCode(new MemoryStream(new byte[] { 97, 98, 99 })));
        }

        /// <summary>
        /// Target model for CmdArgs.ToModel: a string, an int, two bools and a string array cover
        /// each conversion the test checks.
        /// </summary>
        public class Options
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public bool Debug { get; set; }
            public bool Quiet { get; set; }
            public string[] Files { get; set; }
        }

        [Fact]
        public void CmdArgsFromOneCommandString()
        {
            // The leading word run comes before any slash-prefixed key and is not kept as a key.
            // Single and double quotes are removed, and a quoted value with a space stays one
            // value.
            var args = new CmdArgs("run /Name 'a b' /Count \"3\" /Debug /Quiet false /Files x.txt y.txt /Empty", '/');
            Assert.Equal(new[] { "a b" }, args.Data["Name"]);
            // A key with nothing after it maps to an empty array, not to a missing entry.
            Assert.Empty(args.Data["Empty"]);
            // ToString rebuilds the line from Data: each key, its values joined by spaces, then a
            // trailing space. A key without values therefore leaves two spaces before the next
            // key, and run is gone.
            Assert.Equal("/Name a b /Count 3 /Debug  /Quiet false /Files x.txt y.txt /Empty ", args.ToString());

            // ToModel fills an existing object. Count 9 is overwritten by 3 converted from text, a
            // bare /Debug counts as true and the word false sets Quiet to false. Both values after
            // /Files fill the array, and /Empty has no matching member.
            var model = args.ToModel(new Options { Count = 9 });
            Assert.Equal("a b", model.Name);
            Assert.Equal(3, model.Count);
            Assert.True(model.Debug);
            Assert.False(model.Quiet);
            Assert.Equal(new[] { "x.txt", "y.txt" }, model.Files);
        }

        [Fact]
        public void MapModelPathsAndKeys()
        {
            // Keys in the query string carry paths: a[0].b puts b in the first element of a.
            var map = MapModel.LoadFromUrl("a[0].b=1&a[0].c=2&a[1].b=3&x=4");
            // FindByKey with one index returns that element as a map of its own keys.
            var first = map.FindByKey("a[0]").Single();
            Assert.Equal("1", first["b"]);
            Assert.Equal("2", first["c"]);
            // A comma list in the brackets selects several elements, here indexes 0 and 1, in that
            // order.
            Assert.Equal(new[] { "1", "3" }, map.FindByKey("a[0,1]").Select(o => o["b"]));
            Assert.Equal("4", map["x"]);
            // A missing key reads as null, an empty key finds nothing, and a pair with no = reads
            // as the empty string.
            Assert.Null(map["none"]);
            Assert.Empty(map.FindByKey(""));
            Assert.Equal("", MapModel.LoadFromUrl("a=1&flag")["flag"]);

            // RowData keeps nested objects as dictionaries and arrays of objects, which
            // RecusionKey walks.
            var row = JsonHelper.FromJson<RowData>("{\"_id\":1,\"_a\":{\"_b\":2,\"c\":[{\"_d\":3}]},\"e\":5}");
            // The callback runs for each key at each depth, including the dictionaries inside the
            // array c. Here it renames any key with a leading underscore by copying the value and
            // removing the old key.
            row.RecusionKey((d, k) =>
            {
                if (k.StartsWith("_")) { d[k.TrimStart("_")] = d[k]; d.Remove(k); }
                return true;
            });
            // DeepEquals ignores key order, which the renaming changes; the JSON text serves as
            // the failure message.
            Assert.True(Newtonsoft.Json.Linq.JToken.DeepEquals(Newtonsoft.Json.Linq.JObject.Parse("{\"e\":5,\"id\":1,\"a\":{\"c\":[{\"d\":3}],\"b\":2}}"),
                Newtonsoft.Json.Linq.JObject.Parse(JsonHelper.ToJson(row))), JsonHelper.ToJson(row));

            // An object holding only whitespace reads as an empty dictionary and an empty array as
            // an empty object array, while the number reads as an int.
            var empties = JsonHelper.FromJson<RowData>("{\"a\": { \n }, \"b\": [ ], \"c\": 1}");
            Assert.Empty((System.Collections.IDictionary)empties["a"]);
            Assert.Empty((object[])empties["b"]);
            Assert.Equal(1, empties["c"]);

            // In StringDict text a backslash escapes a colon or comma. The entry bad has no colon
            // and is dropped, which leaves two entries.
            var dict = new StringDict("{a\\:b:1,c:2\\,3,bad}");
            Assert.Equal("1", dict["a:b"]);
            Assert.Equal("2,3", dict["c"]);
            Assert.Equal(2, dict.Count);
            // ToString writes the escapes back in and leaves the dropped entry out.
            Assert.Equal("a\\:b:1,c:2\\,3", dict.ToString());

            // an empty map written as <A /> is stepped over, so the member after it is read too
            var xml = new System.Xml.Serialization.XmlSerializer(typeof(Holder));
            var text = new StringWriter();
            xml.Serialize(text, new Holder { A = new StringDict(), B = "b" });
            Assert.Equal("b", ((Holder)xml.Deserialize(new StringReader(text.ToString()))).B);
        }

        /// <summary>
        /// XmlSerializer needs a public type with public members; A is declared before B, so B is
        /// read after the empty map.
        /// </summary>
        public class Holder
        {
            public StringDict A;
            public string B;
        }

        [Fact]
        public void ValueConversions()
        {
            // Year, month and day markers are parsed. A missing day becomes the first of the
            // month, and hour and minute markers add the time.
            Assert.Equal(new DateTime(2019, 10, 12), "2019年10月12日".AsDateTime());
            Assert.Equal(new DateTime(2019, 10, 1), "2019年10月".AsDateTime());
            Assert.Equal(new DateTime(2019, 10, 12, 10, 30, 0), "2019年10月12日10点30分".AsDateTime());
            // With only a time given, the date is today.
            Assert.Equal(DateTime.Today.AddHours(10).AddMinutes(30), "10点30分".AsDateTime());
            // Text that is not a date gives back the default passed in.
            Assert.Equal(new DateTime(2000, 1, 1), "不是日期".AsDateTime(new DateTime(2000, 1, 1)));
            Assert.Equal(12, ValueProc.AsType(typeof(int), "12"));
            // An enum converts from its numeric text, so 2 becomes Female.
            Assert.Equal(SexEnumForTest.Female, "2".AsType<SexEnumForTest>());
            // Text that is not a number gives the fallback.
            Assert.Equal(5, "x".AsInt(5));
            // HasValue is false for zero, the empty string, a null nullable and DateTime.MinValue,
            // and true for the current time.
            Assert.False(0.HasValue());
            Assert.False("".HasValue());
            Assert.False(((int?)null).HasValue());
            Assert.True(DateTime.Now.HasValue());
            Assert.False(DateTime.MinValue.HasValue());
            Assert.Equal(7UL, ValueProc.As<ulong>("7"));
            // TransferFromDict copies each key of the source into the target and returns the
            // target.
            var table = ValueProc.TransferFromDict(new System.Collections.Hashtable { { "a", 1 } }, new System.Collections.Hashtable());
            Assert.Equal(1, table["a"]);
        }

        /// <summary>
        /// Holds a public field for TransferFromDict to set and an event whose handlers
        /// ClearAllEvent must remove. HasHandlers reads the delegate, which only the class itself
        /// can do.
        /// </summary>
        public class Counter
        {
            public int Count;
            public event EventHandler Changed;
            public bool HasHandlers { get { return Changed != null; } }
        }

        [Fact]
        public void FieldsAndEventsWithoutTheAppHooks()
        {
            // as a caller without MyApp.Init has it: no field hook attached
            var hook = typeof(ValueProc).GetField("OnSetFieldValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The field is static and shared with other tests, so its old value is kept for the
            // finally block to put back.
            var old = hook.GetValue(null);
            hook.SetValue(null, null);
            try
            {
                // Without the hook, the text 3 is still converted and set on the int field.
                var counter = ValueProc.TransferFromDict(new System.Collections.Hashtable { { "Count", "3" } }, new Counter());
                Assert.Equal(3, counter.Count);
            }
            finally { hook.SetValue(null, old); }

            var withEvent = new Counter();
            withEvent.Changed += (s, e) => { };
            // ClearAllEvent finds the event by its name and removes all its handlers.
            ValueProc.ClearAllEvent(withEvent, "Changed");
            Assert.False(withEvent.HasHandlers);
        }

        public enum SexEnumForTest { Male = 1, Female = 2 }

        [Fact]
        public void SizesAndLocks()
        {
            // 10 GB in bytes is 10 × 1024³ = 10,737,418,240, so the units step by 1024.
            Assert.Equal(10d * 1024 * 1024 * 1024, new CpuSize { Value = 10, Unit = CpuSizeEnum.GB }.ChangeUnit(CpuSizeEnum.Byte).Value);
            // The text form is a number and a unit, here lowercase mb: 512 MB is 512 / 1024 = 0.5
            // GB.
            Assert.Equal(0.5, new CpuSize("512 mb").ChangeUnit(CpuSizeEnum.GB).Value);
            // 2 × 1024³ bytes is summarized as 2 GB.
            Assert.Equal("2 GB", new CpuSize(2L * 1024 * 1024 * 1024).ToSummaryString());
            // The same key gives the same lock object each time, and different keys give different
            // objects.
            Assert.Same(MyObject.GetLockObject("a"), MyObject.GetLockObject("a"));
            Assert.NotSame(MyObject.GetLockObject("a"), MyObject.GetLockObject("b"));
        }
    }
}

namespace Backend.Tests
{
    public class CvLibraryTests
    {
        [Fact]
        public void CvTextHelpers()
        {
            // GetMaritalStatus picks a known status out of longer text and gives the empty string
            // when none is found.
            Assert.Equal("已婚", CVJianLi.Utils.StringHelper.GetMaritalStatus("已婚，有一子"));
            Assert.Equal("", CVJianLi.Utils.StringHelper.GetMaritalStatus("保密"));
            // GetEducation reduces a description to its degree word; EMBA stays as it is, and
            // unknown text gives the empty string.
            Assert.Equal("硕士", CVJianLi.Utils.StringHelper.GetEducation("硕士研究生"));
            Assert.Equal("EMBA", CVJianLi.Utils.StringHelper.GetEducation("EMBA"));
            Assert.Equal("", CVJianLi.Utils.StringHelper.GetEducation("未填"));
            // FilterString turns tabs, newlines and runs of spaces into single spaces, and null
            // gives the empty string.
            Assert.Equal("a b c d", CVJianLi.Utils.StringExt.FilterString("a\tb\nc   d"));
            Assert.Equal("", CVJianLi.Utils.StringExt.FilterString(null));
        }

        /// <summary>
        /// Has a list property and an int: GetIDXString writes the int as a field and leaves the
        /// list out.
        /// </summary>
        public class Tagged
        {
            public System.Collections.Generic.List<string> Tags { get; set; }
            public int A { get; set; }
        }

        [Fact]
        public void IdxDocumentOfACv()
        {
            var cv = new MimeVio.Model.JobSeekerInfo
            {
                Id = "j1", Name = "张三", HRIds = new[] { 3, 4 }, CheckCode = "secret", JianLiContentTXT = " 简历正文 ",
                Educations = new System.Collections.Generic.List<MimeVio.Model.EducationInfo> { new MimeVio.Model.EducationInfo { EduSchoolName = "北大" } },
                SelfJudge = "说 \"好\"\n#DREFIELD X=\"y\"",
            };
            var idx = cv.GetIDXString();
            // Quotes in a value are escaped with a backslash and the newline becomes a space, so
            // the text #DREFIELD inside the value cannot start a line of its own.
            Assert.Contains("#DREFIELD SELFJUDGE=\"说 \\\"好\\\" #DREFIELD X=\\\"y\\\"\"", idx);
            Assert.DoesNotContain("\n#DREFIELD X", idx);
            // Field names are upper-cased, and each field ends with Environment.NewLine.
            Assert.Equal("#DREFIELD A=\"1\"" + Environment.NewLine,
                CVJianLi.Utils.StringHelper.GetIDXString(new Tagged { Tags = new System.Collections.Generic.List<string> { "x" }, A = 1 }));
            // The Id becomes the reference and the Name the title; members of nested education
            // items are written as fields of the document.
            Assert.Contains("#DREREFERENCE j1", idx);
            Assert.Contains("#DRETITLE 张三", idx);
            Assert.Contains("#DREFIELD NAME=\"张三\"", idx);
            Assert.Contains("#DREFIELD EDUSCHOOLNAME=\"北大\"", idx);
            // The CheckCode value is left out, and so is CREATETIME, which this CV never set.
            Assert.DoesNotContain("secret", idx);
            Assert.DoesNotContain("CREATETIME", idx);
            // The content comes last, trimmed, followed by the end markers, with line breaks
            // following Environment.NewLine.
            Assert.EndsWith("#DRECONTENT\r\n简历正文\r\n#DREENDDOC\r\n#DREENDDATAREFERENCE".Replace("\r\n", Environment.NewLine), idx);
            Assert.Same(idx, idx);
        }

        [Fact]
        public void WriteLockWritesToTheDayFile()
        {
            // The fixed folder E:\aaaaaa is, under MONO_IOMAP, E:/aaaaaa below the working folder. Mono maps
            // the backslashes when the file is opened but not when its existence is checked, so here each
            // call starts the file anew; on Windows the calls append.
            Directory.CreateDirectory(Path.Combine("E:", "aaaaaa"));
            // The day file is named after today's date in yyyyMMdd form.
            var file = Path.Combine("E:", "aaaaaa", DateTime.Now.ToString("yyyyMMdd") + ".txt");
            var helper = new CVJianLi.Utils.WriteFileHelper();
            helper.WriteLock("第一行");
            // A null line adds nothing, so the file holds only the first line.
            helper.WriteLock(null);
            Assert.Equal("第一行", File.ReadAllText(file));
        }
    }
}

namespace Backend.Tests
{
    using DbEnt;
    using DbEnt.MongoModel;
    using MongoDB.Bson;
    using MongoDB.Driver;

    public class DbEntLibraryTests
    {
        [Fact]
        public void WebDiskTreeIsBuiltStoredAndReadBack()
        {
            Hosts.Mongo();
            // The root belongs to user 7, which the read-back below filters on.
            var root = new WebRootDirectory(7);
            var docs = root.AddDirectory("文档");
            // A name already used in the same folder gets a counter suffix, first (1) and then
            // (2).
            Assert.Equal("文档(1)", root.AddDirectory("文档").Name);
            Assert.Equal("文档(2)", root.AddDirectory("文档").Name);
            var sub = docs.AddDirectory("简历");
            var file = sub.AddFile(new WebFile(ObjectId.GenerateNewId(), "a.doc", sub, "12KB"));
            // Files get the same suffix treatment, and a null file is refused with null.
            Assert.Equal("a.doc(1)", sub.AddFile(new WebFile(ObjectId.GenerateNewId(), "a.doc", sub, "1KB")).Name);
            Assert.Null(sub.AddFile(null));
            // GetPath gives the folder chain from the root, with a leading and a trailing
            // separator; separators are normalized so the check holds on any OS. The second call
            // shows the path does not change between calls.
            Assert.Equal("/文档/简历/", file.GetPath(file).Replace(Path.DirectorySeparatorChar, '/'));
            Assert.Equal("/文档/简历/", file.GetPath(file).Replace(Path.DirectorySeparatorChar, '/'));
            // RemoveFile takes the file's Id, while RemoveDirectory takes the name, including its
            // suffix.
            sub.RemoveFile(file.Id);
            root.RemoveDirectory("文档(2)");
            Assert.Equal(new[] { "文档", "文档(1)" }, root.SubDirectories.Select(o => o.Name));
            Assert.Equal(new[] { "a.doc(1)" }, sub.Files.Select(o => o.Name));

            // The collection is emptied first, so the Single below finds only this root.
            mor.WebRootDirectory.DeleteMany(Builders<WebRootDirectory>.Filter.Empty);
            mor.WebRootDirectory.Insert(root);
            var back = mor.WebRootDirectory.Find(o => o.UserID == 7).ToListInline().Single();
            Assert.Equal(new[] { "文档", "文档(1)" }, back.SubDirectories.Select(o => o.Name));
            // The nested tree survives the round trip: the first folder still holds its subfolder
            // and file, with the same Id.
            var backFile = back.SubDirectories[0].SubDirectories.Single().Files.Single();
            Assert.Equal("a.doc(1)", backFile.Name);
            Assert.Equal("1KB", backFile.Size);
            Assert.Equal(sub.Files[0].Id, backFile.Id);

            mor.WebFileInfo.Insert(new WebFileInfo("a.doc", "hash", "1KB", "~/files/a.doc"));
            // This collection is not emptied, so several records may match; Last is read, and Id
            // has been filled on insert.
            var info = mor.WebFileInfo.Find(o => o.HashCode == "hash").ToListInline().Last();
            Assert.Equal("~/files/a.doc", info.Path);
            Assert.NotEqual(ObjectId.Empty, info.Id);
            // A catalog with no FileID is a folder, and setting FileID makes it a file.
            Assert.Equal(CatalogType.Folder, new FileCatalog().CatalogType);
            Assert.Equal(CatalogType.File, new FileCatalog { FileID = 3 }.CatalogType);
        }

        [Fact]
        public void EsResumeModelAndObjectIdConverter()
        {
            var resume = new ResumeModel { ResumeName = "r", TxtContent = "text" };
            // EsResumeModel takes the Id as its string form, copies the text and shares PersonInfo
            // by reference.
            var es = new EsResumeModel(resume);
            Assert.Equal(resume.Id.ToString(), es.Id);
            Assert.Equal("text", es.TxtContent);
            Assert.Same(resume.PersonInfo, es.PersonInfo);

            var setting = new Newtonsoft.Json.JsonSerializerSettings();
            setting.Converters.Add(new ObjectIdConverter());
            // ObjectIdConverter writes an ObjectId as its string and ObjectId.Empty as the empty
            // string.
            Assert.Equal("{\"a\":\"" + resume.Id + "\",\"b\":\"\"}", JsonHelper.ToJson(new { a = resume.Id, b = ObjectId.Empty }, setting));
        }
    }

    public class ExecAppHelperTests
    {
        [Fact]
        public void CityNamesAndIds()
        {
            Assert.Equal("海淀区", ExecApp.CityModel.GetNameById(110108));
            // FindIdByName matches a name that joins city and district to the district id; an
            // unknown city gives 0.
            Assert.Equal(110108, ExecApp.CityModel.FindIdByName("北京市海淀区"));
            Assert.Equal(0, ExecApp.CityModel.FindIdByName("拉萨"));
        }

        public class Item
        {
            public string Name { get; set; }
            public int Count;
            public string Hello(string who) { return "hi " + who; }
        }

        [Fact]
        public void MyAppInitRoutesReflectionThroughTheAccessors()
        {
            // Init sets up the accessors behind SetMyValue, GetMyValue, Invoke and CopyTo, and
            // nothing here undoes it after the test.
            ExecApp.MyApp.Init();
            var item = new Item();
            var prop = typeof(Item).GetProperty("Name");
            var field = typeof(Item).GetField("Count");
            prop.SetMyValue(item, "x");
            field.SetMyValue(item, 3);
            Assert.Equal("x", prop.GetMyValue(item));
            Assert.Equal(3, field.GetMyValue(item));
            Assert.Equal("hi a", ValueProc.Invoke(typeof(Item).GetMethod("Hello"), item, new object[] { "a" }));
            var copy = new Item();
            // CopyTo copies both the property and the public field.
            ValueProc.CopyTo(item, copy);
            Assert.Equal("x", copy.Name);
            Assert.Equal(3, copy.Count);
        }

        [Fact]
        public void BeginRepeatConsoleRedrawsItsText()
        {
            // Console.Out is process-wide, so it is swapped for a StringWriter and put back in the
            // finally block.
            var old = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try
            {
                var console = new ExecApp.BeginRepeatConsole();
                console.Write("50%", ConsoleColor.Green);
                // The first write puts out the text alone, with no control characters, so the
                // redirected writer sees exactly 50%.
                Assert.Equal("50%", text.ToString());
            }
            finally { Console.SetOut(old); }
        }
    }
}
