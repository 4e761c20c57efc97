/*
 * Wraps a single ParamHeader, and two parameters are equal exactly when their headers are equal.
 * The copy constructor builds a new header from the source's fields, so editing the copy's header
 * leaves the source unchanged. GetEmpty returns a parameter with fixed starting header values.
 */
using System;
using Welnolin.Programs.Tbk.BDTbkDTO.Headers;

namespace Welnolin.Programs.Tbk.BDTbkDTO
{
    [Serializable]
    public class Parameter : IEquatable<Parameter>
    {
        public Parameter()
        {

        }

        public Parameter(Parameter p)
        {
            // Copies all eleven header properties one by one, and the source must have a non-null
            // Header. The strings are shared, which cannot matter because strings cannot change.
            Header = new ParamHeader
            {
                ParamId = p.Header.ParamId,
                AlgNumber = p.Header.AlgNumber,
                ShortName = p.Header.ShortName,
                Name = p.Header.Name,
                ParamLen = p.Header.ParamLen,
                DataFormat = p.Header.DataFormat,
                Attrs = p.Header.Attrs,
                ConstParam = p.Header.ConstParam,
                IsArray = p.Header.IsArray,
                PositionInMemory = p.Header.PositionInMemory,
                ArrayDimensions = p.Header.ArrayDimensions
            };
        }
        public ParamHeader Header { get; set; }
        public bool Equals(Parameter other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Header.Equals(other.Header);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((Parameter)obj);
        }

        public static Parameter GetEmpty()
        {
            // PositionInMemory is not set here and stays 0.
            return new Parameter()
            {
                Header = new ParamHeader()
                {
                    ParamId = 1,
                    AlgNumber = 0,
                    ShortName = "",
                    Name = "Новый",
                    ParamLen = 1,
                    DataFormat = 128,
                    Attrs = 0,
                    ConstParam = 0,
                    IsArray = 0,
                    ArrayDimensions = 0,
                }
            };
        }
    }
}
