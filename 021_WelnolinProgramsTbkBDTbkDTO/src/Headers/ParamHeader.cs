/*
 * Describes one parameter header: two short identifiers, two strings, six byte fields and a
 * ushort. Equals compares all eleven properties and GetHashCode mixes the same eleven, so equal
 * headers hash equal. Parameter.Equals relies entirely on this comparison.
 */
using System;

namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class ParamHeader : IEquatable<ParamHeader>
    {
        public short ParamId { get; set; }
        public short AlgNumber { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public byte ParamLen { get; set; }
        public byte DataFormat { get; set; }
        public byte Attrs { get; set; }
        public byte ConstParam { get; set; }
        public byte IsArray { get; set; }
        public byte PositionInMemory { get; set; }
        public ushort ArrayDimensions { get; set; }

        public bool Equals(ParamHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Strings compare by content, so two headers loaded separately with the same text are
            // equal; the && chain stops at the first field that differs.
            return ParamId == other.ParamId
                && AlgNumber == other.AlgNumber
                && ShortName == other.ShortName
                && Name == other.Name
                && ParamLen == other.ParamLen
                && DataFormat == other.DataFormat
                && Attrs == other.Attrs
                && ConstParam == other.ConstParam
                && IsArray == other.IsArray
                && ArrayDimensions == other.ArrayDimensions
                && PositionInMemory == other.PositionInMemory;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ParamHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the ParamId hash and, for each later field, multiplies by 397 and
                // XORs in that field's hash, wrapping on overflow under unchecked. Null strings
                // add 0.
                var hashCode = ParamId.GetHashCode();
                hashCode = (hashCode * 397) ^ AlgNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ParamLen.GetHashCode();
                hashCode = (hashCode * 397) ^ DataFormat.GetHashCode();
                hashCode = (hashCode * 397) ^ Attrs.GetHashCode();
                hashCode = (hashCode * 397) ^ ConstParam.GetHashCode();
                hashCode = (hashCode * 397) ^ IsArray.GetHashCode();
                hashCode = (hashCode * 397) ^ ArrayDimensions.GetHashCode();
                hashCode = (hashCode * 397) ^ PositionInMemory.GetHashCode();
                return hashCode;
            }
        }
    }
}
