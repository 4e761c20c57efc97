/*
 * Builds emulated archive data for a project and stores it on the project. For each child group of
 * every top-level group that has an archive value parameter, it creates one entry per array
 * dimension, stepping back in time from now. Entries are keyed first by the archive type's integer
 * value as a string, then by the date's tick count as a string. Parameters whose type and date
 * match share one ArchiveItem, and each adds its own address to that item's value map.
 */
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;
using System;
using System.Collections.Generic;

namespace Welnolin.Programs.Tbk.TbkService.TbkProject.Emulator
{
    public static class ArchiveEmulatorLoader
    {
        public static void Load(Project project)
        {
            Dictionary<string, Dictionary<string, ArchiveItem>> typeTodateToArchiveItemsMap = new Dictionary<string, Dictionary<string, ArchiveItem>>();
            foreach (IParamGroup paramGroup in project.ParamGroups)
            {
                foreach (IParamGroup archiveParamGroup in ((ParamGroup)paramGroup).ParamGroups)
                {
                    ValueParam archiveValueParam = ((ParamGroup)archiveParamGroup).GetArchiveValueParam();
                    if (archiveValueParam != null)
                    {
                        FillArchiveItems(typeTodateToArchiveItemsMap, archiveValueParam);
                    }
                }
            }
            // The map is replaced as a whole, so archive data set on the project earlier is
            // dropped.
            project.TypeToDateToArchiveItemsMap = typeTodateToArchiveItemsMap;
        }

        private static void FillArchiveItems(Dictionary<string, Dictionary<string, ArchiveItem>> typeTodateToArchiveItemsMap, ValueParam archiveValueParam)
        {
            string paramAddress = archiveValueParam.Address;
            ArchiveType archiveType = archiveValueParam.ArchiveType;
            DateTime date = DateTime.Now;
            string dateStr;
            Random random = new Random();
            TbkParamFormat format = new TbkParamFormat(TbkParamType.FLOAT);
            string typeStr = ((int)archiveType).ToString();
            if (!typeTodateToArchiveItemsMap.ContainsKey(typeStr))
            {
                typeTodateToArchiveItemsMap.Add(typeStr, new Dictionary<string, ArchiveItem>());
            }
            Dictionary<string, ArchiveItem> dateToArchiveItemsMap = typeTodateToArchiveItemsMap[typeStr];
            for (int i = 0; i < archiveValueParam.Dimensions; i++)
            {
                // The date carries over between passes, so with Hour and three dimensions the
                // entries fall one, two and three hours back. Archive types other than Hour, Day
                // and Month get no step here.
                date = ArchiveTypeMethods.CleanDate(archiveType, date);
                if (archiveType == ArchiveType.Hour)
                {
                    date = date.AddHours(-1);
                }
                if (archiveType == ArchiveType.Day)
                {
                    date = date.AddDays(-1);
                }
                if (archiveType == ArchiveType.Month)
                {
                    date = date.AddMonths(-1);
                }

                dateStr = ArchiveTypeMethods.FormatDate(archiveType, date);

                // Keying on ticks lets parameters that produce the same instant write into one
                // shared item.
                string dateKeyStr = date.Ticks.ToString();
                if (!dateToArchiveItemsMap.ContainsKey(dateKeyStr))
                {
                    dateToArchiveItemsMap.Add(dateKeyStr, new ArchiveItem() {Date = dateStr });
                }

                // The emulated value is the index plus a random fraction, so index 2 gives a
                // number from 2 up to but not including 3. It is encoded as a FLOAT and stored as
                // hex.
                byte[] bytes = format.Parse((i + random.NextDouble()).ToString());
                dateToArchiveItemsMap[dateKeyStr].ParamAddressToValueMap[paramAddress] = new ArchiveItemValue(bytes.BytesToHex(), paramAddress);
            }
        }
    }
}
