/*
 * Contract for a project: its name, module name and top-level parameter groups. It also offers
 * queries that return sorted archive records of a type string within a date range or an index
 * range.
 */
using System;
using System.Collections.Generic;

namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IProject
    {
        string Name { get; set; }
        string ModuleName { get; set; }

        List<IParamGroup> ParamGroups
        {
            get; set;
        }

        List<IArchiveItem> GetSortedArchiveItems(string archiveItemType, DateTime startDate, DateTime endDate);

        List<IArchiveItem> GetSortedIndexArchiveItems(string archiveItemType, int startIndex, int endIndex);

        string GetArchiveItemType(IValueParam valueParam);

        string GetCheckDeviceKey();
    }
}
