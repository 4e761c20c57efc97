using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports
{
  /// <summary>
  /// Carries the template, the row table and the placeholder values a report is built from.
  /// </summary>
  public interface IReportContext
  {
    /// <summary> Возвращает html-шаблон </summary>
    string HtmlTemplate { get; set; }

    /// <summary> Возвращает таблицу отчета  </summary>
    List<ReportContextRow> Values { get; set; }


    /// <summary>
    /// Возвращает словарь с значениями итогов
    /// </summary>
    Dictionary<string, object> Placeholders { get; set; }
  }
}
