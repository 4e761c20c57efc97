using System;
using System.Collections.Generic;
using OxyPlot;
using OxyPlot.Series;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using System.Reflection;
using System.Text.RegularExpressions;
using OxyPlot.Axes;
using OxyPlot.Legends;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Common.Enums;
using Welnolin.M2M.Tbk.ArchiveProtocols.Tbk.Configuration;
using System.Linq;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Each chart is built twice, as X and X1, with identical lines, because an OxyPlot PlotModel
    /// can be hosted by only one PlotView at a time.
    /// </summary>
    public class GraphViewModel
    {
        /// <summary>
        /// Getters keyed by property name. A name with no usable double? getter is cached as null,
        /// so the lookup is not retried.
        /// </summary>
        private readonly Dictionary<string, Func<TbkValue, double?>> _propertyToFunc = new Dictionary<string, Func<TbkValue, double?>>();

        private PlotModel qModel;
        private PlotModel qModel1;
        /// <summary>
        /// The Is...Needed flags are only ever set to true, here by CreateGraphs. A later call with
        /// fewer categories does not clear them.
        /// </summary>
        private bool _isQNeeded;
        private PlotModel temperatureModel;
        private PlotModel temperatureModel1;
        private bool _isTemperatureNeeded;
        private PlotModel pressureModel;
        private PlotModel pressureModel1;
        private bool _isPressureNeeded;
        private PlotModel gModel;
        private PlotModel gModel1;
        private bool _isGNeeded;

        private bool _isTemperatureNeededInAll;
        private bool _isPressureNeededInAll;
        private bool _isGNeededInAll;
        private bool _isQNeededInAll;

        public PlotModel QModel => qModel;
        public PlotModel QModel1 => qModel1;
        public bool IsQNeeded => _isQNeeded;

        public PlotModel TemperatureModel => temperatureModel;
        public PlotModel TemperatureModel1 => temperatureModel1;
        public bool IsTemperatureNeeded => _isTemperatureNeeded;

        public PlotModel PressureModel => pressureModel;
        public PlotModel PressureModel1 => pressureModel1;
        public bool IsPressureNeeded => _isPressureNeeded;

        public PlotModel GModel => gModel;
        public PlotModel GModel1 => gModel1;
        public bool IsGNeeded => _isGNeeded;


        public bool IsTemperatureNeededInAll { get => _isTemperatureNeededInAll; set => _isTemperatureNeededInAll = value; }
        public bool IsPressureNeededInAll { get => _isPressureNeededInAll; set => _isPressureNeededInAll = value; }
        public bool IsGNeededInAll { get => _isGNeededInAll; set => _isGNeededInAll = value; }
        public bool IsQNeededInAll { get => _isQNeededInAll; set => _isQNeededInAll = value; }

        public GraphViewModel()
        {

        }

        /// <summary>
        ///  создание графиков
        /// </summary>
        /// <param name="graphsValues"> Значения необходимые для построения графиков, которые необходимо получить через метод CreateGraphValues</param>
        public void CreateGraphs(GraphValues graphsValues)
        {
            // The patterns are tried in the order T, P, V, Q, and the first match wins. Names
            // starting with "Time" match none of them and get no line, but still advance the
            // colour index.
            Regex temperatureProperties = new Regex($"^T(?!ime).*"); //regex выберает свойства начинающиеся с T, которые не равны Time
            Regex pressureProperties = new Regex($"^P.*");
            Regex gPropeties = new Regex($"^V.*");
            Regex qProperties = new Regex($"^Q.*");
            int i = 1; // индекс для цвета графиков
            temperatureModel = CreatePlotModel("Температура");
            pressureModel = CreatePlotModel("Давление");
            gModel = CreatePlotModel("Расходы");
            qModel = CreatePlotModel("Тепловая энергия");

            temperatureModel1 = CreatePlotModel("Температура");
            pressureModel1 = CreatePlotModel("Давление");
            gModel1 = CreatePlotModel("Расходы");
            qModel1 = CreatePlotModel("Тепловая энергия");
            foreach (string propertyName in graphsValues.NamesToDataDict.Keys)
            {
                // The channels are i×(54, 29, 36) cast to byte, which wraps modulo 256 when
                // unchecked: i = 5 gives (14, 145, 180). Both copies of a chart get the same
                // colour for a property.
                var color = OxyColor.FromRgb((byte)(i * 54), (byte)(i * 29), (byte)(i * 36)); //генерация цвета линии

                if (temperatureProperties.IsMatch(propertyName))//проверка Regex'a для определения Т-свойств
                {
                    this.AddLineToModel(temperatureModel, propertyName, graphsValues, color);
                    this.AddLineToModel(temperatureModel1, propertyName, graphsValues, color);
                    _isTemperatureNeeded = true;
                    _isTemperatureNeededInAll = true;


                }
                else if (pressureProperties.IsMatch(propertyName))
                {
                    this.AddLineToModel(pressureModel, propertyName, graphsValues, color);
                    this.AddLineToModel(pressureModel1, propertyName, graphsValues, color);
                    _isPressureNeeded = true;
                    _isPressureNeededInAll = true;
                }

                else if (gPropeties.IsMatch(propertyName)) //проверка Regex'a для определения V-свойств
                {
                    this.AddLineToModel(gModel, propertyName, graphsValues, color);
                    this.AddLineToModel(gModel1, propertyName, graphsValues, color);
                    _isGNeeded = true;
                    _isGNeededInAll = true;
                }
                else if (qProperties.IsMatch(propertyName))
                {
                    this.AddLineToModel(qModel, propertyName, graphsValues, color);
                    this.AddLineToModel(qModel1, propertyName, graphsValues, color);
                    _isQNeeded = true;
                    _isQNeededInAll = true;
                }
                i++;
            }

        }

        /// <summary>
        ///  создает PlotModel содержащую две оси - Y с наименованием и шагом, X - дата и время.
        /// </summary>
        /// <param name="title"> Заголовок графика</param>
        /// <returns> готовый для использования на WPF боке вида PlotModel</returns>
        private PlotModel CreatePlotModel(string title)
        {
            // IntervalLength is the target gap between major ticks in pixels. The DateTimeAxis
            // defaults to the bottom and the LinearAxis to the left.
            var dataAxis = new DateTimeAxis()
            {
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IntervalLength = 80,
                Title = "Дата",
                StringFormat = "yyyy-MM-dd\nHH:mm:ss"

            };

            var valueAxis = new LinearAxis()
            {
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                Title = "Данные"
            };

            var plotModel = new PlotModel
            {
                Title = title,
            };
            plotModel.Axes.Add(dataAxis);
            plotModel.Axes.Add(valueAxis);

            // Alpha 200 of 255 leaves the legend background slightly see-through.
            var customLegend = new Legend()
            {
                LegendTitle = "Легенда",
                LegendOrientation = LegendOrientation.Horizontal,
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.TopLeft,
                LegendBackground = OxyColor.FromAColor(200, OxyColors.White),
                LegendBorder = OxyColors.Black
            };

            plotModel.Legends.Add(customLegend);
            return plotModel;
        }

        /// <summary>
        ///  Добавляет линию(LineSeries) на График 
        /// </summary>
        /// <param name="plotModel"> модель графика на которую будет добавлена линя</param>
        /// <param name="name"> наименование линии, с которым будет отображатся в легенде в форматe - name:___</param>
        /// <param name="graphsValues"> Даты и значения, которые будут соответствовать линии</param>
        /// <param name="color"> Цвет линии, получаемый по индексу свойства(порядковый номер что будет образовывать линию)</param>
        private void AddLineToModel(PlotModel plotModel, string name, GraphValues graphsValues, OxyColor color)
        {
            // The tracker format is copied when the line is created, so ChangeDataFormat only
            // affects charts built after it. In OxyPlot's line tracker, {0} is the series title,
            // {1}/{2} are the X axis title and value, and {3}/{4} are the Y axis title and value.
            var lineSerie = new LineSeries
            {
                Title = name,
                StrokeThickness = 2,
                MarkerType = MarkerType.Circle,
                MarkerSize = 4,
                TrackerFormatString = _dataFormat, //всплывающее значение которое привязано к точке, не меняется при изменении формата видмости значения графика
                CanTrackerInterpolatePoints = false
            };
            // Skipped nulls leave no gap: the line joins the neighbouring points across them.
            for (int i = 0; i < graphsValues.DateValues.Count; i++)
            {
                if (graphsValues.NamesToDataDict[name][i] == null) //бывают случаи, когда значения приходят не все - пропускаем
                {
                    continue;
                }
                lineSerie.Points.Add(new DataPoint(DateTimeAxis.ToDouble(graphsValues.DateValues[i]), (double)graphsValues.NamesToDataDict[name][i]));

            }
            lineSerie.Color = color;
            plotModel.Series.Add(lineSerie);
        }

        private string _dataFormat = "{0}\n{1}: {2}\n{3}: {4:0.###}";

        /// <summary>
        /// Drops the first three characters of format and uses the rest as the Y-value item, so
        /// "{0:0.00}" becomes "{4:0.00}". format must start with a one-digit index item such as
        /// "{0:".
        /// </summary>
        public void ChangeDataFormat(string format)
        {


            var newFormatUnitsPart = "{4:" + format.Substring(3);
            _dataFormat = "{0}\n{1}: {2}\n{3}: " + newFormatUnitsPart;
        }

        /// <summary>
        ///  Создаёт значения для отображения на графиках 
        /// </summary>
        /// <param name="reportContextRows"></param>данные для отображения на графиках
        /// <param name="configurationList"></param>конфигурационные данные  прибора учета для определения свойств, которые нужно отображать на графиках
        /// <param name="meterValueType"></param>тип значений, по которым строится графики LIVE/DAY/HOUR
        /// <returns>Object of GraphValues</returns>
        public GraphValues CreateGraphValues(List<ReportContextRow> reportContextRows, TBK100ConfigurationList configurationList, MeterValueType meterValueType)
        {
            // Only configuration items of the requested value type become series. Duplicate names
            // among them make Dictionary.Add throw.
            var tbkItems = configurationList.TbkConfigurationList.Where(c => c.MeterValueType == meterValueType).ToList();

            var namesToDataDict = new Dictionary<string, List<double?>>();

            foreach (var tbkItem in tbkItems)
            {
                namesToDataDict.Add(tbkItem.Name, new List<double?>()); //инициализация словаря для заполнения данными
            }
            var dates = new List<DateTime>();
            foreach (var reportContextRow in reportContextRows)
            {
                // Every row adds one date and one value per series, which keeps all lists
                // index-aligned with dates.
                dates.Add(reportContextRow.MeterValue.ReadTimestamp); //дата для построения графика
                foreach (var tbkItem in tbkItems)
                {
                    // Each configured name must be a readable TbkValue property of type double?.
                    // Otherwise the getter is null and invoking it throws.
                    var getterFunc = GetGetterFunc(tbkItem.Name); //по названию поля модели данных динамически создается функция getter для этого поля

                    // MeterValue must be a TbkValue, or this cast throws InvalidCastException.
                    var data = getterFunc((TbkValue)reportContextRow.MeterValue); //значение для построения графика
                    namesToDataDict[tbkItem.Name].Add(data);
                }
            }

            return new GraphValues(dates, namesToDataDict);
        }


        /// <summary>
        ///  метод создает функцию( Func) возвращаемую значением свойства передаваемого в качестве параметра
        /// </summary>
        /// <param name="propertyName"></param>имя свойства для которого строится функция
        /// <returns></returns>
        private Func<TbkValue, double?> GetGetterFunc(string propertyName)
        {
            if (_propertyToFunc.ContainsKey(propertyName))
            {
                return _propertyToFunc[propertyName];
            }
            else
            {
                Func<TbkValue, double?> func = null;
                try
                {
                    var getDelegateType = typeof(Func<TbkValue, double?>);
                    var propertyInfo = typeof(TbkValue).GetProperty(propertyName);//получение информации из свойстве
                    var method = propertyInfo?.GetGetMethod();//получение метода геттера у конкретного праметра
                    if (method == null)
                    {
                        throw new InvalidOperationException();
                    }

                    // A null target with an instance getter gives an open-instance delegate: the
                    // TbkValue passed in becomes "this". A property of any other type fails here,
                    // the exception is swallowed, and func stays null.
                    func = (Func<TbkValue, double?>)Delegate.CreateDelegate(getDelegateType, null, method);//создание функции из системной функции методов класса
                }
                catch (Exception)
                {
                }
                _propertyToFunc.Add(propertyName, func);
                return func;
            }

        }
    }
}
