using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// Adds the meter's module (ModelType, hex text), nullable like the other text columns.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20200813065413_3_Meter_Add_ModelType")]
    public class _3_Meter_Add_ModelType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "ModelType",
                table: "Meter",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ModelType",
                table: "Meter");
        }
    }
}
