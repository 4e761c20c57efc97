using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OxyPlot.Series;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.WpfUI;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.Tests.DispatcherViewModels;
using Welnolin.Tests.Reports;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Tests.ReportsWpfUI
{
    [TestClass]
    public class ReportsWpfUITests : ReportsFixture
    {
        [TestMethod]
        public void ReportTable_TakesItsColumnsFromTheTemplateHeader()
        {
            var template = ReportsTestData.Template("8002.template");
            var viewModel = new ReportViewModel();

            viewModel.CreateReport(new ReportContext(template, _data.HourRows(template), new Dictionary<string, object>()));

            // "время" sits under "Дата" in column 0, beside the two-row "Q" column.
            CollectionAssert.AreEqual(
                new[] { "Дата" + Environment.NewLine + "время", "Q, Гкал", "Q по периодам, Гкал" + Environment.NewLine + "зима", "Q по периодам, Гкал" + Environment.NewLine + "лето", "V, м³", "T подачи, °C" },
                viewModel.ReportColumnsConfig.Columns.Select(c => c.Header).ToArray());
            Assert.HasCount(48, viewModel.ReportRows);
            Assert.AreEqual("0.37", viewModel.ReportRows[36].TemplateToValueMap["#{Q_otop_leto}"]);
        }

        [TestMethod]
        public void ReportTable_TakesAnExpressionUsedTwiceInOneCell()
        {
            var template = ReportsTestData.Template("8002.template").Replace(">#{Q_otop_leto}<", ">#{Q_otop_leto} / #{Q_otop_leto}<");
            var viewModel = new ReportViewModel();

            viewModel.CreateReport(new ReportContext(template, _data.HourRows(template), new Dictionary<string, object>()));

            Assert.AreEqual("0.37 / 0.37", viewModel.ReportRows[36].TemplateToValueMap["#{Q_otop_leto} / #{Q_otop_leto}"]);
        }

        [TestMethod]
        public void Graphs_AreBuiltFromTheStoredValues()
        {
            var viewModel = new GraphViewModel();
            var rows = _data.HourRows(ReportsTestData.Template("8002.template"));

            viewModel.CreateGraphs(viewModel.CreateGraphValues(rows, Tbk100SupportedModules.GetConfigurationList("8002"), MeterValueType.HOUR));

            var temperature = (LineSeries)viewModel.TemperatureModel.Series.Single();
            Assert.AreEqual("T_pod", temperature.Title);
            Assert.HasCount(48, temperature.Points);
            Assert.AreEqual(61, temperature.Points[1].Y);
            Assert.AreEqual(0.48, ((LineSeries)viewModel.QModel.Series.Single()).Points[47].Y, 1e-9);
            Assert.AreEqual("V_pod", viewModel.GModel.Series.Single().Title);
            Assert.IsFalse(viewModel.IsPressureNeeded);
        }

        [TestMethod]
        public void PeriodEditor_SavesTheChangedPeriodSet()
        {
            var template = ReportsTestData.Template("8002.template");
            var reportContext = new ReportContext(template, _data.HourRows(template), new Dictionary<string, object>());
            var viewModel = new MeterPeriodViewModel(_data.Meter, _data.Periods, reportContext,
                new BasePeriodViewModel(ReportsTestData.Start, ReportsTestData.End), Tbk100SupportedModules.GetConfigurationList("8002"), MeterValueType.HOUR);
            Assert.HasCount(48, viewModel.PeriodCheckboxes);
            Assert.IsTrue(viewModel.PeriodCheckboxes[36].IsExistingPeriodStart);

            // As the view's combobox does for the row of 2 December 06:00.
            var checkbox = viewModel.PeriodCheckboxes[30];
            viewModel.ExecuteOnPeriodComboboxSelect(checkbox, MeterPeriodType.LESSOREQUAL90);
            DispatcherViewModelsTests.Save(viewModel.SaveObjects);

            var saved = _data.Periods.FindAllByMeterAndPeriodsWithStartingPeriod(_data.Meter, ReportsTestData.Start, ReportsTestData.End);
            CollectionAssert.AreEqual(new[] { MeterPeriodType.WINTER, MeterPeriodType.LESSOREQUAL90, MeterPeriodType.SUMMER }, saved.Select(p => p.PeriodType).ToArray());
            Assert.AreEqual(ReportsTestData.Start.AddHours(30), saved[1].PeriodStart);
        }
    }
}
