using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// Adds the reading slots V181 to V210 to MeterValue, nullable like the others.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20201127093323_AddNewMeterValues")]
    public class AddNewMeterValues : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            for (int i = 181; i <= 210; i++)
            {
                migrationBuilder.AddColumn<double>(
                    name: "V" + i,
                    table: "MeterValue",
                    nullable: true);
            }
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            for (int i = 181; i <= 210; i++)
            {
                migrationBuilder.DropColumn(
                    name: "V" + i,
                    table: "MeterValue");
            }
        }
    }
}
