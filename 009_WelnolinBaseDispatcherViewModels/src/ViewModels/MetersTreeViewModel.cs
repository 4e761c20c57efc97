using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.ViewModels.DTO;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// The tree of addresses and their meters. Ticked meters are the ones polled; the highlighted
    /// node is SelectedObject. The order of the addresses is kept in Address.Index.
    /// </summary>
    public class MetersTreeViewModel : INotifyPropertyChanged
    {
        private readonly IAddressRepository _addressRepository;
        private readonly IMeterRepository _meterRepository;
        private ObservableCollection<TreeAddressDto> _addresses = new ObservableCollection<TreeAddressDto>();
        private object _selectedObject;

        /// <summary>
        /// metersTreeView is the TreeView that shows Addresses; its highlighted node becomes
        /// SelectedObject. It is taken as object so that the model also works without a window.
        /// </summary>
        public MetersTreeViewModel(IAddressRepository addressRepository, IMeterRepository meterRepository, object metersTreeView)
        {
            _addressRepository = addressRepository;
            _meterRepository = meterRepository;
            if (metersTreeView != null)
            {
                FollowSelection(metersTreeView);
            }
            UpdateTree();
        }

        public event Action<TreeMeterDto> NotifyMeterSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<TreeAddressDto> Addresses
        {
            get => _addresses;
            private set
            {
                _addresses = value;
                OnPropertyChanged(nameof(Addresses));
            }
        }

        /// <summary>
        /// The highlighted TreeAddressDto or TreeMeterDto; a meter is also announced through
        /// NotifyMeterSelected.
        /// </summary>
        public object SelectedObject
        {
            get => _selectedObject;
            set
            {
                _selectedObject = value;
                OnPropertyChanged(nameof(SelectedObject));
                if (value is TreeMeterDto treeMeter)
                {
                    NotifyMeterSelected?.Invoke(treeMeter);
                }
            }
        }

        private void FollowSelection(object metersTreeView)
        {
            ((TreeView)metersTreeView).SelectedItemChanged += (s, e) => SelectedObject = e.NewValue;
        }

        /// <summary>
        /// Reloads addresses, meters and devices; ticks survive the reload.
        /// </summary>
        public void UpdateTree()
        {
            var checkedIds = GetSelectedMeters().Select(m => m.Id).ToList();
            var addresses = _addressRepository.FindAllWithMeters()
                .OrderBy(a => a.Index).ThenBy(a => a.Id)
                .Select(a => new TreeAddressDto(a)).ToList();
            foreach (var treeMeter in addresses.SelectMany(a => a.Meters))
            {
                treeMeter.IsChecked = checkedIds.Contains(treeMeter.Meter.Id);
            }
            Addresses = new ObservableCollection<TreeAddressDto>(addresses);
        }

        /// <summary>
        /// The polling dates of an address's meters are refreshed when its node opens.
        /// </summary>
        public void OnExpanded(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as FrameworkElement)?.DataContext is TreeAddressDto treeAddress)
            {
                treeAddress.Meters.ForEach(m => m.UpdatePollingInfo());
            }
        }

        public List<Meter> GetSelectedMeters()
        {
            return Addresses.SelectMany(a => a.Meters).Where(m => m.IsChecked).Select(m => m.Meter).ToList();
        }

        public void UpdateElement(TreeMeterDto treeMeter)
        {
            UpdateMetersData(new List<Meter> { treeMeter.Meter });
        }

        /// <summary>
        /// Rereads the given meters (their last-read timestamps change with polling) and
        /// refreshes their nodes.
        /// </summary>
        public void UpdateMetersData(List<Meter> meters)
        {
            foreach (var meter in meters)
            {
                var stored = _meterRepository.FindById(meter.Id);
                if (stored == null) continue;
                foreach (var treeMeter in Addresses.SelectMany(a => a.Meters).Where(m => m.Meter.Id == meter.Id))
                {
                    stored.Device = treeMeter.Meter.Device;
                    stored.Address = treeMeter.Meter.Address;
                    treeMeter.Meter = stored;
                    treeMeter.UpdatePollingInfo();
                }
            }
        }

        public void OnMoveUp(object sender, EventArgs e)
        {
            MoveSelectedAddress(-1);
        }

        public void OnMoveDown(object sender, EventArgs e)
        {
            MoveSelectedAddress(1);
        }

        private void MoveSelectedAddress(int step)
        {
            if (!(SelectedObject is TreeAddressDto treeAddress)) return;
            var index = Addresses.IndexOf(treeAddress);
            if (index < 0 || index + step < 0 || index + step >= Addresses.Count) return;
            Addresses.Move(index, index + step);
        }

        /// <summary>
        /// Stores each address's place in the tree as its Index.
        /// </summary>
        public void SaveAddressesOrder()
        {
            for (var i = 0; i < Addresses.Count; i++)
            {
                Addresses[i].Address.Index = i;
            }
            _addressRepository.SaveAll(Addresses.Select(a => a.Address).ToList());
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
