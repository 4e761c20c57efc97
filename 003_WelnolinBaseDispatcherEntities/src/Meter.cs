using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Text.Json;
using Welnolin.Base.Dispatcher.Entities.Base;
using Welnolin.Base.Dispatcher.Entities.Utils;

namespace Welnolin.Base.Dispatcher.Entities
{
	/// <summary>
	/// Прибор учета.
	/// </summary>
	[Serializable]
    public class Meter : BaseEntity
	{
		/// <summary>
		/// Template for a new meter. Only BaudRate is preset, so StopBits, DataBits and the polling
		/// flags stay 0 or false and Parity stays null.
		/// </summary>
		public static Meter GetEmpty() => new Meter() { BaudRate = 9600 };


		/// <summary>
		/// Номер.
		/// </summary>
		public string Number { get; set; }


		/// <summary>
		/// Активный.
		/// </summary>
		public bool Active { get; set; }


		/// <summary>
		/// Модель.
		/// </summary>
		public string Model { get; set; }

		/// <summary>
		/// Серия.
		/// </summary>
		public string Series { get; set; }

		/// <summary>
		/// Модель модуля.
		/// </summary>
		public string ModelType { get; set; }

		/// <summary>
		/// Тип устройства ???
		/// </summary>
		public int MeterResourceType { get; set; }

		/// <summary>
		/// Сетевой адрес ???
		/// </summary>
		public int NetworkAddress { get; set; }

		/// <summary>
		/// Таймаут ???
		/// </summary>
		public int Timeout { get; set; }

		/// <summary>
		/// Скорость последовательного порта
		/// </summary>
		public int BaudRate { get; set; }

		/// <summary>
		/// Значение THE STOP BITS
		/// </summary>
		public int StopBits { get; set; }

		/// <summary>
		/// Значение THE DATA BITS
		/// </summary>
		public int DataBits { get; set; }

		/// <summary>
		/// Значение THE PARITY
		/// </summary>
		public string Parity { get; set; }

		/// <summary>
		/// UTC смешение.
		/// </summary>
		public int? UtcOffset { get; set; }


		/// <summary>
		/// Признак необходимости запроса часового значения.
		/// </summary>
		public bool HourValueRequired { get; set; }

		/// <summary>
		/// Признак необходимости запроса суточного значения.
		/// </summary>
		public bool DayValueRequired { get; set; }

		/// <summary>
		/// Признак необходимости запроса месячного значения.
		/// </summary>
		public bool MonthValueRequired { get; set; }

		/// <summary>
		/// Признак необходимости запроса текущего значения.
		/// </summary>
		public bool CurrentValueRequired { get; set; }

		/// <summary>
		/// Признак необходимости запроса значения интервального профиля ???.
		/// </summary>
		public bool IntervalValueRequired { get; set; }


		/// <summary>
		/// Признак необходимости опроса событий.
		/// </summary>
		public bool EventsRequired { get; set; }


		/// <summary>
		/// Время последнего чтения текущего значения.
		/// </summary>
		public DateTime? LastCurrentValueTimestamp { get; set; }

		/// <summary>
		/// Время последнего чтения часового значения.
		/// </summary>
		public DateTime? LastHourValueTimestamp { get; set; }

		/// <summary>
		/// Время последнего чтения суточного значения.
		/// </summary>
		public DateTime? LastDayValueTimestamp { get; set; }

		/// <summary>
		/// Время последнего чтения премесячного значения.
		/// </summary>
		public DateTime? LastMonthValueTimestamp { get; set; }

		/// <summary>
		/// Время последнего чтения иннтервального профиля.
		/// </summary>
		public DateTime? LastIntervalValueTimestamp { get; set; }

		/// <summary>
		/// Время последнего чтения/записи событий.
		/// </summary>
		public DateTime? LastEventsTimestamp { get; set; }


        /// <summary>
        /// Список произвольных свойств, относящихся к прибору учета.
        /// </summary>
        string _properties;
        /// <summary>
        /// Holds a JSON array of KeyValueCode items. PropertiesList and GetMeterState read from
        /// this text.
        /// </summary>
        public string Properties
        {
            get => _properties;
            set { _properties = value; }
        }

        /// <summary>
        /// Модель PropertiesList.
        /// </summary>
        [NotMapped]
        public List<KeyValueCode> PropertiesList
        {
            // Each read builds a new list from the JSON. Editing the returned list does not change
            // Properties; assign the list back to save it. A null Properties gives an empty list,
            // while text that is not valid JSON makes the getter throw.
            get => this.Properties == null
                ? new List<KeyValueCode>()
                :JsonSerializer.Deserialize<List<KeyValueCode>>(this.Properties);
            // Replaces the whole JSON text with the serialized list.
            set => this.Properties = JsonSerializer.Serialize(value);
        }


		/// <summary>
		/// Адрес.
		/// </summary>
		public long AddressId { get; set; }
		public Address Address { get; set; }

		
		/// <summary>
		/// Устройство сбора.
		/// </summary>
		public long DeviceId { get; set; }
		public Device Device { get; set; }

		/// <summary>
		/// Список учетных периодов.
		/// </summary>
		public List<MeterPeriod> MeterPeriods { get; set; }


