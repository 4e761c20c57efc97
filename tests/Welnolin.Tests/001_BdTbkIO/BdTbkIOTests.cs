using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.BdTbkIO.Writer;

namespace Welnolin.Tests.BdTbkIO
{
    [TestClass]
    public class BdTbkIOTests
    {
        public static readonly string SampleBd = Path.Combine(AppContext.BaseDirectory, "BD");

        [TestMethod]
        public void SampleModule_ReadsTasksParametersAndAlgorithms()
        {
            var taskQueue = BdTbkReader.ReadTaskQueue(SampleBd, "8002");
            var module = BdTbkReader.ReadModule(SampleBd, "8002", taskQueue);

            Assert.AreEqual(6, taskQueue.Tasks.Count);
            Assert.AreEqual("Общие параметры", taskQueue.Tasks[0].Header.TaskName);
            var coefficient = taskQueue.Tasks[0].Parameters[7].Header;
            Assert.AreEqual("Коэффициент расходомера", coefficient.Name);
            Assert.AreEqual("2200", coefficient.ParamAccess.ToString("X4"));
            Assert.AreEqual(unchecked((short)0x8002), module.Header.Number);
            Assert.AreEqual(6, module.Algorithms.Count);
            var tariffs = module.Algorithms.Single(a => a.Header.Number == 0x0A06).Parameters.Single().Header;
            Assert.AreEqual(1, tariffs.IsArray);
            Assert.AreEqual(8, tariffs.ArrayDimensions);
        }

        [TestMethod]
        public void WrittenModuleAndTaskQueue_ReadBackEqual()
        {
            var taskQueue = BdTbkReader.ReadTaskQueue(SampleBd, "8002");
            var module = BdTbkReader.ReadModule(SampleBd, Path.Combine(SampleBd, "Mod", "8002.mod"));
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            foreach (var folder in new[] { "Task", "Mod", "Alg" })
                Directory.CreateDirectory(Path.Combine(copy, folder));
            try
            {
                foreach (var algorithm in module.Algorithms)
                    BdTbkWriter.WriteAlgorithm(algorithm, Path.Combine(copy, "Alg", algorithm.Header.Number.ToString("X4") + ".alg"));
                BdTbkWriter.WriteModule(module, Path.Combine(copy, "Mod", "8002.mod"));
                BdTbkWriter.WriteTaskQueue(taskQueue, Path.Combine(copy, "Task", "8002.tsk"));

                Assert.AreEqual(module, BdTbkReader.ReadModule(copy, Path.Combine(copy, "Mod", "8002.mod")));
                Assert.AreEqual(taskQueue, BdTbkReader.ReadTaskQueue(copy, "8002"));
            }
            finally
            {
                Directory.Delete(copy, true);
            }
        }
    }
}
