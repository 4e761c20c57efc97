using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// A device project: the module's parameter groups with their values, and the archive items
    /// read from the device, by archive type key and then by date ticks (events by index).
    /// </summary>
    public class Project : IProject
    {
        public Project(List<IParamGroup> paramGroups, string moduleName)
        {
            ParamGroups = paramGroups;
            ModuleName = moduleName;
        }

        public string Name { get; set; }
        public string ModuleName { get; set; }
        public string FileName { get; set; }
        public string SerialNumber { get; set; }
        public string Series { get; set; }
        /// <summary>
        /// The access level whose parameters are shown; a new project shows the user's.
        /// </summary>
        public ParamAccessType ParamAccessFilter { get; set; } = ParamAccessType.User;

        public List<IParamGroup> ParamGroups { get; set; }

        public Dictionary<string, Dictionary<string, ArchiveItem>> TypeToDateToArchiveItemsMap { get; set; } = new Dictionary<string, Dictionary<string, ArchiveItem>>();

        public List<IArchiveItem> GetSortedArchiveItems(string archiveItemType, DateTime startDate, DateTime endDate)
        {
            if (TypeToDateToArchiveItemsMap == null || !TypeToDateToArchiveItemsMap.ContainsKey(archiveItemType))
            {
                return new List<IArchiveItem>();
            }
            return TypeToDateToArchiveItemsMap[archiveItemType]
                .Where(p => long.Parse(p.Key) >= startDate.Ticks && long.Parse(p.Key) <= endDate.Ticks)
                .OrderBy(p => long.Parse(p.Key))
                .Select(p => (IArchiveItem)p.Value)
                .ToList();
        }

        public List<IArchiveItem> GetSortedIndexArchiveItems(string archiveItemType, int startIndex, int endIndex)
        {
            if (TypeToDateToArchiveItemsMap == null || !TypeToDateToArchiveItemsMap.ContainsKey(archiveItemType))
            {
                return new List<IArchiveItem>();
            }
            return TypeToDateToArchiveItemsMap[archiveItemType].Values
                .Where(i => int.Parse(i.Index) >= startIndex && int.Parse(i.Index) <= endIndex)
                .OrderBy(i => int.Parse(i.Index))
                .Select(i => (IArchiveItem)i)
                .ToList();
        }

        public string GetArchiveItemType(IValueParam valueParam)
        {
            return valueParam.ArchiveType.GetValueCodeString();
        }

        /// <summary>
        /// The device must report this module for a project's exchange to go on.
        /// </summary>
        public string GetCheckDeviceKey()
        {
            return ModuleName;
        }
    }
}
