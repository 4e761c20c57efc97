using System;
using Welnolin.Base.Dispatcher.Entities.Base;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Common.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welnolin.Base.Dispatcher.Entities
{
	/// <summary>
	/// Учетный период.
	/// </summary>
	[Serializable]
    public class MeterPeriod : BaseEntity
	{
		/// <summary>
		/// Конструктор с параментрами.
		/// </summary>
		public MeterPeriod(Meter meter, DateTime periodStart, Enums.MeterPeriodType periodType)
		{
			// The meter must not be null; both the id and the navigation object are taken from it.
			MeterId = meter.Id;
			Meter = meter;
			PeriodStart = periodStart;
			PeriodType = periodType;
		}

		/// <summary>
		/// Конструктор пустой.
		/// </summary>
		public MeterPeriod()
		{
		}

		/// <summary>
		/// Идентификатор прибора учета.
		/// </summary>
		public long MeterId { get; set; }

		/// <summary>
		/// Прибор учета.
		/// </summary>
		public Meter Meter { get; set; }


		/// <summary>
		/// Начало учетного периода.
		/// </summary>
		public DateTime PeriodStart { get; set; }


		/// <summary>
		/// Строковое представление типа.
		/// </summary>
		[Column("PeriodType")]
		public string PeriodTypeString
		{
			// This string is what gets stored in the "PeriodType" column; the enum itself is not
			// mapped.
			get => this.PeriodType.ToString();
			// The private setter lets the mapper restore PeriodType from the stored text. Text
			// that is not a MeterPeriodType name goes through ParseEnum.
			private set => this.PeriodType = EnumExtensions.ParseEnum<MeterPeriodType>(value);
		}
		/// <summary>
		/// Тип периода.
		/// </summary>
		[NotMapped]
		public Enums.MeterPeriodType PeriodType { get; set; }
	}
}
