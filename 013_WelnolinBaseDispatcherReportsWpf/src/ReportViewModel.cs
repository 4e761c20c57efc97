using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports.Model;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using Welnolin.WpfCommon.DynamicGrid;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// The archive table of the meter info view: the report rows and the columns ReportView shows
    /// them in, either from the template's columns or one per configured parameter.
    /// </summary>
    public class ReportViewModel : BaseReportService
    {
        public ColumnConfig ReportColumnsConfig { get; set; } = new ColumnConfig()
        {
            Columns = new List<Column>()
        };

        /// <summary>
        /// Sets the composite format the report's numbers are written with, for example
        /// "{0:0.00}".
        /// </summary>
        public void ChangeDataFormat(string format)
        {
            DataFormat = format;
        }

        /// <summary>
        /// One column per template column, titled as in the template's header.
        /// </summary>
        public object CreateReport(ReportContext reportContext)
        {
            base.CreateReport(reportContext);
            ReportColumnsConfig.Columns = GetSimpleTable().Select(c => new Column
            {
                Header = c.Title,
                DataField = "TemplateToValueMap[" + c.ValueTemplate + "]"
            }).ToList();
            return true;
        }

        /// <summary>
        /// One column for the read time and one per parameter of the value type, titled with the
        /// parameter's own name.
        /// </summary>
        public List<ReportRow> CreateAllParametersReport(ReportContext reportContext, TBK100ConfigurationList confList, MeterValueType valueType)
        {
            var reportRows = CreateReportWithAllParameters(reportContext, confList, valueType);
            var columns = new List<Column>
            {
                new Column { Header = "Дата", DataField = "TemplateToValueMap[ReadTimestamp]", ValueType = valueType }
            };
            columns.AddRange(confList.TbkConfigurationList.Where(c => c.MeterValueType == valueType).Select(c => new Column
            {
                Header = c.StrParamName,
                DataField = "TemplateToValueMap[" + c.Name + "]",
                ValueType = valueType
            }));
            ReportColumnsConfig.Columns = columns;
            return reportRows;
        }
    }
}
