using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Common;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Imp;

namespace Welnolin.Programs.Tbk.TbkService.TbkProjectIO
{
    /// <summary>
    /// Reads archive records and events from the device into the project's archive items:
    /// archives by archive type and date ticks, events by the event group's key and index.
    /// </summary>
    public class ProjectReader : IProjectReader
    {
        /// <summary>
        /// An answer holds at most 247 bytes; a record takes 6 bytes and 5 per parameter, so a
        /// request asks for at most 48 parameters.
        /// </summary>
        private const int MaxAnswerLength = 247;
        private const int MaxParamsInRequest = 48;

        private readonly TbkDevice _tbkDevice;
        private readonly Project _project;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private string _readStatus;

        public ProjectReader(TbkDevice tbkDevice, Project project, CancellationTokenSource cancellationTokenSource)
        {
            _tbkDevice = tbkDevice;
            _project = project;
            _cancellationTokenSource = cancellationTokenSource;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string ReadStatus
        {
            get => _readStatus;
            private set
            {
                _readStatus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ReadStatus)));
            }
        }

        public void ReadArchive(IValueParam valueParam, DateTime startDate, int intervals)
        {
            ReadArchive(new List<IValueParam> { valueParam }, startDate, intervals);
        }

        /// <summary>
        /// Reads the given number of records from startDate on; all parameters share one archive
        /// type. Records the device holds no data for are left out.
        /// </summary>
        public void ReadArchive(List<IValueParam> valueParams, DateTime startDate, int intervals)
        {
            for (int i = 0; i < valueParams.Count; i += MaxParamsInRequest)
            {
                ReadArchiveBlock(valueParams.Skip(i).Take(MaxParamsInRequest).ToList(), startDate, intervals);
            }
        }

        private void ReadArchiveBlock(List<IValueParam> valueParams, DateTime startDate, int intervals)
        {
            ArchiveType archiveType = valueParams[0].ArchiveType;
            List<string> addresses = valueParams.Select(p => p.Address).ToList();
            int recordsInRequest = 1;
            while ((recordsInRequest + 1) * (6 + 5 * addresses.Count) < MaxAnswerLength)
            {
                recordsInRequest++;
            }

            Dictionary<string, ArchiveItem> dateToArchiveItems = GetArchiveItems(archiveType.GetValueCodeString());
            DateTime date = archiveType.CleanDate(startDate);
            int left = intervals;
            while (left > 0)
            {
                _cancellationTokenSource?.Token.ThrowIfCancellationRequested();
                int count = Math.Min(recordsInRequest, left);
                ReadStatus = $"Читаю {archiveType.GetName()} с {archiveType.FormatDate(date)} ({count})";
                List<TbkDeviceArchive2> records = _tbkDevice.ReadArchive(addresses, date, (byte)count, (int)archiveType);
                if (records == null || records.Count == 0)
                {
                    if (archiveType == ArchiveType.INTERVAL)
                    {
                        return;
                    }
                    date = NextDate(archiveType, date, count);
                }
                else
                {
                    foreach (TbkDeviceArchive2 record in records.Where(r => r.Data != null))
                    {
                        string key = record.DateTime.Ticks.ToString();
                        if (!dateToArchiveItems.ContainsKey(key))
                        {
                            dateToArchiveItems[key] = new ArchiveItem { Date = archiveType.FormatDate(record.DateTime), ModuleName = _project.ModuleName };
                        }
                        dateToArchiveItems[key].ParamAddressToValueMap[record.Address] = new ArchiveItemValue(Utils.BytesToHex(record.Data), record.Address);
                    }
                    date = NextDate(archiveType, records.Max(r => r.DateTime), 1);
                }
                left -= count;
            }
        }

        private static DateTime NextDate(ArchiveType archiveType, DateTime date, int count)
        {
            switch (archiveType)
            {
                case ArchiveType.HOUR: return date.AddHours(count);
                case ArchiveType.DAY: return date.AddDays(count);
                case ArchiveType.MONTH: return date.AddMonths(count);
                case ArchiveType.MINUTES_30: return date.AddMinutes(30 * count);
                default: return date.AddSeconds(count);
            }
        }

        public void ReadEvents(IParamGroup iParamGroup, int eventsStartIndex, int eventsEndIndex)
        {
            ReadEvents(iParamGroup, eventsStartIndex, eventsEndIndex, null);
        }

        /// <summary>
        /// Reads the events from index eventsStartIndex (the newest) to eventsEndIndex, each
        /// parameter of the group at that index. Reading stops at an event without a valid date
        /// (the archive holds no more) or older than eventsMaxDateTime.
        /// </summary>
        public void ReadEvents(IParamGroup paramGroup, int eventsStartIndex, int eventsEndIndex, DateTime? eventsMaxDateTime)
        {
            Dictionary<string, ArchiveItem> indexToEvents = GetArchiveItems(paramGroup.GetTypeArchiveKey());
            IValueParam dateParam = paramGroup.Parameters.FirstOrDefault(p => ((TbkParamFormat)p.ParamFormat).TbkParamType == TbkParamType.DATE);
            IValueParam timeParam = paramGroup.Parameters.FirstOrDefault(p => ((TbkParamFormat)p.ParamFormat).TbkParamType == TbkParamType.TIME);
            for (int index = eventsStartIndex; index <= eventsEndIndex; index++)
            {
                _cancellationTokenSource?.Token.ThrowIfCancellationRequested();
                ReadStatus = $"Читаю событие {index} '{paramGroup.Name}'";
                var values = new Dictionary<string, byte[]>();
                foreach (IValueParam param in paramGroup.Parameters.Where(p => ((ValueParam)p).Dimensions > 0))
                {
                    values[param.Address] = _tbkDevice.ReadIndexArchive(param.Address, (short)index, 1)?.Data ?? new byte[0];
                }

                DateTime eventDateTime;
                try
                {
                    eventDateTime = TbkDevice.ParseToDateTimeFormat1(values[dateParam.Address], values[timeParam.Address]);
                }
                catch (Exception)
                {
                    return;
                }
                if (eventsMaxDateTime != null && eventDateTime < eventsMaxDateTime.Value)
                {
                    return;
                }

                var archiveItem = new ArchiveItem { Index = index.ToString(), Date = eventDateTime.ToString("dd.MM.yyyy HH:mm:ss"), ModuleName = _project.ModuleName };
                foreach (var addressToValue in values)
                {
                    archiveItem.ParamAddressToValueMap[addressToValue.Key] = new ArchiveItemValue(Utils.BytesToHex(addressToValue.Value), addressToValue.Key);
                }
                indexToEvents[index.ToString()] = archiveItem;
            }
        }

        /// <summary>
        /// Reads the elements of an archive parameter by index, keyed by index under the
        /// parameter's archive type.
        /// </summary>
        public void ReadIndexArchive(IValueParam valueParam, int eventsStartIndex, int eventsEndIndex)
        {
            Dictionary<string, ArchiveItem> indexToItems = GetArchiveItems(_project.GetArchiveItemType(valueParam));
            for (int index = eventsStartIndex; index <= eventsEndIndex; index++)
            {
                _cancellationTokenSource?.Token.ThrowIfCancellationRequested();
                ReadStatus = $"Читаю '{valueParam.Name}' индекс {index}";
                byte[] value = _tbkDevice.ReadIndexArchive(valueParam.Address, (short)index, 1)?.Data;
                if (value == null)
                {
                    return;
                }
                var archiveItem = new ArchiveItem { Index = index.ToString(), ModuleName = _project.ModuleName };
                archiveItem.ParamAddressToValueMap[valueParam.Address] = new ArchiveItemValue(Utils.BytesToHex(value), valueParam.Address);
                indexToItems[index.ToString()] = archiveItem;
            }
        }

        private Dictionary<string, ArchiveItem> GetArchiveItems(string typeKey)
        {
            if (_project.TypeToDateToArchiveItemsMap == null)
            {
                _project.TypeToDateToArchiveItemsMap = new Dictionary<string, Dictionary<string, ArchiveItem>>();
            }
            if (!_project.TypeToDateToArchiveItemsMap.ContainsKey(typeKey))
            {
                _project.TypeToDateToArchiveItemsMap[typeKey] = new Dictionary<string, ArchiveItem>();
            }
            return _project.TypeToDateToArchiveItemsMap[typeKey];
        }
    }
}
