using Welnolin.Base.Dispatcher.Entities.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welnolin.Base.Dispatcher.Entities
{
	/// <summary>
	/// Адрес
	/// </summary>
	[System.Serializable]
	public class Address : BaseEntity
	{
		/// <summary>
		/// Для копии
		/// </summary>
		public Address(Address address)
		{
			// Copies share the same Meters and Devices list instances with the source, so adding
			// to or removing from one address's list also changes the other's.
			Id                  = address.Id;
			CreatedTimestamp    = address.CreatedTimestamp;
			
			City        = address.City;
			Street      = address.Street;
			Number      = address.Number;
			Housing     = address.Housing;
			Flat        = address.Flat;
            Description = address.Description;
			Floor       = address.Floor;
			Porch       = address.Porch;
			Index       = address.Index;
			
			Meters = address.Meters;
            Devices = address.Devices;
        }

		public Address()
		{
		}

		/// <summary>
		/// Город
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Улица
		/// </summary>
		public string Street { get; set; }

		/// <summary>
		/// Дом
		/// </summary>
		public string Number { get; set; }

		/// <summary>
		/// Корпус
		/// </summary>
		public string Housing { get; set; }

		/// <summary>
		/// Квартира
		/// </summary>
		public string Flat { get; set; }

		/// <summary>
		/// Описание
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Этаж
		/// </summary>
		public int Floor { get; set; }

		/// <summary>
		/// Подъезд
		/// </summary>
		public int Porch { get; set; }

		/// <summary>
		/// Почтовый индекс (первый входящий в адрес, остальные приводятся к нему на основании адреса)
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Список контроллеров
		/// </summary>
		public List<Meter> Meters { get; set; }

		/// <summary>
		/// Список мобильных терминалов
		/// </summary>
		public List<Device> Devices { get; set; }

		/// <summary>
		/// Полный адрес
		/// </summary>
		[NotMapped]
		public virtual string FullName
		{
			// Each non-empty part is followed by one space, so the text always ends with a space
			// when any part is set. For example, City "A", Street "B" and Flat "5" give "A B кв5
			// ".
			get
			{
				return (string.IsNullOrEmpty(City)     ? "" : City + " " )
				     + (string.IsNullOrEmpty(Street)   ? "" : Street + " ")
				     + (string.IsNullOrEmpty(Number)   ? "" : Number + " ")
				     + (string.IsNullOrEmpty(Housing)  ? "" : Housing + " ")
				     + (string.IsNullOrEmpty(Flat)     ? "" : "кв" + Flat + " ");
			}
		}
	}
}
