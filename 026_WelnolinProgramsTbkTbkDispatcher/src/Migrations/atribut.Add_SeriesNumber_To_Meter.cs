/*
 * Entity Framework Core migration for the TbkDispatcherContext schema that adds an optional Series
 * text column to the Meter table, and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260416090450_Add_SeriesNumber_To_Meter")]
    public partial class Add_SeriesNumber_To_Meter : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Meter rows stay valid without a default value.
            migrationBuilder.AddColumn<string>(
                name: "Series",
                table: "Meter",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes any Series values that were stored.
            migrationBuilder.DropColumn(
                name: "Series",
                table: "Meter");
        }
    }
}
