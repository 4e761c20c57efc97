using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO.Converter;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.TbkProjectIO
{
    [TestClass]
    public class ProjectManagerTests
    {
        private static Project ProjectFromSample()
        {
            var taskQueue = BdTbkReader.ReadTaskQueue(TbkServiceDevice.SampleBd, "8002");
            var module = BdTbkReader.ReadModule(TbkServiceDevice.SampleBd, "8002", taskQueue);
            return TbkConverter.GetProject(taskQueue, module);
        }

        private static ValueParam Param(Project project, string address)
        {
            return project.ParamGroups.SelectMany(g => g.Parameters.Concat(g.ParamGroups.SelectMany(c => c.Parameters)))
                .Cast<ValueParam>().First(p => p.Address == address);
        }

        /// <summary>The module's tasks become parameter, archive and event groups.</summary>
        [TestMethod]
        public void NewProjectFromSampleModule_HasGroupsParametersArchivesAndEvents()
        {
            var project = ProjectFromSample();

            Assert.AreEqual("8002", project.ModuleName);
            CollectionAssert.AreEqual(
                new[] { "Общие параметры", "Текущие значения", "Часовой архив(1536 ч.)", "Суточный архив(62 сут.)", "Нештатные ситуации", "Тарифы" },
                project.ParamGroups.Select(g => g.Name).ToArray());
            var hourParent = (ParamGroup)project.ParamGroups[2];
            Assert.AreEqual(GroupType.GROUP_OF_GROUP_ARCHIVES, hourParent.GroupType);
            Assert.AreEqual(ArchiveType.HOUR, hourParent.ArchiveType);
            var hourGroup = (ParamGroup)hourParent.ParamGroups.Single();
            Assert.AreEqual(GroupType.ARCHIVE, hourGroup.GroupType);
            Assert.AreEqual("0400", hourGroup.GetArchiveValueParam().Address);
            Assert.AreEqual(ArchiveType.DAY, project.ParamGroups[3].ArchiveType);
            Assert.AreEqual(GroupType.EVENTS, project.ParamGroups[4].GroupType);

            var coefficient = Param(project, "0101");
            Assert.AreEqual("Kv", coefficient.ShortName);
            Assert.AreEqual("Общие", coefficient.ShortTaskName);
            Assert.AreEqual(ParamAccessType.Installer, coefficient.ReadAccessType);
            Assert.AreEqual(ParamAccessType.Installer, coefficient.WriteAccessType);
            Assert.AreEqual(ParamAccessType.FORBIDDEN, Param(project, "F000").WriteAccessType);
            var tariffs = Param(project, "0300");
            Assert.IsTrue(tariffs.IsIndexArray);
            Assert.AreEqual(8, tariffs.ArrayDimensions);
        }

        /// <summary>The device's module, serial and series make the project.</summary>
        [TestMethod]
        public void NewProjectFromDevice_TakesModuleSerialAndSeries()
        {
            using var device = new TbkServiceDevice();

            var project = device.CreateProjectFromDevice();

            Assert.AreEqual("8002", project.ModuleName);
            Assert.AreEqual("1234", project.SerialNumber);
            Assert.AreEqual("0021", project.Series);
            Assert.AreEqual("SN_1234/8002(ТБК пример 8002)", project.Name);
            Assert.AreEqual(6, project.ParamGroups.Count);
        }

        /// <summary>
        /// A saved .prj opens with its values, archive items and chart positions; the program
        /// keeps the file as its project path. An entry that is no position leaves the parameter
        /// off the charts.
        /// </summary>
        [TestMethod]
        public void SavedProject_OpensWithValuesArchiveItemsAndChartPositions()
        {
            var configuration = TbkServiceConfiguration.GetInstance();
            configuration.AutoReadValues = false;
            var manager = new ProjectManager();
            var project = ProjectFromSample();
            Param(project, "0100").Value = BitConverter.GetBytes(5.5f);
            Param(project, "0300").IndexArrayValue = new[] { BitConverter.GetBytes(1f), BitConverter.GetBytes(2f) };
            Param(project, "0200").PositionInGraph = 2;
            var hourKey = new DateTime(2026, 12, 1, 10, 0, 0).Ticks.ToString();
            var item = new ArchiveItem { Date = "01.12.2026 10-11", ModuleName = "8002" };
            item.ParamAddressToValueMap["0400"] = new ArchiveItemValue("0000C03F00", "0400");
            project.TypeToDateToArchiveItemsMap["1"] = new System.Collections.Generic.Dictionary<string, ArchiveItem> { [hourKey] = item };

            var projectFile = manager.ConvertToProjectFileDTO(project);
            projectFile.ParamAddressToSelectedMap["0201:Текущ"] = "True";
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prj");
            File.WriteAllText(fileName, JsonSerializer.Serialize(projectFile));
            try
            {
                var opened = (Project)manager.OpenProjectWithoutExceptionHandlingForTbkService(fileName, TbkServiceDevice.SampleBd);

                Assert.AreEqual(fileName, opened.FileName);
                Assert.AreEqual(fileName, configuration.ProjectPath);
                Assert.AreEqual(5.5f, BitConverter.ToSingle(Param(opened, "0100").Value));
                Assert.AreEqual(2, Param(opened, "0300").IndexArrayValue.Length);
                Assert.AreEqual(2, Param(opened, "0200").PositionInGraph);
                Assert.AreEqual(127, Param(opened, "0201").PositionInGraph);
                var openedItem = opened.TypeToDateToArchiveItemsMap["1"][hourKey];
                Assert.AreEqual(1.5f, BitConverter.ToSingle(openedItem.ParamAddressToValueMap["0400"].Value));
                Assert.AreEqual("8002", openedItem.ModuleName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
