using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    [TestClass]
    public static class AssemblySetup
    {
        /// <summary>
        /// .NET Framework pointed APP_CONFIG_FILE at the test assembly's config, which LogsHelper
        /// reads; .NET 10 does not, so it is set here.
        /// </summary>
        [AssemblyInitialize]
        public static void Init(TestContext context)
        {
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "Welnolin.Programs.Tbk.TbkService.CalibrationTests.dll.config"));
        }
    }
}
