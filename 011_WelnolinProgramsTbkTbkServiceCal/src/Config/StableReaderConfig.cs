/*
 * Holds the timing and tolerance settings for a stable measurement read: an overall time budget,
 * the delay between measurements, how many measurements are required, and the allowed spread
 * between their values.
 */
using System.ComponentModel;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Config
{
    public class StableReaderConfig
    {
        /// <summary>
        /// DefaultValue attributes are metadata only, so this constructor leaves every property at
        /// 0 rather than at the listed defaults.
        /// </summary>
        public StableReaderConfig()
        {
        }

        public StableReaderConfig(int millisecondsAllocatedTimeForMeasurements,
            int millisecondsDelayBetweenMeasurements, int numberOfMeasurementsRequired,
            double acceptableOffsetBetweenMeasurementValues)
        {
            MillisecondsAllocatedTimeForMeasurements = millisecondsAllocatedTimeForMeasurements;
            MillisecondsDelayBetweenMeasurements = millisecondsDelayBetweenMeasurements;
            NumberOfMeasurementsRequired = numberOfMeasurementsRequired;
            AcceptableOffsetBetweenMeasurementValues = acceptableOffsetBetweenMeasurementValues;
        }

        [DefaultValue(60000)]
        public int MillisecondsAllocatedTimeForMeasurements { get; set; }

        [DefaultValue(1000)]
        public int MillisecondsDelayBetweenMeasurements { get; set; }

        [DefaultValue(4)]
        public int NumberOfMeasurementsRequired { get; set; }

        [DefaultValue(0.01)]
        public double AcceptableOffsetBetweenMeasurementValues { get; set; }
    }
}
