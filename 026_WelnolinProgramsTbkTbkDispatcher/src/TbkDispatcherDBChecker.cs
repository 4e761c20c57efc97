/*
 * Checks and upgrades the TBK SQLite database before the dispatcher uses it, showing WPF message
 * boxes along the way. Launch checks read the configured path, report a missing file and, for a
 * configured database, ask before migrating. Settings-change checks take a new path directly.
 * Migration first back-fills EF's history table for older databases and then runs pending EF
 * migrations. Any actual migration starts a new instance of the executable and makes the check
 * return false.
 */
using Welnolin.Base.Dispatcher.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB
{
    public class TbkDispatcherDBChecker
    {
        private static readonly string CHECK_DATABASE_ON_LAUNCH_MESSAGE = "Версия базы данных требует обновления, вы действительно хотите обновить (предыдущие версии программы ТБК-Диспетчер могут вызывать ошибку при работе с обновлённой базой)? Нет - завершение работы программы. Да - обновление базы данных (может занять около минуты).";
        private static readonly string CHECK_DATABASE_ON_SETTINGS_CHANGE_MESSAGE = "Версия базы данных требует обновления, вы действительно хотите обновить (предыдущие версии программы ТБК-Диспетчер могут вызывать ошибку при работе с обновлённой базой)? Нет - путь до БД не изменится. Да - обновление базы данных (может занять около минуты) с последующей перезагрузкой приложения.";

        /// <summary>
        /// Equals the number of history rows inserted by FillMigrationsTableWithAppliedMigrations;
        /// a database reporting fewer applied migrations gets the back-fill.
        /// </summary>
        private const int CURRENTLY_APPLIED_MIGRATIONS = 8;

        /// <summary>
        /// An empty configured path is not an error here; it passes through and is replaced with
        /// the default file in the overload below.
        /// </summary>
        public static bool CheckDatabase() 
        {
            var configuration = new TbkDispatcherConfiguration();

            if (IsPathToBdSet(configuration.BdTbkPath) && !File.Exists(configuration.BdTbkPath))
            {
                MessageBox.Show("База данных по пути '" + System.IO.Path.GetFullPath(configuration.BdTbkPath) + "' не найдена ", "Ошибка",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return CheckDatabase(configuration.BdTbkPath);
        }

        private static bool IsPathToBdSet(string BdTbkPath)
        {
            return !string.IsNullOrEmpty(BdTbkPath);
        }

        /// <summary>
        /// db - после сохранения настроек
        /// </summary>
        /// <param name="bdTbkPath"></param>
        /// <returns></returns>
        public static bool CheckMigrationsOnSettingsChange(string bdTbkPath)
        {
            var database = new TbkDispatcherContextFactory().CreateInstance(bdTbkPath).Database;
            return CheckMigrations(database, CHECK_DATABASE_ON_SETTINGS_CHANGE_MESSAGE);
        }

        /// <summary>
        /// db - при запуске программы (при наличии предыдущих настроек)
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public static bool CheckMigrationsOnLaunch(DatabaseFacade database)
        {
            return CheckMigrations(database, CHECK_DATABASE_ON_LAUNCH_MESSAGE);
        }

        /// <summary>
        /// Returns false only when migrations are pending and the dialog result is No; with nothing
        /// pending no dialog is shown.
        /// </summary>
        private static bool CheckMigrations(DatabaseFacade database, string message)
        {
            if (database.GetPendingMigrations().Any())
            {
                var userAgrees = MessageBox.Show(message, "Предупреждение", 
                    MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.No;
                if (!userAgrees)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CheckDatabase(string bdTbkPath)
        {
            bool isBdPathSet = IsPathToBdSet(bdTbkPath);
            if (!isBdPathSet)
            {
                // Example: an empty path becomes "./TbkDispatcher.db", isBdPathSet stays false, so
                // no prompt is shown and MigrateDatabase creates or upgrades that file directly.
                bdTbkPath = "./TbkDispatcher.db"; //Чтобы запускался EF Migrator при isDbExist == false
            }
            var database = new TbkDispatcherContextFactory().CreateInstance(bdTbkPath).Database;
            // The confirmation is asked only for a configured path; declining yields false and
            // skips migration.
            return (isBdPathSet && !CheckMigrationsOnLaunch(database)) ? false : MigrateDatabase(database);
        }

        
        /// <summary>
        ///  db - после сохранения настроек
        /// </summary>
        /// <param name="bdTbkPath"></param>
        public static bool CheckDatabaseOnSettingsChange(string bdTbkPath)
        {
            return MigrateDatabase(new TbkDispatcherContextFactory().CreateInstance(bdTbkPath).Database);
        }

        /// <summary>
        /// Returns false after launching a new process whenever ApplyMigrations changed the
        /// database, and returns true when it was already current.
        /// </summary>
        private static bool MigrateDatabase(DatabaseFacade database)
        {
            if (ApplyMigrations(database))
            {
                System.Diagnostics.Process.Start(Environment.ProcessPath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The migrate step of MigrateDatabase, without the restart: true when the database was
        /// created or migrated.
        /// </summary>
        public static bool ApplyMigrations(DatabaseFacade database)
        {
            // Existence and the applied count are read before any schema change, so the back-fill
            // decision reflects the database as found.
            bool isDbExists = GetIsDbExists(database);
            var appliedMigrations = GetAppliedMigrationsCount(database);
            // Example: an existing database reporting 3 applied migrations is below 8, so the
            // table is ensured and the eight ids are inserted; rows already present are skipped by
            // INSERT OR IGNORE.
            if (isDbExists && appliedMigrations < CURRENTLY_APPLIED_MIGRATIONS)
            {
                CreateMigrationsTable(database);
                FillMigrationsTableWithAppliedMigrations(database);
            }
            // Migrate applies only migrations not yet recorded in the history table; back-filled
            // ids with no class here do not count.
            if (!isDbExists || database.GetPendingMigrations().Any())
            {
                // For a missing database this creates the schema from the first migration onward.
                database.Migrate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// IF NOT EXISTS makes this harmless when the history table is already there.
        /// </summary>
        private static void CreateMigrationsTable(DatabaseFacade database)
        {
            database.ExecuteSqlRaw("CREATE TABLE IF NOT EXISTS __EFMigrationsHistory" +
                "(MigrationId TEXT NOT NULL CONSTRAINT PK___EFMigrationsHistory PRIMARY KEY," +
                "ProductVersion TEXT NOT NULL, UNIQUE(MigrationId, ProductVersion));");
        }

        private static void FillMigrationsTableWithAppliedMigrations(DatabaseFacade database)
        {
            // All eight inserts run in one transaction, and INSERT OR IGNORE means repeating the
            // back-fill adds no duplicate rows.
            database.ExecuteSqlRaw("BEGIN TRANSACTION;" +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20200812124714_InitialCreate',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20200812125456_1_add_from_V39_to_V79_to_MeterValue',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20200812125759_2_add_from_V39_to_V79_to_MeterValue',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20200813065413_3_Meter_Add_ModelType',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20201103043752_AddNewValueColumnsMigration',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20201127093323_AddNewMeterValues',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20201209_AddNewIndexes',	'3.1.4'); " +
                "INSERT OR IGNORE  INTO __EFMigrationsHistory  VALUES ('20210607051003_Meter_Add_IsWinter_Default_True',	'3.1.4'); " +
                "COMMIT;");
        }

        /// <summary>
        /// Probes the database being checked by reading one row. Only a "no such table" error
        /// counts as a missing database; any other exception is treated as an existing one.
        /// </summary>
        private static bool GetIsDbExists(DatabaseFacade database)
        {
            try
            {
                // The cast requires the facade to come from a TbkDispatcherContext; every caller
                // here obtains it through TbkDispatcherContextFactory.
                var bdTbkContext = (TbkDispatcherContext)database.GetService<ICurrentDbContext>().Context;
                var findResult = bdTbkContext.Address.Find((long)1);
            }
            catch (Exception ex)
            {
                // The match is on the exception message text, so an error worded differently is
                // not taken as a missing table.
                if (ex.Message.Contains("no such table"))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsMigrationExists(DatabaseFacade database, string migrationName)
        {
            var migration = database.GetAppliedMigrations().FirstOrDefault(m => m.Equals(migrationName));
            return migration == null ? false : true;
        }

        private static int GetAppliedMigrationsCount(DatabaseFacade database)
        {
            // The count is compared against CURRENTLY_APPLIED_MIGRATIONS in ApplyMigrations.
            return database.GetAppliedMigrations().ToList().Count;
        }
    }
}
