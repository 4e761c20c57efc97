/*
 * Wraps an Address entity for display and comparison. FullName builds a label from the entity.
 * Equality is decided by the address's location and description fields, not by object identity or
 * Id. GetEmpty gives a wrapper around a newly constructed entity.
 */
using Welnolin.Base.Dispatcher.Entities;
using System;
using System.ComponentModel;

namespace Welnolin.Base.Dispatcher.ViewModels.DTO
{
    [Serializable]
    public class AddressDto : IEquatable<AddressDto>, INotifyPropertyChanged
    {
        public Address Address { get; set; }

        public AddressDto(Address address)
        {
            Address = address;
        }

        /// <summary>
        /// An Id of 0 selects the placeholder label for creating an address. Any other Id gives the
        /// entity's name followed by its id, e.g. Id 5 yields "&lt;FullName&gt;(id 5)".
        /// </summary>
        public string FullName => Address.Id == 0
            ? "Создать новый адрес"
            : $"{Address.FullName}(id {Address.Id})";

        public static string GetEmptyName => "Новый адрес";

        public bool Equals(AddressDto other)
        {
            var a = other.Address;
            // Id is not compared, so a saved address and an unsaved one with the same eight fields
            // count as equal.
            return Address.City == a.City &&
                   Address.Street == a.Street &&
                   Address.Number == a.Number &&
                   Address.Housing == a.Housing &&
                   Address.Flat == a.Flat &&
                   Address.Description == a.Description &&
                   Address.Floor == a.Floor &&
                   Address.Porch == a.Porch;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// The backing delegate is excluded from serialization, so event subscribers are not
        /// serialized along with the DTO.
        /// </summary>
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring an exact type match means a subclass instance never equals a base
            // instance, even with identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((AddressDto)obj);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public static AddressDto GetEmpty()
        {
            return new AddressDto(new Address());
        }

        #endregion
    }
}
