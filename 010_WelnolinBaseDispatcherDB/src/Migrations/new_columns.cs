/*
 * Reverses an Entity Framework Core migration by dropping six tables when it is rolled back, with
 * no other schema changes in this direction.
 */
using Welnolin.Base.Dispatcher.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Base.Dispatcher.DB.Migrations
{
    public partial class new_columns : Migration
    {
        /// <summary>
        /// Runs only on rollback; the drop order puts the three Meter-prefixed tables before Meter,
        /// then Device, then Address.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "MeterEvent");

            migrationBuilder.DropTable(
                name: "MeterPeriod");

            migrationBuilder.DropTable(
                name: "MeterValue");

            // Meter is dropped after MeterEvent, MeterPeriod and MeterValue; if those tables hold
            // foreign keys to it, dropping it earlier would fail.
            migrationBuilder.DropTable(
                name: "Meter");

            migrationBuilder.DropTable(
                name: "Device");

            migrationBuilder.DropTable(
                name: "Address");
        }
    }
}
