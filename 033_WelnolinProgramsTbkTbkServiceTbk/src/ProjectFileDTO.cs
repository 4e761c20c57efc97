/*
 * Holds a project's settings in plain string-keyed form: module identity and communication
 * settings, per-address selection and value strings, archive items, and the access filter.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using System.Collections.Generic;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject
{
    public class ProjectFileDTO
    {
        public string ModuleName { get; set; }
        public string SerialNumber { get; set; }
        public string Series { get; set; }
        public string NetworkAddress { get; set; }
        public string ComSpeed { get; set; }

        public Dictionary<string, string> ParamAddressToSelectedMap { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ParamAddressToValueMap { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The archive nesting matches what ArchiveEmulatorLoader builds: the archive type's number
        /// as a string, then the date's ticks as a string, then the item.
        /// </summary>
        public Dictionary<string, Dictionary<string, ArchiveItem>> TypeToDateToArchiveItemsMap { get; set; } = new Dictionary<string, Dictionary<string, ArchiveItem>>();
        /// <summary>
        /// The filter starts as Service unless it is set otherwise.
        /// </summary>
        public ParamAccessType ParamAccessFilter { get; set; } = ParamAccessType.Service;
    }
}
