/*
 * An Entity Framework Core migration that builds the MeterSettingsValue table in stages. Up first
 * creates the table with its key, timestamp, discriminator and meter link, then adds the text
 * columns in a loop, then indexes the meter column. Down reverses all of this with a single table
 * drop.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20260331050229_Creating_MeterSettingsValue_Table")]
    public partial class Creating_MeterSettingsValue_Table : Migration
    {
        /// <summary>
        /// Creates MeterSettingsValue: one row of settings text slots V1 to V750 per meter, removed
        /// with its meter.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the four fixed columns are declared here, because the loop below can only add
            // columns after the table exists.
            migrationBuilder.CreateTable(
                name: "MeterSettingsValue",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    Discriminator = table.Column<string>(nullable: false),
                    MeterId = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeterSettingsValue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeterSettingsValue_Meter_MeterId",
                        column: x => x.MeterId,
                        principalTable: "Meter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The bounds are inclusive, so this adds 750 columns named without padding: for
            // example, i = 7 gives V7 and i = 750 gives V750.
            for (int i = 1; i <= 750; i++)
            {
                migrationBuilder.AddColumn<string>(
                    name: "V" + i,
                    table: "MeterSettingsValue",
                    nullable: true);
            }

            // The index is not unique, so the schema itself allows several rows for the same
            // MeterId.
            migrationBuilder.CreateIndex(
                name: "IX_MeterSettingsValue_MeterId",
                table: "MeterSettingsValue",
                column: "MeterId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its added columns, index and foreign key.
            migrationBuilder.DropTable("MeterSettingsValue");
        }
    }
}
