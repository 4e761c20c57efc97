/*
 * Describes an algorithm header as two strings and six short fields, with value equality over all
 * eight. GetHashCode mixes the same fields in the same order, so headers that compare equal also
 * hash equal. GetEmpty gives empty strings for both names and zero for each number.
 */
using System;

namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class AlgHeader : IEquatable<AlgHeader>
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public short Number { get; set; }
        public short MaxExecutionTime { get; set; }
        public short ParamsAmount { get; set; }
        public short Reserve1 { get; set; }
        public short Reserve2 { get; set; }
        public short Reserve3 { get; set; }

        public bool Equals(AlgHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Strings compare by content with ==, and a null name is not equal to an empty one, so
            // a GetEmpty header differs from one made with new AlgHeader().
            return Name == other.Name
                   && ShortName == other.ShortName
                   && Number == other.Number
                   && MaxExecutionTime == other.MaxExecutionTime
                   && ParamsAmount == other.ParamsAmount
                   && Reserve1 == other.Reserve1
                   && Reserve2 == other.Reserve2
                   && Reserve3 == other.Reserve3;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((AlgHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the Name hash, or 0 when Name is null. Each later step multiplies by
                // 397 and XORs in the next field, and unchecked lets the product wrap.
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Number.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxExecutionTime.GetHashCode();
                hashCode = (hashCode * 397) ^ ParamsAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ Reserve1.GetHashCode();
                hashCode = (hashCode * 397) ^ Reserve2.GetHashCode();
                hashCode = (hashCode * 397) ^ Reserve3.GetHashCode();
                return hashCode;
            }
        }

        public static AlgHeader GetEmpty() 
            => new AlgHeader()
            {
                Name = "",
                ShortName = ""
            };
    }
}
