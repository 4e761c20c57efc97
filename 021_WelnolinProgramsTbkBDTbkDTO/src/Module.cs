/*
 * Represents a module as a header, an ordered list of algorithms and an ordered list of algorithm
 * descriptions. Equality requires both lists to match position by position and the headers to
 * match. GetHashCode folds the same three parts, so the order inside each list affects both
 * results. GetEmpty builds a module with an empty header and two new empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class Module : IEquatable<Module>
    {
        /// <summary>
        /// Both lists start empty rather than null, until a setter replaces them.
        /// </summary>
        private List<ModuleAlgDescr> _algDescription = new List<ModuleAlgDescr>();
        private List<Algorithm> _algorithms = new List<Algorithm>();

        public List<Algorithm> Algorithms
        {
            get => _algorithms;
            set
            {
                _algorithms = value;
            }
        }

        public List<ModuleAlgDescr> AlgDescription
        {
            get => _algDescription;
            set
            {
                _algDescription = value;
            }
        }

        public ModuleHeader Header { get; set; }

        public bool Equals(Module other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return ObjListEquals(_algorithms, other._algorithms)
                && ObjListEquals(_algDescription, other._algDescription)
                && Header.Equals(other.Header);
        }

        public static Module GetEmpty()
        {
            return new Module()
            {
                Header = ModuleHeader.GetEmpty()
                , Algorithms = new List<Algorithm>()
                , AlgDescription = new List<ModuleAlgDescr>(),
            };
        }

        /// <summary>
        /// Calls object.Equals on each element. Because the element types override it, the call
        /// reaches their typed Equals, so Algorithm elements compare by header and parameters and
        /// ModuleAlgDescr elements by their three numbers.
        /// </summary>
        private bool ObjListEquals<T>(List<T> thisList, List<T> otherList)
        {
            if (thisList.Count != otherList.Count)
                return false;
            for (var i = 0; i < thisList.Count; i++)
            {
                if (!thisList[i].Equals(otherList[i]))
                    return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((Module)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines as ((algorithmFold*397) ^ descriptionFold)*397 ^ headerHash. Each fold
                // starts at 17 and null elements add 0, so an empty list contributes 17 while a
                // null list contributes 0.
                return (((_algorithms != null ? _algorithms.Aggregate(17, (h, a) => h * 31 + (a != null ? a.GetHashCode() : 0)) : 0) * 397)
                        ^ (_algDescription != null ? _algDescription.Aggregate(17, (h, d) => h * 31 + (d != null ? d.GetHashCode() : 0)) : 0)) * 397
                       ^ (Header != null ? Header.GetHashCode() : 0);
            }
        }
    }
}
