using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;

namespace Welnolin.Tests.TbkDispatcherDBTests
{
    [TestClass]
    public class TbkDispatcherDBCheckerTests
    {
        private string _dbPath;

        [TestInitialize]
        public void Init()
        {
            _dbPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            new TbkDispatcherConfiguration().BdTbkPath = _dbPath;
        }

        [TestCleanup]
        public void Cleanup()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }

        [TestMethod]
        public void NewDatabase_IsCreatedWithEveryMappedTableAndColumn()
        {
            using (var context = new TbkDispatcherContextFactory().CreateInstance())
            {
                Assert.IsTrue(TbkDispatcherDBChecker.ApplyMigrations(context.Database));

                Assert.IsFalse(context.Database.HasPendingModelChanges());
                AssertSchemaHoldsModel(context);
                // The next start finds nothing to do.
                Assert.IsFalse(TbkDispatcherDBChecker.ApplyMigrations(context.Database));
            }
        }

        [TestMethod]
        public void OlderDatabase_IsMigrated()
        {
            // A database of the program before MeterSettingsValue got V751-V790; its history also
            // holds the first steps' ids that have no class here.
            using (var old = new TbkDispatcherContext(_dbPath))
            {
                old.GetService<IMigrator>().Migrate("20260416090450_Add_SeriesNumber_To_Meter");
                foreach (var id in new[] { "20200812125456_1_add_from_V39_to_V79_to_MeterValue", "20201209_AddNewIndexes" })
                    old.Database.ExecuteSql($"INSERT INTO __EFMigrationsHistory VALUES ({id}, {"3.1.4"})");
            }

            using (var context = new TbkDispatcherContextFactory().CreateInstance())
            {
                Assert.IsTrue(TbkDispatcherDBChecker.ApplyMigrations(context.Database));

                Assert.IsFalse(context.Database.GetPendingMigrations().Any());
                AssertSchemaHoldsModel(context);
            }
        }

        private static void AssertSchemaHoldsModel(MetersDispatcherContext context)
        {
            foreach (var entityType in context.Model.GetEntityTypes())
            {
                var table = entityType.GetTableName();
                var columns = context.Database.SqlQuery<string>($"SELECT name AS Value FROM pragma_table_info({table})").ToList();
                foreach (var property in entityType.GetProperties())
                    CollectionAssert.Contains(columns, property.GetColumnName(), table);
            }
        }
    }
}
