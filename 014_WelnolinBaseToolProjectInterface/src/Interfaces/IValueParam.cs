/*
 * Contract for one device parameter: names, address, sort index and format. It holds the value as
 * bytes, as view text and as read bytes. Array parameters get the same pair as one byte array per
 * element. It also carries read and write access levels, archive kind, a data format byte, and
 * flags for selection, graph position and editor mode.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;

namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IValueParam
    {
        long WelnolinAuxiliaryFlag { get; set; }

        int SortIndex { get; set; }
        string Name { get; set; }
        string ShortName { get; set; }
        string ShortTaskName { get; set; }
        string Address { get; set; }
        IParamFormat ParamFormat { get; set; }
        byte[] Value { get; set; }
        string ViewValue { get; set; }
        byte[] ReadedValue { get; set; }

        byte[][] IndexArrayValue { get; set; }
        byte[][] ReadedIndexArrayValue { get; set; }

        bool IsIndexArray { get; }
        bool IsSymbolArray { get; }

        bool Selected { get; set; }

        short PositionInGraph { get; set; }

        bool IsShortHexIndexArray { get; }

        int ArrayDimensions { get; }

        ArchiveType ArchiveType { get; }

        ParamAccessType ReadAccessType { get; set; }
        ParamAccessType WriteAccessType { get; set; }

        byte DataFormat { get; set; }

        bool EditorMode { get; set; }
    }
}
