using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Tool.DeviceContext.Exceptions;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
using ParamGroupProjectTreeModel = Welnolin.Base.Tool.ProjectTree.Models.ParamGroupProjectTreeModel;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProject.Model;
using Welnolin.Tests.ImportExport;

namespace Welnolin.Tests.ProjectTreeViewModels
{
    [TestClass]
    public class ProjectTreeViewModelsTests
    {
        private static List<IValueParam> Group(Project project, string name)
        {
            return project.ParamGroups.First(g => g.Name == name).Parameters;
        }

        /// <summary>
        /// The group chosen in the tree is read by ParamsDetailsViewModel's "read all": each
        /// parameter the project's access filter shows.
        /// </summary>
        [TestMethod]
        public async Task GroupParameters_AreReadUpToTheProjectsAccessLevel()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            var model = new ParamGroupProjectTreeModel(project);
            var viewModel = new ParamsDetailsViewModel(model, device.Context);

            model.SelectParamGroup(project.ParamGroups.First(g => g.Name == "Текущие значения"));
            await viewModel.ReadAllCommand.ExecuteAsync();
            model.SelectParamGroup(project.ParamGroups.First(g => g.Name == "Общие параметры"));
            await viewModel.ReadAllCommand.ExecuteAsync();

            var current = Group(project, "Текущие значения");
            CollectionAssert.AreEqual(new[] { 1.25f, 12.5f, 70f, 40f }, current.Select(p => BitConverter.ToSingle(p.Value)).ToArray());
            CollectionAssert.AreEqual(current[0].Value, current[0].ReadedValue);
            var common = Group(project, "Общие параметры");
            Assert.AreEqual("1234", common.Single(p => p.Address == "F001").ViewValue);
            Assert.AreEqual(10.5f, BitConverter.ToSingle(common.Single(p => p.Address == "0100").Value));
            Assert.AreEqual(0, common.Single(p => p.Address == "0101").Value.Length, "installer level is above the user's filter");
        }

        /// <summary>
        /// ParamsDetailsViewModel writes the selected parameters in order through
        /// ParamsWriteMethod, each read back; one above the program's level is refused by the
        /// device and stops the write with ParamWriteException.
        /// </summary>
        [TestMethod]
        public async Task SelectedParameters_AreWrittenAndReadBack_UntilTheDeviceRefusesOne()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            TbkDeviceAccessManager.GetInstance().SetAccessLevel(ParamAccessType.Installer);
            var viewModel = new ParamsDetailsViewModel(new ParamGroupProjectTreeModel(project), device.Context);
            var common = Group(project, "Общие параметры");
            var selected = new List<IValueParam> { common.Single(p => p.Address == "0102"), common.Single(p => p.Address == "0101"), common.Single(p => p.Address == "0100") };
            selected[0].Value = BitConverter.GetBytes(33f);
            selected[1].Value = BitConverter.GetBytes(22f);
            selected[2].Value = BitConverter.GetBytes(11f);

            var refused = await Assert.ThrowsExactlyAsync<ParamWriteException>(() => viewModel.WriteSelectedCommand.ExecuteAsync(selected));

            Assert.AreEqual("0102", refused.ParamAddress);
            Assert.AreEqual(11f, BitConverter.ToSingle(device.Meter.GetRegister("0100")));
            Assert.AreEqual(22f, BitConverter.ToSingle(device.Meter.GetRegister("0101")));
            CollectionAssert.AreEqual(selected[1].Value, selected[1].ReadedValue);
            Assert.AreEqual(30.5f, BitConverter.ToSingle(device.Meter.GetRegister("0102")));
        }

        /// <summary>
        /// An index array is read element by element into the editor and an edited element is
        /// written back.
        /// </summary>
        [TestMethod]
        public async Task IndexArray_IsReadAndAnEditedElementWritten()
        {
            using var device = new TbkServiceDevice();
            var project = device.CreateProjectFromDevice();
            TbkDeviceAccessManager.GetInstance().SetAccessLevel(ParamAccessType.Installer);
            var tariffs = (ValueParam)Group(project, "Тарифы").Single();
            var viewModel = new IndexParamViewModel(new IndexParamListModel(tariffs), device.Context, project);

            await viewModel.ReadAllCommand.ExecuteAsync();

            CollectionAssert.AreEqual(Enumerable.Range(1, 8).Select(i => i * 1.5f).ToArray(),
                viewModel.ParamList.Select(p => BitConverter.ToSingle(p.Value)).ToArray());

            ((IndexValueParam)viewModel.ParamList[3]).Value = BitConverter.GetBytes(9.75f);
            await viewModel.WriteAllCommand.ExecuteAsync();

            Assert.AreEqual(9.75f, BitConverter.ToSingle(device.Meter.GetArrayElement("0300", 3)));
            Assert.AreEqual(9.75f, BitConverter.ToSingle(tariffs.ReadedIndexArrayValue[3]));
        }
    }
}
