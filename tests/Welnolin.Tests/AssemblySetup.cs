using System;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Welnolin.Tests
{
    [TestClass]
    public static class AssemblySetup
    {
        /// <summary>
        /// What the programs' start does on .NET 10: windows-1251 for the BD files and the
        /// program's config for LogsHelper.
        /// </summary>
        [AssemblyInitialize]
        public static void Init(TestContext context)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "Welnolin.Tests.dll.config"));
        }
    }
}
