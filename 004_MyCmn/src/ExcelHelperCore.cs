/*
 * Opens an Excel workbook for editing and reads or writes its named tables through DataTables. The
 * constructor mirrors the shared string table into an in-memory list whose positions equal shared
 * string indexes. GetValue resolves shared-string cells through that list, and SetValue gives new
 * text an index past its end while collecting the text in a pending list, which AppendSharedString
 * then writes into both the table and the list. Save2Exl fills a table's free body rows, grows the
 * table, pushes lower rows down with MoveDownRows and writes the remaining data with InsertData.
 * InsertColumns widens a table sideways, and Dispose flushes cached strings that are still
 * unwritten, saves and closes the document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Color = DocumentFormat.OpenXml.Spreadsheet.Color;
using Font = DocumentFormat.OpenXml.Spreadsheet.Font;

namespace MyCmn
{
    /// <summary>
    /// Wraps one editable SpreadsheetDocument and must be disposed, because Dispose is the only
    /// place that writes strings added by GetStringIdFromSharedStringTable and that closes the
    /// file.
    /// </summary>
    public class ExcelHelperCore : IDisposable
    {
        /// <summary>
        /// Excel文档
        /// </summary>
        public SpreadsheetDocument Document { get; set; }

        /// <summary>
        /// Texts of the shared string table, held in table order, so that position i here is shared
        /// string index i. Every index that SetValue and GetValue compute relies on this alignment.
        /// </summary>
        private List<string> CacheData { get; set; }

        /// <summary>
        /// How many CacheData entries already exist in the workbook's shared string table. Entries
        /// past this count are still only in memory and are written by Dispose.
        /// </summary>
        private int OriCacheDataCount { get; set; }

        /// <summary>
        /// Opens the file for read/write. After construction SharedStringTablePart is never null,
        /// so later methods dereference it without checking.
        /// </summary>
        public ExcelHelperCore(string FilePath)
        {
            Document = SpreadsheetDocument.Open(FilePath, true);
            CacheData = new List<string>();
            // A workbook without shared strings gets an empty table here, so that appending text
            // later has a part to write into.
            if (Document.WorkbookPart.SharedStringTablePart == null)
            {
                var stringTablePart = Document.WorkbookPart.AddNewPart<SharedStringTablePart>();
                stringTablePart.SharedStringTable = new SharedStringTable();
                OriCacheDataCount = 0;
            }
            else
            {
                var stringTablePart = Document.WorkbookPart.SharedStringTablePart.SharedStringTable;
                // Each child's InnerText is cached in order, so child i becomes CacheData[i]. For
                // an item made of several formatted runs, InnerText joins the run texts.
                for (var i = 0; i < stringTablePart.ChildElements.Count; i++)
                {
                    CacheData.Add( stringTablePart.ChildElements[i].InnerText);
                }

                OriCacheDataCount = CacheData.Count;
            }
        }

        /// <summary>
        /// Sheet entries are listed in workbook order. Save2Exl and InsertColumns search them in
        /// that order and stop at the first match.
        /// </summary>
        public IEnumerable<Sheet> Sheets
        {
            get { return Document.WorkbookPart.Workbook.Descendants<Sheet>(); }
        }

        public WorksheetPart GetWorksheetPart(string SheetName)
        {
            return (WorksheetPart) Document.WorkbookPart.GetPartById(GetSheetId(SheetName));
        }

        /// <summary>
        /// Returns the relationship id of the first sheet with that exact name, or null when no
        /// sheet matches. GetWorksheetPart resolves that id to the sheet's part.
        /// </summary>
        public string GetSheetId(string SheetName)
        {
            var sheet = Sheets.FirstOrDefault(o => (string)o.Name == SheetName);
            if (sheet == null)
                return null;
            return (string)sheet.Id;
        }

        /// <summary>
        /// Every Row below the worksheet root, in document order.
        /// </summary>
        public IEnumerable<Row> GetRows(WorksheetPart sheet)
        {
            return sheet.Worksheet.Descendants<Row>();
        }

        /// <summary>
        /// Matches on the row's stored RowIndex, not on its position in SheetData. A row that has
        /// no element yields an empty array instead of null.
        /// </summary>
        public IEnumerable<Cell> GetCells(WorksheetPart sheet, int RowIndex)
        {
            var row = sheet.Worksheet.GetFirstChild<SheetData>().Elements<Row>()
                .FirstOrDefault(o => o.RowIndex == RowIndex);
            if(row == null)
                return new Cell[0];
            return row.Elements<Cell>();
        }

        public void Dispose()
        {
            // Writes cached strings beyond OriCacheDataCount into the table. Those come from
            // GetStringIdFromSharedStringTable, which adds to CacheData only. Both parts are then
            // saved before the package closes.
            AppendSharedString(CacheData.Skip(OriCacheDataCount).ToList());
            Document.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
            Document.WorkbookPart.Workbook.Save();
            Document.Close();
            Document.Dispose();
        }


        /// <summary>
        /// Renumbers every row whose RowIndex is above RowVbIndex by Count and inserts Count empty
        /// rows right after RowVbIndex. Merged ranges and data validations are shifted along with
        /// them. For example, RowVbIndex 5 and Count 2 turn rows 6 and 7 into 8 and 9, turn cell B6
        /// into B8, and add empty rows 6 and 7.
        /// </summary>
        public void MoveDownRows(WorksheetPart sheet, String Name,UInt32 RowVbIndex, int Count)
        {
            SheetData rowContainer = sheet.Worksheet.GetFirstChild<SheetData>();

            // Rewrites a reference list such as two ranges separated by a space: each
            // ":"-separated endpoint whose row reaches RowVbIndex is moved down by Count, and the
            // other endpoints stay. Merged cells and validation ranges use this.
            Func<string, string> FixedCellName = (c) =>
            {
                var ret = new List<string[]>();
                c.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    .All(x =>
                    {
                        var part = new List<string>();
                        x.Split(":".ToCharArray(),
                            StringSplitOptions.RemoveEmptyEntries)
                            .All(y =>
                            {
                                var l = new ExlCellPos(y);
                                if (l.RowIndex >= RowVbIndex)
                                    l = l.MoveRow(Count);
                                part.Add(l.ToString());
                                return true;
                            }
                        );
                        ret.Add(part.ToArray());
                        return true;
                    }
                );
                return string.Join(" ", ret.Select(o => string.Join(":", o)));
            };
            // Reverse buffers the filtered rows before any RowIndex changes, so the filter runs on
            // the old numbers. Working from the bottom up also keeps a moved row from briefly
            // sharing a number with a row that has not moved yet.
            rowContainer.Elements<Row>()
                .Where(r => r.RowIndex > RowVbIndex)
                .Reverse()
                .All(row =>
                {
                    row.RowIndex = (uint) (row.RowIndex.Value + Count);
                    row.Elements<Cell>().All(cell =>
                    {
                        // The reference is rebuilt from the cell's column letters and the row's
                        // new number, because a cell's reference must name its row.
                        cell.CellReference = new ExlCellPos(cell.CellReference).ColumnName + row.RowIndex;
                        return true;
                    });
                    return true;
                });

            for (int i = 0; i < Count; i++)
            {
                // Adds the Count blank rows that fill the gap. InsertData later looks these rows
                // up by number, so they have to exist before it runs.
                ExcelHelper.SafeAdd(rowContainer, new Row {RowIndex = (uint) (RowVbIndex + i + 1)});
            }

            //修正合并单元格
            var mergeCells = sheet.Worksheet.Elements<MergeCells>().FirstOrDefault();
            if (mergeCells != null)
            {
                mergeCells.Elements<MergeCell>().All(c =>
                {
                    // A merge reference has the form start:end. Each half goes through
                    // FixedCellName on its own.
                    var refs = c.Reference.Value.Split(new[] {':'});
                    var s = refs[0];
                    var s1 = refs[1];
                    s = FixedCellName(s);
                    s1 = FixedCellName(s1);
                    c.Reference = s + ":" + s1;
                    return true;
                });
            }

            var validations = sheet.Worksheet.Elements<DataValidations>().FirstOrDefault();
            if (validations != null)
            {
                validations.Elements<DataValidation>()
                    .All(v =>
                    {
                        // A validation's SequenceOfReferences may hold several ranges. Each item's
                        // text is shifted in place.
                        v.SequenceOfReferences.Items.All(c =>
                        {
                            c.Value = FixedCellName(c.Value);
                            return true;
                        });
                        return true;
                    });
            }

            var sheetView = sheet.Worksheet.GetFirstChild<SheetViews>();
            if (sheetView != null)
            {
                // Removes every child of each SheetView, such as selections and panes, so that no
                // view keeps pointing at cells that have moved.
                sheetView.Elements<SheetView>()
                    .All(v =>
                    {
                        v.RemoveAllChildren();
                        return true;
                    });
            }
        }



        /// <summary>
        /// 读取Excel为DataTable(第一行必须是标题行，否则会报错)
        /// </summary>
        /// <param name="SheetName">工作表名</param>
        /// <returns></returns>
        public DataTable ReadAllAsTable(string SheetName)
        {
            // First throws when no sheet has that name.
            var sheet = Document.WorkbookPart.Workbook.Descendants<Sheet>()
                .First(s => (string)s.Name == SheetName);

            var dt = new DataTable();

            var wsPart = (WorksheetPart) Document.WorkbookPart.GetPartById(sheet.Id);
            // Every worksheet row becomes one DataTable row, the first row included, added in
            // document order. Cells the row lacks stay DBNull.
            wsPart.Worksheet.Descendants<Row>().All(erow =>
            {
                var row = dt.NewRow();
                dt.Rows.Add(row);
                erow.Descendants<Cell>().All(cell =>
                {
                    var pos = new ExlCellPos(cell.CellReference);
                    // Columns are named "F" followed by the cell's column index and are created
                    // the first time that index turns up. This makes the column order of the
                    // DataTable the order of first appearance rather than sheet order.
                    if (!dt.Columns.Contains("F" + pos.ColumnIndex))
                    {
                        dt.Columns.Add("F" + pos.ColumnIndex);
                    }
                    row["F" + pos.ColumnIndex] = GetValue(cell);
                    return true;
                }
                );
                return true;
            });
            return dt;
        }

        //获取表格列表
        public string[] GetTables()
        {
            //获取全部的WorksheetPart
            //设置每个Sheet搜寻表定义TableDefinitionPart
            var list = new List<string>();
            // Collects the name of every table definition on every worksheet part, in part order.
            // Duplicate names across sheets are kept.
            Document.WorkbookPart.WorksheetParts.All(
                o =>
                {
                    //提取表格列表
                    list.AddRange(
                        o.TableDefinitionParts.Select(t => t.Table.Name.Value));
                    return true;
                });
            return list.ToArray();
        }






        /// <summary>
        /// 根据输入的DataTable名字，获取DataTable
        /// </summary>
        /// <param name="TableName">表格名</param>
        /// <returns>匹配不到范围就会报错</returns>
        public System.Data.DataTable GetDataTable(string TableName)
        {
            // Returns the first table of the DataSet, or null when nothing matched. GetDataSet
            // gives an empty DataSet rather than null for an unknown name, so the Count check is
            // what catches a missing table.
            var ds = GetDataSet(TableName);
            if(ds == null || ds.Tables.Count == 0)
                return null;
            return ds.Tables[0];
        }

        /// <summary>
        /// Any stops at the first worksheet that holds a table with this name. With
        /// HeaderCount2Table &gt; 0, the rows above that table come back as a second DataTable
        /// named "Header".
        /// </summary>
        public System.Data.DataSet GetDataSet(string TableName,int HeaderCount2Table = 0)
        {
            if (TableName == null)
                return null;
            var ds = new System.Data.DataSet();
            //获取全部的WorksheetPart
            //设置每个Sheet搜寻表定义TableDefinitionPart
            Document.WorkbookPart.WorksheetParts.Any(
                o =>
                {
                    var part = o.TableDefinitionParts.FirstOrDefault(t => (string) t.Table.Name == TableName);
                    if (part != null)
                    {
                        System.Data.DataTable dt = this.GetDataTable(o, part.Table);
                        ds.Tables.Add(dt);
                        if (HeaderCount2Table > 0)
                        {
                            ds.Tables.Add(this.GetHeaderTable(o, part.Table, HeaderCount2Table));
                        }
                        return true;
                    }
                    else
                        return false;
                }
            );
            return ds;
        }

        /// <summary>
        /// Reads a block that starts HeaderCount2Table rows above the table's first row and ends at
        /// that first row, spanning the table's columns. Columns are first named "Column" plus
        /// their index. For a table A5:D20 and a count of 2, the rows read are the two rows above
        /// the table's first row plus that first row, across columns A to D.
        /// </summary>
        private DataTable GetHeaderTable(WorksheetPart part, Table Table, int HeaderCount2Table = 0)
        {
            if (HeaderCount2Table <= 0)
                return null;
            var dt = new DataTable();
            dt.TableName = "Header";

            var tablePos = Table.Reference.Value.Split(new[] { ':' });
            var tableStart = new ExlCellPos(tablePos[0]);
            // pos2 takes the table's last column on the table's first row, so the block ends where
            // the table starts.
            var pos1 = tableStart.MoveRow(-HeaderCount2Table);
            var pos2 = new ExlCellPos(new ExlCellPos(tablePos[1]).ColumnName + tableStart.RowIndex);

            for (int i = pos1.ColumnIndex; i <= pos2.ColumnIndex; i ++ )
            {
                dt.Columns.Add("Column" + i, typeof(string));
            }

            // This assumes rows appear in ascending RowIndex order, because the first row past the
            // block ends the scan.
            part.Worksheet.Descendants<Row>()
                .All(row =>
                    {
                        var rowIndex = (int) row.RowIndex.Value - 1;
                        if (rowIndex < pos1.RowIndex)
                        {
                            return true;
                        }
                        // The first row below the block is not added. Its cell texts rename and
                        // recaption the matching columns, and returning false stops All.
                        if (rowIndex > pos2.RowIndex)
                        {
                            for (int i = pos1.ColumnIndex; i <= pos2.ColumnIndex; i++)
                            {
                                var cell = row.Elements().FirstOrDefault(o => ExcelHelper.GetPos(o as Cell).ColumnIndex == i)
                                    as Cell;
                                if (cell != null)
                                {
                                    var val = this.GetValue(cell);
                                    var column = dt.Columns[i - pos1.ColumnIndex];
                                    column.ColumnName = val;
                                    column.Caption = val;
                                }
                            }
                            return false;
                        }
                        var l = new List<String>();
                        for (int i = pos1.ColumnIndex; i <= pos2.ColumnIndex; i++)
                        {
                            var cell = row.Elements().FirstOrDefault(o => ExcelHelper.GetPos(o as Cell).ColumnIndex == i)
                                as Cell;
                            if (cell == null)
                            {
                                l.Add(string.Empty);
                            }
                            else
                            {
                                var val = this.GetValue(cell);
                                l.Add(val);
                            }
                        }
                        dt.Rows.Add(l.ToArray());
                        return true;
                    });
            return dt;
        }

        /// <summary>
        /// Turns one table's range into a DataTable. Every column is typed as string, the table's
        /// first row supplies column names, and each later row up to the range's last row becomes a
        /// data row.
        /// </summary>
        public System.Data.DataTable GetDataTable(WorksheetPart part, Table Table)
        {
            var dt = new DataTable();
            dt.TableName = (string) Table.Name;

            var tablePos = Table.Reference.Value.Split(new[] {':'});
            var pos1 = new ExlCellPos(tablePos[0]);
            var pos2 = new ExlCellPos(tablePos[1]);

            // Rows above the range are skipped. The first row beyond it returns false, which ends
            // the walk, so rows must be in ascending order.
            part.Worksheet.Descendants<Row>()
                .All(row =>
                    {
                        var rowIndex = (int) row.RowIndex.Value - 1;
                        if (rowIndex < pos1.RowIndex)
                        {
                            return true;
                        }
                        if (rowIndex > pos2.RowIndex)
                        {
                            return false;
                        }
                        if (rowIndex == pos1.RowIndex)
                        {
                            // Each header column is added whether or not a cell exists, so row
                            // arrays line up with columns by position. DataTable gives an empty
                            // name a default one, while two identical header texts make Add throw.
                            for (int i = pos1.ColumnIndex; i <= pos2.ColumnIndex; i++)
                            {
                                var cell = row.Elements().FirstOrDefault(o => ExcelHelper.GetPos(o as Cell).ColumnIndex == i)
                                    as Cell;
                                if (cell == null)
                                {
                                    dt.Columns.Add(string.Empty, typeof (string));
                                    continue;
                                }
                                else
                                {
                                    var val = this.GetValue(cell);
                                    dt.Columns.Add(val, typeof (string));
                                }
                            }
                            return true;
                        }
                        var l = new List<String>();
                        // Missing cells become empty strings, so every data row has exactly one
                        // value per column from pos1 to pos2.
                        for (int i = pos1.ColumnIndex; i <= pos2.ColumnIndex; i++)
                        {
                            var cell = row.Elements().FirstOrDefault(o => ExcelHelper.GetPos(o as Cell).ColumnIndex == i)
                                as Cell;
                            if (cell == null)
                            {
                                l.Add(string.Empty);
                                continue;
                            }
                            else
                            {
                                var val = this.GetValue(cell);
                                l.Add(val);
                            }
                        }
                        dt.Rows.Add(l.ToArray());
                        return true;
                    });
            return dt;
        }

        /// <summary>
        /// With children, the last child's text is taken, which is the cached value when a formula
        /// comes first. Without children, the cell's own text is used. A shared-string cell holding
        /// "3" returns CacheData[3]. Any other text, numbers included, is returned raw, and an
        /// empty value returns "".
        /// </summary>
        public string GetValue(Cell openXmlElement)
        {
            if(openXmlElement.ChildElements.Count >0)
            {
                var cell = openXmlElement.LastChild;
                var val = cell.InnerText;
                if(String.IsNullOrEmpty(val))
                    return string.Empty;
                if(openXmlElement.DataType != null && openXmlElement.DataType == CellValues.SharedString)
                {
                    return this.CacheData[ValueProc.AsInt(val)];
                }
                return val;
            }
            else
            {
                var val = openXmlElement.InnerText;
                if (String.IsNullOrEmpty(val))
                    return string.Empty;
                if (openXmlElement.DataType != null && openXmlElement.DataType == CellValues.SharedString)
                {
                    return this.CacheData[ValueProc.AsInt(val)];
                }
                return val;
            }
        }

        /// <summary>
        /// 追加文件到表格，如果表格已存在，则会根据表格格式规则追加行，如果表格不存在，则会追加整个DataTable
        /// </summary>
        /// <param name="TableName">要保存到的表名</param>
        /// <param name="dt">数据DataTable</param>
        public bool Save2Exl(String TableName,DataTable dt)
        {
            // Returns false, without touching the workbook, for a null name or an empty or null
            // DataTable. Otherwise the result comes from the first sheet that holds the table, and
            // false means no table matched.
            if (TableName == null)
                return false;
            if (dt == null || dt.Rows.Count == 0)
                return false;
            bool fg = false;
            
            //强制重算公式
            this.Document.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
            this.Document.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;
            this.Sheets.Any(
                sheet =>
                {
                    var part = this.GetWorksheetPart((string)sheet.Name);
                    var Table = part.TableDefinitionParts.FirstOrDefault(t => (string)t.Table.Name == TableName);
                    if (Table != null)
                    {
                        fg = Save2Exl(part, (string) sheet.Name, Table.Table, dt);
                        return true;
                    }
                    else
                        return false;
                    
                }
            );
            return fg;
        }

        /// <summary>
        /// Writes dt into the table's existing body rows first, then grows the table for what
        /// remains. Rows consumed this way are removed from the caller's dt. For table A1:C5 with
        /// three fillable body rows and five data rows, three are filled, the reference becomes
        /// A1:C7, rows below row 5 move down two, and the last two data rows go into rows 6 and 7.
        /// </summary>
        public bool Save2Exl(WorksheetPart part,string sheetName,DocumentFormat.OpenXml.Spreadsheet.Table Table,System.Data.DataTable dt)
        {
            var tablePos = Table.Reference.Value.Split(new[] {':'});//10
            var pos1 = new ExlCellPos(tablePos[0]);
            var pos2 = new ExlCellPos(tablePos[1]);

            var rowContainer = part.Worksheet.GetFirstChild<SheetData>();
            // This must run first: the header-row lookup below uses First and throws if the row
            // element is missing, and UpdateData can only fill rows that exist.
            FixTableRow(rowContainer, pos1, pos2);

            //获取标题
            var titles = new Dictionary<int, String>();
            // Maps each header cell's column index to its text, within the table's columns only.
            // UpdateData and InsertData match these texts against dt column names.
            rowContainer
                .First(o => (((o as Row).RowIndex - 1) == pos1.RowIndex))
                .All(c =>
                {
                    var cell = c as Cell;
                    var epos = new ExlCellPos(cell.CellReference);
                    if (epos.ColumnIndex < pos1.ColumnIndex)
                        return true;
                    if (epos.ColumnIndex > pos2.ColumnIndex)
                        return true;
                    titles.Add(epos.ColumnIndex, GetValue(cell));
                    return true;
                });

            //如果表格中有Style列，则读取这些数据行并且把样式备份出来
            List<String> insList = new List<string>();
            var fillCount = 0;
            List<Row> styleRows = new List<Row>();
            List<Row> emptyStyles = new List<Row>();
            //获取样式列
            var styleCell = titles.FirstOrDefault(o => o.Value == "{Style}");
            int styleColumnIndex = -1;
            if(ValueProc.HasValue(styleCell.Value))
            {
                styleColumnIndex = styleCell.Key;
            }
            // Splits body rows into two groups. Rows with a value in the style column serve as
            // style templates and are never overwritten. All other rows, including every row when
            // there is no style column, are free to receive data.
            part.Worksheet.Descendants<Row>()
                .Where(o => ValueProc.Between((int)(o.RowIndex - 1), pos1.RowIndex + 1, pos2.RowIndex))
                .All(row =>
                {
                    if (styleColumnIndex >= 0)
                    {
                        var cell = row.Elements().FirstOrDefault(o => new ExlCellPos((o as Cell).CellReference).ColumnIndex == styleColumnIndex)
                             as Cell;
                        if(cell != null  && ValueProc.HasValue(GetValue(cell)))
                        {
                            styleRows.Add(row);
                            return true;
                        }
                    }
                    emptyStyles.Add(row);
                    return true;
                });
            //更新excel内容
            fillCount = UpdateData(part, dt, titles, emptyStyles, insList);
            // UpdateData used the first fillCount data rows. Removing them leaves only the rows
            // that need new sheet rows, and everything below counts dt.Rows.Count as that
            // remainder.
            for (int i = 0; i < fillCount; i++)
            {
                dt.Rows.RemoveAt(0);
            }
            //末尾表格
            Table.Reference.Value = pos1 + ":" +
                                             pos2.MoveRow(dt.Rows.Count).ToString();

            //更新最大宽度
            //<sheetDimension ref="A1:Z33"/>
            var sheetDimension = part.Worksheet.GetFirstChild<SheetDimension>();
            // A dimension such as "A1" has no colon, so the single cell serves as both ends. The
            // end row is pushed down by the number of inserted rows.
            var refs = sheetDimension.Reference.Value.Split(new[] {':'});
            ExlCellPos posEnd = null;
            if (refs.Length == 1)
            {
                posEnd = new ExlCellPos(refs[0]);
            }
            else
            {
                posEnd = new ExlCellPos(refs[1]);
            }

            sheetDimension.Reference = new StringValue(refs[0] + ":" + posEnd.MoveRow(dt.Rows.Count).ToString());
           

            //修改这个Sheet的其他行，一律往下挤
            MoveDownRows(part, sheetName, ValueProc.AsUInt(pos2.RowIndex) + 1, dt.Rows.Count);
            //将更新到的行数据写入最后一行
            InsertData(part, dt,pos1,pos2, titles, styleRows.ToArray(),insList);
            //同步数据到SharedStringTablePart 
            AppendSharedString(insList);
            //清空View
            var sheetView = part.Worksheet.GetFirstChild<SheetViews>();
            if (sheetView != null)
            {
                sheetView.Elements<DocumentFormat.OpenXml.Spreadsheet.SheetView>()
                    .All(v =>
                    {
                        v.RemoveAllChildren();
                        return true;
                    });
            }
            if(this.Document.WorkbookPart.SharedStringTablePart != null)
            {
                this.Document.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
            }
            this.Document.WorkbookPart.Workbook.Save();
            return true;
        }

        /// <summary>
        /// Makes sure a Row element exists for every row of the table range, because later code
        /// finds rows by number with First.
        /// </summary>
        public void FixTableRow(SheetData rowContainer, ExlCellPos posTableStart, ExlCellPos posTableEnd)
        {
            for (int i = posTableStart.RowIndex; i <= posTableEnd.RowIndex; i++)
            {
                var rowExists = rowContainer.FirstOrDefault(o => (uint) (o as Row).RowIndex == i + 1);
                if (rowExists == null)
                {
                    var row = new Row {RowIndex = (uint) i+1};
                    ExcelHelper.SafeAdd(rowContainer, row);
                }
            }
        }

        /// <summary>
        /// Writes each pending text as a new shared string item, in list order, so the item
        /// positions match the indexes SetValue handed out (CacheData.Count + position in the
        /// list).
        /// </summary>
        public void AppendSharedString(List<String> insList)
        {
            //同步数据到SharedStringTablePart 
            insList.All(r =>
            {
                this.Document.WorkbookPart.SharedStringTablePart.SharedStringTable.Append(
                    new SharedStringItem(new Text(r)));
                return true;
            });
            // The appended strings are in the table now: the cache and its counts follow them.
            CacheData.AddRange(insList);
            OriCacheDataCount = CacheData.Count;
            // Count and UniqueCount are both set to the number of cached entries.
            this.Document.WorkbookPart.SharedStringTablePart.SharedStringTable.Count = ValueProc.AsUInt(CacheData.Count);
            this.Document.WorkbookPart.SharedStringTablePart.SharedStringTable.UniqueCount = ValueProc.AsUInt(CacheData.Count);
        }

        /// <summary>
        /// 将数据按原有表格的式样更新到table相应列
        /// </summary>
        /// <param name="part"></param>
        /// <param name="dt"></param>
        /// <param name="titles"></param>
        /// <param name="emptyStyles"></param>
        /// <param name="insList"></param>
        public int UpdateData(WorksheetPart part, System.Data.DataTable dt, Dictionary<int,String> titles, List<Row> emptyStyles, List<string> insList)
        {
            var fillRow = 0;
            emptyStyles.All(row =>
            {
                // Returning false ends All once dt is used up, so leftover free rows stay as they
                // were.
                if (fillRow >= dt.Rows.Count)
                    return false;
                var dr = dt.Rows[fillRow++];
                foreach (var columnIndex in titles.Keys)
                {
                    var title = titles[columnIndex];
                    if(!dt.Columns.Contains(title))
                    {
                        continue;
                    }
                    var val = ValueProc.AsString(dr[title], "");
                    if (!ValueProc.HasValue(val))
                        continue;
                    var cell = row.Elements().FirstOrDefault(c => new ExlCellPos((c as Cell).CellReference).ColumnIndex == columnIndex)
                        as Cell;
                    if(cell == null)
                    {
                        // A missing cell is created with a reference built from the header's
                        // column index and the row's number minus one.
                        cell = new Cell {CellReference = new ExlCellPos(columnIndex, ValueProc.AsInt((int) row.RowIndex.Value - 1)).ToString()};
                        ExcelHelper.SafeAdd(row, cell);
                    }
                    SetValue(cell, val, insList);
                }
                return true;
            });
            return fillRow;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="part"></param>
        /// <param name="dt"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="titles"></param>
        /// <param name="styleRows"></param>
        /// <param name="insList"></param>
        public void InsertData(WorksheetPart part, System.Data.DataTable dt, ExlCellPos pos1, ExlCellPos pos2, Dictionary<int, String> titles, Row[] styleRows, List<string> insList)
        {
            var rowContainer = part.Worksheet.GetFirstChild<SheetData>();

            var rowIndex = pos2.RowIndex + 1;

            // spans uses 1-based column numbers, so the table's column indexes are shifted up by
            // one.
            var spans = (pos1.ColumnIndex + 1) + ":" + (pos2.ColumnIndex + 1);

            var styleCell = titles.FirstOrDefault(o => o.Value == "{Style}");
            int styleColumnIndex = -1;
            if (ValueProc.HasValue(styleCell.Value))
            {
                styleColumnIndex = styleCell.Key;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // First throws if MoveDownRows did not create this row.
                Row row = rowContainer.First(o => (o as Row).RowIndex == (rowIndex + 1 + i)) as Row;
                row.Spans = new ListValue<StringValue> {InnerText = spans};
                Row styleRow = null;
                if (styleColumnIndex >= 0)
                {
                    // The style template is chosen by matching this data row's "{Style}" value
                    // against the template rows' style-column texts. With no match, the cell keeps
                    // no style.
                    if (dt.Columns.Contains("{Style}"))
                    {
                        var styleId = ValueProc.AsString(dt.Rows[i]["{Style}"], "");
                        if (ValueProc.HasValue(styleId))
                        {
                            styleRow = FindStyleRow(styleRows, styleColumnIndex, styleId);
                        }
                    }
                }
                // This assumes titles enumerate in the left-to-right order in which they were
                // added, so that the j-th title belongs to column pos1 + j.
                for (int j = 0; j < titles.Count; j++)
                {
                    var val = titles.ElementAt(j).Value;
                    var cell = new Cell();
                    var columnName = pos1.MoveCell(j).ColumnName;
                    cell.CellReference = columnName + (rowIndex + 1 + i).ToString();
                    // Columns that dt lacks still get an empty cell, which keeps the row's cell
                    // sequence without gaps.
                    if (!dt.Columns.Contains(val))
                    {
                        ExcelHelper.SafeAdd(row, cell);
                        continue;
                    }
                    var tval = ValueProc.AsString(dt.Rows[ i][val ], "");
                    if (ValueProc.HasValue(tval))
                    {
                        if (styleRow != null)
                        {
                            var titleCell =
                                styleRow.Elements().FirstOrDefault(o => new ExlCellPos(((o as Cell).CellReference.Value)).ColumnName == columnName)
                                    as Cell;
                            if (titleCell != null)
                            {
                                cell.StyleIndex = titleCell.StyleIndex;
                                // The template's formula is deep-copied. Because SetValue leaves
                                // formula cells alone, such a cell keeps only the formula and gets
                                // no written value.
                                cell.CellFormula = titleCell.CellFormula == null ? null : (CellFormula)titleCell.CellFormula.CloneNode(true);
                            }
                        }
                        SetValue(cell, tval, insList);
                    }
                    ExcelHelper.SafeAdd(row, cell);
                }
            }
        }

        /// <summary>
        /// Formula cells and empty values leave the cell as it is. Numeric text is stored as a
        /// literal value. Other text becomes a shared-string index: with 10 cached strings and an
        /// empty pending list, a new "abc" gets 10 and a second new text gets 11, while "abc" again
        /// reuses 10.
        /// </summary>
        public void SetValue(Cell cell,String val, List<String> insList)
        {
            if (cell.CellFormula != null)
                return;
            var insIndex = 0;
            if(ValueProc.HasValue(val))
            {
                if(!MyString.IsNumber(val))
                {
                    cell.DataType = CellValues.SharedString;
                    // Pending indexes are offset by CacheData.Count. They stay valid only if the
                    // pending list is passed to AppendSharedString before anything else grows
                    // CacheData.
                    insIndex = CacheData.IndexOf(val);
                    if (insIndex < 0)
                    {
                        insIndex = insList.IndexOf(val);
                        if (insIndex < 0)
                        {
                            insList.Add(val);
                            insIndex = CacheData.Count + insList.Count - 1;
                        }
                        else
                        {
                            insIndex += CacheData.Count;
                        }
                    }
                    cell.CellValue = new CellValue {Text = insIndex.ToString()};
                }
                else
                {
                    cell.CellValue = new CellValue {Text = val};
                }
            }
        }

        /// <summary>
        /// Returns the first template row whose cell in the style column reads exactly
        /// styleIdValue, or null when none matches.
        /// </summary>
        public Row FindStyleRow(Row[] styleRows, int ColumnIndex, string styleIdValue)
        {
            return styleRows.FirstOrDefault(
                row =>
                {
                    var cell = row.Elements().FirstOrDefault(o =>new ExlCellPos((o as Cell).CellReference).ColumnIndex == ColumnIndex) as Cell;
                    if(cell != null)
                    {
                        if(GetValue(cell) == styleIdValue)
                            return true;
                    }
                    return false;
                }
                );
        }




        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="InsertAfterColumn"></param>
        /// <param name="StyleColumn"></param>
        /// <param name="InsertColumns"></param>
        public void InsertColumns(String TableName, String InsertAfterColumn,String StyleColumn, Dictionary<String, String> InsertColumns)
        {
            //强制重算公式
            this.Document.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
            this.Document.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;
            this.Sheets.Any(
                sheet =>
                {
                    var part = this.GetWorksheetPart((string)sheet.Name);
                    var Table = part.TableDefinitionParts.FirstOrDefault(t => (string)t.Table.Name == TableName);
                    if (Table != null)
                    {
                        var tablePos = Table.Table.Reference.Value.Split(new char[] { ':' });//10
                        var pos1 = new ExlCellPos(tablePos[0]);
                        var pos2 = new ExlCellPos(tablePos[1]);

                        // The reference grows by one column per inserted entry.
                        var pos2New = pos2.MoveCell(InsertColumns.Count) ;
                        //重设区域范围
                        Table.Table.Reference = pos1 + ":" +
                                        pos2New;

                        //添加数据Table列定义
                        var maxColumnIndex = 0;
                        var tableColumns = Table.Table.GetFirstChild<TableColumns>();
                        TableColumn InsertAfterTableColumn = null;
                        // The defaults place the new cells starting at the table's first column
                        // and copy their style from that column.
                        var InsertAfterColumnIndex = pos1.ColumnIndex - 1;
                        var StyleColumnIndex = pos1.ColumnIndex;
                        if(ValueProc.HasValue(InsertAfterColumn))
                        {
                            InsertAfterTableColumn =
                                tableColumns.First(o => (o as TableColumn).Name == InsertAfterColumn) as TableColumn;

                            // The anchor's position among the table's column definitions, added to
                            // the first column index, gives the sheet column after which the cells
                            // go. StyleColumn is looked up only in this case.
                            InsertAfterColumnIndex = pos1.ColumnIndex + ValueProc.IndexOf(tableColumns, o => (o as TableColumn).Name == InsertAfterColumn);
                            StyleColumnIndex = pos1.ColumnIndex + ValueProc.IndexOf(tableColumns, o => (o as TableColumn).Name == StyleColumn);
                        }

                        var maxId = tableColumns.Max(o => (o as TableColumn).Id.Value);
                        // Entries are inserted in reverse, each right after the anchor, so they
                        // end up in dictionary order. With maxId 5 and keys X, Y: Y gets id 7,
                        // then X gets id 6 and lands before it, giving anchor, X(6), Y(7).
                        for (var i = 0; i < InsertColumns.Count; i ++)
                        {
                            var tableColumn = new TableColumn();
                            tableColumn.Name = InsertColumns.ElementAt(InsertColumns.Count - 1 - i).Key;
                            tableColumn.Id = (uint) (maxId + (InsertColumns.Count - i));
                            if(InsertAfterTableColumn != null)
                            {
                                tableColumns.InsertAfter(tableColumn, InsertAfterTableColumn);
                            }
                            else
                            {
                                tableColumns.InsertAt(tableColumn, 0);
                            }
                        }
                        
                        //添加Cell单元格定义
                        var insList = new List<string>();
                        part.Worksheet
                            .GetFirstChild<SheetData>()
                            .Elements<Row>()
                            .Where(row =>
                                {
                                    // Keeps the rows that fall inside the table's row range.
                                    if ((uint) row.RowIndex < pos1.RowIndex)
                                        return false;
                                    if (row.RowIndex - 1 > pos2.RowIndex)
                                        return false;
                                    return true;
                                })
                            .All(
                                row =>
                                {
                                    //查找样式
                                    var styleCell = 
                                        row.Elements().FirstOrDefault(c => new ExlCellPos((c as Cell).CellReference).ColumnIndex == StyleColumnIndex)
                                            as Cell;
                                    // -1 means the style column has no cell or no style on this
                                    // row, and the new cells then get no StyleIndex.
                                    var styleId = 0;
                                    if(styleCell != null && styleCell.StyleIndex != null)
                                    {
                                        styleId = ValueProc.AsInt((int)styleCell.StyleIndex.Value);
                                    }
                                    else
                                    {
                                        styleId = -1;
                                    }
                                    //移动单元格到右边
                                    MoveRightCells(row, InsertAfterColumnIndex + 1, InsertColumns.Count);

                                    for (int i = 0; i < InsertColumns.Count; i ++)
                                    {
                                        var cell = new Cell();
                                        cell.CellReference = new ExlCellPos(InsertAfterColumnIndex + 1 + i,ValueProc.AsInt(row.RowIndex.Value) - 1).ToString();
                                        if (styleId >= 0)
                                        {
                                            cell.StyleIndex = ValueProc.AsUInt(styleId);
                                        }
                                        //写入列标题
                                        if (row.RowIndex == pos1.RowIndex)
                                        {
                                            SetValue(cell, InsertColumns.ElementAt(i).Value, insList);
                                        }
                                        //写入第一行数据
                                        else if(row.RowIndex - 1== pos1.RowIndex)
                                        {
                                            SetValue(cell, InsertColumns.ElementAt(i).Key, insList);
                                        }
                                        ExcelHelper.SafeAdd(row, cell);
                                    }
                                    //右移，需要新创建的单元格索引
                                    if(row.RowIndex != pos1.RowIndex)
                                    {
                                        var spanRange = MyString.Split(row.Spans.InnerText, ":").Select(o => ValueProc.AsInt(o)).ToArray();
                                        var lastCell = row.LastChild as Cell;
                                        var lastColumnIndex = new ExlCellPos(lastCell.CellReference).ColumnIndex;
                                        // Widens the span by the number of inserted columns only
                                        // when the row's last cell now reaches the old span end.
                                        if (lastColumnIndex >= spanRange[1])
                                        {
                                            row.Spans.InnerText = spanRange[0] + ":" + (spanRange[1] + InsertColumns.Count);
                                        }
                                    }
                                    //计算数据表需要最大宽度
                                    maxColumnIndex = Math.Max(maxColumnIndex, row.Any() ? new ExlCellPos((row.LastChild as Cell).CellReference).ColumnIndex : 0);
                                    return true;
                                }
                            );
                        AppendSharedString(insList);
                        var sheetDimension = part.Worksheet.GetFirstChild<SheetDimension>();
                        // The dimension end only ever grows. A range already wide enough is left
                        // unchanged.
                        var range = sheetDimension.Reference.Value.Split(new[] { ':' });
                        var end = new ExlCellPos(range[1]);
                        if (end.ColumnIndex < maxColumnIndex)
                        {
                            end = end.MoveCell(maxColumnIndex - end.ColumnIndex);
                        }
                        sheetDimension.Reference = range[0] + ":" + end.ToString();
                        //清空View
                        var sheetView = part.Worksheet.GetFirstChild<SheetViews>();
                        if (sheetView != null)
                        {
                            sheetView.Elements<DocumentFormat.OpenXml.Spreadsheet.SheetView>()
                                .All(v =>
                                {
                                    v.RemoveAllChildren();
                                    return true;
                                });
                        }
                        if(this.Document.WorkbookPart.SharedStringTablePart != null)
                        {
                            this.Document.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
                        }
                        this.Document.WorkbookPart.Workbook.Save();
                        return true;
                    }
                    else
                        return false;
                }
            );
        }

        /// <summary>
        /// 当前单元格从StartColumnIndex开始，右移MoveCount个单元格(不改变其他列)
        /// </summary>
        /// <param name="row"></param>
        /// <param name="StartColumnIndex"></param>
        /// <param name="MoveCount"></param>
        public void MoveRightCells(Row row, int StartColumnIndex, int MoveCount)
        {
            row.Elements<Cell>()
                .All(cell =>
                {
                    var pos = new ExlCellPos(cell.CellReference);
                    if (pos.ColumnIndex < StartColumnIndex)
                    {
                        return true;
                    }
                    cell.CellReference = pos.MoveCell(MoveCount).ToString();
                    return true;
                }
                );
        }

        /// <summary>
        /// Returns the existing index of name, or appends name to the cache alone and returns the
        /// new last index. That text reaches the table only when Dispose flushes entries past
        /// OriCacheDataCount.
        /// </summary>
        public string GetStringIdFromSharedStringTable(string name)
        {
            var index = this.CacheData.IndexOf(name);
            if (index >= 0)
                return index.ToString();
            else
            {
                this.CacheData.Add(name);
                return (this.CacheData.Count - 1).ToString();
            }
        }
    }

}
