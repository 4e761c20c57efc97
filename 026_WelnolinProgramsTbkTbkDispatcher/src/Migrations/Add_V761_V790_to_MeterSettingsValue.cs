/*
 * Extends the MeterSettingsValue table with thirty nullable text columns, V761 through V790, and
 * removes them again on rollback. The DbContext attribute ties the migration to
 * TbkDispatcherContext. The Migration attribute supplies the identifier whose leading timestamp EF
 * Core uses to order it among the other migrations and to record it in the history table once
 * applied. Up and Down mirror each other: every column Up adds, Down drops.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Welnolin.Programs.Tbk.TbkDispatcher.Entities;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260803084740_Add_V761_V790_to_MeterSettingsValue")]
    public partial class Add_V761_V790_to_MeterSettingsValue : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward. EF Core applies it once, then records the
        /// migration identifier so it is not applied again.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The first argument is the column name and the second is the table. No type or length
            // is passed, so the provider's default store type for string is used. Because of
            // nullable: true, the column can be added to a table that already holds rows, and
            // those rows simply get NULL here.
            migrationBuilder.AddColumn<string>("V761", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V762", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V763", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V764", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V765", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V766", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V767", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V768", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V769", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V770", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V771", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V772", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V773", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V774", "MeterSettingsValue", nullable: true);
            // Counting from V761, this is the fifteenth column. The names run consecutively with
            // no gaps up to V790, thirty columns in all.
            migrationBuilder.AddColumn<string>("V775", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V776", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V777", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V778", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V779", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V780", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V781", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V782", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V783", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V784", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V785", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V786", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V787", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V788", "MeterSettingsValue", nullable: true);
            migrationBuilder.AddColumn<string>("V789", "MeterSettingsValue", nullable: true);
            // This is the last of the thirty. Adding or removing a column in this block needs the
            // same edit in Down, so that a rollback leaves the table as it was before Up.
            migrationBuilder.AddColumn<string>("V790", "MeterSettingsValue", nullable: true);
        }

        /// <summary>
        /// Runs when migrating back to an earlier migration. It deletes the columns together with
        /// any values stored in them, so a rollback loses that data.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop names the same table as its AddColumn. The columns do not depend on each
            // other, so the order of the drops does not matter.
            migrationBuilder.DropColumn("V761", "MeterSettingsValue");
            migrationBuilder.DropColumn("V762", "MeterSettingsValue");
            migrationBuilder.DropColumn("V763", "MeterSettingsValue");
            migrationBuilder.DropColumn("V764", "MeterSettingsValue");
            migrationBuilder.DropColumn("V765", "MeterSettingsValue");
            migrationBuilder.DropColumn("V766", "MeterSettingsValue");
            migrationBuilder.DropColumn("V767", "MeterSettingsValue");
            migrationBuilder.DropColumn("V768", "MeterSettingsValue");
            migrationBuilder.DropColumn("V769", "MeterSettingsValue");
            migrationBuilder.DropColumn("V770", "MeterSettingsValue");
            migrationBuilder.DropColumn("V771", "MeterSettingsValue");
            migrationBuilder.DropColumn("V772", "MeterSettingsValue");
            migrationBuilder.DropColumn("V773", "MeterSettingsValue");
            migrationBuilder.DropColumn("V774", "MeterSettingsValue");
            migrationBuilder.DropColumn("V775", "MeterSettingsValue");
            migrationBuilder.DropColumn("V776", "MeterSettingsValue");
            migrationBuilder.DropColumn("V777", "MeterSettingsValue");
            migrationBuilder.DropColumn("V778", "MeterSettingsValue");
            migrationBuilder.DropColumn("V779", "MeterSettingsValue");
            migrationBuilder.DropColumn("V780", "MeterSettingsValue");
            migrationBuilder.DropColumn("V781", "MeterSettingsValue");
            migrationBuilder.DropColumn("V782", "MeterSettingsValue");
            migrationBuilder.DropColumn("V783", "MeterSettingsValue");
            migrationBuilder.DropColumn("V784", "MeterSettingsValue");
            migrationBuilder.DropColumn("V785", "MeterSettingsValue");
            migrationBuilder.DropColumn("V786", "MeterSettingsValue");
            migrationBuilder.DropColumn("V787", "MeterSettingsValue");
            migrationBuilder.DropColumn("V788", "MeterSettingsValue");
            migrationBuilder.DropColumn("V789", "MeterSettingsValue");
            // After this last drop, the table has the same columns it had before Up ran.
            migrationBuilder.DropColumn("V790", "MeterSettingsValue");
        }
    }
}
