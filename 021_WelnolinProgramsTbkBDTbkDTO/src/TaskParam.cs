/*
 * Wraps a TaskParamHeader and passes equality and hashing straight to it, so two task parameters
 * match exactly when their headers hold the same values. The only constructor takes a header.
 */
using System;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class TaskParam : IEquatable<TaskParam>
    {
        public TaskParam(TaskParamHeader paramHeader)
        {
            Header = paramHeader;
        }

        public TaskParamHeader Header { get; set; }

        public bool Equals(TaskParam other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Header.Equals(other.Header);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TaskParam)obj);
        }

        public override int GetHashCode()
        {
            // A null header hashes to 0 instead of throwing.
            if (Header == null)
                return 0;
            return Header.GetHashCode();
        }
    }
}
