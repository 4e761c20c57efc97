using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.Excel;
using Welnolin.Base.Dispatcher.Reports.Model;
using Welnolin.Base.Dispatcher.Reports.WpfUI;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.Tests.Reports;
using Welnolin.Tests.ReportsHtml;

namespace Welnolin.Tests.ReportsExcel
{
    [TestClass]
    public class ExcelReportServiceTests : ReportsFixture
    {
        private string _folder;

        [TestInitialize]
        public void Init() => _folder = Directory.CreateTempSubdirectory().FullName;

        [TestCleanup]
        public void Cleanup() => Directory.Delete(_folder, true);

        /// <summary>
        /// The values the meter info view gives the blank's anchors.
        /// </summary>
        private Dictionary<string, object> Placeholders() => new Dictionary<string, object>
        {
            { "meternumber", _data.Meter.Number }, { "metermodel", _data.Meter.Model },
            { "periodstart", ReportsTestData.Start }, { "periodend", ReportsTestData.End }, { "currentdate", DateTime.Now }
        };

        private static byte[] Blank(string file) => File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "ReportsTemplates", file));

        private static ISheet Read(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return new HSSFWorkbook(stream).GetSheetAt(0);
            }
        }

        private static string Text(ISheet sheet, int row, int column) => sheet.GetRow(row).GetCell(column).StringCellValue;

        [TestMethod]
        public void Report_WritesHeaderRowsTotalsAndDates()
        {
            var template = ReportsTestData.Template("8002.template");
            var context = new ExcelReportContext(Blank("blank.xls"), template, ReportsTestData.WithTotals(_data.HourRows(template)), Placeholders())
            {
                FileName = Path.Combine(_folder, "Отчёт" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".xls")
            };

            new ExcelReportService().CreateReport(context);

            var sheet = Read(context.FileName);
            Assert.AreEqual(Path.GetFileName(context.FileName), sheet.SheetName);
            Assert.AreEqual("Прибор: ТБК-100 № 12345", Text(sheet, 1, 0));
            // The column titles from the template's header in rows 4-5, the hours from row 6.
            Assert.AreEqual("Дата", Text(sheet, 4, 0));
            Assert.AreEqual("время", Text(sheet, 5, 0));
            Assert.AreEqual("лето", Text(sheet, 5, 3));
            Assert.AreEqual("01.12.2026 00:00", Text(sheet, 6, 0));
            Assert.AreEqual(0.01, sheet.GetRow(6).GetCell(1).NumericCellValue, 1e-9);
            Assert.AreEqual(0.37, sheet.GetRow(6 + 36).GetCell(3).NumericCellValue, 1e-9);
            var evaluator = new HSSFFormulaEvaluator(sheet.Workbook);
            var totals = sheet.GetRow(54);
            Assert.AreEqual("SUM(B7:B54)", totals.GetCell(1).CellFormula);
            Assert.AreEqual(11.76, evaluator.Evaluate(totals.GetCell(1)).NumberValue, 1e-9);
            Assert.AreEqual(6.66, evaluator.Evaluate(totals.GetCell(2)).NumberValue, 1e-9);
            Assert.AreEqual(60.5, evaluator.Evaluate(totals.GetCell(5)).NumberValue, 1e-9);
            Assert.AreEqual("01.12.2026 00:00", Text(sheet, 55, 1));
            Assert.AreEqual("02.12.2026 23:00", Text(sheet, 55, 3));
            StringAssert.StartsWith(Text(sheet, 57, 0), "Сформирован: ");
        }

        [TestMethod]
        public void AllData_WritesEveryParameterOfTheValueType()
        {
            var template = ReportsTestData.Template("8002.template");
            var reportContext = new ReportContext(template, _data.HourRows(template), new Dictionary<string, object>());
            var configuration = Tbk100SupportedModules.GetConfigurationList("8002");
            var reportViewModel = new ReportViewModel();
            reportViewModel.CreateAllParametersReport(reportContext, configuration, MeterValueType.HOUR);
            var service = new ExcelReportService { ReportRows = reportViewModel.ReportRows };
            var header = new ReportRow();
            foreach (var key in service.ReportRows[0].TemplateToValueMap.Keys)
            {
                header.TemplateToValueMap.Add(key, reportViewModel.ReportColumnsConfig.Columns.First(c => c.DataField.Contains(key)).Header);
            }
            service.ReportRows.Insert(0, header);
            var context = new ExcelReportContext(Blank("blank.xls"), template, reportContext.Values, Placeholders())
            {
                FileName = Path.Combine(_folder, "Отчёт_ВСЕ_ДАННЫЕ.xls")
            };

            service.CreateAllDataSimpleReport(context);

            var sheet = Read(context.FileName);
            Assert.AreEqual("Дата", Text(sheet, 0, 0));
            Assert.AreEqual("Тепловая энергия за час", Text(sheet, 0, 1));
            // The second hour: Q_otop, V_pod and T_pod of the hour archive, as numbers.
            Assert.AreEqual("2026.12.01 01:00:00", Text(sheet, 2, 0));
            CollectionAssert.AreEqual(new[] { 0.02, 1.5, 61.0 }, Enumerable.Range(1, 3).Select(c => sheet.GetRow(2).GetCell(c).NumericCellValue).ToArray());
        }

        [TestMethod]
        public void ProgramMap_IsWrittenUnderASheetNameCutTo31Characters()
        {
            var context = new ExcelReportContext(Blank("mapBlank.xls"), HtmlReportServiceTests.ProgramMap(_data), new List<ReportContextRow>(), Placeholders())
            {
                FileName = Path.Combine(_folder, "Карта программирования_" + _data.Meter.ModelType + "_" + _data.Meter.Number + ".xls")
            };

            new ExcelReportService().CreateProgramMap(context);

            var sheet = Read(context.FileName);
            Assert.AreEqual("Карта программирования_8002_123", sheet.SheetName);
            Assert.AreEqual("Прибор: ТБК-100 № 12345", Text(sheet, 1, 0));
            Assert.AreEqual("Общие параметры", Text(sheet, 3, 0));
            Assert.AreEqual("Сетевой адрес", Text(sheet, 4, 0));
            Assert.AreEqual(5, sheet.GetRow(4).GetCell(1).NumericCellValue);
            Assert.AreEqual(20, sheet.GetRow(5).GetCell(1).NumericCellValue);
        }
    }
}
