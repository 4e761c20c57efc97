using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Views;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.Tests.DispatcherViewModels;
using Welnolin.Tests.ImportExport;
using Welnolin.WpfCommon.Controls.Logger;

namespace Welnolin.Tests.DispatcherViews
{
    [TestClass]
    public class ImportViewModelTests
    {
        /// <summary>
        /// The stand-in's hour archive and events read into a project and saved as a .prj.
        /// </summary>
        private static string SaveProjectFromDevice()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            var reader = new ProjectReader(device.CreateDevice(), project, new CancellationTokenSource());
            var hourParams = project.ParamGroups.Single(g => g.ArchiveType == ArchiveType.HOUR).ParamGroups
                .Select(g => (IValueParam)((ParamGroup)g).GetArchiveValueParam()).ToList();
            DateTime start = device.State.HourArchiveStartDate.Value;
            reader.ReadArchive(hourParams, start, (int)(device.State.HourArchiveEndDate.Value - start).TotalHours + 1);
            reader.ReadEvents(project.ParamGroups.Single(g => g.GroupType == GroupType.EVENTS), 0, 2, DateTime.Now.AddDays(-1));
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prj");
            File.WriteAllText(fileName, JsonSerializer.Serialize(new ProjectManager().ConvertToProjectFileDTO(project)));
            return fileName;
        }

        /// <summary>
        /// A project of a meter in the database is imported: its hour archive and events land
        /// in the database.
        /// </summary>
        [TestMethod]
        public async Task Import_StoresTheProjectsArchiveAndEventsForItsMeter()
        {
            var fileName = SaveProjectFromDevice();
            using var db = new DispatcherDatabase();
            var meter = db.CreatePoint(0);
            var viewModel = new ImportViewModel(db.Addresses, db.MeterEvents, db.Meters, db.MeterValues, db.Devices, db.SettingsValues)
            {
                Logger = new LogViewerModel()
            };
            viewModel.ProjectNames.Add(fileName);
            try
            {
                await viewModel.ImportProjectsAsync();
            }
            finally
            {
                File.Delete(fileName);
            }

            Assert.AreEqual(2, db.MeterValues.Find(meter.Id, MeterValueType.HOUR, DateTime.Now.AddDays(-1), DateTime.Now).Count, viewModel.Logger.Text);
            Assert.AreEqual(3, db.MeterEvents.FindAllSorted(meter.Id).Count, viewModel.Logger.Text);
            Assert.IsFalse(viewModel.IsImportingProjects);
        }
    }
}
