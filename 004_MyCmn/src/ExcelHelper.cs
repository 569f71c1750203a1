/*
 * Reads and writes Open XML spreadsheets and does the A1-style address arithmetic needed to place
 * cells and rows in order. The static ExcelHelper methods each open an ExcelHelperCore on the
 * given file inside a using block, hand the call to it, and dispose it when the call returns. The
 * SafeAdd extensions insert a cell or row at its sorted position, creating empty filler cells or
 * rows for any gaps. ExlCellPos turns addresses such as "Sheet1!B7" into zero-based column and row
 * indexes and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace MyCmn
{
    /// <summary>
    /// Every public workbook call opens its own ExcelHelperCore, so no state is kept between calls
    /// and each call reopens the file.
    /// </summary>
    public static class ExcelHelper
    {
        public static DataTable ReadAllAsTable(string ExcelFile, int SheetIndex)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                // SheetIndex is zero-based in workbook sheet order, and ElementAt throws
                // ArgumentOutOfRangeException when it is past the last sheet; the sheet's name is
                // then used for the name-based read.
                var reSheet = ExlHelper.Document.WorkbookPart.Workbook.Descendants<Sheet>().ElementAt(SheetIndex);

                return ExlHelper.ReadAllAsTable(reSheet.Name);
            }
        }

        public static DataTable ReadAllAsTable(string ExcelFile, string SheetName)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                return ExlHelper.ReadAllAsTable(SheetName);
            }
        }

        /// <summary>
        /// 将表数据保存至Excel
        /// </summary>
        /// <param name="ExcelFile"></param>
        /// <param name="TableName"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool Save2Exl(string ExcelFile, string TableName, DataTable dt, string TableOtherName = null)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                // The || short-circuits, so the alternate name is tried only when saving under
                // TableName returns false.
                return ExlHelper.Save2Exl(TableName, dt) || ExlHelper.Save2Exl(TableOtherName, dt);
            }
        }

        public static DataTable GetDataTable(string ExcelFile, string TableName)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                return ExlHelper.GetDataTable(TableName);
            }
        }

        public static DataSet GetDataSet(string ExcelFile, string TableName, int HeaderCount2Table = 0)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                return ExlHelper.GetDataSet(TableName, HeaderCount2Table);
            }
        }

        public static string[] GetTables(string ExcelFile)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                return ExlHelper.GetTables();
            }
        }

        public static void InsertColumns(string ExcelFile, string TableName, string InsertAfterColumn, string StyleColumn, Dictionary<string, string> InsertColumns)
        {
            using (var ExlHelper = new ExcelHelperCore(ExcelFile))
            {
                ExlHelper.InsertColumns(TableName, InsertAfterColumn, StyleColumn, InsertColumns);
            }
        }



        #region [ Helpers ]

        /// <summary>
        /// Keeps cells in column order by making sure the cell to the left exists before inserting
        /// after it. For example, with only A1 present, adding D1 creates an empty C1, which in
        /// turn creates B1 after A1, giving A1, B1, C1, D1.
        /// </summary>
        public static void SafeAdd(this Row row, Cell cell)
        {
            // An empty row has no neighbour to search for, so the cell is simply appended.
            if (!row.Any())
            {
                row.Append(new OpenXmlElement[]{
                    cell,
                });
                return;
            }


            // Position one column to the left of the new cell; MoveCell does no bounds check, so a
            // column-A cell yields index -1 here.
            var pos = new ExlCellPos(cell.CellReference).MoveCell(-1);
            if (pos.ColumnIndex < 0)
            {
                //第一列，前面没有单元格
                row.InsertAt(cell, 0);
                return;
            }
            // Each existing child is cast to Cell and its CellReference parsed, so every cell
            // already in the row needs a reference.
            var same = row.FirstOrDefault(o => new ExlCellPos((o as Cell).CellReference).ColumnIndex == pos.ColumnIndex);
            if (same != null)
            {
                row.InsertAfter(cell, same);
            }
            else
            {
                // Filler cell carries only a reference and no value, standing in for the missing
                // left neighbour.
                var fixCell = new Cell()
                {
                    CellReference = pos.ToString(),
                };

                // A filler in column A has nothing further to its left, so it goes first and the
                // new cell follows it directly.
                if (pos.ColumnIndex == 0)
                {
                    row.InsertAt(fixCell, 0);
                    row.InsertAfter(cell, fixCell);
                }
                else
                {
                    // The recursive call fills gaps further left until it reaches an existing cell
                    // or column A; the second call then finds the filler as its neighbour.
                    row.SafeAdd(fixCell);
                    row.SafeAdd(cell);
                }
            }
        }

        /// <summary>
        /// Same gap-filling scheme as the cell version, but by RowIndex, which is 1-based, so row 1
        /// has no predecessor.
        /// </summary>
        public static void SafeAdd(this SheetData sheet, Row row)
        {
            if (!sheet.Any())
            {
                sheet.Append(new OpenXmlElement[]{
                        row,
                    });

                return;
            }


            // RowIndex is read through its uint value; for row 5 this looks for row 4.
            var lastRowIndex = (uint)(row.RowIndex) - 1;
            if (lastRowIndex == 0)
            {
                //第一行，前面没有行
                sheet.InsertAt(row, 0);
                return;
            }
            // Each child is cast to Row and compared by RowIndex, so any existing row without a
            // RowIndex never matches.
            var same = sheet.FirstOrDefault(o => (o as Row).RowIndex == lastRowIndex);
            if (same != null)
            {
                sheet.InsertAfter(row, same);
            }
            else
            {
                // Filler rows copy the new row's Spans so the gap rows declare the same column
                // range.
                var fixRow = new Row()
                {
                    RowIndex = lastRowIndex,
                    Spans = row.Spans,
                };

                // A filler at row 1 is the first row, so it is placed at the front and the new row
                // right after it.
                if (fixRow.RowIndex == 1)
                {
                    sheet.InsertAt(fixRow, 0);
                    sheet.InsertAfter(row, fixRow);
                }
                else
                {
                    sheet.SafeAdd(fixRow);
                    sheet.SafeAdd(row);
                }
            }
        }

        /// <summary>
        /// The null CellReference is checked through GodError.Check with a message before the
        /// reference is parsed.
        /// </summary>
        public static ExlCellPos GetPos(this Cell cell)
        {
            GodError.Check(cell.CellReference == null, "cell.CellReference 不能为空");

            return new ExlCellPos(cell.CellReference);
        }

        #endregion
    }

    /// <summary>
    /// The Excel表格 坐标
    /// [ 可用于快速的计算Cell的坐标位置 ]
    /// </summary>
    public class ExlCellPos
    {
        private string sheetName;
        private int columnIndex;
        private int rowIndex;

        public ExlCellPos(ExlCellPos pos)
        {
            this.ColumnIndex = pos.ColumnIndex;
            this.SheetName = pos.SheetName;
            this.RowIndex = pos.RowIndex;
        }

        /// <summary>
        /// 通过一个指定的Cell Address构建坐标
        /// </summary>
        /// <param name="CellName">坐标名，如 "A54"</param>
        public ExlCellPos(string CellName)
        {
            // Only a '!' after the first character splits off a sheet name, which is kept as
            // written, quotes included.
            var i = CellName.IndexOf('!');
            var CellAddr = CellName;
            if (i > 0)
            {
                SheetName = CellName.Substring(0, i);
                CellAddr = CellName.Substring(i + 1);
            }

            if (String.IsNullOrEmpty(CellAddr)) throw new Exception("非法的 CellName");

            // The column part ends at the first digit; when there is none, startIndex stays 0 and
            // the empty column part makes GetExcelSequenceIndex throw.
            var startIndex = 0;
            for (int j = 0; j < CellAddr.Length; j++)
            {
                if (Char.IsNumber(CellAddr[j]))
                {
                    startIndex = j;
                    break;
                }
            }
            this.ColumnIndex = ExlCellPos.GetExcelSequenceIndex(CellAddr.Substring(0, startIndex));
            // Rows are stored zero-based: "A54" gives column 0 and row 53.
            this.RowIndex = CellAddr.Substring(startIndex).AsInt(0) - 1;
        }

        /// <summary>
        /// 通过一个指定的坐标构建坐标
        /// </summary>
        /// <param name="ColumnIndex">列索引</param>
        /// <param name="RowIndex">行索引</param>
        public ExlCellPos(int ColumnIndex, int RowIndex)
        {
            this.ColumnIndex = ColumnIndex;
            this.RowIndex = RowIndex;
        }

        /// <summary>
        /// 行移动
        /// </summary>
        /// <param name="MoveRowCount"></param>
        /// <returns></returns>
        public ExlCellPos MoveRow(int MoveRowCount)
        {
            // MoveRow and MoveCell return moved copies and leave this instance unchanged, keeping
            // the sheet name.
            var newPos = new ExlCellPos(this);
            newPos.RowIndex += MoveRowCount;

            return newPos;
        }
        /// <summary>
        /// 列移动
        /// </summary>
        /// <param name="MoveColumnCount"></param>
        /// <returns></returns>
        public ExlCellPos MoveCell(int MoveColumnCount)
        {
            var newPos = new ExlCellPos(this);
            newPos.ColumnIndex += MoveColumnCount;

            return newPos;
        }

        /// <summary>
        /// 页签名
        /// </summary>
        public string SheetName
        {
            get { return this.sheetName; }
            private set { this.sheetName = value; }
        }
        
        /// <summary>
        /// Excel格式的坐标名(用于Excel处理)
        /// </summary>
        public string CellName
        {
            get{
                // Converts back to 1-based rows, so column 1 and row 0 give "B1".
                return this.ColumnName + (RowIndex + 1);
            }
        }
        /// <summary>
        /// 获取列名
        /// </summary>
        public string ColumnName
        {
            get{
                return ExlCellPos.GetExcelSequence(this.ColumnIndex);
            }
            private set
            {
                this.ColumnIndex = ExlCellPos.GetExcelSequenceIndex(value);
            }
        }
        /// <summary>
        /// 列索引
        /// </summary>
        public int ColumnIndex
        {
            get { return this.columnIndex; }
            private set { this.columnIndex = value; }
        }
        /// <summary>
        /// 行索引
        /// </summary>
        public int RowIndex
        {
            get { return this.rowIndex; }
            private set { this.rowIndex = value; }
        }

        /// <summary>
        /// 通过Index获取AZ值
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public static string  GetExcelSequence(int Index)
        {
            // Builds bijective base-26 letters, where A to Z are digits 1 to 26 and there is no
            // zero digit.
            var rp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if(Index < 0) throw new Exception("索引值(" + Index + ")不能小于0");

            var sl = new List<Char>();
            var lgt = rp.Length;

            do
            {
                // After the first letter the quotient is reduced by one because there is no zero
                // digit: 26 gives 'A', quotient 1, then 0 gives 'A', so "AA"; 701 gives "ZZ" and
                // 702 gives "AAA".
                if(sl.Count > 0) Index--;
                sl.Insert(0, rp[Index % lgt]);
                Index = (Index - Index % lgt) / lgt;
            } while (Index > 0);

            return new String(sl.ToArray());
        }

        /// <summary>
        /// 通过A~Z格式的串 获取其对应的列索引
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static int GetExcelSequenceIndex(string Value)
        {
            var rp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if(String.IsNullOrEmpty(Value)) throw new Exception("Value不能为空.");

            int lgt = rp.Length;
            // Starting at -1 turns the 1-based sum into a zero-based index.
            double Index = -1;

            for (int i = 0; i < Value.Length; i++)
            {
                // Each letter counts its 1-based place value times 26 to its power: "AA" is 1*26 +
                // 1 = 27, minus 1 gives 26; "ZZ" gives 702 - 1 = 701.
                Index += ((rp.IndexOf(Value[i])) + 1) * Math.Pow(lgt, Value.Length - 1 - i);
            }

            return Convert.ToInt32(Index);
        }

        public override string ToString()
        {
            // Quotes and spaces around a stored sheet name are trimmed, so "'My Sheet'!B2" is
            // written back as My Sheet!B2.
            if (String.IsNullOrEmpty(SheetName))
                return CellName;
            else
                return SheetName.Trim("' ".ToCharArray()) + "!" + CellName;
        }
    }
}
