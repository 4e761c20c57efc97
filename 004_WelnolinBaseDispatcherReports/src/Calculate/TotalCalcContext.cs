/*
 * Rewrites report formulas and supplies the aggregate functions sum, avg, max, min, prev and last
 * that those formulas call. The static helpers wrap the argument of each aggregate call in double
 * quotes, which makes the argument a string literal. The instance methods take an NCalc Expression
 * and evaluate it once for each ReportContextRow, after calling AddContext with the row's
 * MeterValue and AdditionalValues. sum, avg, max and min run over every row of the list, while
 * prev and last use a single stored row. A result that is neither a double nor a long, or an
 * evaluation that throws, counts as no value.
 */
using NCalc;
using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.Calculate
{
  /// <summary>
  /// Функции для подсчета итогов для NCalc
  /// </summary>
  public class TotalCalcContext
  {
    /// <summary>
    /// These rows are used by prev and last. Only the three-argument constructor sets them, so with
    /// the other constructor they stay null.
    /// </summary>
    protected ReportContextRow lastValue;
    protected ReportContextRow prevValue;
    private readonly List<ReportContextRow> values;

    public TotalCalcContext(List<ReportContextRow> values)
    {
      this.values = values;
    }

    public TotalCalcContext(List<ReportContextRow> values, ReportContextRow prevValue, ReportContextRow lastValue)
    {
      this.values = values;
      this.prevValue = prevValue;
      this.lastValue = lastValue;
    }

    public static string correctFormula(string formula)
    {
      // f is a lowercased copy that is used only for searching. f1 keeps the original case and
      // gets the same edits at the same positions.
      var f = formula.ToLower();
      f = deleteFirstSymbolDog(f);
      var f1 = deleteFirstSymbolDog(formula);
      var pos = 0;
      // For "sum(max(a))+1", the open-bracket search gives 4 and the close search gives 11, so the
      // text becomes sum("max(a)")+1. Setting pos to 13 skips the two inserted quotes, so the
      // nested max is not wrapped again.
      while (pos < (f.Length - 1) && pos != -1)
      {
        pos = getTotalFuncOpenBracketPosition(f, pos);
        if (pos == -1)
        {
          break;
        }
        // If the brackets never balance, this returns pos itself, and the Substring length of -1
        // then throws.
        var b1 = getCloseBracketPosition(f, pos);
        f = f.Substring(0, pos) + "\"" + f.Substring(pos, b1 - 1 - pos) + "\"" + f.Substring(b1 - 1);
        f1 = f1.Substring(0, pos) + "\"" + f1.Substring(pos, b1 - 1 - pos) + "\"" + f1.Substring(b1 - 1);
        pos = b1 + 2;
      }
      return f1;
    }

    public static string deleteFirstSymbolDog(string formulaLowerCase)
    {
      // Only the first @ is removed, and only when it is the first non-blank character. Leading
      // blanks are kept.
      if ((formulaLowerCase.Trim().Length > 0) && (formulaLowerCase.Trim().Substring(0, 1) == "@"))

        formulaLowerCase =
          formulaLowerCase.Substring(0, formulaLowerCase.IndexOf("@")) + formulaLowerCase.Substring(formulaLowerCase.IndexOf("@") + 1);

      return formulaLowerCase;
    }

    /// <summary>
    /// Returns the index just after the opening bracket of the earliest aggregate call at or after
    /// positionStart, or -1 if there is none. For example, in "x+avg(y)" avg starts at 2, so 6 is
    /// returned.
    /// </summary>
    public static int getTotalFuncOpenBracketPosition(string str, int positionStart)
    {
      var sum = str.IndexOf("sum(", positionStart);
      var avg = str.IndexOf("avg(", positionStart);
      var max = str.IndexOf("max(", positionStart);
      var min = str.IndexOf("min(", positionStart);
      var prev = str.IndexOf("prev(", positionStart);
      var last = str.IndexOf("last(", positionStart);
      var pos = 1000;
      var lenStr = -1;

      if (avg != -1 && pos > avg)
      {
        pos = avg;
        lenStr = pos + 4;
      }
      if (sum != -1 && pos > sum)
      {
        pos = sum;
        lenStr = pos + 4;
      }
      if (max != -1 && pos > max)
      {
        pos = max;
        lenStr = pos + 4;
      }
      if (min != -1 && pos > min)
      {
        pos = min;
        lenStr = pos + 4;
      }
      if (prev != -1 && pos > prev)
      {
        pos = prev;
        lenStr = pos + 5;
      }
      if (last != -1 && pos > last)
      {
        pos = last;
        lenStr = pos + 5;
      }
      return lenStr;
    }

    /// <summary>
    /// The scan starts at the character at positionOpenBracket - 1, which is the bracket itself. It
    /// returns the index just past the matching ")"; for "sum(a)" with start 4, that is 6.
    /// </summary>
    public static int getCloseBracketPosition(string str, int positionOpenBracket)
    {
      var cntOpen = 0;
      var cntClose = 0;


      for (var i = positionOpenBracket; i < (str.Length + 1); i++)
      {
        var v = str.Substring(i - 1, 1);
        if (v == "(")
        {
          cntOpen = cntOpen + 1;
        }
        if (v == ")")
        {
          cntClose = cntClose + 1;
        }
        if (cntClose == cntOpen)
        {
          return i;
        }
      }
      return positionOpenBracket;
    }

    /// <summary>
    /// Подсчитать итоговую сумму для заданного средства учета
    /// </summary>
    /// <param name="expression">выражение, в котором содержится вычисляемый атрибут</param>
    public double? sum(Expression expression)
    {
      // Null values are skipped, and the result stays null when no row yields a number.
      double? total = null;

      foreach (var e in values)
      {
        double? graphValue = getValueAsDouble(expression, e);
        if (graphValue != null)
        {
          total = total == null ? graphValue : total + graphValue.Value;
        }
      }
      return total;
    }

    /// <summary>
    /// Подсчитать среднюю сумму для заданного средства учета
    /// </summary>
    /// <param name="expression">выражение, в котором содержится вычисляемый атрибут</param>
    public double? avg(Expression expression)
    {
      double? total = null;

      // Only rows that yield a value are counted. For the values 2, null and 4, the total of 6 is
      // divided by 2, giving 3.
      int count = 0;
      foreach (var e in values)
      {
        double? graphValue = getValueAsDouble(expression, e);
        if (graphValue != null)
        {
          count++;
          total = total == null ? graphValue : total + graphValue.Value;
        }
      }


      if (total != null && values.Count > 0)
      {

        return total / count;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Определить максимум
    /// </summary>
    /// <param name="expression">выражение, в котором содержится вычисляемый атрибут</param>
    public double? max(Expression expression)
    {
      double? max = null;

      foreach (var e in values)
      {
        double? graphValue = getValueAsDouble(expression, e);
        // A leading null leaves max null, so the next row replaces it. After a value is set, null
        // rows are ignored.
        if (max == null)
        {
          max = graphValue;
        }
        else if (graphValue != null)
        {
          max = max > graphValue ? max : graphValue;
        }

      }
      return max;
    }

    /// <summary>
    /// Определить минимум
    /// </summary>
    /// <param name="expression">выражение, в котором содержится вычисляемый атрибут</param>
    public double? min(Expression expression)
    {
      double? min = null;

      foreach (var e in values)
      {
        double? graphValue = getValueAsDouble(expression, e);
        if (min == null)
        {
          min = graphValue;
        }
        else if (graphValue != null)
        {
          min = min < graphValue ? min : graphValue;
        }

      }
      return min;
    }
    /// <summary>
    /// AddContext runs again for each row on the same expression before it is evaluated.
    /// </summary>
    private double? getValueAsDouble(Expression expression, ReportContextRow valueAsRow)
    {

      double? graphValue = null;
      try
      {
        expression.AddContext(valueAsRow.MeterValue);

        expression.AddContext(valueAsRow.AdditionalValues);

        object result = expression.Evaluate();

        if (result is double)
        {
          graphValue = (double)result;
        }
        else if (result is long)
        {
          graphValue = Convert.ToDouble(result);
        }

      }
      catch (Exception)
      {
        graphValue = null;
      }

      return graphValue;
    }
    public double? prev(Expression exp)
    {
      return getValueFor(exp, this.prevValue);
    }

    public double? last(Expression exp)
    {
      return getValueFor(exp, this.lastValue);
    }

    /// <summary>
    /// A null or non-numeric result fails the double cast, and the catch turns that into null.
    /// </summary>
    private double? getValueFor(Expression expression, ReportContextRow reportContextRow)
    {
      expression.AddContext(reportContextRow.MeterValue);
      expression.AddContext(reportContextRow.AdditionalValues);
      try
      {
        // Like getValueAsDouble, a long result is accepted as well as a double; a null row
        // throws before the try.
        object result = expression.Evaluate();
        if (result is long)
        {
          return Convert.ToDouble(result);
        }
        return (double)result;
      }
      catch (Exception)
      {
        return null;
      }
    }
  }
}
