using Welnolin.Base.Dispatcher.Reports.Model;
using NSoup.Nodes;
using NSoup.Select;
using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.HtmlParser
{

  /// <summary>
  /// Класс для разбора html шаблона, с указанными в нем html-атрибутами 
  /// </summary>


  public static class HtmlUtilParser
  {
    /// <summary>
    /// селектор для получения html тегов, с атрибутами summer, winter, var
    /// </summary>
    private static string ADDITIONAL_PARAMETERS_ELEMENT_SELECTOR = "td[summer][winter][var]";

    /// <summary>
    /// Название атрибута - источника значений для, использующихся в зимний период, для тега с атрибутами {@value #SUMMER_ATTR_NAME}, {@value #WINTER_ATTR_NAME}, {@value #MAIN_PARAM_ATTR_NAME}
    /// </summary>
    private static string WINTER_ATTR_NAME = "winter";

    /// <summary>
    /// Название атрибута - источника значений для, использующихся в летний период, для тега с атрибутами {@value #SUMMER_ATTR_NAME}, {@value #WINTER_ATTR_NAME}, {@value #MAIN_PARAM_ATTR_NAME}
    /// </summary>
    private static string SUMMER_ATTR_NAME = "summer";

    /// <summary>
    /// Название атрибута с указанной формулой агрегации берет указанный из агрегатных val из атрибутов {@value #SUMMER_ATTR_NAME}, {@value #WINTER_ATTR_NAME}, {@value #MAIN_PARAM_ATTR_NAME}
    /// </summary>
    private static string ACCUMULATION_TYPE_ATTR_NAME = "accum";

    /// <summary>
    /// Название атрибута, содержащего имя основного параметра
    /// </summary>
    private static string MAIN_PARAM_ATTR_NAME = "var";

    /// <summary>
    /// Разбор основных html атрибутов на основании html атрибутов {@value #SUMMER_ATTR_NAME}, {@value #WINTER_ATTR_NAME}, {@value #ACCUMULATION_TYPE_ATTR_NAME}, {@value #MAIN_PARAM_ATTR_NAME}  в html шаблоне
    /// </summary>
    /// <param name="htmlTemplate"> шаблон </param>
    /// <returns> список основных реквизитов, содержащих описание вычисляемых параметров, основанных на значениях суточных графиков</returns>
    public static Dictionary<string, AdditionalParametersInfo> GetAdditionalParametersFromTemplate(string htmlTemplate)
    {
      // Keys are the var attribute values; each var may appear only once per template, otherwise
      // parsing fails.
      Dictionary<string, AdditionalParametersInfo> parameters = new Dictionary<string, AdditionalParametersInfo>();

      Document doc = NSoup.NSoupClient.Parse(htmlTemplate);
      // Only td cells carrying all three of summer, winter and var are picked up; a cell missing
      // any of them is skipped without error.
      Elements elements = doc.Select(ADDITIONAL_PARAMETERS_ELEMENT_SELECTOR);


      foreach (Element element in elements)
      {

        AdditionalParametersInfo additionalParameter = new AdditionalParametersInfo();
        additionalParameter.WinterParamName = element.Attributes[WINTER_ATTR_NAME];
        additionalParameter.SummerParamName = element.Attributes[SUMMER_ATTR_NAME];
        // SUM is the default when the accum attribute is absent.
        additionalParameter.AccumulationType = AdditionalParametersAccumulationType.SUM;

        if (element.Attributes.ContainsKey(ACCUMULATION_TYPE_ATTR_NAME))
        {
          try
          {
            // Enum.Parse here is case-sensitive, so only "SUM" or "AVG" written exactly are
            // accepted; any other text, including empty, becomes a parse exception carrying the
            // raw value.
            AdditionalParametersAccumulationType type = (AdditionalParametersAccumulationType)Enum.Parse(typeof(AdditionalParametersAccumulationType), element.Attributes[ACCUMULATION_TYPE_ATTR_NAME]);
            additionalParameter.AccumulationType = (type);
          }
          catch (Exception ex)
          {
            throw new AdditionalParametersParseException("Не удалось интерпретировать значение атрибута " + ACCUMULATION_TYPE_ATTR_NAME + ":'" + element.Attributes[ACCUMULATION_TYPE_ATTR_NAME] + "'", ex);
          }
        }


        // проверка на дублирование var
        if (parameters.ContainsKey(element.Attributes[MAIN_PARAM_ATTR_NAME]))
        {
          // A repeated var is rejected rather than overwritten, so the first definition never
          // silently loses to a later one.
          throw new AdditionalParametersParseException("Найден дублирующий атрибут var=" + element.Attributes[MAIN_PARAM_ATTR_NAME]);
        }

        parameters.Add(element.Attributes[MAIN_PARAM_ATTR_NAME], additionalParameter);
      }

      return parameters;
    }
  }
}
