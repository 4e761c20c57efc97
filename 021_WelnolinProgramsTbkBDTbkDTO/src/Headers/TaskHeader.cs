/*
 * Describes a task header: two strings and nine numeric fields of byte, short and int sizes.
 * Equals compares all eleven by value and GetHashCode mixes the same eleven, so equal headers hash
 * equal. Task.Equals and Task.GetHashCode both depend on it.
 */
using System;

namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class TaskHeader : IEquatable<TaskHeader>
    {
        public string TaskName { get; set; }
        public string ShortName { get; set; }
        public short TaskNum { get; set; }
        public short AlgNum { get; set; }
        public short TaskAccess { get; set; }
        public byte TaskType { get; set; }
        public short TaskParamsAmount { get; set; }
        public byte Service1 { get; set; }
        public short Service2 { get; set; }
        public int Service3 { get; set; }
        public short Service4 { get; set; }

        public bool Equals(TaskHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Names compare by content, and a null name does not equal an empty one; the chain
            // stops at the first field that differs.
            return TaskName == other.TaskName
                   && ShortName == other.ShortName
                   && TaskNum == other.TaskNum
                   && AlgNum == other.AlgNum
                   && TaskAccess == other.TaskAccess
                   && TaskType == other.TaskType
                   && TaskParamsAmount == other.TaskParamsAmount
                   && Service1 == other.Service1
                   && Service2 == other.Service2
                   && Service3 == other.Service3
                   && Service4 == other.Service4;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TaskHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds with the TaskName hash, or 0 when TaskName is null, then multiplies by 397
                // and XORs in each field in turn; unchecked lets the product wrap.
                var hashCode = (TaskName != null ? TaskName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TaskNum.GetHashCode();
                hashCode = (hashCode * 397) ^ AlgNum.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskAccess.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskType.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskParamsAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ Service1.GetHashCode();
                hashCode = (hashCode * 397) ^ Service2.GetHashCode();
                // Service3 is an int, and an int's hash is its own value, so XORing it in directly
                // gives the same result as calling GetHashCode.
                hashCode = (hashCode * 397) ^ Service3;
                hashCode = (hashCode * 397) ^ Service4.GetHashCode();
                return hashCode;
            }
        }
    }
}
