/*
 * Describes a task queue header: names, three module numbers, a task count, two reserve shorts and
 * two int arrays that each start with seven zero entries. Equals compares the arrays by content
 * and every other field by value, and GetHashCode folds the same fields, so equal headers hash
 * equal. GetEmpty fills in empty names and leaves the numbers and arrays at zero. TaskQueue uses
 * this type for its own equality and hashing.
 */
using System;
using System.Linq;

namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class TaskQueueHeader : IEquatable<TaskQueueHeader>
    {

        /// <summary>
        /// Both arrays start with length 7, but the property setters accept any length, and Equals
        /// treats a different length as a mismatch.
        /// </summary>
        private int[] _maxSpaceSize = new int[7];
        private int[] _uploadTablesAndMemoryTypesFreeSpace = new int[7];

        public string Name { get; set; }
        public string ShortName { get; set; }

        public short FactoryModuleNum { get; set; }
        public short NetModuleNum { get; set; }
        public short ModuleNum { get; set; }

        public int[] UploadTablesAndMemoryTypesFreeSpace { get => _uploadTablesAndMemoryTypesFreeSpace; set => _uploadTablesAndMemoryTypesFreeSpace = value; }
        public int[] MaxSpaceSize { get => _maxSpaceSize; set => _maxSpaceSize = value; }

        public short TasksAmount { get; set; }
        public short Reserve1 { get; set; }
        public short Reserve2 { get; set; }

        public bool Equals(TaskQueueHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The arrays are checked first, element by element, and a single differing entry ends
            // the comparison.
            return _maxSpaceSize.SequenceEqual(other._maxSpaceSize)
                   && _uploadTablesAndMemoryTypesFreeSpace.SequenceEqual(other._uploadTablesAndMemoryTypesFreeSpace)
                   && Name == other.Name
                   && ShortName == other.ShortName
                   && FactoryModuleNum == other.FactoryModuleNum
                   && NetModuleNum == other.NetModuleNum
                   && ModuleNum == other.ModuleNum
                   && TasksAmount == other.TasksAmount
                   && Reserve1 == other.Reserve1
                   && Reserve2 == other.Reserve2;
        }

        /// <summary>
        /// Only the names are set; both arrays come from the field initializers, so a fresh empty
        /// header holds fourteen zero entries.
        /// </summary>
        public static TaskQueueHeader GetEmpty() {

            return new TaskQueueHeader()
            {
                Name = string.Empty,
                ShortName = string.Empty
            };
        }
        
        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TaskQueueHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each array folds from 17 as h*31+v, so a seven-zero array gives 17*31^7 wrapped
                // into an int. The folded arrays then join the other fields through
                // multiply-by-397 and XOR.
                var hashCode = (_maxSpaceSize != null ? _maxSpaceSize.Aggregate(17, (h, v) => h * 31 + v) : 0);
                hashCode = (hashCode * 397) ^ (_uploadTablesAndMemoryTypesFreeSpace != null ? _uploadTablesAndMemoryTypesFreeSpace.Aggregate(17, (h, v) => h * 31 + v) : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FactoryModuleNum.GetHashCode();
                hashCode = (hashCode * 397) ^ NetModuleNum.GetHashCode();
                hashCode = (hashCode * 397) ^ ModuleNum.GetHashCode();
                hashCode = (hashCode * 397) ^ TasksAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ Reserve1.GetHashCode();
                hashCode = (hashCode * 397) ^ Reserve2.GetHashCode();
                return hashCode;
            }
        }
    }
}
