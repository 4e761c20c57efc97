using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB;
using Welnolin.Base.Dispatcher.DB.Repositories;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Base.Dispatcher.Reports;
using Welnolin.Base.Dispatcher.Reports.HtmlParser;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;

namespace Welnolin.Tests.Reports
{
    /// <summary>
    /// Each report test gets its own sample database and reads numbers in the invariant culture.
    /// </summary>
    public abstract class ReportsFixture
    {
        private protected ReportsTestData _data;

        [TestInitialize]
        public void InitData()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            _data = new ReportsTestData();
        }

        [TestCleanup]
        public void CleanupData() => _data.Dispose();
    }

    /// <summary>
    /// A database made by the start's migrate path, holding one 8002 meter with two days of hour
    /// values (Q_otop = 0.01 x (hour + 1), V_pod = 1.5, T_pod = 60 or 61), a current value, its
    /// settings and two periods: WINTER from November, SUMMER from 2 December 12:00.
    /// </summary>
    internal sealed class ReportsTestData : IDisposable
    {
        public static readonly DateTime Start = new DateTime(2026, 12, 1);
        public static readonly DateTime End = Start.AddHours(47);

        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");

        public ReportsTestData()
        {
            new TbkDispatcherConfiguration().BdTbkPath = _dbPath;
            new TbkDispatcherConfiguration().ConfigurationBdTbkPath = Path.Combine(AppContext.BaseDirectory, "BD");
            Factory = new TbkDispatcherContextFactory();
            using (var context = Factory.CreateInstance())
            {
                TbkDispatcherDBChecker.ApplyMigrations(context.Database);
            }

            var address = new AddressRepository(Factory).Save(new Address { City = "Город", Street = "Улица", Number = "1" });
            var device = new DeviceRepository(Factory).Save(new Device { AddressId = address.Id, SerialNumber = "12345", ModuleType = "8002" });
            Meter = new MeterRepository(Factory).Save(new Meter { Number = "12345", Model = "ТБК-100", ModelType = "8002", AddressId = address.Id, DeviceId = device.Id });

            var values = new List<MeterValue>();
            for (var i = 0; i < 48; i++)
            {
                values.Add(new TbkValue { MeterId = Meter.Id, ReadTimestamp = Start.AddHours(i), ValueType = MeterValueType.HOUR.Value, Q_otop = 0.01 * (i + 1), V_pod = 1.5, T_pod = 60 + i % 2 });
            }
            values.Add(new TbkValue { MeterId = Meter.Id, ReadTimestamp = End, ValueType = MeterValueType.CURRENT.Value, Q_otop = 123.4567, V_pod = 89, T_pod = 61, T_obr = 45 });
            new MeterValueRepository(Factory).SaveOnlyNew(values);

            Periods = new MeterPeriodRepository(Factory);
            Periods.SaveAll(new List<MeterPeriod>
            {
                new MeterPeriod { MeterId = Meter.Id, PeriodStart = Start.AddMonths(-1), PeriodType = MeterPeriodType.WINTER },
                new MeterPeriod { MeterId = Meter.Id, PeriodStart = Start.AddHours(36), PeriodType = MeterPeriodType.SUMMER }
            });

            new MeterSettingsValueRepositore(Factory).SaveData(new TbkSettingsValue { MeterId = Meter.Id, Net_number_RS_485 = "5", Zamena_Thi = "20" });
        }

        public MetersDispatcherContextFactory Factory { get; }
        public Meter Meter { get; }
        public MeterPeriodRepository Periods { get; }

        public static string Template(string file)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ReportsTemplates", file));
        }

        /// <summary>
        /// The stored hour values as report rows, the template's tariff split filled in by the
        /// meter's periods: a WINTER hour counts to the winter name, a SUMMER hour to the summer one.
        /// </summary>
        public List<ReportContextRow> HourRows(string template)
        {
            var splits = HtmlUtilParser.GetAdditionalParametersFromTemplate(template);
            var periods = Periods.FindAllByMeterAndPeriodsWithStartingPeriod(Meter, Start, End);
            var rows = new List<ReportContextRow>();
            foreach (var value in new MeterValueRepository(Factory).Find(Meter.Id, MeterValueType.HOUR, Start, End))
            {
                var row = new ReportContextRow(value);
                var period = periods.Last(p => p.PeriodStart <= value.ReadTimestamp).PeriodType;
                foreach (var split in splits)
                {
                    var part = (double?)typeof(TbkValue).GetProperty(split.Key).GetValue(value);
                    row.AdditionalValues[split.Value.WinterParamName] = period == MeterPeriodType.WINTER ? part : 0;
                    row.AdditionalValues[split.Value.SummerParamName] = period == MeterPeriodType.SUMMER ? part : 0;
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// The rows between "all" group rows, as the meter info view wraps them.
        /// </summary>
        public static List<ReportContextRow> WithTotals(List<ReportContextRow> rows)
        {
            var result = new List<ReportContextRow> { new ReportContextGroupRow(rows, true, "all", rows[0]) };
            result.AddRange(rows);
            result.Add(new ReportContextGroupRow(rows, false, "all", rows[0]));
            return result;
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }
    }
}
