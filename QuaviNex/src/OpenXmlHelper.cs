/*
 * Reads and writes .xlsx cells through the Open XML SDK object model. The caller opens a
 * SpreadsheetDocument and takes a SheetData from GetFirstSheetData. For reading, it passes a list
 * of rows to GetCells, then hands the cells to GetCellValue along with the part from
 * GetSharedStringTable. For writing, SetCellValue keeps rows and cells in sheet order and styles
 * each cell with the shared CellStyleIndex. toName turns a column number into letters, and
 * CompareColumns orders cells inside a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace QuaviNex
{
    /// <summary>
    /// 读写Excel2010(.xlsx)工作表的帮助类
    /// </summary>
    public static class OpenXmlHelper
    {
        /// <summary>
        /// SetCellValue写入的单元格样式(cellXfs中的序号)
        /// </summary>
        public static uint CellStyleIndex { get; set; }

        /// <summary>
        /// 第一个工作表
        /// </summary>
        public static Worksheet GetWorksheet(SpreadsheetDocument document)
        {
            // First() throws on a workbook with no sheets. A Sheet's Id is a relationship id,
            // which GetPartById resolves to its worksheet part.
            Sheet sheet = document.WorkbookPart.Workbook.Descendants<Sheet>().First();
            return ((WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id)).Worksheet;
        }

        /// <summary>
        /// 按名称取工作表
        /// </summary>
        public static Worksheet GetWorksheet(SpreadsheetDocument document, string sheetName)
        {
            // The name must match exactly, including case; an unknown name throws rather than
            // returning null.
            Sheet sheet = document.WorkbookPart.Workbook.Descendants<Sheet>().First(s => s.Name == sheetName);
            return ((WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id)).Worksheet;
        }

        /// <summary>
        /// 共享字符串表，没有时为null
        /// </summary>
        public static SharedStringTablePart GetSharedStringTable(SpreadsheetDocument document)
        {
            return document.WorkbookPart.SharedStringTablePart;
        }

        /// <summary>
        /// 第rowIndex行(从1开始)的单元格
        /// </summary>
        public static IList<Cell> GetCells(List<Row> rows, int rowIndex)
        {
            // Rows without a RowIndex are skipped. A missing row gives an empty list, so a later
            // GetCellValue returns null instead of failing.
            Row row = rows.FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == rowIndex);
            return row == null ? new List<Cell>() : row.Elements<Cell>().ToList();
        }

        /// <summary>
        /// 单元格(如"B5")的文本：共享字符串取其文字，其余取原值(日期为序列号)
        /// </summary>
        public static string GetCellValue(IList<Cell> cells, string cellReference, SharedStringTablePart shareStringPart)
        {
            // References are compared as exact strings, so "b5" does not find B5.
            Cell cell = cells.FirstOrDefault(c => c.CellReference == cellReference);
            if (cell == null)
            {
                return null;
            }
            // A cell with no CellValue falls back to its InnerText, which is the text of an inline
            // string.
            string value = cell.CellValue != null ? cell.CellValue.Text : cell.InnerText;
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString && shareStringPart != null)
            {
                // For a shared string the stored value is an index into the table. For example,
                // "3" returns the joined text of the fourth SharedStringItem.
                return shareStringPart.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(value)).InnerText;
            }
            return value;
        }

        /// <summary>
        /// 工作表的SheetData，sheetName为null时取第一个工作表
        /// </summary>
        public static SheetData GetFirstSheetData(SpreadsheetDocument document, string sheetName)
        {
            // A null sheetName takes the first sheet; any other name must exist.
            Worksheet worksheet = sheetName == null ? GetWorksheet(document) : GetWorksheet(document, sheetName);
            return worksheet.GetFirstChild<SheetData>();
        }

        /// <summary>
        /// 写单元格(如"A2")的文本，行与单元格不存在时按顺序插入
        /// </summary>
        public static void SetCellValue(SheetData sheetData, string cellReference, string text)
        {
            // Splits "AB12" into the column "AB" and the row 12. A reference with no digits after
            // the letters makes uint.Parse throw.
            string column = new string(cellReference.TakeWhile(char.IsLetter).ToArray());
            uint rowIndex = uint.Parse(cellReference.Substring(column.Length));

            // Every row already in sheetData must carry a RowIndex here, because its Value is read
            // directly.
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value == rowIndex);
            if (row == null)
            {
                row = new Row() { RowIndex = rowIndex };
                // Keeps rows in ascending RowIndex order: the new row goes before the first higher
                // row, or last when next is null, since InsertBefore appends when its reference is
                // null.
                Row next = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value > rowIndex);
                sheetData.InsertBefore(row, next);
            }

            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference == cellReference);
            if (cell == null)
            {
                cell = new Cell() { CellReference = cellReference };
                // Cells are ordered the same way. Writing C2 into a row holding A2 and AA2 places
                // it between them, because CompareColumns ranks shorter column names first.
                Cell next = row.Elements<Cell>().FirstOrDefault(c => CompareColumns(c.CellReference.Value, cellReference) > 0);
                row.InsertBefore(cell, next);
            }
            // Each write replaces any earlier value, data type and style, and stores the text as a
            // String-typed cell.
            cell.CellValue = new CellValue(text);
            cell.DataType = CellValues.String;
            // CellStyleIndex is 0 unless set. Any other value must be a valid position in the
            // workbook's cellXfs.
            cell.StyleIndex = CellStyleIndex;
        }

        /// <summary>
        /// 列号(从0开始)转列名：0→A，25→Z，26→AA
        /// </summary>
        public static string toName(int index)
        {
            // A negative index gives an empty string.
            if (index < 0)
                return "";

            string name = "";
            do
            {
                // This is bijective base 26. For 27, the first pass adds B (27 % 26 = 1) and sets
                // index to 0; the second pass adds A and sets index to -1, giving "AB".
                name = (char)('A' + index % 26) + name;
                index = index / 26 - 1;
            } while (index >= 0);
            return name;
        }

        /// <summary>
        /// Orders two references by their column letters only, ignoring the row digits.
        /// </summary>
        private static int CompareColumns(string a, string b)
        {
            a = new string(a.TakeWhile(char.IsLetter).ToArray());
            b = new string(b.TakeWhile(char.IsLetter).ToArray());
            // Longer names sort after shorter ones, and equal lengths compare ordinally, so Z < AA
            // < AB.
            return a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
        }
    }
}
