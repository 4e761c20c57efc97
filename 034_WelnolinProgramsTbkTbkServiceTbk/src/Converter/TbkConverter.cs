/*
 * Builds a Project from a task queue and the module that describes its algorithms. Each task
 * becomes a parameter group whose parameters pair the task's entries with the matching parameters
 * of the task's algorithm. The groups are then sorted into archive, event or plain parameter
 * groups. GetProject drives the flow, calling GetValueParams for each task and GroupByArchives
 * once over all groups; no state is kept between calls.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Programs.Tbk.BDTbkDTO;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using System.Collections.Generic;
using System;
using System.Linq;
using Welnolin.Common;
using BaseParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;
using BaseParamGroup = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IParamGroup;

namespace Welnolin.Programs.Tbk.TbkService.TbkProjectIO.Converter
{
    public static class TbkConverter
    {
        public static Project GetProject(TaskQueue taskQueue, Module module)
        {
            List<ParamGroup> list = new List<ParamGroup>();
            foreach (Task task in taskQueue.Tasks)
            {
                var algNum = task.Header.AlgNum;
                // The algorithm is matched by header number, and the first algorithm with that
                // number is used for all of this task's parameters.
                Algorithm alg = module.Algorithms.Find(a => a.Header.Number == algNum);
                ParamGroup paramGroup = new ParamGroup(task);
                paramGroup.Parameters = GetValueParams(task, alg).ToList<BaseParam>();
                foreach (BaseParam baseparam in paramGroup.Parameters)
                {
                    // Each parameter is stamped with its owning group's short name, so it can be
                    // traced back to the task after grouping.
                    baseparam.ShortTaskName = paramGroup.ShortName;
                }
                list.Add(paramGroup);
            }
            // Grouping runs only after every task is converted, so archive groups from different
            // tasks can merge under one shared parent.
            return new Project(GroupByArchives(list).ToList<BaseParamGroup>(), Utils.ShortToHex(module.Header.Number));
        }
        private static List<ParamGroup> GroupByArchives(List<ParamGroup> sourceList)
        {
            // Parents are keyed by archive name, so groups with the same archive type and
            // dimensions end up under one parent.
            Dictionary<string, ParamGroup> dictionaryByArchives = new Dictionary<string, ParamGroup>();
            List<ParamGroup> listWithArchives = new List<ParamGroup>();
            foreach (ParamGroup paramGroup in sourceList)
            {
                string archiveName = GetParentParamGroupName(paramGroup);
                if (archiveName == null)
                {
                    if (IsGroupOfEvents(paramGroup))
                    {
                        paramGroup.GroupType = GroupType.Events;
                        listWithArchives.Add(paramGroup);
                    }
                    else
                    {
                        paramGroup.GroupType = GroupType.Param;
                        listWithArchives.Add(paramGroup);
                    }
                }
                else
                {
                    ParamGroup parent;
                    if (!dictionaryByArchives.ContainsKey(archiveName))
                    {
                        parent = new ParamGroup(archiveName, archiveName, 0);
                        dictionaryByArchives.Add(archiveName, parent);
                        parent.GroupType = GroupType.ParentArchiveGroup;
                        // The parent enters the output at the position of its first child; later
                        // children only attach to it, so output order follows first appearance.
                        listWithArchives.Add(parent);
                    }
                    else
                    {
                        parent = dictionaryByArchives[archiveName];
                    }
                    // The parent's Access keeps the smallest Access value seen among its children.
                    if (paramGroup.Access < parent.Access)
                    {
                        parent.Access = paramGroup.Access;
                    }
                    paramGroup.GroupType = GroupType.ChildArchiveGroup;
                    parent.ParamGroups.Add(paramGroup);
                }
            }
            return listWithArchives;
        }
        private static string GetParentParamGroupName(ParamGroup paramGroup)
        {
            ValueParam archiveParam = paramGroup.GetArchiveValueParam();
            if (archiveParam != null)
            {
                // For example, name "X", dimensions 24 and short name "h" give "X(24 h)".
                var formatName = "{0}({1} {2})";
                ArchiveType archiveType = archiveParam.ArchiveType;
                return string.Format(formatName, archiveType.GetName(), archiveParam.Dimensions, archiveType.GetShortName());
            }
            return null;
        }
        private static bool IsGroupOfEvents(ParamGroup paramGroup)
        {
            int eventCount = 0;
            foreach (BaseParam valueParam in paramGroup.Parameters)
            {
                ValueParam tbkParam = (ValueParam)valueParam;
                if (tbkParam.Dimensions > 0 && tbkParam.Attrs == 1) eventCount++;
            }
            // Integer division sets the threshold: with 5 parameters, 5 / 2 = 2, so two event
            // parameters are enough. With 1 parameter the threshold is 0, so the eventCount > 0
            // check requires that single parameter to be an event.
            return eventCount > 0 && eventCount >= paramGroup.Parameters.Count / 2;
        }
        private static List<ValueParam> GetValueParams(Task task, Algorithm alg)
        {
            List<ValueParam> valueParams = new List<ValueParam>();
            // SortIndex counts only kept parameters. If task parameters A, B and C have B
            // unmatched, A gets 0 and C gets 1.
            int sortIndex = 0;
            foreach (TaskParam taskParam in task.Parameters)
            {
                var algParam = GetAlgParamByTask(alg, taskParam);
                if (algParam != null)
                {
                    ValueParam valueParam = CreateValueParam(taskParam, algParam);
                    valueParam.SortIndex = sortIndex;
                    valueParams.Add(valueParam);
                    sortIndex++;
                }
            }
            return valueParams;
        }
        private static ValueParam CreateValueParam(TaskParam taskParam, BDTbkDTO.Parameter algParam)
        {
            // The access code is written as uppercase hex digits, padded to at least four. For
            // 0x1200 this gives "1200", so read access is 1 and write access is 2.
            string fullAccessCode = taskParam.Header.ParamAccess.ToString("X4");
            return new ValueParam(taskParam, algParam, ServiceResolver.GetInstance().DoubleRoundFormat)
            {
                ReadAccessType = getParamAccessType(fullAccessCode[0]),
                WriteAccessType = getParamAccessType(fullAccessCode[1])
            };
        }
        private static BDTbkDTO.Parameter GetAlgParamByTask(Algorithm alg, TaskParam taskParam)
        {
            // Find returns null when no parameter id matches, and GetValueParams then drops that
            // task parameter.
            return alg.Parameters.Find(p => p.Header.ParamId == taskParam.Header.ParamIdWithinAlg); ;
        }
        public static ParamAccessType getParamAccessType(char accessByte)
        {
            // int.Parse reads one decimal digit, so a hex letter A to F throws FormatException.
            return (ParamAccessType)int.Parse(accessByte.ToString());
        }
    }
}
