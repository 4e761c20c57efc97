using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities.Base;

namespace Welnolin.Base.Dispatcher.Entities
{
    /// <summary>
    /// Устройство сбора
    /// </summary>
	[Serializable]
    public class Device : BaseEntity
	{
		/// <summary>
		/// Для создания копии
		/// </summary>
		public Device(Device device)
		{
			// The new device shares Address and the Meters list with the source object, so changes
			// to them show through both devices.
			Id                         = device.Id;
			CreatedTimestamp           = device.CreatedTimestamp;
			Description                = device.Description;
			DataTransferDeviceModelType = device.DataTransferDeviceModelType;
			SimNumber1                 = device.SimNumber1;
			TcpIpaddress               = device.TcpIpaddress;
			TcpPort                    = device.TcpPort;
			BaudRate                   = device.BaudRate;
			StopBits                   = device.StopBits;
			DataBits                   = device.DataBits;
			Parity                     = device.Parity;
			SerialPortName             = device.SerialPortName;
			LastConnectionTimestamp    = device.LastConnectionTimestamp;
			LastConnectionStatus       = device.LastConnectionStatus;
			Comment                    = device.Comment;
			AddressId                  = device.AddressId;
            Address                    = device.Address;
            isDisabled = device.isDisabled;
            Meters                     = device.Meters;
			SerialNumber               = device.SerialNumber;
			ModuleType                 = device.ModuleType;
		}

		public Device()
		{
		}

		/// <summary>
		/// Описание
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Тип устройства передачи данных
		/// </summary>
		public int DataTransferDeviceModelType { get; set; }

		/// <summary>
		/// Номер SIM карты
		/// </summary>
		public string SimNumber1 { get; set; }

        /// <summary>
        /// IP адрес DTD
        /// </summary>
        public string TcpIpaddress { get; set; }

		/// <summary>
		/// Номер TCP/IP порта DTD
		/// </summary>
		public int TcpPort { get; set; }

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
		/// Имя последовательного порта
		/// </summary>
		public string SerialPortName { get; set; }

		/// <summary>
		/// Время последнего подключения
		/// </summary>
		public DateTime? LastConnectionTimestamp { get; set; }

		/// <summary>
		/// Статус последнего подклчения
		/// </summary>
		public string LastConnectionStatus { get; set; }

        /// <summary>
        /// Комментарий.
        /// </summary>
        public string Comment { get; set; }

		/// <summary>
		/// Идентификатор адреса
		/// </summary>
		public long? AddressId { get; set; }
        
		/// <summary>
		/// Адрес
		/// </summary>
		public Address Address { get; set; }

		/// <summary>
		/// Деактивирован.
		/// </summary>
		public bool isDisabled { get; set; }

		/// <summary>
		/// Список приборов учета
		/// </summary>
		public List<Meter> Meters { get; set; }

        /// <summary>
        /// Серийный номер устройства.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Модель устройства.
        /// </summary>
        public string ModuleType { get; set; }

		/// <summary>
		/// Template for a new device: 9600 baud, 8 data bits, no parity ("N"), 1 stop bit.
		/// Everything else keeps its type default: null strings, zero port and no address.
		/// </summary>
		public static Device GetEmpty()
		{
			return new Device() 
			{ 
				Parity = "N",
				DataBits = 8,
				StopBits = 1,
				BaudRate = 9600
			};
		}
	}
}
