/*
 * Defines the Entity Framework Core context for the TBK dispatcher's SQLite archive. It adds value
 * and settings sets to the base dispatcher context and keeps the database file path in BdTbkPath.
 * Both constructors set that path before EF first asks for options, and OnConfiguring builds the
 * SQLite connection from it.
 */
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;
using Microsoft.EntityFrameworkCore;

using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB
{
    public class TbkDispatcherContext : MetersDispatcherContext
    {
        public string BdTbkPath { get; set; }
        public TbkDispatcherContext(string bdTbkPath)
        {
            this.BdTbkPath = bdTbkPath;
        }

        /// <summary>
        /// When the configuration gives a null or empty path, the context falls back to
        /// "TbkDispatcher.db", which is relative to the process working directory.
        /// </summary>
        public TbkDispatcherContext()
        {            
            TbkDispatcherConfiguration cfg = new TbkDispatcherConfiguration();
            this.BdTbkPath = (string.IsNullOrEmpty(cfg.BdTbkPath)) ? "TbkDispatcher.db" : cfg.BdTbkPath;
        }

        //Архив 
        public DbSet<TbkValue> MeterValue { get; set; }
        /// <summary>
        /// The two sets hold the archived meter values and the meter settings values.
        /// </summary>
        public DbSet <TbkSettingsValue> MeterSettingsValue { get; set; }



        /// <summary>
        /// Необходимо указать  через конструктор TbkDispatcherContext(string bdTbkPath) путь до базы данных
        /// </summary>
        /// <param name="optionsBuilder"></param>
        protected override void OnConfiguring (DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseSqlite(@"Filename=" + this.BdTbkPath);
            

       

    }
}
