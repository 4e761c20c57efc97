/*
 * Lists the group kinds, numbered 0 to 3, with several alias names per value; for example, Param
 * and Group are both 0.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum GroupType
    {
        PARAMETERS = 0, ARCHIVE = 1, GROUP_OF_GROUP_ARCHIVES = 2, EVENTS = 3,
        Param = PARAMETERS, Group = PARAMETERS, Archive = ARCHIVE, ChildArchiveGroup = ARCHIVE,
        Ungroup = GROUP_OF_GROUP_ARCHIVES, ParentArchiveGroup = GROUP_OF_GROUP_ARCHIVES, Table = GROUP_OF_GROUP_ARCHIVES, Events = EVENTS
    }
}
