using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.DeviceContext.TemplateMethods;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Programs.Tbk.TbkService.ImportExport.DTO;
using Welnolin.Programs.Tbk.TbkService.ImportExport.ViewModels;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;

namespace Welnolin.Tests.ImportExport
{
    [TestClass]
    public class ImportExportTests
    {
        private static IValueParam Param(Project project, string address)
        {
            return project.ParamGroups.SelectMany(g => g.Parameters).First(p => p.Address == address);
        }

        /// <summary>
        /// Reading the device into the project as ExportViewModel does: the parameters the
        /// export settings choose, the hour archive from the device's archive start over the
        /// project reader, and the events to the chosen depth.
        /// </summary>
        [TestMethod]
        public void Export_ReadsParametersHourArchiveAndEventsIntoTheProject()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            var settings = new ExportSettings(device.State.CurrentDateTime, project) { EventsIndexDepth = 3 };
            var tbkDevice = device.CreateDevice();

            foreach (ValueParam param in project.ParamGroups.Where(g => g.GroupType == GroupType.PARAMETERS).SelectMany(g => g.Parameters))
            {
                if (param.ReadAccessType == ParamAccessType.User && settings.InUser)
                {
                    new OneParameterReadMethod(tbkDevice, false, false).Read(param, null, new CancellationTokenSource());
                }
            }
            var reader = new ProjectReader(tbkDevice, project, new CancellationTokenSource());
            var statuses = new List<string>();
            reader.PropertyChanged += (sender, e) => statuses.Add(reader.ReadStatus);
            var hourParams = project.ParamGroups.Single(g => g.ArchiveType == ArchiveType.HOUR).ParamGroups
                .Select(g => (IValueParam)((ParamGroup)g).GetArchiveValueParam()).ToList();
            DateTime start = device.State.HourArchiveStartDate.Value;
            reader.ReadArchive(hourParams, start, (int)(device.State.HourArchiveEndDate.Value - start).TotalHours + 1);
            var events = project.ParamGroups.Single(g => g.GroupType == GroupType.EVENTS);
            reader.ReadEvents(events, 0, settings.EventsIndexDepth - 1, settings.GetEventsDateTimeDepth());

            Assert.AreEqual(70f, BitConverter.ToSingle(Param(project, "0202").Value));
            Assert.AreEqual(0x8002, BitConverter.ToUInt16(Param(project, "F000").Value));
            var hours = project.GetSortedArchiveItems("1", start, DateTime.Now).Cast<ArchiveItem>().ToList();
            Assert.AreEqual(2, hours.Count, "the middle hour holds no data");
            Assert.AreEqual(0.5f, BitConverter.ToSingle(hours[0].ParamAddressToValueMap["0400"].Value, 0));
            Assert.AreEqual(2.5f, BitConverter.ToSingle(hours[1].ParamAddressToValueMap["0400"].Value, 0));
            Assert.AreEqual("8002", hours[0].ModuleName);
            var eventItems = project.GetSortedIndexArchiveItems(((ParamGroup)events).GetTypeArchiveKey(), 0, 2).Cast<ArchiveItem>().ToList();
            Assert.AreEqual(3, eventItems.Count);
            Assert.AreEqual("02000000", eventItems[1].ParamAddressToValueMap["090F"].HexValue);
            Assert.IsTrue(statuses.Count > 0);
        }

        /// <summary>
        /// ImportViewModel writes the project's values into the device at the level the
        /// settings ask for, leaving out the network address (excluded by default) and the factory
        /// parameters (not chosen).
        /// </summary>
        [TestMethod]
        public async Task Import_WritesProjectValuesLeavingOutWhatTheSettingsExclude()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            Param(project, "0100").Value = BitConverter.GetBytes(1.5f);
            Param(project, "0101").Value = BitConverter.GetBytes(2.5f);
            Param(project, "0102").Value = BitConverter.GetBytes(3.5f);
            Param(project, "0005").Value = new byte[] { 7 };
            var viewModel = new ImportViewModel(project, device.Context, project);
            viewModel.ImportSettings.InDebug = true;
            viewModel.ImportSettings.DontImportTime = true;

            await viewModel.ImportCommand.ExecuteAsync();

            Assert.AreEqual(ProcessStatus.Success, viewModel.ProcessStatus);
            Assert.AreEqual(1.5f, BitConverter.ToSingle(device.Meter.GetRegister("0100")));
            Assert.AreEqual(2.5f, BitConverter.ToSingle(device.Meter.GetRegister("0101")));
            Assert.AreEqual(30.5f, BitConverter.ToSingle(device.Meter.GetRegister("0102")));
            Assert.AreEqual(1f, BitConverter.ToSingle(device.Meter.GetRegister("0005")));
            CollectionAssert.AreEqual(Param(project, "0101").Value, Param(project, "0101").ReadedValue);
        }
    }
}
