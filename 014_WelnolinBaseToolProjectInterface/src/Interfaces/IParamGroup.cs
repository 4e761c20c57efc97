/*
 * Contract for a node in the parameter tree, holding parameters and child groups with an access
 * level and selection flag. It reports whether it is an archive or a group of archives.
 * ArchiveType is nullable, so a group can have no archive kind.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using System.Collections.Generic;

namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IParamGroup
    {
        string Name { get; set; }
        string ShortName { get; set; }
        short Access { get; set; }
        bool Selected { get; set; }

        List<IValueParam> Parameters { get; set; }

        List<IParamGroup> ParamGroups { get; set; }

        bool IsArchive { get; }
        bool IsGroupOfArchives { get; }

        ArchiveType? ArchiveType { get; }
        GroupType GroupType { get; set; }

        string GetDescription();


        string GetTypeArchiveKey();
        IValueParam GetMainValueParam();

        List<IValueParam> GetMainValueParams();
    }
}
