/*
 * Extends the MeterSettingsValue table with ten nullable text columns, V751 through V760, and
 * removes them again on rollback. EF Core runs Up when applying this migration to a
 * TbkDispatcherContext database and Down when reverting past it; the migration id in the attribute
 * fixes its place in the sequence. Up and Down must name the same ten columns so that a rollback
 * returns the table to its earlier shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

// ReSharper disable InconsistentNaming
namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260707111241_Add_v751_v760_to_MeterSettingsValue")]
    public partial class Add_v751_v760_to_MeterSettingsValue : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because every new column is nullable, existing rows simply get NULL and no default
            // value is needed, so this succeeds on a table that already holds data.
            migrationBuilder.AddColumn<string>(
                name: "V751",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V752",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V753",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V754",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V755",
                table: "MeterSettingsValue",
                nullable: true);

            // No column type is given, so the database provider chooses the store type it maps
            // string to.
            migrationBuilder.AddColumn<string>(
                name: "V756",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V757",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V758",
                table: "MeterSettingsValue",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "V759",
                table: "MeterSettingsValue",
                nullable: true);

            // V760 is the last of the ten; a new field in this range needs both an AddColumn here
            // and a matching DropColumn in Down.
            migrationBuilder.AddColumn<string>(
                name: "V760",
                table: "MeterSettingsValue",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns permanently discards any values stored in them, so reverting
            // loses that data even if Up is later reapplied.
            migrationBuilder.DropColumn(
                name: "V751",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V752",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V753",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V754",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V755",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V756",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V757",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V758",
                table: "MeterSettingsValue");

            migrationBuilder.DropColumn(
                name: "V759",
                table: "MeterSettingsValue");

            // The drops run in the same order as the adds; the columns do not depend on each
            // other, so the order has no effect.
            migrationBuilder.DropColumn(
                name: "V760",
                table: "MeterSettingsValue");
        }
    }
}
