/*
 * Holds a winter and a summer parameter name with an accumulation type, and has no behaviour.
 */
namespace Welnolin.Base.Dispatcher.Reports.Model
{
    public class AdditionalParametersInfo
    {
        public string WinterParamName { get; set; }
        public string SummerParamName { get; set; }
        public AdditionalParametersAccumulationType AccumulationType { get; set; }
    }
}
