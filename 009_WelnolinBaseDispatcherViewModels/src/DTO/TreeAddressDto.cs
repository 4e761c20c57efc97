/*
 * Presents an Address as a configuration-tree node, holding the entity together with a list of
 * child DTOs built from its meters. Assigning a new Meters list raises PropertyChanged so bound
 * views can refresh. Adding or removing items inside the list raises nothing.
 */
using Welnolin.Base.Dispatcher.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    /// <summary>
    /// дто для адреса с точки зрения элемента дерева конфигурации
    /// </summary>
    [Serializable]
    public class TreeAddressDto : INotifyPropertyChanged
    {
        private List<TreeMeterDto> _meters;

        public TreeAddressDto(Address address)
        {
            Address = address;
            // Wraps each meter once at construction, so later changes to address.Meters are not
            // reflected in this list.
            Meters = address.Meters.Select(m => new TreeMeterDto(m)).ToList();
        }

        public Address Address { get; set; }

        public List<TreeMeterDto> Meters
        {
            get => _meters;
            set
            {
                _meters = value;
                OnPropertyChanged("Meters");
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Marked non-serialized so subscribers are not serialized along with the node.
        /// </summary>
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
