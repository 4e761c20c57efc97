/*
 * Wraps a Meter for editing and keeps a separate observable copy of its properties, so a bound
 * view can edit them before they are written back. The constructor copies the meter's list, so
 * adding or removing entries in PropertiesList leaves Meter.PropertiesList unchanged until
 * ConvertPropertiesBack merges the edits back by Key. FillPropertyList rebuilds the editable list
 * from a set of allowed properties, taking values from the meter where the Code matches. Equality
 * compares many Meter fields plus the editable list in order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Utils;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    [Serializable]
    public class MeterDto : IEquatable<MeterDto>, INotifyPropertyChanged
    {
        public MeterDto(Meter m)
        {
            // A null list on the meter becomes an empty editable collection, so PropertiesList is
            // never null after construction.
            Meter = m;
            if (Meter.PropertiesList == null)
                PropertiesList = new ObservableCollection<KeyValueCode>();
            else
                PropertiesList = new ObservableCollection<KeyValueCode>(Meter.PropertiesList);
        }

        public Meter Meter { get; set; }

        private ObservableCollection<KeyValueCode> _propertiesDictionary;

        public ObservableCollection<KeyValueCode> PropertiesList
        {
            get { return _propertiesDictionary; }
            set
            {
                _propertiesDictionary = value;
                // The setter always raises PropertyChanged, even if the same collection is
                // assigned again.
                OnPropertyChanged("PropertiesList");
            }
        }

        /// <summary>
        /// Uses non-short-circuit &amp; so every comparison is evaluated. other is dereferenced
        /// directly, so it must not be null. SequenceEqual is order-sensitive and uses
        /// KeyValueCode's own equality, so the same properties in a different order compare
        /// unequal.
        /// </summary>
        public bool Equals(MeterDto other) => 
            (Meter.Number == other.Meter.Number) &
            (Meter.Model == other.Meter.Model) &
            (Meter.MeterResourceType == other.Meter.MeterResourceType) &
            (Meter.Active == other.Meter.Active) &
            (Meter.NetworkAddress == other.Meter.NetworkAddress) &
            (Meter.Parity == other.Meter.Parity) &
            (Meter.UtcOffset == other.Meter.UtcOffset) &
            (Meter.Timeout == other.Meter.Timeout) &
            (Meter.BaudRate == other.Meter.BaudRate) &
            (Meter.DataBits == other.Meter.DataBits) &
            (Meter.StopBits == other.Meter.StopBits) &
            (Meter.HourValueRequired == other.Meter.HourValueRequired) &
            (Meter.DayValueRequired == other.Meter.DayValueRequired) &
            (Meter.MonthValueRequired == other.Meter.MonthValueRequired) &
            (Meter.Series == other.Meter.Series) &
            (Meter.CurrentValueRequired == other.Meter.CurrentValueRequired) &
            (Meter.IntervalValueRequired == other.Meter.IntervalValueRequired) &
            (Meter.AddressId == other.Meter.AddressId) &
            (Meter.DeviceId == other.Meter.DeviceId) &
            (Meter.LastCurrentValueTimestamp == other.Meter.LastCurrentValueTimestamp) &
            (Meter.LastHourValueTimestamp == other.Meter.LastHourValueTimestamp) &
            (Meter.LastDayValueTimestamp == other.Meter.LastDayValueTimestamp) &
            (Meter.LastMonthValueTimestamp == other.Meter.LastMonthValueTimestamp) &
            (Meter.LastIntervalValueTimestamp == other.Meter.LastIntervalValueTimestamp) &
            (PropertiesList.SequenceEqual(other.PropertiesList));
        
        /// <summary>
        /// Keeps event subscribers out of the serialized data of this [Serializable] class.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match is required, so an instance of a derived type never equals a base
            // MeterDto.
            if (obj.GetType() != this.GetType()) return false;

            return Equals((MeterDto) obj);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public static MeterDto GetEmpty() => new MeterDto(Meter.GetEmpty());

        //замена измененных и добавление новых свойств
        public void ConvertPropertiesBack()
        {
            // Works on a copy, so Meter's list is replaced only at the end. A null list on the
            // meter starts the merge empty.
            var oldList = Meter.PropertiesList?.ToList() ?? new List<KeyValueCode>();
            foreach (var prop in PropertiesList)
            {
                // Matching is by Key, whereas FillPropertyList matches by Code. With duplicate
                // keys only the last one is replaced: old [A=1, B=2, A=3] merged with edited A=5
                // gives [A=1, B=2, A=5].
                var p = oldList.FindLastIndex(p1 => p1.Key == prop.Key);
                if (p != -1)
                {
                    oldList[p] = prop;
                }
                else
                {
                    // Keys the meter did not have are appended in the order of the edited list.
                    oldList.Add(prop);
                }
            }

            // Meter properties that are absent from the editable list survive the merge, because
            // the merge starts from the old list.
            Meter.PropertiesList = oldList;
        }

        public void FillPropertyList(List<KeyValueCode> allowedMeterProperties)
        {
            // The result holds exactly one entry per allowed property, in the allowed order. Meter
            // properties outside the allowed list are left out here but stay on Meter.
            PropertiesList.Clear();
            foreach (var prop in allowedMeterProperties)
            {
                var foundProp =
                    Meter.PropertiesList?.FirstOrDefault(p => p.Code == prop.Code);
                if (foundProp != null)
                {
                    // Key and Code come from the allowed template and the value from the meter, so
                    // a renamed Key still picks up the stored value through its Code.
                    PropertiesList.Add(new KeyValueCode(prop.Key, foundProp.Value, prop.Code));
                }
                else
                {
                    // A property the meter lacks gets a new KeyValueCode built from the allowed
                    // template itself.
                    PropertiesList.Add(new KeyValueCode(prop));
                }
            }
        }
    }
}
