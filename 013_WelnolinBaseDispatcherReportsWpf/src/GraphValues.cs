using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Each list in NamesToDataDict is read by index alongside DateValues, so it must hold at least
    /// DateValues.Count items, with null where a reading is missing.
    /// </summary>
    public class GraphValues
    {
        public List<DateTime> DateValues { get; set; }
        public Dictionary<string, List<double?>> NamesToDataDict { get; set; }

        /// <summary>
        ///  конструктор, задающий значения, необходимые для построения графиков
        /// </summary>
        /// <param name="dates"> список дат, каждая дата соотоветствует 1 значению из value-списков в NamesToDataDict</param>
        /// <param name="namesToData"> словарь, ключ - наименование значения по которому будет строиться запись, 
        /// значение - список значений соответствующих датам в DateValues</param>
        public GraphValues(List<DateTime> dates, Dictionary<string, List<double?>> namesToData)
        {
            this.DateValues = dates;
            this.NamesToDataDict = namesToData;
        }
    }
}
