using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260331050229_Creating_MeterSettingsValue_Table")]
    public partial class Creating_MeterSettingsValue_Table : Migration
    {
        /// <summary>
        /// Rolling back this migration drops the MeterSettingsValue table, and all stored meter
        /// setting values are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The table name must match the one the forward migration creates, or the rollback
            // fails.
            migrationBuilder.DropTable("MeterSettingsValue");
        }
    }
}
