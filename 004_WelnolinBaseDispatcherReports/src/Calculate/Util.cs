/*
 * Turns report values into display text. Null or empty input gives an empty string, and dates are
 * formatted with the ru-RU culture. Numbers, whether alone or inside text, are rounded to a
 * printf-style precision such as "%.2f".
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Welnolin.Base.Dispatcher.Reports.Calculate
{
  public class Util
  {
    /// <summary>
    /// Форматирование строки
    /// </summary>
    /// <param name="format"> ФОрмат для string.format</param>
    public static string Format(string format, object value)
    {

      if (value == null || value.ToString().Length == 0)
      {
        return "";
      }

      if (format == null || format.Length == 0)
      {
        return value.ToString();
      }
      else if (value is DateTime)
      {
        return ((DateTime)value).ToString(format, CultureInfo.CreateSpecificCulture("ru-RU"));
      }
      else if (value is String)
      {
        return FormatNumbersInStringData((String)value, ConvertNumberFormat(format));
      }
      else
      {
        return string.Format(ConvertNumberFormat(format), value);
      }
    }

    /// <summary>
    /// "Converting %.1f -> {0:0.0}"
    /// </summary>
    private static string ConvertNumberFormat(string format)
    {
      try
      {
        // For example, "%.2f" leaves "2", which gives the mask "00" and the format "{0:0.00}".
        // Text that does not parse, or a negative precision, yields "", and that empty format then
        // turns every formatted number into "".
        var precision = int.Parse(format.Replace("%.", "").Replace("f", ""));

        var numberMask = new string('0', precision);

        return "{0:0." + numberMask + "}";
      }
      catch (Exception)
      {
      }
      return "";
    }

    public static string FormatNumbersInStringData(string data, string numberFormat)
    {
      //find numbers
      var regex = new Regex("(?<!(?:№|\"|'|#|\\d))[-+]?[0-9]*\\.?[0-9]+([eE][-+]?[0-9]+)?", RegexOptions.IgnoreCase);
      // The lookbehind skips a number that follows №, a quote, an apostrophe, # or another digit.
      // With "{0:0.0}", "t 12.345 #7" becomes "t 12.3 #7", with the separator taken from the
      // current culture.
      var numbers = regex.Matches(data);

      //format numbers
      var formatedData = "";

      var lastMatchEndIndex = 0;

      foreach (Match number in numbers)
      {
        // Parsing uses the invariant culture, matching the "." decimal separator of the pattern.
        var doubleNumber = double.Parse(number.Groups[0].Value, CultureInfo.InvariantCulture);
        var formatedNumber = string.Format(numberFormat, doubleNumber);

        formatedData = formatedData + data.Substring(lastMatchEndIndex, number.Index - lastMatchEndIndex) + formatedNumber;
        lastMatchEndIndex = number.Index + number.Length;
      }

      //write last part of original data
      formatedData += data.Substring(lastMatchEndIndex);

      return formatedData;
    }

    public static double? FormatDouble(object value)
    {
      if (value == null || value.ToString().Length == 0)
      {
        return null;
      }
      // Parses with the current culture and throws on text that is not a number.
      return double.Parse(value.ToString());
    }
  }
}
