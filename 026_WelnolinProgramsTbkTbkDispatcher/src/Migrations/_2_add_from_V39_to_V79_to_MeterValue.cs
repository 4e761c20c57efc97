/*
 * Extends the MeterValue table with 41 nullable floating-point columns, V39 through V79, and
 * removes the same 41 on rollback. The Entity Framework Core migrations runner calls Up when it
 * moves the database forward to this migration and Down when it moves it back below it. The other
 * partial part of this class supplies the migration attributes and the model snapshot, in which
 * MeterValue ends at V79, so after Up the table matches that snapshot. TbkValue rows are stored in
 * MeterValue under their own discriminator value, so both they and base rows gain the new columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    public partial class _2_add_from_V39_to_V79_to_MeterValue : Migration
    {
        /// <summary>
        /// Adds the columns one after another to the existing MeterValue table. It expects V1 to
        /// V38 and the other MeterValue columns to be there already, and V39 onward to be absent,
        /// because the database rejects adding a column whose name already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // V39 is the first of the new range, which runs from 39 to 79 inclusive, so 41
            // columns. AddColumn<double> gives a REAL column, the same store type the snapshot
            // gives every V property.
            migrationBuilder.AddColumn<double>(
                name: "V39",
                table: "MeterValue",
                nullable: true);

            // nullable: true lets the column be added to a table that already holds rows. Those
            // rows read NULL for V40, and the entity sees a null double? rather than a zero
            // reading.
            migrationBuilder.AddColumn<double>(
                name: "V40",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V41",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V42",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V43",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V44",
                table: "MeterValue",
                nullable: true);

            // Each call stands alone. No key, index or foreign key refers to V45 or its
            // neighbours, so its place in this sequence has no effect on the other columns.
            migrationBuilder.AddColumn<double>(
                name: "V45",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V46",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V47",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V48",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V49",
                table: "MeterValue",
                nullable: true);

            // The name must match the entity property exactly. Renaming V50 here without changing
            // the model would leave the property mapped to a column that does not exist.
            migrationBuilder.AddColumn<double>(
                name: "V50",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V51",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V52",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V53",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V54",
                table: "MeterValue",
                nullable: true);

            // The columns go into the table in the order of these calls, so V55 comes after V54
            // physically. The snapshot lists properties in string order (V1, V10, V11 ... V2),
            // which does not affect the mapping.
            migrationBuilder.AddColumn<double>(
                name: "V55",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V56",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V57",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V58",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V59",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V60",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V61",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V62",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V63",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V64",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V65",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V66",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V67",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V68",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V69",
                table: "MeterValue",
                nullable: true);

            // Every column in this range is optional in both the schema and the model. A reading
            // that fills only some of V39 to V79 is stored with NULL in the rest.
            migrationBuilder.AddColumn<double>(
                name: "V70",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V71",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V72",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V73",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V74",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V75",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V76",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V77",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V78",
                table: "MeterValue",
                nullable: true);

            // V79 is the last column added and the highest V property in the snapshot. Going
            // beyond it needs a new migration together with a matching property, not an edit here,
            // because a database that has already applied this migration will not run Up again.
            migrationBuilder.AddColumn<double>(
                name: "V79",
                table: "MeterValue",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by removing exactly the 41 columns Up created and nothing else, so V1 to
        /// V38, the discriminator and the key remain. Any readings stored in V39 to V79 are lost
        /// once these statements run, and no copy of them is kept.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Columns are dropped in the same ascending order Up added them. Because they are
            // independent of each other, the order does not change the result.
            migrationBuilder.DropColumn(
                name: "V39",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V40",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V41",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V42",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V43",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V44",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V45",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V46",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V47",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V48",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V49",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V50",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V51",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V52",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V53",
                table: "MeterValue");

            // This list must stay in step with Up. A column added there but not dropped here would
            // remain after rollback and leave the table out of line with the earlier model.
            migrationBuilder.DropColumn(
                name: "V54",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V55",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V56",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V57",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V58",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V59",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V60",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V61",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V62",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V63",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V64",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V65",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V66",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V67",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V68",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V69",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V70",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V71",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V72",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V73",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V74",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V75",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V76",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V77",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V78",
                table: "MeterValue");

            // V79 closes the range, and after this drop the table has only the columns it had
            // before Up ran.
            migrationBuilder.DropColumn(
                name: "V79",
                table: "MeterValue");
        }
    }
}
