namespace Welnolin.Base.Dispatcher.Reports
{
  /// <summary>
  /// Implementations turn a context holding a template, rows and placeholders into a finished
  /// report.
  /// </summary>
  public interface  IReportService
  {
    /// <summary>
    /// Создает отчет на основании указанного контекста 
    /// </summary>
    object CreateReport(IReportContext reportContext);
  }
}
