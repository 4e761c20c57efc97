/*
 * Represents a task as a header and an ordered list of task parameters, with an error flag and
 * error text that feed its display name. Equals compares the headers and then the parameter lists
 * position by position, and GetHashCode folds the same two parts. IsError and Error take part in
 * neither. Clone gives a shallow copy that shares the header, the list and the error object with
 * the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class Task : IEquatable<Task>
    {
        private TaskHeader header;
        private List<TaskParam> _parameters = new List<TaskParam>();

        public Task()
        {

        }

        public Task(TaskHeader h, List<TaskParam> taskParams)
        {
            Header = h;
            Parameters = taskParams;
        }

        public List<TaskParam> Parameters { get => _parameters; set { _parameters = value; } }

        public TaskHeader Header { get => header; set => header = value ; }
        /// <summary>
        /// If IsError is set but Error is null, ?. yields null, which concatenates as nothing, so
        /// the result ends with ", ". Otherwise Error's text is appended as is, line breaks
        /// included.
        /// </summary>
        public string FullName => Header.TaskName + (IsError ? ", " + Error?.Message : "");
        public bool IsError { get; set; }
        public BdTbkTaskError Error { get; set; }

        public bool Equals(Task other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return header.Equals(other.header)
                && ParametersEquals(_parameters, other._parameters);
        }

        /// <summary>
        /// MemberwiseClone copies field references, so the clone and the source share the same
        /// Parameters list and Header object.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Unlike the list checks in the other types, this one accepts nulls. The same list or two
        /// nulls count as equal, a single null counts as unequal, and otherwise the elements are
        /// compared in order.
        /// </summary>
        private bool ParametersEquals(List<TaskParam> parameters, List<TaskParam> otherParameters)
        {
            if (ReferenceEquals(parameters, otherParameters))
                return true;
            if (parameters is null || otherParameters is null)
                return false;
            if (parameters.Count != otherParameters.Count)
                return false;
            for (var i = 0; i < parameters.Count; i++)
            {
                if (!parameters[i].Equals(otherParameters[i]))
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
            if (obj.GetType() != GetType())
                return false;
            return Equals((Task)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the header hash by 397 and XORs it with the parameter fold, which
                // starts at 17, applies h*31 per element and counts null elements as 0.
                return ((header != null ? header.GetHashCode() : 0) * 397)
                    ^ (_parameters != null ? _parameters.Aggregate(17, (h, p) => h * 31 + (p != null ? p.GetHashCode() : 0)) : 0);
            }
        }
    }
}