		/// <summary>
		/// Описание (псевдоним) в формате: "<Model>/серия: <Series>/SN_<Number>/(модуль: <ModelType>)"
		/// </summary>
		[NotMapped]
		public string Description
		{
			get
			{
				return $"{(String.IsNullOrEmpty(Model) ? "*" : Model)}/серия: {(String.IsNullOrEmpty(Series) ? "*" : Series)}/SN_{(String.IsNullOrEmpty(Number) ? "*" : Number)}/(модуль: {(String.IsNullOrEmpty(ModelType) ? "*" : ModelType)})";
			}
		}


		public Meter()
		{
		}

        /// <summary>
        /// Для копирования.
        /// </summary>
		public Meter(Meter meter)
		{
			// Address, Device and ModelType are copied as references. The navigation objects are
			// shared with the source meter.
			Id                         = meter.Id;
			CreatedTimestamp           = meter.CreatedTimestamp;
			Number = meter.Number;
			Active = meter.Active;
			Model = meter.Model;
			MeterResourceType          = meter.MeterResourceType;
			NetworkAddress             = meter.NetworkAddress;
			Timeout                    = meter.Timeout;
			BaudRate                   = meter.BaudRate;
			StopBits                   = meter.StopBits;
			DataBits                   = meter.DataBits;
			Parity                     = meter.Parity;
			UtcOffset                  = meter.UtcOffset;
			HourValueRequired          = meter.HourValueRequired;
			DayValueRequired           = meter.DayValueRequired;
			MonthValueRequired         = meter.MonthValueRequired;
			CurrentValueRequired       = meter.CurrentValueRequired;
			IntervalValueRequired      = meter.IntervalValueRequired;
			EventsRequired             = meter.EventsRequired;
			LastEventsTimestamp        = meter.LastEventsTimestamp;
			Properties                 = meter.Properties;
			LastCurrentValueTimestamp  = meter.LastCurrentValueTimestamp;
			LastHourValueTimestamp     = meter.LastHourValueTimestamp;
			LastDayValueTimestamp      = meter.LastDayValueTimestamp;
			LastMonthValueTimestamp    = meter.LastMonthValueTimestamp;
			LastIntervalValueTimestamp = meter.LastIntervalValueTimestamp;
			AddressId                  = meter.AddressId;
			Address                    = meter.Address;
			DeviceId                   = meter.DeviceId;
			Device                     = meter.Device;
			ModelType                  = meter.ModelType;
			Series                     = meter.Series;
        }


        /// <summary>
        /// Формат для DateTime записи в Properties.
        /// </summary>
        public const string PropertyDateTimeFormat = "yyyy.MM.dd HH:mm:ss.FFF";

        /// <summary>
        /// Ключ в Properties для часа отчета.
        /// </summary>
		public const string CheckoutHourPropertyKey       = "CheckoutHour";

        /// <summary>
        /// Ключ в Properties для дня отчета.
        /// </summary>
		public const string CheckoutDayPropertyKey        = "CheckoutDay";

        /// <summary>
        /// Ключ в Properties для времени чтения текущего значения (в формате PropertyDateTimeFormat).
        /// </summary>
		public const string ReadCurrentDateTimeStampPropertyKey = "ReadCurrentDateTimeStamp";

        /// <summary>
        /// Ключ в Properties для прочитанной текущей даты (в формате PropertyDateTimeFormat).
        /// </summary>
		public const string ReadedCurrentDatePropertyKey  = "ReadedCurrentDate";

        /// <summary>
        /// Модель состояния прибора учета?
        /// </summary>
		public MeterStateHelper GetMeterState()
		{
			// Reading PropertiesList parses the JSON once for this call.
			var properties                         = this.PropertiesList;
			KeyValueCode checkoutHourPropertyKey   = null;
			KeyValueCode checkoutDayPropertyKey    = null;
			KeyValueCode readCurrentDatePropertyKey = null;
			KeyValueCode readedCurrentDatePropertyKey   = null;

			// If a key appears more than once, the last item with that key wins.
			foreach (var propertyItem in properties)
			{
				if (propertyItem.Key == CheckoutHourPropertyKey) checkoutHourPropertyKey = propertyItem;
				if (propertyItem.Key == CheckoutDayPropertyKey) checkoutDayPropertyKey = propertyItem;
				if (propertyItem.Key == ReadCurrentDateTimeStampPropertyKey) readCurrentDatePropertyKey = propertyItem;
				if (propertyItem.Key == ReadedCurrentDatePropertyKey) readedCurrentDatePropertyKey = propertyItem;
			}

			// A state is built only when all four keys are present; otherwise the default state is
			// returned. A value that does not match PropertyDateTimeFormat, or an hour or day that
			// is not an integer, throws instead of falling back.
			if (checkoutHourPropertyKey != null && checkoutDayPropertyKey != null && readCurrentDatePropertyKey != null && readedCurrentDatePropertyKey != null)
				return new MeterStateHelper(                  
					DateTime.ParseExact(readCurrentDatePropertyKey.Value, PropertyDateTimeFormat, CultureInfo.InvariantCulture),
					DateTime.ParseExact(readedCurrentDatePropertyKey.Value, PropertyDateTimeFormat, CultureInfo.InvariantCulture),
					int.Parse(checkoutHourPropertyKey.Value),
					int.Parse(checkoutDayPropertyKey.Value));
			// Used when any of the four keys is missing, including when Properties is null or
			// empty.
			return new MeterStateHelper();
		}
	}
}
