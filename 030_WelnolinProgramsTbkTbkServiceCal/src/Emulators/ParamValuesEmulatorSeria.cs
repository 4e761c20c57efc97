/*
 * Pairs a parameter key with the ordered series of values an emulator hands back for that key, one
 * per read.
 */
namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests.Emulators
{
    public class ParamValuesEmulatorSeria
    {
        public string ParamKey { get; set; }
        public double[] values { get; set; }

        public ParamValuesEmulatorSeria(string paramKey, double[] values)
        {
            ParamKey = paramKey;
            this.values = values;
        }
    }
}
