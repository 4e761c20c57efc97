using NSoup.Nodes;

namespace Welnolin.Base.Dispatcher.Reports.Excel.Model
{
    /// <summary>
    /// How many sheet rows each report row takes: a body row one while the body is shown, a group
    /// row as many as its template has rows. Hidden templates are taken out of the table, as
    /// GroupRowsTemplatesInfo does.
    /// </summary>
    public class GroupRowsSizeInfo
    {
        private readonly Element _htmlTable;
        private GroupRowsTemplatesInfo _templates;

        public GroupRowsSizeInfo(Element htmlTable)
        {
            _htmlTable = htmlTable;
        }

        public bool VisibleBodyRow { get; private set; }

        public GroupRowsSizeInfo invoke()
        {
            _templates = new GroupRowsTemplatesInfo(_htmlTable);
            var tbody = _htmlTable.Select("tbody")[0];
            VisibleBodyRow = IsVisible(tbody) && IsVisible(tbody.Select("tr")[0]);
            return this;
        }

        public int getRowSize(ReportContextRow row)
        {
            if (!(row is ReportContextGroupRow))
            {
                return VisibleBodyRow ? 1 : 0;
            }

            var template = _templates.getRowTemplate(row);
            return template == null ? 0 : template.Select("tr").Count;
        }

        private static bool IsVisible(Element element)
        {
            return !"false".Equals(BaseReportService.GetAttrOrNull(element, "visible"));
        }
    }
}
