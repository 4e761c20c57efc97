/*
 * Builds .xls reports with NPOI in three ways: a flat grid of ReportRows, a template-driven
 * report, and a program map. The two template paths load a blank workbook and rename its first
 * sheet after the output file. They find a marker row on each sheet, then for each pairing of an
 * HTML table with a sheet they replace %key% anchors, take the marker cell's style, shift rows to
 * make room, write the table and restyle it before saving. Data tables are written in two passes:
 * CreateBody places body rows and records their sheet rows, then CreateBodyHeaders fills group
 * header and footer rows, whose totals become NCalc values or live Excel formulas over those
 * recorded rows. Instance fields carry the workbook, the current table start, the style cache and
 * the row map from step to step, so an instance holds one report's state at a time.
 */
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports.Calculate;
using Welnolin.Base.Dispatcher.Reports.Excel.Model;
using Welnolin.Base.Dispatcher.Reports.Model;
using NCalc;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welnolin.Base.Dispatcher.Reports.Excel
{
    public class ExcelReportService : BaseReportService, IReportService
    {
        /// <summary>
        /// Text that must sit in column A of a sheet, within its first 100 rows, to mark where that
        /// sheet's table begins; the cell is blanked when found.
        /// </summary>
        public string REPORT_MARKER = "table_start";
        /// <summary>
        /// Workbook of the report being built, assigned from the blank template at the start of
        /// CreateReport and CreateProgramMap; CombineStyles, SetCellStyle, FillFooter and
        /// SetFormula all use it, so they only work after that assignment.
        /// </summary>
        private IWorkbook wb;
        /// <summary>
        /// One entry per sheet whose marker was found, in sheet order; the report loops pair the
        /// t-th entry with the t-th HTML table and the t-th sheet.
        /// </summary>
        private List<Point> _tableStarts { get; set; } = new List<Point>();
        private Point _currentTableStart;
        /// <summary>
        /// Holds the same dictionary object as the context's Placeholders, so date values written
        /// by CreateHeadFoot also land in the caller's dictionary. Keys are looked up lowercased.
        /// </summary>
        private Dictionary<string, object> _placeholders;
        /// <summary>
        /// Style of the marker cell; every style built for table cells is cloned from it, so the
        /// table keeps the look the template gave that cell.
        /// </summary>
        private ICellStyle _startStyle;
        /// <summary>
        /// Cache from data format index to a style cloned from _startStyle, shared by CombineStyles
        /// and SetCellStyle and emptied per report. Cells with the same number format reuse one
        /// style instead of each adding a new one to the workbook, whose .xls format caps the style
        /// count.
        /// </summary>
        private Dictionary<short, ICellStyle> cellStyleMap;
        /// <summary>
        /// Number of sheet rows the current table occupies, set by FillDataTable or FillMapTable
        /// and read by FormatTable to know which rows to restyle.
        /// </summary>
        private int _tableSize = 0;

        /// <summary>
        /// Maps each body row of the context values to its 1-based sheet row, the numbering Excel
        /// formulas use; built by the data CreateBody and read by SetFormula to turn a group's rows
        /// into cell ranges.
        /// </summary>
        SortedDictionary<ReportContextRow, int> reportContextRowToSheetRowIndex = new SortedDictionary<ReportContextRow, int>();
        /// <summary>
        /// Attribute names of every named cell SetFormula has created in this instance; exp
        /// formulas written later have these names rewritten to their prefixed workbook names.
        /// </summary>
        private readonly List<string> tempNamedNames = new List<string>();
        /// <summary>
        /// Never assigned after initialisation, so the named-cell prefix built from it is always
        /// N0_.
        /// </summary>
        private readonly int reportIndex = 0;

        /// <summary>
        /// Writes ReportRows as a plain grid into a new single-sheet workbook, one sheet row per
        /// report row and one cell per value of its TemplateToValueMap in enumeration order, then
        /// returns the file name.
        /// </summary>
        public object CreateAllDataSimpleReport(IReportContext reportContext)
        {
            ExcelReportContext context = (ExcelReportContext)reportContext;

            using (FileStream fs = new FileStream(context.FileName, FileMode.Create, FileAccess.Write))
            {
                // This local workbook hides the wb field, so none of the style helpers that read
                // the field take part here.
                IWorkbook wb = new HSSFWorkbook();
                ISheet sheet1 = wb.CreateSheet("Отчет");
                ICreationHelper cH = wb.GetCreationHelper();
                ICellStyle wrapTextStyle = wb.CreateCellStyle();
                wrapTextStyle.WrapText = true;

                for (int rowNum = 0; rowNum < ReportRows.Count; rowNum++)
                {
                    var reportRow = ReportRows[rowNum];
                    IRow row = sheet1.CreateRow(rowNum);
                    // The first row is treated as the header and gets wrapping text.
                    if (rowNum == 0)
                    {
                        row.RowStyle = wrapTextStyle;
                    }

                    int colNum = 0;
                    foreach (string val in reportRow.TemplateToValueMap.Values)
                    {
                        // colNum is incremented before SetCellValue sees it, so SetCellValue
                        // receives a 1-based column: the first cell is passed as 1.
                        ICell cell = row.CreateCell(colNum++);
                        SetCellValue(rowNum, colNum, cell, val, cH, wrapTextStyle);
                    }
                }
                wb.Write(fs);
            }

            return context.FileName;
        }

        /// <summary>
        /// Row 0 and the first column are written as wrapped rich text; other cells become numbers
        /// when the text parses as a double and plain strings otherwise. For example, at rowNum 3
        /// the text "12.5" in the second cell (col 2) is stored as the number 12.5, while the same
        /// text in the first cell (col 1) stays text.
        /// </summary>
        private static void SetCellValue(int rowNum, int col, ICell cell, string val, ICreationHelper cH, ICellStyle wrapTextStyle)
        {
            if (rowNum > 0 && col > 1)
            {
                cell.SetCellType(CellType.Numeric);
                if (double.TryParse(val, out double newValue))
                {
                    cell.SetCellValue(newValue);
                }
                else
                {
                    cell.SetCellValue(val);
                }
            }
            else
            {
                cell.SetCellValue(cH.CreateRichTextString(val));
                cell.CellStyle = wrapTextStyle;
            }
        }

        /// <summary>
        /// Fills a blank .xls template from an HTML template and the context values, writes the
        /// result to context.FileName and returns true. The loop steps depend on each other:
        /// LoadTableStyle must read the marker cell before FillDataTable shifts that row down, and
        /// FormatTable needs the _tableSize that FillDataTable sets.
        /// </summary>
        public object CreateReport(IReportContext reportContext)
        {
            // The style cache belongs to a single workbook, so it is emptied before a new one is
            // loaded.
            cellStyleMap = new Dictionary<short, ICellStyle>();
            ExcelReportContext context = (ExcelReportContext)reportContext;
            ExcelReport excelReport;

            using (var fs = new MemoryStream(context.ExcelBlankData))
            {
                excelReport = new ExcelReport(new HSSFWorkbook(fs));
                wb = excelReport.Document;
            }

            using (FileStream fs = new FileStream(context.FileName, FileMode.Create, FileAccess.Write))
            {
                // A sheet name holds at most 31 characters, so a longer file name is cut.
                var sheetName = Path.GetFileName(context.FileName);
                excelReport.Document.SetSheetName(0, sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
                _placeholders = context.Placeholders;
                // Records the marker rows of all sheets and blanks the marker cells before any
                // filling begins.
                FindMarker(excelReport);

                // Tables carrying skip="true" are left out, so they do not use up a sheet and
                // marker pair.
                NSoup.Select.Elements tables = NSoup.NSoupClient.Parse(context.HtmlTemplate).Select("table:not([skip=true])");

                // The loop fills only as many tables as there are both HTML tables and found
                // markers, and ignores the extras on either side.
                for (int t = 0; t < tables.Count() && t < _tableStarts.Count(); t++)
                {
                    NSoup.Nodes.Element htmlTable = tables[t];
                    _currentTableStart = _tableStarts[t];
                    ISheet sheet = excelReport.Document.GetSheetAt(t);

                    FillPlaceHolders(context, sheet);

                    LoadTableStyle(sheet);

                    FillDataTable(context, sheet, htmlTable);

                    FormatTable(context, sheet, htmlTable);
                }

                excelReport.Document.CreateSheet("Sheet1");

                excelReport.Document.Write(fs);
            }

            return true;
        }

        /// <summary>
        /// Same flow as CreateReport, but the table text comes straight from the HTML template's
        /// rows instead of from evaluated context values.
        /// </summary>
        public object CreateProgramMap(IReportContext reportContext)
        {
            cellStyleMap = new Dictionary<short, ICellStyle>();
            ExcelReportContext context = (ExcelReportContext)reportContext;
            ExcelReport excelReport;

            using (var fs = new MemoryStream(context.ExcelBlankData))
            {
                excelReport = new ExcelReport(new HSSFWorkbook(fs));
                wb = excelReport.Document;
            }

            using (FileStream fs = new FileStream(context.FileName, FileMode.Create, FileAccess.Write))
            {
                // A sheet name holds at most 31 characters, so a longer file name is cut.
                var sheetName = Path.GetFileName(context.FileName);
                excelReport.Document.SetSheetName(0, sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
                _placeholders = context.Placeholders;
                FindMarker(excelReport);

                NSoup.Select.Elements tables = NSoup.NSoupClient.Parse(context.HtmlTemplate).Select("table:not([skip=true])");

                for (int t = 0; t < tables.Count() && t < _tableStarts.Count(); t++)
                {
                    NSoup.Nodes.Element htmlTable = tables[t];
                    _currentTableStart = _tableStarts[t];
                    ISheet sheet = excelReport.Document.GetSheetAt(t);

                    FillPlaceHolders(context, sheet);

                    LoadTableStyle(sheet);

                    FillMapTable(context, sheet, htmlTable);

                    // FormatTable takes its column count from the second tbody row, so the
                    // template needs at least two body rows here.
                    FormatTable(context, sheet, htmlTable.Select("tbody tr")[1]);
                }

                excelReport.Document.CreateSheet("Sheet1");
                excelReport.Document.Write(fs);
            }
            return true;
        }

        /// <summary>
        /// Restyles every cell of the table rows, creating cells that are missing, and sets
        /// printing to fit one page in each direction. The column count is the number of td
        /// elements found under a tbody within the given element, so for a whole table it counts
        /// the td elements across all its body rows.
        /// </summary>
        private void FormatTable(ExcelReportContext context, ISheet sheet, NSoup.Nodes.Element htmlTable)
        {
            // Example: a table starting at row 5 with _tableSize 10 covers rows 5 to 14.
            int endTable = _currentTableStart.Row + _tableSize - 1;

            int columnCount = htmlTable.Select("tbody td").Count();

            // Falls back to counting every td when no td lies under a tbody within the element
            // passed in.
            if (columnCount == 0)
            {
                columnCount = htmlTable.Select("td").Count();
            }

            for (int rowNum = _currentTableStart.Row; rowNum <= endTable; rowNum++)
            {
                IRow row = sheet.GetRow(rowNum);

                // Rows that were never created, such as slots left for hidden rows, are skipped.
                if (row == null)
                {
                    continue;
                }

                for (int cellNum = 0; cellNum < columnCount; cellNum++)
                {
                    ICell cell = row.GetCell(cellNum);
                    cell = cell == null ? row.CreateCell(cellNum) : cell;

                    CombineStyles(cell);
                }
            }

            IPrintSetup PS = sheet.PrintSetup;
            PS.Landscape = context.Landscape;
            PS.FitHeight = 1;  //Вписать в одну страницу по высоте
            PS.FitWidth = 1;  //Вписать в одну страницу по ширине
            sheet.FitToPage = true;
        }

        /// <summary>
        /// Keeps the cell's number format but takes everything else from the marker cell's style.
        /// The first cell with a given format index creates the cached style, and later cells with
        /// that format reuse it.
        /// </summary>
        private void CombineStyles(ICell cell)
        {
            short dataFormatIndex = cell.CellStyle.DataFormat;
            ICellStyle style;

            if (!cellStyleMap.ContainsKey(dataFormatIndex))
            {
                style = wb.CreateCellStyle();
                style.CloneStyleFrom(_startStyle);
                style.DataFormat = dataFormatIndex;
                cellStyleMap.Add(dataFormatIndex, style);
            }
            else
            {
                style = cellStyleMap[dataFormatIndex];
            }

            cell.CellStyle = style;
        }

        /// <summary>
        /// A sheet whose search throws, for example one with no marker in its first 100 rows, adds
        /// no entry, so the list can be shorter than the number of sheets.
        /// </summary>
        private void FindMarker(ExcelReport excelReport)
        {
            _tableStarts = new List<Point>();

            foreach (ISheet currentSheet in excelReport.Document)
            {
                try
                {
                    Point start = new Point(FindStartRowTable(currentSheet), 0);
                    _tableStarts.Add(start);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Scans column A of rows 0 to 99 for a cell whose string value equals REPORT_MARKER. The
        /// cell is blanked so the marker text does not appear in the output, and its 0-based row is
        /// returned; the method throws when no marker is found.
        /// </summary>
        public int FindStartRowTable(ISheet sheet)
        {
            for (int rowNumber = 0; rowNumber < 100; rowNumber++)
            {
                var row = sheet.GetRow(rowNumber);
                if (row != null)
                {
                    var markerCell = row.GetCell(0);
                    if (markerCell != null)
                    {
                        string markerText = markerCell.StringCellValue;
                        if (REPORT_MARKER == markerText)
                        {
                            markerCell.SetCellValue("");
                            return rowNumber;
                        }
                    }
                }

            }
            throw new Exception("Не найден маркер начала таблицы отчета");
        }

        /// <summary>
        /// Replaces %...% anchors in every existing cell of the sheet's first 100 rows and 100
        /// columns, and throws before touching the sheet when the context has no placeholders.
        /// </summary>
        private void FillPlaceHolders(ExcelReportContext context, ISheet sheet)
        {
            if (context.Placeholders == null)
            {
                throw new Exception("Должены быть заданы параметры отчета Placeholders is null");
            }
            for (int rowNumber = 0; rowNumber < 100; rowNumber++)
            {
                var row = sheet.GetRow(rowNumber);
                if (row != null)
                {
                    for (int cellNumber = 0; cellNumber < 100; cellNumber++)
                    {
                        var cell = row.GetCell(cellNumber);
                        if (cell != null && cell.ToString() != null)
                        {
                            string cellValue = cell.ToString();
                            PutAnchorsInCell(cell, cellValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each %key;format% anchor in the text and writes the result back into the cell
        /// after each replacement. The key is lowercased for the lookup, so placeholder keys must
        /// be stored in lower case, and an unknown key is formatted from an empty string. Example:
        /// "From %startDate;dd.MM.yyyy%" yields the anchor "%startDate;dd.MM.yyyy%", key
        /// "startdate" and format "dd.MM.yyyy".
        /// </summary>
        private void PutAnchorsInCell(ICell cell, string value)
        {
            int fromIndex = 0;

            // Loops while at least two percent signs remain; fromIndex can stay at 0 after a
            // replacement because the replaced anchor is gone from value.
            while (value.IndexOf('%', fromIndex) > -1 && CountMatches(value, "%") > 1)
            {
                int indeStart = value.IndexOf('%', fromIndex);
                int indeEnd = value.IndexOf('%', indeStart + 1);

                if (indeEnd > indeStart)
                {
                    string anchor = value.Substring(indeStart, indeEnd + 1 - indeStart);

                    // The text after the first semicolon is the format; without a semicolon the
                    // format is null, and any further parts are ignored.
                    string[] parts = anchor.Replace("%", "").Split(';');

                    string format = parts.Length > 1 ? parts[1] : null;
                    if (_placeholders.ContainsKey(parts[0].ToLower()))
                    {
                        var valueContext = _placeholders[parts[0].ToLower()];
                        value = value.Replace(anchor, Util.Format(format, valueContext));
                        cell.SetCellValue(value);
                    }
                    else
                    {
                        var valueContext = "";
                        value = value.Replace(anchor, Util.Format(format, valueContext));
                        cell.SetCellValue(value);
                    }
                }
                else
                {
                    fromIndex = value.IndexOf('%', fromIndex);
                }
            }
        }

        /// <summary>
        /// The search text is used as a regex pattern; "%" has no special meaning there, so the
        /// result is the number of percent signs.
        /// </summary>
        private int CountMatches(string source, string search)
        {
            Regex r = new Regex(search, RegexOptions.IgnoreCase);
            MatchCollection mc = r.Matches(source);
            return mc.Count;
        }

        /// <summary>
        /// FindMarker always stores column 0, so this reads the marker cell itself, which is
        /// already blanked but still carries its template style.
        /// </summary>
        private void LoadTableStyle(ISheet sheet)
        {
            ICell cell = sheet.GetRow(_currentTableStart.Row).GetCell(_currentTableStart.Column);
            _startStyle = cell.CellStyle;
        }

        /// <summary>
        /// Sizes the table from the context values and shifts rows to make room for it. It then
        /// writes the body rows, and after them the group rows into the gaps the body pass left.
        /// </summary>
        private void FillDataTable(ExcelReportContext context, ISheet sheet, NSoup.Nodes.Element htmlTable)
        {
            _tableSize = GetTableSize(htmlTable, context.Values);
            int columnSize = htmlTable.Select("tbody td").Count();
            int headerSize = _currentTableStart.Row;
            // Rows from the marker row to the end move down by _tableSize - 1, so the table fills
            // rows headerSize to headerSize + _tableSize - 1. With the marker at row 5 and a size
            // of 10, the marker row lands on row 14 and template row 6 moves to row 15, just below
            // the table.
            sheet.ShiftRows(headerSize, sheet.LastRowNum, _tableSize - 1);
            int rowOffset = headerSize;
            NSoup.Nodes.Element bodyRow = htmlTable.Select("tbody tr")[0];
            // The body pass must run first, because it builds reportContextRowToSheetRowIndex,
            // which the footer formulas written by CreateBodyHeaders read.
            CreateBody(rowOffset, context.Values, sheet, bodyRow, htmlTable);
            CreateBodyHeaders(rowOffset, context.Values, sheet, htmlTable);
        }

        private void FillMapTable(ExcelReportContext context, ISheet sheet, NSoup.Nodes.Element htmlTable)
        {
            // Each tbody tr of the template becomes exactly one sheet row, so the table size is
            // their count.
            _tableSize = htmlTable.Select("tbody tr").Count();
            int columnSize = htmlTable.Select("tbody td").Count();
            int headerSize = _currentTableStart.Row;
            sheet.ShiftRows(headerSize, sheet.LastRowNum, _tableSize - 1);
            int rowOffset = headerSize;
            CreateBody(rowOffset, sheet, htmlTable);
        }

        /// <summary>
        /// Sums the size GroupRowsSizeInfo reports for each context row, group and body alike. This
        /// total has to agree with the offsets CreateBody and CreateBodyHeaders advance by, or rows
        /// would overlap or leave gaps.
        /// </summary>
        private int GetTableSize(NSoup.Nodes.Element html, List<ReportContextRow> values)
        {
            var groupRows = new GroupRowsSizeInfo(html).invoke();
            int count = 0;
            for (int i = 0; i < values.Count; i++)
            {
                ReportContextRow row = values[i];
                count += groupRows.getRowSize(row);
            }
            return count;
        }

        /// <summary>
        /// Writes one sheet row per body row, evaluating each template td's expression against that
        /// row's meter value and additional values. Group rows write nothing here and only reserve
        /// their size for CreateBodyHeaders. Example: at offset 5, the values group (size 1), body,
        /// body put the body rows on sheet rows 6 and 7, mapped as 7 and 8.
        /// </summary>
        private void CreateBody(int rowOffset, List<ReportContextRow> values, ISheet sheet, NSoup.Nodes.Element bodyRow, NSoup.Nodes.Element htmlTable)
        {
            IDataFormat format = sheet.Workbook.CreateDataFormat();
            var columns = bodyRow.Select("td");
            // Reset per table, so the map holds only rows of the table being written.
            reportContextRowToSheetRowIndex = new SortedDictionary<ReportContextRow, int>();
            Dictionary<string, Expression> exp;

            var groupRows = new GroupRowsSizeInfo(htmlTable).invoke();

            int groupSizeOffset = 0;
            for (int i = 0; i < values.Count; i++)
            {
                ReportContextRow row = values[i];

                if (row is ReportContextGroupRow)
                {
                    groupSizeOffset += groupRows.getRowSize(row);
                    continue;
                }

                // When body rows are hidden, they take no sheet row and get no entry in the row
                // map.
                if (!groupRows.VisibleBodyRow)
                {
                    continue;
                }

                var meterValue = row.MeterValue;

                int rowIndex = rowOffset + groupSizeOffset;
                IRow newRow = sheet.CreateRow(rowIndex);

                reportContextRowToSheetRowIndex.Add(row, rowIndex + 1);
                groupSizeOffset++;

                for (int colNum = 0; colNum < columns.Count; colNum++)
                {
                    var td = columns[colNum];
                    exp = GetExpressionFromElement(td);
                    var value = GetFormulaAttr(td);
                    ICell cell = newRow.CreateCell(colNum);
                    object valExp = null;
                    // A failure leaves valExp null, and setValue then writes nothing, so the cell
                    // stays empty.
                    try
                    {
                        exp[value].AddContext(meterValue);
                        exp[value].AddContext(row.AdditionalValues);
                        valExp = exp[value].Evaluate();
                    }
                    catch (Exception)
                    {
                    }

                    setValue(format, td, cell, valExp);
                }
            }
        }

        /// <summary>
        /// Copies the template's text cell by cell: each tbody tr becomes the next sheet row, and a
        /// colspan or rowspan on a td merges a region that starts at column 0 of that row.
        /// </summary>
        private void CreateBody(int rowOffset, ISheet sheet, NSoup.Nodes.Element htmlTable)
        {
            IDataFormat format = sheet.Workbook.CreateDataFormat();
            int groupSizeOffset = 0;

            NSoup.Select.Elements trs = htmlTable.Select("tbody tr");
            for (int r = 0; r < trs.Count; r++)
            {
                int rowIndex = rowOffset + groupSizeOffset;
                IRow newRow = sheet.CreateRow(rowIndex);
                var tds = trs[r].Select("td");
                groupSizeOffset++;
                for (int colNum = 0; colNum < tds.Count; colNum++)
                {
                    var td = tds[colNum];
                    Point spanPoint = CreateSpan(td);
                    if (spanPoint != null)
                    {
                        // Arguments are row from, column from, row to and column to, in the order
                        // MergeCells reads them.
                        SpanPoint newSpanPoint = new SpanPoint(rowIndex, 0, rowIndex + spanPoint.Row, spanPoint.Column);
                        MergeCells(newSpanPoint, sheet);
                    }
                    var cell = newRow.CreateCell(colNum);
                    string text = td.Text();
                    var dataStyle = wb.CreateCellStyle();
                    dataStyle.CloneStyleFrom(_startStyle);

                    bool isNumeric = double.TryParse(text, out double result);
                    // Numeric text becomes a number shown with three decimals, except
                    // eight-character strings, which stay text: "12.5" shows as 12.500, while
                    // "12345678" is kept as written.
                    if (isNumeric && text.Length != 8)
                    {
                        var dataFormatNum = format.GetFormat("0.000");
                        dataStyle.DataFormat = dataFormatNum;
                        cell.CellStyle = dataStyle;
                        cell.SetCellValue(result);
                    }
                    else
                    {
                        cell.CellStyle = dataStyle;
                        cell.SetCellValue(text);
                    }
                }
            }
        }

        /// <summary>
        /// Writes an evaluated body value, and writes nothing when the value is null. With a
        /// numeric format such as "%.2f", the cell gets that precision's style and then either the
        /// td's exp attribute as a live Excel formula or the value as a double. Otherwise the value
        /// is written as a double, falling back to formatted text when the conversion throws.
        /// </summary>
        private void setValue(IDataFormat format, NSoup.Nodes.Element td, ICell cell1, object valExp)
        {
            string formulaAttr = GetAttrOrNull(td, "exp");
            if (valExp != null // если был подсчет по формуле
                && td.Attr("format") != null // если есть форматирование
                && td.Attr("format").Contains("%.")) // если есть число
            {
                 SetCellStyle(format, td, cell1);
                if (formulaAttr != null) {
                    cell1.SetCellFormula(formulaAttr);
                    return;
                }
                try
                {
                    var optDouble = Util.FormatDouble(valExp);
                    if (optDouble.HasValue)
                    {
                        cell1.SetCellValue(optDouble.Value);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (valExp != null)
            {
                try
                {
                    var optDouble = Util.FormatDouble(valExp);
                    if (optDouble.HasValue)
                    {
                        cell1.SetCellValue(optDouble.Value);
                    }
                }
                catch (Exception)
                { //если вернулось строкове значение
                    cell1.SetCellValue(Util.Format(td.Attr("format"), valExp));
                }
            }
        }
        /// <summary>
        /// Turns a printf-like format into an Excel number format and applies a cached style:
        /// "%.2f" strips to "2", which becomes "00" and then "0.00". A remainder that is not an
        /// integer makes int.Parse throw, and the cell keeps its style. When both excelCondition
        /// and excelStyleCondition are set, a conditional rule for this one cell is also added to
        /// the active sheet.
        /// </summary>
        private void SetCellStyle(IDataFormat format, NSoup.Nodes.Element td, ICell cell1)
        {
            string formatAttr = td.Attr("format").Replace("%.", "").Replace("f", "");
            string conditionalFormatting = td.Attr("excelCondition");
            string conditionalStyle = td.Attr("excelStyleCondition");

            // если есть условие
            if (conditionalFormatting != null && conditionalFormatting.Trim().Length > 0 &&
                conditionalStyle != null && conditionalStyle.Trim().Length > 0)
            {
                ISheetConditionalFormatting sheetCF = wb.GetSheetAt(wb.ActiveSheetIndex).SheetConditionalFormatting;
                IConditionalFormattingRule rule = sheetCF.CreateConditionalFormattingRule(conditionalFormatting);
                IPatternFormatting fill = rule.CreatePatternFormatting();
                IFontFormatting fontFmt = rule.CreateFontFormatting();
                // The style text only has an effect when it contains "red", which gives a red font
                // to cells meeting the condition.
                if (conditionalStyle.ToLower().Contains("red"))
                {
                    fontFmt.FontColorIndex = IndexedColors.Red.Index;
                }

                CellRangeAddress[] regions = {
                    new CellRangeAddress(cell1.RowIndex, //first row (0-based)
                            cell1.RowIndex, //last row (0-based)
                            cell1.ColumnIndex, //first column (0-based)
                            cell1.ColumnIndex  //last column  (0-based)
                    )
                };
                sheetCF.AddConditionalFormatting(regions, rule);
            }

            if (!(formatAttr == ""))
            {
                try
                {
                    // A char array of n null characters becomes a string of n '0' digits.
                    var formatString = new String(new char[int.Parse(formatAttr)]).Replace("\0", "0");
                    short dataFormat = format.GetFormat("0." + formatString);
                    ICellStyle style = null;
                    if (!cellStyleMap.ContainsKey(dataFormat))
                    {
                        style = wb.CreateCellStyle();
                        style.CloneStyleFrom(_startStyle);
                        style.DataFormat = dataFormat;
                        cellStyleMap.Add(dataFormat, style);
                    }
                    else
                    {
                        style = cellStyleMap[dataFormat];
                    }

                    cell1.CellStyle = style;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Second pass of the data table: walks the context values, advancing offsets the way the
        /// body pass did, and writes each group's visible template rows into the slots that pass
        /// left.
        /// </summary>
        void CreateBodyHeaders(int rowOffset, List<ReportContextRow> values, ISheet sheet, NSoup.Nodes.Element htmlTable)
        {
            var tbody = htmlTable.Select("tbody")[0];
            var tr = htmlTable.Select("tbody tr")[0];
            // Body rows take a slot only when both the tbody and its first row are visible,
            // mirroring the body pass, which skips hidden body rows.
            var displayTbody = isVisible(tbody) && isVisible(tr);

            var nodeGroupRowTemplate = new GroupRowsTemplatesInfo(htmlTable);

            int groupSizeOffset = 0;
            for (int i = 0; i < values.Count; i++)
            {
                var row = values[i];
                if (row is ReportContextGroupRow)
                {
                    NSoup.Nodes.Element rowTemplate = nodeGroupRowTemplate.getRowTemplate(row);
                    if (rowTemplate != null && isVisible(rowTemplate))
                    {
                        NSoup.Select.Elements footRows = rowTemplate.Select("tr");
                        ReportContextGroupRow groupRow = (ReportContextGroupRow)row;
                        CreateHeadFoot(rowOffset + groupSizeOffset, groupRow, sheet, footRows, displayTbody);
                        // A group advances the offset by its template's row count, or not at all
                        // when it has no visible template.
                        groupSizeOffset += footRows.Count();
                    }
                }
                else if (displayTbody)
                {
                    groupSizeOffset++;
                }
            }
        }

        /// <summary>
        /// Writes a group's header or footer rows from template rows, placing each row's th cells
        /// before its td cells and working out merged regions. colNum walks the template cells,
        /// while j tracks the sheet column, which GetSumSpan pushes past regions merged earlier in
        /// this row or by rowspans from the rows above.
        /// </summary>
        void CreateHeadFoot(int startRow, ReportContextGroupRow groupRow, ISheet sheet, NSoup.Select.Elements footRows, bool isVisibleBodyRow)
        {
            var intervals = new List<SpanPoint>();

            for (int i = 0; i < footRows.Count; i++)
            {
                var rowHTML = footRows[i];
                int currentRow = startRow + i;
                var row = sheet.CreateRow(currentRow);
                var tds = rowHTML.Select("th");
                tds.AddRange(rowHTML.Select("td"));

                int colNum = 0;
                int j = 0;
                while (colNum < tds.Count)
                {
                    var td = tds[colNum];

                    //настройка span-ов
                    Point spanPoint = CreateSpan(td);
                    Point sumSpan = GetSumSpan(currentRow, j, intervals);
                    j = sumSpan.Column;
                    if (spanPoint != null)
                    {
                        SpanPoint newSpanPoint = new SpanPoint(currentRow, sumSpan.Column, currentRow + spanPoint.Row, sumSpan.Column + spanPoint.Column);
                        intervals.Add(newSpanPoint);
                        MergeCells(newSpanPoint, sheet);
                    }

                    ICell cell = row.CreateCell(sumSpan.Column);
                    // Rows is null for groups that only carry text, which is copied verbatim.
                    if (groupRow.Rows != null)
                    {
                        FillFooter(groupRow, td, cell, isVisibleBodyRow);
                    }
                    else
                    {
                        //фильтры
                        cell.SetCellValue(td.Text());
                    }


                    if (td.Text().Length > 0)
                    {
                        // Date placeholders in the template are turned into percent anchors with a
                        // date format, defaulting to a long day-month-year pattern, and then
                        // filled with the group's dates, as the HTML report does.
                        if (td.Text()[0] == '$' && td.Text().Contains("Date"))
                        {
                            var bodyRows = groupRow.Rows.Where(r => !(r is ReportContextGroupRow)).ToList();
                            if (bodyRows.Count > 0)
                            {
                                var first = bodyRows[0].MeterValue;
                                _placeholders["startdate"] = first.ReadTimestamp;
                                _placeholders["enddate"] = bodyRows[bodyRows.Count - 1].MeterValue.ReadTimestamp;
                                // prevdate is one day before the first timestamp for day values,
                                // one hour before it for hour values, and the first timestamp
                                // itself otherwise.
                                _placeholders["prevdate"] = first.ValueType == MeterValueType.DAY.Value ? first.ReadTimestamp.AddDays(-1)
                                    : first.ValueType == MeterValueType.HOUR.Value ? first.ReadTimestamp.AddHours(-1) : first.ReadTimestamp;
                            }
                            // The anchors keep camel-case keys, but PutAnchorsInCell lowercases
                            // them, so they match the keys set above; with no format attribute,
                            // "${startDate}" becomes "%startDate;dd MMMM yyyy г.%".
                            td.Text(td.Text().Replace("${startDate}", "%startDate;!DATAFORMAT!%"));
                            td.Text(td.Text().Replace("${endDate}", "%endDate;!DATAFORMAT!%"));
                            td.Text(td.Text().Replace("${prevDate}", "%prevDate;!DATAFORMAT!%"));
                            string format = td.Attr("format") != null ? td.Attr("format") : "dd MMMM yyyy г.";
                            td.Text(td.Text().Replace("!DATAFORMAT!", format));
                            // This overwrites whatever FillFooter or the text copy already wrote
                            // to the cell.
                            PutAnchorsInCell(cell, td.Text());
                        }
                    }
                    colNum++;
                    j++;
                }
                // Spans that end on this row can no longer shift later rows, so they are dropped
                // before the next row.
                OptimiseSpanList(currentRow, intervals);
            }
        }

        /// <summary>
        /// Returns the extra rows and columns a td covers, read back as Row and Column: colspan="3"
        /// gives 0 rows and 2 columns. Missing or unparsable attributes count as 0, and when
        /// neither is present the result is null, meaning no merge.
        /// </summary>
        private Point CreateSpan(NSoup.Nodes.Element td)
        {
            int spanW = GetAtrInt("colspan", td); //Ширина колонок
            int spanH = GetAtrInt("rowspan", td); //Высота ячеек
            if (spanW == 0 && spanH == 0)
            {
                return null;//Ячейка НЕ обьединена
            }
            spanW -= (spanW > 0 ? 1 : 0);
            spanH -= (spanH > 0 ? 1 : 0);

            return new Point(spanH, spanW);
        }
        private void MergeCells(SpanPoint spanPoint, ISheet sheet)
        {
            CellRangeAddress newRange = new CellRangeAddress(spanPoint.RowFrom, spanPoint.RowTo, spanPoint.ColumnFrom, spanPoint.ColumnTo);
            sheet.AddMergedRegion(newRange);
        }

        /**
         * Получить номер колонки которую нужно сместить за счет объединения 
         */
        private Point GetSumSpan(int row, int colIndex, List<SpanPoint> spanList)
        {
            // Moves colIndex past each open span that covers it. On a span's first row only the
            // width minus one is added, because the caller's j++ adds the last step; on later rows
            // the whole width is added. Example: for a span over columns 0 to 2 on rows 0 and 1,
            // the next cell in row 0 gets 1 + 2 = 3, and the first cell in row 1 gets 0 + 3 = 3.
            foreach (var span in spanList)
            {
                if (row >= span.RowFrom && row <= span.RowTo && colIndex >= span.ColumnFrom && colIndex <= span.ColumnTo)
                {
                    colIndex += span.ColumnTo - span.ColumnFrom + ((row > span.RowFrom) ? 1 : 0);
                }
            }
            return new Point(row, colIndex);
        }

        private void OptimiseSpanList(int row, List<SpanPoint> spanList)
        {
            // Walks backwards so that removing an entry does not shift the entries still to be
            // visited.
            for (int i = spanList.Count - 1; i >= 0; i--)
            {
                var span = spanList[i];
                // Drops spans whose last row is the current row or an earlier one.
                if (row >= span.RowTo)
                {
                    spanList.Remove(span);
                }
            }
        }

        private int GetAtrInt(string attr, NSoup.Nodes.Element td)
        {
            string attrVal = td.Attr(attr);
            if (attrVal == null || attrVal.Length == 0)
            {
                return 0;
            }
            try
            {
                return int.Parse(attrVal);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Evaluates the td's formula attribute for a group with NCalc; sum, avg, min, max, last
        /// and prev are answered by a TotalCalcContext over the group's rows and its previous and
        /// last rows. When no expression is extracted, the raw attribute text is passed on, and a
        /// null or failing evaluation becomes an empty string.
        /// </summary>
        void FillFooter(ReportContextGroupRow groupRow, NSoup.Nodes.Element td, ICell cell, bool isVisibleBodyRow)
        {
            string formula = GetAttr(td, "formula");
            object valueExp = formula;

            var totalCalcContext =
                new TotalCalcContext(groupRow.Rows, groupRow.PrevRow, groupRow.LastRow);

            string expressionStr = ExtractExpression(formula);
            if (!string.IsNullOrEmpty(expressionStr))
            {
                Expression exp = new Expression(expressionStr);
                // Each supported function passes its first argument, unevaluated, to the matching
                // aggregate; other function names set no result.
                exp.EvaluateFunction += delegate (string name, FunctionArgs arg)
                {
                    Expression value = arg.Parameters[0];
                    if (name == "sum")
                    {
                        arg.Result = totalCalcContext.sum(value);
                    }
                    else if (name == "avg")
                    {
                        arg.Result = totalCalcContext.avg(value);
                    }
                    else if (name == "min")
                    {
                        arg.Result = totalCalcContext.min(value);
                    }
                    else if (name == "max")
                    {
                        arg.Result = totalCalcContext.max(value);
                    }
                    else if (name == "last")
                    {
                        arg.Result = totalCalcContext.last(value);
                    }
                    else if (name == "prev")
                    {
                        arg.Result = totalCalcContext.prev(value);
                    }

                };
                try
                {
                    var valueExpression = exp.Evaluate();
                    if (valueExpression != null)
                    {
                        valueExp = valueExpression;
                    }
                    else
                    {
                        valueExp = "";
                    }
                }
                catch (Exception)
                {
                    valueExp = "";
                }
            }

            IDataFormat format = wb.CreateDataFormat();
            SetFormula(format, td, cell, valueExp, groupRow.Rows.Count, groupRow.Rows, isVisibleBodyRow);
        }

        /// <summary>
        /// Writes a group total. When the format is numeric, the formula starts with '#' and body
        /// rows are visible, the cell gets a live Excel formula: the exp attribute when present,
        /// otherwise SUM, AVERAGE or MAX over the group's body rows. In the other cases the
        /// evaluated value is stored as a number or as formatted text.
        /// </summary>
        void SetFormula(IDataFormat format, NSoup.Nodes.Element td, ICell cell1, object valExp, int valuesSize, List<ReportContextRow> values, bool isVisibleBodyRow)
        {
            string attrName = GetAttrOrNull(td, "name");
            string formulaAttr = GetAttr(td, "formula");
            string limitAttr = GetAttrOrNull(td, "limit");
            string skipAttr = GetAttrOrNull(td, "skip");
            string expAttr = GetAttrOrNull(td, "exp");
            string checkFormulaSign = "";
            if (formulaAttr.Length > 0)
            {
                checkFormulaSign = formulaAttr.Trim().Substring(0, 1);
            }

            if (valExp != null // если был подсчет по формуле
                    && td.Attr("format") != null // если есть форматирование
                    && td.Attr("format").Contains("%.") // если есть число
                    && checkFormulaSign == "#"
                    && isVisibleBodyRow)
            {
                SetCellStyle(format, td, cell1);
                string function = "";

                // The checks run in order, so a formula mentioning both sum and max gets SUM; only
                // these three names map to Excel functions.
                if (formulaAttr.ToLower().Contains("sum"))
                {
                    function = "SUM";
                }
                else if (formulaAttr.ToLower().Contains("avg"))
                {
                    function = "AVERAGE";
                }
                else if (formulaAttr.ToLower().Contains("max"))
                {
                    function = "MAX";
                }

                int limitR;
                if (limitAttr != null && limitAttr != "")
                {
                    limitR = int.Parse(limitAttr);
                }
                else
                {
                    limitR = valuesSize;
                }

                int skip = 0;
                if (skipAttr != null)
                {
                    skip = int.Parse(skipAttr);
                }
                string letterOfTheColumn = CellReference.ConvertNumToColString(cell1.ColumnIndex);
                var CurrentRowNumber = cell1.RowIndex;
                // A name attribute registers this cell as a workbook name pointing at the absolute
                // cell on the active sheet; for example, name="total" in column C at row index 11
                // gives N0_total referring to $C$12.
                if (attrName != null)
                {
                    string nameRef = "N" + this.reportIndex.ToString() + "_" + attrName;
                    tempNamedNames.Add(attrName);
                    IName name = wb.CreateName();
                    name.NameName = nameRef;
                    var sheetName = wb.GetSheetName(wb.ActiveSheetIndex);
                    string refersToFormula = string.Format("'{0}'!${1}${2}", sheetName, letterOfTheColumn, CurrentRowNumber + 1);

                    name.RefersToFormula = refersToFormula;
                }

                if (expAttr != null)
                {
                    foreach (var x in tempNamedNames)
                    {
                        // Word boundaries prevent partial matches: with "total" registered,
                        // "total*2" becomes "N0_total*2", while "subtotal" is left untouched.
                        expAttr = Regex.Replace(expAttr, "\\b" + Regex.Escape(x) + "\\b", "N" + this.reportIndex.ToString() + "_" + x);
                    }
                    cell1.SetCellFormula(expAttr);
                    return;
                }

                if (function.Length > 0)
                {
                    string rangeFormula = "";
                    int? rowFrom = null;
                    int? rowTo = null;
                    // Consecutive sheet rows are merged into one range and a gap starts a new one;
                    // body rows on sheet rows 5, 6, 7 and 10 in column C give SUM(C5:C7,C10:C10).
                    foreach (var value in values)
                    {
                        if (value is ReportContextGroupRow)
                        {
                            continue;
                        }
                        // Each body row must have been mapped by the data CreateBody; an unmapped
                        // row makes this dictionary lookup throw.
                        var currentSheetRowNumber = reportContextRowToSheetRowIndex[value];
                        if (rowFrom == null)
                        {
                            rowFrom = currentSheetRowNumber;
                        }

                        if (rowTo != null && currentSheetRowNumber != (rowTo + 1))
                        {
                            if (!string.IsNullOrEmpty(rangeFormula))
                            {
                                rangeFormula += ",";
                            }
                            rangeFormula += $"{letterOfTheColumn}{rowFrom}:{letterOfTheColumn}{rowTo}";
                            rowFrom = currentSheetRowNumber;
                        }
                        rowTo = currentSheetRowNumber;
                    }

                    if (!string.IsNullOrEmpty(rangeFormula))
                    {
                        rangeFormula += ",";
                    }
                    rangeFormula += $"{letterOfTheColumn}{rowFrom}:{letterOfTheColumn}{rowTo}";

                    string refToRange = $"{function}({rangeFormula})";

                    cell1.SetCellType(CellType.Formula);
                    cell1.SetCellFormula(refToRange);
                    return;
                }
            }
            else if (valExp != null // если был подсчет по формуле
                    && td.Attr("format") != null // если есть форматирование
                    && td.Attr("format").Contains("%.")) // если есть число
            {
                // Without the '#' prefix, or with hidden body rows, the evaluated total is written
                // as a value in the requested precision instead of as a formula.
                SetCellStyle(format, td, cell1);
                //формула
                try
                {
                    var valueReturn = Util.FormatDouble(valExp);
                    if (valueReturn.HasValue)
                    {
                        cell1.SetCellValue(valueReturn.Value);
                    }
                }
                catch (Exception)
                {
                    cell1.SetCellValue(Util.Format(td.Attr("format"), valExp));
                }
            }
            else if (valExp != null)
            {
                try
                {
                    var valueReturn = Util.FormatDouble(valExp);
                    if (valueReturn.HasValue)
                    {
                        cell1.SetCellValue(valueReturn.Value);
                    }
                }
                catch (Exception)
                {
                    cell1.SetCellValue(Util.Format(td.Attr("format"), valExp));
                }
            }
        }
    }
}
