using System;
using System.Globalization;

namespace Welnolin.Common
{
    /// <summary>
    /// Number format with a comma as the decimal separator, whatever the current culture.
    /// </summary>
    public static class CommaCulture
    {
        public static readonly IFormatProvider Instance = new NumberFormatInfo { NumberDecimalSeparator = "," };
    }
}
