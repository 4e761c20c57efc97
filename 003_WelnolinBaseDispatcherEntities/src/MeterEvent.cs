/*
 * Stores an event read from a meter, tied to it by MeterId. Extra key/value data is kept as a JSON
 * string in Properties, which PropertiesList turns into a list on each read and back into JSON on
 * each write. The members marked NotMapped are left out of database mapping and only format
 * ReadTimestamp, IsWinter and Message for display.
 */
using System;
using System.Text.Json;
using Welnolin.Base.Dispatcher.Entities.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities.Utils;

namespace Welnolin.Base.Dispatcher.Entities
{
    /// <summary>
    /// Событие (???)
    /// </summary>
    [Serializable]
    public class MeterEvent : BaseEntity
    {
        /// <summary>
        /// Прибор учета.
        /// </summary>
        public long MeterId { get; set; }
        public Meter Meter { get; set; }

        /// <summary>
        /// Время события?
        /// </summary>
        public DateTime ReadTimestamp { get; set; }


        /// <summary>
        /// Сообщение.
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// Подробное описание.
        /// </summary>
        public string DetailsDescription { get; set; }

        /// <summary>
        /// Starts as true, so IsWinterMessage gives "Зима" until this is set to false.
        /// </summary>
        public bool IsWinter { get; set; } = true;

        public string IsWinterMessage    => IsWinter ? "Зима" : "Лето";

        /// <summary>
        /// Произвольные свойства события: список KeyValueCode в формате Json.
        /// </summary>
        string _properties;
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
            // Each read builds a new list from the JSON, so editing its items leaves Properties
            // unchanged; assign the list back to store the edits. A null Properties gives an empty
            // list.
            get => this.Properties == null
                ? new List<KeyValueCode>()
                : JsonSerializer.Deserialize<List<KeyValueCode>>(this.Properties);
            set => this.Properties = JsonSerializer.Serialize(value);
        }

        [NotMapped]
        public string ReadTimestampFormat
        {
            get
            {
                var _ = this.ReadTimestamp;
                // The ':' in the pattern is replaced by the current culture's time separator,
                // while '.' stays as written.
                return this.ReadTimestamp.ToString("yyyy.MM.dd HH:mm:ss");
            }
        }

        [NotMapped]
        public string DateFormat
        {
            get
            {
                var _ = this.ReadTimestamp;
                return this.ReadTimestamp.ToString("yyyy.MM.dd");
            }
        }

        [NotMapped]
        public string TimeFormat
        {
            get
            {
                var _ = this.ReadTimestamp;
                return this.ReadTimestamp.ToString("HH:mm:ss");
            }
        }
        /// <summary>
        /// Splits the message at each comma-space, so "a, b" becomes two lines "a" and "b"; a null
        /// Message throws.
        /// </summary>
        [NotMapped]
        public string MessageMultiline    => this.Message.Replace(", ", Environment.NewLine);
    }
}
