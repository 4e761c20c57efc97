using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NSoup;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.Html;
using Welnolin.Tests.Reports;

namespace Welnolin.Tests.ReportsHtml
{
    [TestClass]
    public class HtmlReportServiceTests : ReportsFixture
    {
        private static List<string> Cells(NSoup.Nodes.Element row) => row.Select("td").Select(td => td.Text()).ToList();

        [TestMethod]
        public void HourReport_HasARowPerHour_Totals_AndTheTariffSplit()
        {
            var template = ReportsTestData.Template("8002.template");
            var rows = ReportsTestData.WithTotals(_data.HourRows(template));

            var html = (string)new HtmlReportService().createReport(new HtmlReportContext(template, rows, new Dictionary<string, object>()));

            var doc = NSoupClient.Parse(html);
            var body = doc.Select("tbody tr");
            Assert.HasCount(48, body);
            CollectionAssert.AreEqual(new[] { "01.12.2026 00:00", "0.010", "0.010", "0.000", "1.500", "60.00" }, Cells(body[0]));
            CollectionAssert.AreEqual(new[] { "02.12.2026 12:00", "0.370", "0.000", "0.370", "1.500", "60.00" }, Cells(body[36]));
            var totals = doc.Select("tfoot tr");
            CollectionAssert.AreEqual(new[] { "Итого", "11.760", "6.660", "5.100", "72.000", "60.5" }, Cells(totals[0]));
            CollectionAssert.AreEqual(new[] { "с", "01.12.2026 00:00", "по", "02.12.2026 23:00" }, Cells(totals[1]));
        }

        [TestMethod]
        public void CurrentPage_FillsEveryPlaceholder_TwoOnALineToo()
        {
            var template = ReportsTestData.Template("Current/current.template.html").Replace("#{headPart}", "").Replace("#{bodyPart}", "");
            var value = new MeterValueRepository(_data.Factory).FindLastByMeterValueType(_data.Meter, MeterValueType.CURRENT);

            var html = new HtmlCurrentService().CreateHtmlCurrent(template, value);

            StringAssert.Contains(html, "<td id=\"q\">123.46</td>");
            StringAssert.Contains(html, "<td id=\"tPod\">61.00</td><td>Температура обратки, °C</td><td id=\"tObr\">45.00</td>");
            StringAssert.Contains(html, "<td id=\"readTime\">2026.12.02 23:00:00</td>");
        }

        [TestMethod]
        public void ProgramMap_ShowsTheStoredSettings()
        {
            var html = ProgramMap(_data);

            var rows = NSoupClient.Parse(html).Select("tbody tr");
            CollectionAssert.AreEqual(new[] { "Общие параметры" }, Cells(rows[0]));
            CollectionAssert.AreEqual(new[] { "Сетевой адрес", "5" }, Cells(rows[1]));
            CollectionAssert.AreEqual(new[] { "Замена Thi", "20" }, Cells(rows[2]));
        }

        /// <summary>
        /// The program map page as the meter info view builds it: the settings rows in the
        /// template's body, filled from the meter's stored settings.
        /// </summary>
        internal static string ProgramMap(ReportsTestData data)
        {
            var body = "<tr><td class=\"highlited\" colspan=\"2\">Общие параметры</td></tr>\n"
                + "<tr><td>Сетевой адрес</td>\n<td>#{Net_number_RS_485}</td></tr>\n"
                + "<tr><td>Замена Thi</td>\n<td>#{Zamena_Thi}</td></tr>\n";
            var template = ReportsTestData.Template("ProgramMap.template").Replace("#{tbody}", body);
            var settings = new MeterSettingsValueRepositore(data.Factory).FindByMeterId(data.Meter.Id);
            var context = new HtmlReportContext(template, new List<ReportContextRow> { new ReportContextRow(settings) }, new Dictionary<string, object>());
            return new HtmlReportService().createProgramMap(context).ToString();
        }
    }
}
