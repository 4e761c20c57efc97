/*
 * A report service derived from BaseReportService that adds only an empty public constructor.
 */
using Welnolin.Common;
using Welnolin.Common.Enums;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;

namespace Welnolin.Base.Dispatcher.Reports.Html
{
    public class TimelineService: BaseReportService
    {
        public TimelineService()
        {
        }
    }
}
