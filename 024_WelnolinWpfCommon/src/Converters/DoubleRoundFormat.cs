using System;
using System.Globalization;

namespace Welnolin.WpfCommon.Converters
{
    /// <summary>
    /// Rounds a value to the configured number of digits after the decimal point for display.
    /// </summary>
    public class DoubleRoundFormat
    {
        public DoubleRoundFormat(int numberDigitsAfterDecimalPoint)
        {
            NumberDigitsAfterDecimalPoint = numberDigitsAfterDecimalPoint;
        }

        public int NumberDigitsAfterDecimalPoint { get; set; }

        public string Round(double? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return Math.Round(value.Value, NumberDigitsAfterDecimalPoint).ToString(CultureInfo.CurrentCulture);
        }
    }
}
