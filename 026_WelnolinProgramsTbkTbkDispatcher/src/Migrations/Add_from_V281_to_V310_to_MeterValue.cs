/*
 * Adds thirty nullable floating-point columns, V281 through V310, to the MeterValue table and
 * removes them again on rollback. Up adds the columns in ascending order, and Down drops the same
 * thirty names in the same order, so the two lists must stay identical. The class is partial. Its
 * other half carries the migration identifier and the target model, where MeterValue lists V1 to
 * V310 as nullable REAL columns alongside its discriminator. The columns added here complete that
 * range.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    public partial class Add_from_V281_to_V310_to_MeterValue : Migration
    {
        /// <summary>
        /// Up only appends columns and touches no stored data, so rows already in MeterValue keep
        /// all their current values and gain the new columns empty.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With nullable set to true, every existing row gets NULL in the new column. This
            // matches the double? type in the target model, whereas a non-nullable column would
            // need a value for each row already present.
            migrationBuilder.AddColumn<double>(
                name: "V281",
                table: "MeterValue",
                nullable: true);

            // Each name must match the property name in the target model exactly, for example V282
            // here and b.Property<double?>("V282") there. Otherwise the schema and the model would
            // disagree.
            migrationBuilder.AddColumn<double>(
                name: "V282",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V283",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V284",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V285",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V286",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V287",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V288",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V289",
                table: "MeterValue",
                nullable: true);

            // Every call in Up differs only in the numeric suffix. Table, CLR type and nullability
            // stay the same, so a new column in this run copies the same three arguments.
            migrationBuilder.AddColumn<double>(
                name: "V290",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V291",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V292",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V293",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V294",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V295",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V296",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V297",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V298",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V299",
                table: "MeterValue",
                nullable: true);

            // V300 is the twentieth of the columns added. Counting 281 to 310 inclusive gives 310
            // - 281 + 1 = 30 columns in all.
            migrationBuilder.AddColumn<double>(
                name: "V300",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V301",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V302",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V303",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V304",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V305",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V306",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V307",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V308",
                table: "MeterValue",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "V309",
                table: "MeterValue",
                nullable: true);

            // V310 is the last column added and the highest suffix in the target model, so after
            // Up the table covers the full V1 to V310 range the model expects.
            migrationBuilder.AddColumn<double>(
                name: "V310",
                table: "MeterValue",
                nullable: true);
        }

        /// <summary>
        /// Down reverses Up by removing exactly the thirty columns Up added. Any readings stored in
        /// them are lost along with the columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // A column is dropped by name and table only. The double type and nullability given in
            // Up are not needed to remove it.
            migrationBuilder.DropColumn(
                name: "V281",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V282",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V283",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V284",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V285",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V286",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V287",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V288",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V289",
                table: "MeterValue");

            // The drops follow the ascending order Up used, so a name added to or removed from Up
            // needs the same change here at the matching position.
            migrationBuilder.DropColumn(
                name: "V290",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V291",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V292",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V293",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V294",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V295",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V296",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V297",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V298",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V299",
                table: "MeterValue");

            // V300 is the twentieth drop, matching its place among the columns added in Up.
            migrationBuilder.DropColumn(
                name: "V300",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V301",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V302",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V303",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V304",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V305",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V306",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V307",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V308",
                table: "MeterValue");

            migrationBuilder.DropColumn(
                name: "V309",
                table: "MeterValue");

            // V310 is the last drop. After it, MeterValue again holds only the value columns below
            // V281 that the target model lists, plus its key, timestamps, type and discriminator
            // columns.
            migrationBuilder.DropColumn(
                name: "V310",
                table: "MeterValue");
        }
    }
}
