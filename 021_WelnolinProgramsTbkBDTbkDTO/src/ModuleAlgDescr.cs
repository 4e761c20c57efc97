/*
 * Holds three short numbers that tie an algorithm to a module. Equality and hashing use all three
 * by value, and the copy constructor makes an independent instance because every field is a value
 * type.
 */
using System;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class ModuleAlgDescr : IEquatable<ModuleAlgDescr>
    {
        public ModuleAlgDescr()
        {

        }

        public ModuleAlgDescr(ModuleAlgDescr m)
        {
            ModuleNumber = m.ModuleNumber;
            Id = m.Id;
            AlgInternalNumberInModule = m.AlgInternalNumberInModule;
        }

        public short ModuleNumber { get; set; }
        public short Id { get; set; }
        public short AlgInternalNumberInModule { get; set; }

        public bool Equals(ModuleAlgDescr other)
        {
            // The class defines no == operator, so this is a plain reference null check.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return this.ModuleNumber == other.ModuleNumber
                   && this.Id == other.Id
                   && this.AlgInternalNumberInModule == other.AlgInternalNumberInModule;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ModuleAlgDescr)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the ModuleNumber hash, then mixes in Id and
                // AlgInternalNumberInModule by multiplying by 397 and XORing, wrapping under
                // unchecked.
                var hashCode = ModuleNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ Id.GetHashCode();
                hashCode = (hashCode * 397) ^ AlgInternalNumberInModule.GetHashCode();
                return hashCode;
            }
        }
    }
}
