/*
 * Aggregation kinds a template's accum attribute may name; SUM is the default.
 */
namespace Welnolin.Base.Dispatcher.Reports.Model
{
  public enum AdditionalParametersAccumulationType
  {
    SUM, AVG
  }
}
