/*
 * Sets up the Entity Framework Core session for the meter dispatcher database. It has one set per
 * table, a fixed SQLite file and rules for the model. Repositories get instances through the
 * abstract factory below and dispose of them after each call.
 */
using Welnolin.Base.Dispatcher.Entities;

using Microsoft.EntityFrameworkCore;

namespace Welnolin.Base.Dispatcher.DB
{
    public class MetersDispatcherContext : DbContext
    {
        public DbSet<Address> Address { get; set; }
        public DbSet<Device> Device { get; set; }
        public DbSet<Meter> Meter { get; set; }
        public DbSet<MeterValue> MeterValue { get; set; }
        public DbSet<MeterEvent> MeterEvent { get; set; }
        public DbSet<MeterPeriod> MeterPeriod { get; set; }
        public DbSet<MeterSettingsValue> MeterSettingsValue { get; set; }
        /// <summary>
        /// Maps the migration history table as an ordinary entity set, so it can be queried like
        /// the other tables.
        /// </summary>
        public DbSet<MigrationHistory> __EFMigrationsHistory { get; set; }

        public MetersDispatcherContext() : base()
        {
        }

        /// <summary>
        /// The file name is relative, so SQLite resolves it against the process working directory
        /// and the database sits wherever the program is started.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseSqlite($"Filename=MetersDispatcher.db");

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // configure model structure and logic to be executed
            // when this context is being created
            foreach (var val in Entities.MeterValue.MeterValueConfiguration.GetBaseProperties())
            {
                // Each name returned by the configuration class is registered as a mapped
                // property, so the columns of both value entities follow those lists.
                modelBuilder
                    .Entity<MeterValue>()
                    .Property(val);
            }

            foreach (var val in Entities.MeterSettingsValue.MeterValueSettingsConfiguration.GetBaseProperties())
            {
                modelBuilder
                    .Entity<MeterSettingsValue>()
                    .Property(val);
            }

            modelBuilder.Entity<Address>().HasMany(c => c.Meters).WithOne(e => e.Address);//A many-to-1 relationship as stated by the database schema
        }
    }

    public abstract class MetersDispatcherContextFactory
    {
        public abstract MetersDispatcherContext CreateInstance();

        public abstract MetersDispatcherContext CreateInstance(string dbPath);
    }
}
