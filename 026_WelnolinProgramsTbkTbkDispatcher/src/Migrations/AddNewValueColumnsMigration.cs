/*
 * Migrates the SQLite schema behind TbkDispatcherContext one step. Up adds 101 nullable REAL
 * columns, V80 through V180, to MeterValue, then creates a MeterPeriod table tied to Meter and
 * indexes it. Down reverses this: it drops the table first and the columns after. EF Core's
 * migrator runs Up when it moves a database forward past this step and Down when it moves one
 * back. BuildTargetModel describes every entity of the context as it stands once Up has run. Its
 * table and column names have to agree with the ones Up and Down create and drop.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// Binds this migration to TbkDispatcherContext, so EF Core only picks it up when it migrates
    /// that context, and other contexts in the same assembly ignore it. Pointing it at another
    /// context type would detach the step from the database schema it was written against.
    /// </summary>
    [DbContextAttribute(typeof(TbkDispatcherContext))]
    [MigrationAttribute("20201103043752_AddNewValueColumnsMigration")]
    public class AddNewValueColumnsMigration : Migration
    {
        /// <summary>
        /// EF Core gathers every operation into the builder and then runs them in the order written
        /// here. The 101 MeterValue columns come first, then the MeterPeriod table, then its index.
        /// The index has to follow CreateTable because it names the new table and its MeterId
        /// column. Nothing here reads or changes existing data; the step only changes the schema.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each call adds one double column, which SQLite stores as REAL. Because nullable is
            // true and no default value is given, every row already in MeterValue reads NULL in
            // the new column, not 0. Code that reads these values therefore has to treat null as
            // "no value" for both old and new rows. SQLite itself refuses to add a NOT NULL column
            // unless a non-null default is supplied.
            migrationBuilder.AddColumn<double>(
                name: "V100",
                table: "MeterValue",
                nullable: true);

            // Every call in this run has the same table, type and nullability; only the column
            // name differs. A typo in one name would add a column the entity mapping below never
            // reads, and the matching drop in Down would then target a name that does not exist.
            migrationBuilder.AddColumn<double>(
                name: "V101",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V102",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V103",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V104",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V105",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V106",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V107",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V108",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V109",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V110",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V111",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V112",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V113",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V114",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V115",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V116",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V117",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V118",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V119",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V120",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V121",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V122",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V123",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V124",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V125",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V126",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V127",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V128",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V129",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V130",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V131",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V132",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V133",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V134",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V135",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V136",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V137",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V138",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V139",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V140",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V141",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V142",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V143",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V144",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V145",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V146",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V147",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V148",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V149",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V150",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V151",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V152",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V153",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V154",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V155",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V156",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V157",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V158",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V159",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V160",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V161",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V162",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V163",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V164",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V165",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V166",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V167",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V168",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V169",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V170",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V171",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V172",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V173",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V174",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V175",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V176",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V177",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V178",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V179",
                table: "MeterValue",
                nullable: true);

            // V180 is the highest column this step adds. Together with V80 to V99 further down,
            // the range is V80 through V180, which is 180 − 80 + 1 = 101 columns. V1 through V79
            // are not added here; the target model below lists them, so the MeterValue table this
            // step starts from must already hold them.
            migrationBuilder.AddColumn<double>(
                name: "V180",
                table: "MeterValue",
                nullable: true);

            // The columns are added in ordinal string order of their names, not numeric order.
            // That is why V80 to V99 come after V180: "V100" sorts before "V80" because the second
            // characters decide, '1' against '8'. SQLite appends each added column at the end of
            // the table, so this order becomes the physical column order. EF maps columns by name,
            // so reads and writes are unaffected.
            migrationBuilder.AddColumn<double>(
                name: "V80",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V81",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V82",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V83",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V84",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V85",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V86",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V87",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V88",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V89",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V90",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V91",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V92",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V93",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V94",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V95",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V96",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V97",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V98",
                table: "MeterValue",
                nullable: true);

            // V99 is the last of the 101 additions, so MeterValue now has one slot for each of V1
            // through V180. The table gets no new index here; filters on any V column fall back to
            // scanning MeterValue.
            migrationBuilder.AddColumn<double>(
                name: "V99",
                table: "MeterValue",
                nullable: true);

            // Creates MeterPeriod with a key and four data columns. The property names of the
            // anonymous type become the column names, so Id, CreatedTimestamp, MeterId,
            // PeriodStart and PeriodType must be spelled exactly as the MeterPeriod entry in
            // BuildTargetModel maps them. CreatedTimestamp, MeterId and PeriodStart are NOT NULL,
            // so every insert has to supply them; PeriodType is nullable TEXT. Both DateTime
            // columns are stored as TEXT, because SQLite has no date type.
            migrationBuilder.CreateTable(
                name: "MeterPeriod",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    MeterId = table.Column<long>(nullable: false),
                    PeriodStart = table.Column<DateTime>(nullable: false),
                    PeriodType = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is the primary key. The Sqlite:Autoincrement annotation on it makes
                    // SQLite declare it INTEGER PRIMARY KEY AUTOINCREMENT. The database assigns
                    // the value on insert and, unlike a plain rowid key, never hands out the ID of
                    // a deleted row again, even when the deleted row held the highest ID. EF sends
                    // no Id on insert and reads the assigned one back.
                    table.PrimaryKey("PK_MeterPeriod", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeterPeriod_Meter_MeterId",
                        column: x => x.MeterId,
                        principalTable: "Meter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index on MeterId serves two things: lookups of one meter's periods, and the
            // cascade when a Meter is deleted, which would otherwise scan all of MeterPeriod. It
            // is not unique, so a meter can have any number of periods, including duplicates with
            // the same PeriodStart and PeriodType. Nothing in this schema stops those duplicates.
            migrationBuilder.CreateIndex(
                name: "IX_MeterPeriod_MeterId",
                table: "MeterPeriod",
                column: "MeterId");
        }

        /// <summary>
        /// Undoes Up in reverse order. MeterPeriod goes first because it was created last, and the
        /// 101 MeterValue columns go after it. All data in the dropped table and columns is lost.
        /// Running Up again recreates the table empty and the columns as NULL for every row.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its primary key, the foreign key to Meter and
            // IX_MeterPeriod_MeterId along with it. That is why Down has no separate DropIndex or
            // DropForeignKey call. Meter rows are left alone, because MeterPeriod is the dependent
            // side of the relationship.
            migrationBuilder.DropTable(
                name: "MeterPeriod");

            // The columns are dropped in the same string order Up added them: V100 to V180, then
            // V80 to V99. Their relative order does not matter, since no key or index refers to
            // any of them. Each name here must match a name from Up exactly, or the drop targets a
            // column that is not there.
            migrationBuilder.DropColumn(
                name: "V100",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V101",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V102",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V103",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V104",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V105",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V106",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V107",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V108",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V109",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V110",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V111",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V112",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V113",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V114",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V115",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V116",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V117",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V118",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V119",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V120",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V121",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V122",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V123",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V124",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V125",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V126",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V127",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V128",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V129",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V130",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V131",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V132",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V133",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V134",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V135",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V136",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V137",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V138",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V139",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V140",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V141",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V142",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V143",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V144",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V145",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V146",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V147",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V148",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V149",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V150",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V151",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V152",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V153",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V154",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V155",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V156",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V157",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V158",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V159",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V160",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V161",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V162",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V163",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V164",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V165",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V166",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V167",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V168",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V169",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V170",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V171",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V172",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V173",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V174",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V175",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V176",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V177",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V178",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V179",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V180",
                table: "MeterValue");

            // This second run covers V80 to V99, the columns Up added after V180. Together with
            // V100 to V180 above, Down drops 101 columns, one for each AddColumn in Up.
            migrationBuilder.DropColumn(
                name: "V80",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V81",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V82",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V83",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V84",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V85",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V86",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V87",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V88",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V89",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V90",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V91",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V92",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V93",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V94",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V95",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V96",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V97",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V98",
                table: "MeterValue");

            // Once V99 is gone, every column Up added has been removed. MeterValue is back to V1
            // through V79 plus its shared columns (Id, CreatedTimestamp, Discriminator, MeterId,
            // ReadTimestamp, ValueType), and no longer matches the target model below.
            migrationBuilder.DropColumn(
                name: "V99",
                table: "MeterValue");
        }

        /// <summary>
        /// Builds the full EF Core model of the context as it stands after Up. EF Core reads it
        /// through the migration's TargetModel property. Entity types are named by strings rather
        /// than CLR types, so this description stays fixed even if the entity classes change later.
        /// The method makes two passes: first each entity with its properties, key, indexes and
        /// table, then each dependent entity again with its relationships.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Stores the EF Core product version as a model annotation. It carries no schema of
            // its own and causes no SQL.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Address has a database-generated key and optional text parts. City, Description,
            // Flat, Housing, Number and Street are nullable TEXT. Floor and Porch are non-nullable
            // int, so an Address saved without setting them stores 0, not NULL.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
                {
                    // ValueGeneratedOnAdd means EF omits Id when it inserts a new Address whose Id
                    // is still 0, and takes the key SQLite assigns. Every entity below declares
                    // its Id the same way.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // With no date type in SQLite, every DateTime in this model maps to a TEXT
                    // column. SQL comparisons and ORDER BY on these columns therefore compare the
                    // stored strings, which follow time order only while every value is written in
                    // the same format.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Flat")
                        .HasColumnType("TEXT");

                    b.Property<int>("Floor")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Housing")
                        .HasColumnType("TEXT");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<int>("Porch")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Street")
                        .HasColumnType("TEXT");

                    // Only Id is a key on Address. No other column or column group is declared
                    // unique, so two Address rows with identical street, number and flat can
                    // coexist.
                    b.HasKey("Id");

                    b.ToTable("Address");
                });

            // Device stores, per row, serial-line settings (SerialPortName, BaudRate, DataBits,
            // StopBits, Parity), TCP settings (TcpIpaddress, TcpPort) and a SIM number side by
            // side in one table. The numeric settings are non-nullable INTEGER, so a device that
            // uses only one kind of connection still stores 0 in the other kind's numeric fields.
            // Parity is free TEXT, not a number.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AddressId is a non-nullable long, so a Device cannot be saved without an
                    // owning Address. The relationship pass further down makes it the required
                    // foreign key to Address.Id.
                    b.Property<long>("AddressId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BaudRate")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Comment")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("DataBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataTransferDeviceModelType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    // LastConnectionStatus is nullable TEXT with no length limit or fixed set of
                    // values in the model, so any string, or none, can be stored.
                    b.Property<string>("LastConnectionStatus")
                        .HasColumnType("TEXT");

                    // LastConnectionTimestamp is nullable, unlike CreatedTimestamp. A Device row
                    // can exist with no value here, and readers have to handle null separately
                    // from any real time.
                    b.Property<DateTime?>("LastConnectionTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialPortName")
                        .HasColumnType("TEXT");

                    b.Property<string>("SimNumber1")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TcpIpaddress")
                        .HasColumnType("TEXT");

                    b.Property<int>("TcpPort")
                        .HasColumnType("INTEGER");

                    // The bool is stored as INTEGER, 0 for false and 1 for true. The lower-case
                    // name is also the exact column name, so raw SQL has to spell it isDisabled.
                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Index on AddressId, backing the required foreign key to Address; it lets an
                    // Address's devices be found without a scan of Device.
                    b.HasIndex("AddressId");

                    b.ToTable("Device");
                });

            // Meter belongs to one Address and one Device, carries its own copy of the serial
            // settings (BaudRate, DataBits, StopBits, Parity, Timeout, NetworkAddress), and has
            // five pairs of fields. In each pair, a bool *Required flag (CurrentValue, HourValue,
            // DayValue, MonthValue, Events) sits next to a nullable Last*Timestamp. The flags are
            // non-nullable INTEGER 0 or 1; the timestamps can be null.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Active is a non-nullable bool, so every Meter row stores 0 or 1. A meter
                    // saved without setting it gets false.
                    b.Property<bool>("Active")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AddressId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BaudRate")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<bool>("CurrentValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataBits")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DayValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EventsRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HourValueRequired")
                        .HasColumnType("INTEGER");

                    // Each Last*Timestamp is nullable DateTime stored as TEXT. A new Meter has
                    // null in all five until something writes them, so comparisons against them
                    // have to allow for null.
                    b.Property<DateTime?>("LastCurrentValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastDayValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastEventsTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastHourValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastMonthValueTimestamp")
                        .HasColumnType("TEXT");

                    // MeterResourceType is a plain non-nullable INTEGER. The model declares no
                    // value conversion and no check on its range.
                    b.Property<int>("MeterResourceType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Model")
                        .HasColumnType("TEXT");

                    b.Property<string>("ModelType")
                        .HasColumnType("TEXT");

                    b.Property<bool>("MonthValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NetworkAddress")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    // Properties is one nullable TEXT column with no declared structure. Whatever
                    // the application stores in it, the database sees a single string.
                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    // UtcOffset is the only nullable int on Meter. A NULL here is stored and read
                    // back differently from 0, so code has to handle a missing offset apart from
                    // an offset of zero.
                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Meter has two separate single-column indexes, one on AddressId and one on
                    // DeviceId, one for each foreign key. A query that filters on both columns can
                    // use only one of them.
                    b.HasIndex("AddressId");

                    b.HasIndex("DeviceId");

                    b.ToTable("Meter");
                });

            // MeterEvent keeps two non-nullable times: CreatedTimestamp and ReadTimestamp.
            // Message, DetailsDescription and Properties are nullable TEXT. MeterId is required
            // and indexed, and it points at Meter through the relationship pass below.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("DetailsDescription")
                        .HasColumnType("TEXT");

                    b.Property<string>("Message")
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterEvent");
                });

            // MeterPeriod repeats, as a model, the table Up creates: a generated long key,
            // CreatedTimestamp, MeterId, PeriodStart and a nullable string. Any change to one side
            // has to be made on the other as well, or EF would map to columns the database lacks.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("PeriodStart")
                        .HasColumnType("TEXT");

                    // The CLR property PeriodTypeString is stored in a column named PeriodType,
                    // which is why CreateTable named that column PeriodType. For example, setting
                    // PeriodTypeString to some text on an entity writes that text into
                    // MeterPeriod.PeriodType.
                    b.Property<string>("PeriodTypeString")
                        .HasColumnType("TEXT")
                        .HasColumnName("PeriodType");

                    // Id alone is the key here too. MeterId is indexed but not unique, just as in
                    // the index Up creates.
                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterPeriod");
                });

            // MeterValue is the root of a table-per-hierarchy mapping. It and every derived type
            // share this one table, and a Discriminator column tells the row types apart. It
            // carries 180 nullable REAL slots, V1 through V180. They are listed in string order,
            // so V1, V10, V100 to V109, V11 and so on follow one another.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Discriminator is required, so every row stores a non-null type name. With
                    // this model that name is either MeterValue or TbkValue. EF writes it on
                    // insert from the entity's type and adds a filter on it when querying a
                    // derived type only.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // MeterId is a non-nullable long, so every value row, whether base or derived,
                    // must belong to an existing Meter.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    // ReadTimestamp is non-nullable, like CreatedTimestamp. Every value row has to
                    // carry both times.
                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // V1 opens the block of value slots. Each slot is double? mapped to REAL, so
                    // each one can be null independently of the others; a row can fill V1 and V2
                    // and leave the rest null.
                    b.Property<double?>("V1")
                        .HasColumnType("REAL");

                    b.Property<double?>("V10")
                        .HasColumnType("REAL");

                    // V100 is the first entry in this list that Up creates. Every entry from V80
                    // through V180 here has to match a column name from Up, or EF will query
                    // columns the table does not have.
                    b.Property<double?>("V100")
                        .HasColumnType("REAL");

                    b.Property<double?>("V101")
                        .HasColumnType("REAL");

                    b.Property<double?>("V102")
                        .HasColumnType("REAL");

                    b.Property<double?>("V103")
                        .HasColumnType("REAL");

                    b.Property<double?>("V104")
                        .HasColumnType("REAL");

                    b.Property<double?>("V105")
                        .HasColumnType("REAL");

                    b.Property<double?>("V106")
                        .HasColumnType("REAL");

                    b.Property<double?>("V107")
                        .HasColumnType("REAL");

                    b.Property<double?>("V108")
                        .HasColumnType("REAL");

                    b.Property<double?>("V109")
                        .HasColumnType("REAL");

                    b.Property<double?>("V11")
                        .HasColumnType("REAL");

                    b.Property<double?>("V110")
                        .HasColumnType("REAL");

                    b.Property<double?>("V111")
                        .HasColumnType("REAL");

                    b.Property<double?>("V112")
                        .HasColumnType("REAL");

                    b.Property<double?>("V113")
                        .HasColumnType("REAL");

                    b.Property<double?>("V114")
                        .HasColumnType("REAL");

                    b.Property<double?>("V115")
                        .HasColumnType("REAL");

                    b.Property<double?>("V116")
                        .HasColumnType("REAL");

                    b.Property<double?>("V117")
                        .HasColumnType("REAL");

                    b.Property<double?>("V118")
                        .HasColumnType("REAL");

                    b.Property<double?>("V119")
                        .HasColumnType("REAL");

                    b.Property<double?>("V12")
                        .HasColumnType("REAL");

                    b.Property<double?>("V120")
                        .HasColumnType("REAL");

                    b.Property<double?>("V121")
                        .HasColumnType("REAL");

                    b.Property<double?>("V122")
                        .HasColumnType("REAL");

                    b.Property<double?>("V123")
                        .HasColumnType("REAL");

                    b.Property<double?>("V124")
                        .HasColumnType("REAL");

                    b.Property<double?>("V125")
                        .HasColumnType("REAL");

                    b.Property<double?>("V126")
                        .HasColumnType("REAL");

                    b.Property<double?>("V127")
                        .HasColumnType("REAL");

                    b.Property<double?>("V128")
                        .HasColumnType("REAL");

                    b.Property<double?>("V129")
                        .HasColumnType("REAL");

                    b.Property<double?>("V13")
                        .HasColumnType("REAL");

                    b.Property<double?>("V130")
                        .HasColumnType("REAL");

                    b.Property<double?>("V131")
                        .HasColumnType("REAL");

                    b.Property<double?>("V132")
                        .HasColumnType("REAL");

                    b.Property<double?>("V133")
                        .HasColumnType("REAL");

                    b.Property<double?>("V134")
                        .HasColumnType("REAL");

                    b.Property<double?>("V135")
                        .HasColumnType("REAL");

                    b.Property<double?>("V136")
                        .HasColumnType("REAL");

                    b.Property<double?>("V137")
                        .HasColumnType("REAL");

                    b.Property<double?>("V138")
                        .HasColumnType("REAL");

                    b.Property<double?>("V139")
                        .HasColumnType("REAL");

                    b.Property<double?>("V14")
                        .HasColumnType("REAL");

                    b.Property<double?>("V140")
                        .HasColumnType("REAL");

                    b.Property<double?>("V141")
                        .HasColumnType("REAL");

                    b.Property<double?>("V142")
                        .HasColumnType("REAL");

                    b.Property<double?>("V143")
                        .HasColumnType("REAL");

                    b.Property<double?>("V144")
                        .HasColumnType("REAL");

                    b.Property<double?>("V145")
                        .HasColumnType("REAL");

                    b.Property<double?>("V146")
                        .HasColumnType("REAL");

                    b.Property<double?>("V147")
                        .HasColumnType("REAL");

                    b.Property<double?>("V148")
                        .HasColumnType("REAL");

                    b.Property<double?>("V149")
                        .HasColumnType("REAL");

                    b.Property<double?>("V15")
                        .HasColumnType("REAL");

                    b.Property<double?>("V150")
                        .HasColumnType("REAL");

                    b.Property<double?>("V151")
                        .HasColumnType("REAL");

                    b.Property<double?>("V152")
                        .HasColumnType("REAL");

                    b.Property<double?>("V153")
                        .HasColumnType("REAL");

                    b.Property<double?>("V154")
                        .HasColumnType("REAL");

                    b.Property<double?>("V155")
                        .HasColumnType("REAL");

                    b.Property<double?>("V156")
                        .HasColumnType("REAL");

                    b.Property<double?>("V157")
                        .HasColumnType("REAL");

                    b.Property<double?>("V158")
                        .HasColumnType("REAL");

                    b.Property<double?>("V159")
                        .HasColumnType("REAL");

                    b.Property<double?>("V16")
                        .HasColumnType("REAL");

                    b.Property<double?>("V160")
                        .HasColumnType("REAL");

                    b.Property<double?>("V161")
                        .HasColumnType("REAL");

                    b.Property<double?>("V162")
                        .HasColumnType("REAL");

                    b.Property<double?>("V163")
                        .HasColumnType("REAL");

                    b.Property<double?>("V164")
                        .HasColumnType("REAL");

                    b.Property<double?>("V165")
                        .HasColumnType("REAL");

                    b.Property<double?>("V166")
                        .HasColumnType("REAL");

                    b.Property<double?>("V167")
                        .HasColumnType("REAL");

                    b.Property<double?>("V168")
                        .HasColumnType("REAL");

                    b.Property<double?>("V169")
                        .HasColumnType("REAL");

                    b.Property<double?>("V17")
                        .HasColumnType("REAL");

                    b.Property<double?>("V170")
                        .HasColumnType("REAL");

                    b.Property<double?>("V171")
                        .HasColumnType("REAL");

                    b.Property<double?>("V172")
                        .HasColumnType("REAL");

                    b.Property<double?>("V173")
                        .HasColumnType("REAL");

                    b.Property<double?>("V174")
                        .HasColumnType("REAL");

                    b.Property<double?>("V175")
                        .HasColumnType("REAL");

                    b.Property<double?>("V176")
                        .HasColumnType("REAL");

                    b.Property<double?>("V177")
                        .HasColumnType("REAL");

                    b.Property<double?>("V178")
                        .HasColumnType("REAL");

                    b.Property<double?>("V179")
                        .HasColumnType("REAL");

                    b.Property<double?>("V18")
                        .HasColumnType("REAL");

                    b.Property<double?>("V180")
                        .HasColumnType("REAL");

                    b.Property<double?>("V19")
                        .HasColumnType("REAL");

                    b.Property<double?>("V2")
                        .HasColumnType("REAL");

                    b.Property<double?>("V20")
                        .HasColumnType("REAL");

                    b.Property<double?>("V21")
                        .HasColumnType("REAL");

                    b.Property<double?>("V22")
                        .HasColumnType("REAL");

                    b.Property<double?>("V23")
                        .HasColumnType("REAL");

                    b.Property<double?>("V24")
                        .HasColumnType("REAL");

                    b.Property<double?>("V25")
                        .HasColumnType("REAL");

                    b.Property<double?>("V26")
                        .HasColumnType("REAL");

                    b.Property<double?>("V27")
                        .HasColumnType("REAL");

                    b.Property<double?>("V28")
                        .HasColumnType("REAL");

                    b.Property<double?>("V29")
                        .HasColumnType("REAL");

                    b.Property<double?>("V3")
                        .HasColumnType("REAL");

                    b.Property<double?>("V30")
                        .HasColumnType("REAL");

                    b.Property<double?>("V31")
                        .HasColumnType("REAL");

                    b.Property<double?>("V32")
                        .HasColumnType("REAL");

                    b.Property<double?>("V33")
                        .HasColumnType("REAL");

                    b.Property<double?>("V34")
                        .HasColumnType("REAL");

                    b.Property<double?>("V35")
                        .HasColumnType("REAL");

                    b.Property<double?>("V36")
                        .HasColumnType("REAL");

                    b.Property<double?>("V37")
                        .HasColumnType("REAL");

                    b.Property<double?>("V38")
                        .HasColumnType("REAL");

                    b.Property<double?>("V39")
                        .HasColumnType("REAL");

                    b.Property<double?>("V4")
                        .HasColumnType("REAL");

                    b.Property<double?>("V40")
                        .HasColumnType("REAL");

                    b.Property<double?>("V41")
                        .HasColumnType("REAL");

                    b.Property<double?>("V42")
                        .HasColumnType("REAL");

                    b.Property<double?>("V43")
                        .HasColumnType("REAL");

                    b.Property<double?>("V44")
                        .HasColumnType("REAL");

                    b.Property<double?>("V45")
                        .HasColumnType("REAL");

                    b.Property<double?>("V46")
                        .HasColumnType("REAL");

                    b.Property<double?>("V47")
                        .HasColumnType("REAL");

                    b.Property<double?>("V48")
                        .HasColumnType("REAL");

                    b.Property<double?>("V49")
                        .HasColumnType("REAL");

                    b.Property<double?>("V5")
                        .HasColumnType("REAL");

                    b.Property<double?>("V50")
                        .HasColumnType("REAL");

                    b.Property<double?>("V51")
                        .HasColumnType("REAL");

                    b.Property<double?>("V52")
                        .HasColumnType("REAL");

                    b.Property<double?>("V53")
                        .HasColumnType("REAL");

                    b.Property<double?>("V54")
                        .HasColumnType("REAL");

                    b.Property<double?>("V55")
                        .HasColumnType("REAL");

                    b.Property<double?>("V56")
                        .HasColumnType("REAL");

                    b.Property<double?>("V57")
                        .HasColumnType("REAL");

                    b.Property<double?>("V58")
                        .HasColumnType("REAL");

                    b.Property<double?>("V59")
                        .HasColumnType("REAL");

                    b.Property<double?>("V6")
                        .HasColumnType("REAL");

                    b.Property<double?>("V60")
                        .HasColumnType("REAL");

                    b.Property<double?>("V61")
                        .HasColumnType("REAL");

                    b.Property<double?>("V62")
                        .HasColumnType("REAL");

                    b.Property<double?>("V63")
                        .HasColumnType("REAL");

                    b.Property<double?>("V64")
                        .HasColumnType("REAL");

                    b.Property<double?>("V65")
                        .HasColumnType("REAL");

                    b.Property<double?>("V66")
                        .HasColumnType("REAL");

                    b.Property<double?>("V67")
                        .HasColumnType("REAL");

                    b.Property<double?>("V68")
                        .HasColumnType("REAL");

                    b.Property<double?>("V69")
                        .HasColumnType("REAL");

                    b.Property<double?>("V7")
                        .HasColumnType("REAL");

                    b.Property<double?>("V70")
                        .HasColumnType("REAL");

                    b.Property<double?>("V71")
                        .HasColumnType("REAL");

                    b.Property<double?>("V72")
                        .HasColumnType("REAL");

                    b.Property<double?>("V73")
                        .HasColumnType("REAL");

                    b.Property<double?>("V74")
                        .HasColumnType("REAL");

                    b.Property<double?>("V75")
                        .HasColumnType("REAL");

                    b.Property<double?>("V76")
                        .HasColumnType("REAL");

                    b.Property<double?>("V77")
                        .HasColumnType("REAL");

                    b.Property<double?>("V78")
                        .HasColumnType("REAL");

                    b.Property<double?>("V79")
                        .HasColumnType("REAL");

                    b.Property<double?>("V8")
                        .HasColumnType("REAL");

                    // V80 to V99 are again columns added by Up. The entries for V1 to V79, spread
                    // through this list by string order, stand for columns that existed before
                    // this step.
                    b.Property<double?>("V80")
                        .HasColumnType("REAL");

                    b.Property<double?>("V81")
                        .HasColumnType("REAL");

                    b.Property<double?>("V82")
                        .HasColumnType("REAL");

                    b.Property<double?>("V83")
                        .HasColumnType("REAL");

                    b.Property<double?>("V84")
                        .HasColumnType("REAL");

                    b.Property<double?>("V85")
                        .HasColumnType("REAL");

                    b.Property<double?>("V86")
                        .HasColumnType("REAL");

                    b.Property<double?>("V87")
                        .HasColumnType("REAL");

                    b.Property<double?>("V88")
                        .HasColumnType("REAL");

                    b.Property<double?>("V89")
                        .HasColumnType("REAL");

                    b.Property<double?>("V9")
                        .HasColumnType("REAL");

                    b.Property<double?>("V90")
                        .HasColumnType("REAL");

                    b.Property<double?>("V91")
                        .HasColumnType("REAL");

                    b.Property<double?>("V92")
                        .HasColumnType("REAL");

                    b.Property<double?>("V93")
                        .HasColumnType("REAL");

                    b.Property<double?>("V94")
                        .HasColumnType("REAL");

                    b.Property<double?>("V95")
                        .HasColumnType("REAL");

                    b.Property<double?>("V96")
                        .HasColumnType("REAL");

                    b.Property<double?>("V97")
                        .HasColumnType("REAL");

                    b.Property<double?>("V98")
                        .HasColumnType("REAL");

                    b.Property<double?>("V99")
                        .HasColumnType("REAL");

                    // ValueType is a non-nullable INTEGER on every MeterValue row, base or
                    // derived. A row saved without setting it stores 0.
                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Index on MeterId; it serves reads of one meter's values and the cascade
                    // delete from Meter, both of which would otherwise scan MeterValue.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterValue");

                    // Rows saved as the base MeterValue type store the string MeterValue in
                    // Discriminator. This value must not change while such rows exist, or EF would
                    // no longer recognise them as base-type rows.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            // TbkValue derives from MeterValue and adds no properties, key or table of its own.
            // Its rows live in the MeterValue table and use the same V1 to V180 columns, told
            // apart only by the Discriminator value.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
                {
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                    // A TbkValue row stores TbkValue in Discriminator. EF reads a row with that
                    // string back as a TbkValue, and a query over TbkValue alone filters on it.
                    b.HasDiscriminator().HasValue("TbkValue");
                });

            // The relationship pass starts here. Device gets a required link to Address through
            // AddressId, and Address gets the Devices collection as the inverse. With cascade in
            // the model, deleting a tracked Address also deletes its Devices.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Meter depends on both Address and Device, and both links are required and cascade. A
            // Meter can therefore be removed by two paths. For example, deleting Address A, whose
            // Device D carries Meter M with AddressId A, removes M directly through AddressId and
            // also through D.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // WithMany() with no name means Meter has no navigation collection of its events.
            // MeterEvent rows are reached only through the MeterEvent side, yet they still cascade
            // away when their Meter is deleted.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // This is the model side of the foreign key Up creates. Meter gets the MeterPeriods
            // collection, the link is required, and deletes cascade, matching the
            // ReferentialAction.Cascade in CreateTable.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany("MeterPeriods")
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // MeterValue rows, including TbkValue rows, since both share the table, are required
            // to have a Meter and cascade with it. Meter has no collection navigation to them,
            // because WithMany() is given no name.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
