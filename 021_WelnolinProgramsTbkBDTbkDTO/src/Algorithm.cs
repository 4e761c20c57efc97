/*
 * Holds one algorithm as a header plus an ordered parameter list, with an error flag and error
 * text that feed its display name. Equality and hashing are value-based: two instances match when
 * their parameter lists match element by element in the same order and their headers match.
 * IsError and ErrorInfo take part in neither. The copy constructor shares the header, the list and
 * the error object with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Common;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class Algorithm : IEquatable<Algorithm>
    {
        /// <summary>
        /// Starts as an empty list, so an Algorithm built with the parameterless constructor has
        /// zero parameters rather than null.
        /// </summary>
        private List<Parameter> _parameters = new List<Parameter>();
        public Algorithm()
        {

        }
        /// <summary>
        /// Copies references only: the new instance shares Header, the Parameters list and
        /// ErrorInfo with a, so adding to one list shows in the other.
        /// </summary>
        public Algorithm(Algorithm a)
        {
            Header = a.Header;
            Parameters = a.Parameters;
            IsError = a.IsError;
            ErrorInfo = a.ErrorInfo;
        }

        public Algorithm(AlgHeader algHeader, List<Parameter> parameters)
        {
            Header = algHeader;
            Parameters = parameters;
        }

        public bool IsError { get; set; }
        public BdTbkError ErrorInfo { get; set; }

        public string FullName
        {
            get
            {
                // The error text replaces the header name only when IsError is set and ErrorInfo
                // exists; otherwise Header.Name is used. The StringBuilder becomes text through
                // concatenation, so any line breaks added by AppendLine end up in the result.
                if (IsError && ErrorInfo != null)
                    return Utils.ShortToHex(Header.Number) + " / " + ErrorInfo.Message;
                else
                {
                    return Utils.ShortToHex(Header.Number) + " / " + Header.Name;
                }
            }
        }


        public AlgHeader Header { get; set; }
        public List<Parameter> Parameters { get => _parameters; set { _parameters = value; } }
        public bool Equals(Algorithm other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return ParametersEquals(_parameters, other._parameters)
                && Header.Equals(other.Header);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds parameter hashes in list order from a seed of 17 as h*31 + item, with null
                // items adding 0, so an empty list gives 17 and a null list gives 0. Unchecked
                // lets the products wrap instead of throwing.
                return ((_parameters != null ? _parameters.Aggregate(17, (h, p) => h * 31 + (p != null ? p.GetHashCode() : 0)) : 0) * 397)
                    ^ (Header != null ? Header.GetHashCode() : 0);
            }
        }

        public static Algorithm GetEmpty()
        {
            return new Algorithm()
            {
                Header = AlgHeader.GetEmpty(),
                Parameters = new List<Parameter>(),
            };
        }

        public override bool Equals(object obj)
        {

            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type check keeps a derived type from comparing equal to a base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((Algorithm)obj);
        }

        /// <summary>
        /// Compares by position: first the counts, then each pair through Parameter.Equals, which
        /// looks only at the parameter headers.
        /// </summary>
        private bool ParametersEquals(List<Parameter> parameters, List<Parameter> otherParameters)
        {
            if (parameters.Count != otherParameters.Count)
                return false;

            for (var i = 0; i < parameters.Count; i++)
            {
                if (!parameters[i].Equals(otherParameters[i]))
                    return false;
            }

            return true;
        }
    }
}
