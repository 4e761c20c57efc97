using System.Collections.Generic;
using System.Linq;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Programs.Tbk.BDTbkDTO;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.DTO
{
    /// <summary>
    /// A task of the module as a group of parameters, or a parent grouping archive tasks of one
    /// archive type and depth.
    /// </summary>
    public class ParamGroup : IParamGroup
    {
        public ParamGroup(Task task) : this(task.Header.TaskName, task.Header.ShortName, task.Header.TaskAccess)
        {
            TaskNum = task.Header.TaskNum;
        }

        public ParamGroup(string name, string shortName, short access)
        {
            Name = name;
            ShortName = shortName;
            Access = access;
        }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public short Access { get; set; }
        public short TaskNum { get; set; }
        public bool Selected { get; set; }
        public GroupType GroupType { get; set; }

        public List<IValueParam> Parameters { get; set; } = new List<IValueParam>();
        public List<IParamGroup> ParamGroups { get; set; } = new List<IParamGroup>();

        public bool IsArchive => GroupType == GroupType.ARCHIVE;
        public bool IsGroupOfArchives => GroupType == GroupType.GROUP_OF_GROUP_ARCHIVES;

        /// <summary>
        /// A parent of archive groups takes the type of its first child.
        /// </summary>
        public ArchiveType? ArchiveType => GetArchiveValueParam()?.ArchiveType ?? ParamGroups.FirstOrDefault()?.ArchiveType;

        public string GetDescription()
        {
            return Name;
        }

        /// <summary>
        /// The key of the group's items in Project.TypeToDateToArchiveItemsMap: the archive type's
        /// number, or "events" and the task number for an event group.
        /// </summary>
        public string GetTypeArchiveKey()
        {
            if (GroupType == GroupType.EVENTS)
            {
                return "events" + TaskNum;
            }
            return ArchiveType?.GetValueCodeString();
        }

        public IValueParam GetMainValueParam()
        {
            return (IValueParam)GetArchiveValueParam() ?? Parameters.FirstOrDefault();
        }

        public List<IValueParam> GetMainValueParams()
        {
            return Parameters.Where(p => ((ValueParam)p).Dimensions > 0).ToList();
        }

        /// <summary>
        /// The first parameter that is an archive; null when the group has none.
        /// </summary>
        public ValueParam GetArchiveValueParam()
        {
            return Parameters.Cast<ValueParam>().FirstOrDefault(p => p.ArchiveType != Base.Tool.ProjectInterfaces.Enums.ArchiveType.NONE);
        }
    }
}
