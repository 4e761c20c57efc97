using System.Text.Json.Serialization;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// One parameter's raw record in an archive item, kept as hex in the .prj file. Archive
    /// records hold a float, so ParamFormat is the float format.
    /// </summary>
    public class ArchiveItemValue : IArchiveItemValue
    {
        public ArchiveItemValue(string hexValue, string address)
        {
            HexValue = hexValue;
            Address = address;
        }

        public string HexValue { get; set; }

        public string Address { get; set; }

        [JsonIgnore]
        public byte[] Value => Utils.HexToBytes(HexValue);

        [JsonIgnore]
        public TbkParamFormat ParamFormat => new TbkParamFormat(TbkParamType.FLOAT);
    }
}
