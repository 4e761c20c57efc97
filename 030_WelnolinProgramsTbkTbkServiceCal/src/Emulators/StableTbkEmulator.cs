/*
 * Emulates a device by replaying, for each parameter key, a fixed series of doubles on successive
 * reads, returning null once the series runs out or the key is unknown; level changes and writes
 * always report success.
 */
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Tbk.TbkProtocol;
using System.Collections.Generic;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests.Emulators
{
    public class StableTbkEmulator : TbkDevice
    {
        public List<ParamValuesEmulatorSeria> ParamValues { get; set; } = new List<ParamValuesEmulatorSeria>();

        /// <summary>
        /// Position of the next value to return for each key, set to zero on a key's first read and
        /// never reset.
        /// </summary>
        private readonly Dictionary<string, int> paramKeyToNextValueIndexMap = new Dictionary<string, int>();

        public StableTbkEmulator(List<ParamValuesEmulatorSeria> paramValues) : base(null)
        {
            ParamValues = paramValues;
        }

        public override double? ReadDoubleValue(string hexStrParamAddress)
        {
            foreach (var paramValue in ParamValues)
            {
                if (paramValue.ParamKey == hexStrParamAddress)
                {
                    if(!paramKeyToNextValueIndexMap.ContainsKey(hexStrParamAddress))
                    {
                        paramKeyToNextValueIndexMap.Add(hexStrParamAddress, 0);
                    }

                    // Entries with the same key share one index, so a used-up series falls through
                    // to later entries; values {1.5, 2.0} read as 1.5, 2.0, then null.
                    if(paramValue.values.Length > paramKeyToNextValueIndexMap[hexStrParamAddress])
                    {
                        var val = paramValue.values[paramKeyToNextValueIndexMap[hexStrParamAddress]++];
                        return val;
                    }
                }
            }

            return null;
        }


        public override bool ChangeLevel(byte level) => true;
        public override bool WriteValue(string hexStrParamAddress, string hexStrParamValue) => true;
    }
}
