/*
 * Describes a module header: two name strings, three short numbers, a three-element short array
 * and a 2 by 4 int table. Equals compares every field, the arrays by content rather than by
 * reference, and GetHashCode folds the same data. Two headers read separately with the same values
 * therefore compare and hash alike. The array setters store whatever array they are given, so only
 * the field initializers fix the 3 and 2 by 4 shapes.
 */
using System;
using System.Linq;


namespace Welnolin.Programs.Tbk.BDTbkDTO.Headers
{
    [Serializable]
    public class ModuleHeader : IEquatable<ModuleHeader>
    {
        /// <summary>
        /// Stays a zero-filled 2 by 4 table until it is replaced; Equals and GetHashCode read it in
        /// row-major order.
        /// </summary>
        private int[,] _tablesForParamsMemoryDistributionDimensions = new int[2, 4];
        private short[] _tablesForTasksUploadDimensions = new short[3];
        public short[] TablesForTasksUploadDimensions
        {
            get => _tablesForTasksUploadDimensions;
            set
            {
                _tablesForTasksUploadDimensions = value;
            }
        }
        public int[,] TablesForParamsMemoryDistributionDimensions
        {
            get => _tablesForParamsMemoryDistributionDimensions;
            set { _tablesForParamsMemoryDistributionDimensions = value; }
        }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public short FirstAgileParamNum { get; set; }
        public short Number { get; set; }
        public short AlgorithmsAmount { get; set; }

        public bool Equals(ModuleHeader other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The arrays compare by content, and SequenceEqual also fails when their lengths
            // differ.
            return _tablesForTasksUploadDimensions.SequenceEqual(other._tablesForTasksUploadDimensions)
                && Array2dEquals(_tablesForParamsMemoryDistributionDimensions, other._tablesForParamsMemoryDistributionDimensions)
                && Name == other.Name && ShortName == other.ShortName
                && FirstAgileParamNum == other.FirstAgileParamNum 
                && Number == other.Number
                && AlgorithmsAmount == other.AlgorithmsAmount;
        }

        /// <summary>
        /// Internal, so only this assembly can build an empty module header; both arrays keep their
        /// zero-filled initial values.
        /// </summary>
        internal static ModuleHeader GetEmpty()
        {
            return new ModuleHeader()
            {
                Name = string.Empty, ShortName = string.Empty, FirstAgileParamNum = 0, Number = 0, AlgorithmsAmount = 0
            };
        }

        /// <summary>
        /// Requires the same rank, the same length in each dimension, and then equal elements in
        /// row-major order. A 2 by 4 and a 4 by 2 table holding the same eight numbers fail at the
        /// length check, even though their flattened sequences could match.
        /// </summary>
        private bool Array2dEquals(int[,] arr, int[,] otherArr)
        {
            
            return arr.Rank == otherArr.Rank
                   && Enumerable.Range(0, arr.Rank).All(dimension => arr.GetLength(dimension) == otherArr.GetLength(dimension))
                   && arr.Cast<int>().SequenceEqual(otherArr.Cast<int>());
        }
        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ModuleHeader)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds array values from 17 as h*31+v; for {1,2,3} that gives 17*31+1=528, then
                // 528*31+2=16370, then 16370*31+3=507473. The 2D table is flattened by Cast<int>
                // and folded the same way.
                var hashCode = (_tablesForTasksUploadDimensions != null ? _tablesForTasksUploadDimensions.Aggregate(17, (h, v) => h * 31 + v) : 0);
                hashCode = (hashCode * 397) ^ (_tablesForParamsMemoryDistributionDimensions != null ? _tablesForParamsMemoryDistributionDimensions.Cast<int>().Aggregate(17, (h, v) => h * 31 + v) : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ShortName != null ? ShortName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FirstAgileParamNum.GetHashCode();
                hashCode = (hashCode * 397) ^ Number.GetHashCode();
                hashCode = (hashCode * 397) ^ AlgorithmsAmount.GetHashCode();
                return hashCode;
            }
        }
    }
}
