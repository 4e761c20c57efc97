/*
 * Describes a task parameter header: a short array that starts with two elements, plus names,
 * identifiers and service fields. Equals compares the array element by element and every other
 * property by value, and GetHashCode folds the same data. Headers with equal content therefore
 * compare and hash alike regardless of which array instance they hold. TaskParam hands both
 * equality and hashing to this type.
 */
using System;
using System.Linq;


namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class TaskParamHeader : IEquatable<TaskParamHeader>
    {
        /// <summary>
        /// Holds two zero entries until it is replaced; the setter stores the caller's array as
        /// given, so the caller decides its length.
        /// </summary>
        private short[] paramNumPlacementOrValueOfConstant = new short[2];

        public short TaskIdWithinModule { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public short ParamAccess { get; set; }
        public short ParamIdWithinAlg { get; set; }
        public int Service1 { get; set; }
        public int Service2 { get; set; }
        public byte Service3 { get; set; }

        public short[] ParamNumPlacementOrValueOfConstant
        {
            get => paramNumPlacementOrValueOfConstant;
            set { paramNumPlacementOrValueOfConstant = value; }
        }

        public bool Equals(TaskParamHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // SequenceEqual compares contents and also fails when the lengths differ, e.g. {5,0}
            // against {5,0,0}.
            return paramNumPlacementOrValueOfConstant.SequenceEqual(other.paramNumPlacementOrValueOfConstant)
                   && TaskIdWithinModule == other.TaskIdWithinModule
                   && Name == other.Name
                   && ShortName == other.ShortName
                   && ParamAccess == other.ParamAccess
                   && ParamIdWithinAlg == other.ParamIdWithinAlg
                   && Service1 == other.Service1
                   && Service2 == other.Service2
                   && Service3 == other.Service3;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TaskParamHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Array values fold from 17 as h*31+v: {5,0} gives 17*31+5=532, then
                // 532*31+0=16492.
                var hashCode = (paramNumPlacementOrValueOfConstant != null ? paramNumPlacementOrValueOfConstant.Aggregate(17, (h, v) => h * 31 + v) : 0);
                hashCode = (hashCode * 397) ^ TaskIdWithinModule.GetHashCode();
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ParamAccess.GetHashCode();
                hashCode = (hashCode * 397) ^ ParamIdWithinAlg.GetHashCode();
                // The int casts leave the values unchanged, and an int's hash is its own value.
                hashCode = (hashCode * 397) ^ (int)Service1;
                hashCode = (hashCode * 397) ^ (int)Service2;
                hashCode = (hashCode * 397) ^ Service3.GetHashCode();
                return hashCode;
            }
        }
    }
}
