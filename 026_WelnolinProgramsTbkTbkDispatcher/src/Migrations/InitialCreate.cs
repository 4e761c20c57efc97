using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// The first step: Address, Device, Meter, MeterEvent and MeterValue (V1 to V38) as they stood
    /// before _2_add_from_V39_to_V79_to_MeterValue. TbkDispatcherDBChecker back-fills this id for a
    /// database made before the history table existed.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20200812124714_InitialCreate")]
    public class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Address",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    City = table.Column<string>(nullable: true),
                    Street = table.Column<string>(nullable: true),
                    Number = table.Column<string>(nullable: true),
                    Housing = table.Column<string>(nullable: true),
                    Porch = table.Column<int>(nullable: false),
                    Floor = table.Column<int>(nullable: false),
                    Flat = table.Column<string>(nullable: true),
                    Description = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Address", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Device",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    AddressId = table.Column<long>(nullable: false),
                    DataTransferDeviceModelType = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    Comment = table.Column<string>(nullable: true),
                    SerialPortName = table.Column<string>(nullable: true),
                    BaudRate = table.Column<int>(nullable: false),
                    DataBits = table.Column<int>(nullable: false),
                    StopBits = table.Column<int>(nullable: false),
                    Parity = table.Column<string>(nullable: true),
                    TcpIpaddress = table.Column<string>(nullable: true),
                    TcpPort = table.Column<int>(nullable: false),
                    SimNumber1 = table.Column<string>(nullable: true),
                    isDisabled = table.Column<bool>(nullable: false),
                    LastConnectionStatus = table.Column<string>(nullable: true),
                    LastConnectionTimestamp = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Device", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Device_Address_AddressId",
                        column: x => x.AddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Meter",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    AddressId = table.Column<long>(nullable: false),
                    DeviceId = table.Column<long>(nullable: false),
                    Active = table.Column<bool>(nullable: false),
                    Number = table.Column<string>(nullable: true),
                    Model = table.Column<string>(nullable: true),
                    MeterResourceType = table.Column<int>(nullable: false),
                    NetworkAddress = table.Column<int>(nullable: false),
                    BaudRate = table.Column<int>(nullable: false),
                    DataBits = table.Column<int>(nullable: false),
                    StopBits = table.Column<int>(nullable: false),
                    Parity = table.Column<string>(nullable: true),
                    Timeout = table.Column<int>(nullable: false),
                    UtcOffset = table.Column<int>(nullable: true),
                    Properties = table.Column<string>(nullable: true),
                    CurrentValueRequired = table.Column<bool>(nullable: false),
                    HourValueRequired = table.Column<bool>(nullable: false),
                    DayValueRequired = table.Column<bool>(nullable: false),
                    MonthValueRequired = table.Column<bool>(nullable: false),
                    EventsRequired = table.Column<bool>(nullable: false),
                    LastCurrentValueTimestamp = table.Column<DateTime>(nullable: true),
                    LastHourValueTimestamp = table.Column<DateTime>(nullable: true),
                    LastDayValueTimestamp = table.Column<DateTime>(nullable: true),
                    LastMonthValueTimestamp = table.Column<DateTime>(nullable: true),
                    LastEventsTimestamp = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Meter", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Meter_Address_AddressId",
                        column: x => x.AddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Meter_Device_DeviceId",
                        column: x => x.DeviceId,
                        principalTable: "Device",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MeterEvent",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    MeterId = table.Column<long>(nullable: false),
                    ReadTimestamp = table.Column<DateTime>(nullable: false),
                    Message = table.Column<string>(nullable: true),
                    DetailsDescription = table.Column<string>(nullable: true),
                    Properties = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeterEvent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeterEvent_Meter_MeterId",
                        column: x => x.MeterId,
                        principalTable: "Meter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MeterValue",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    MeterId = table.Column<long>(nullable: false),
                    ValueType = table.Column<int>(nullable: false),
                    ReadTimestamp = table.Column<DateTime>(nullable: false),
                    Discriminator = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeterValue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeterValue_Meter_MeterId",
                        column: x => x.MeterId,
                        principalTable: "Meter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The reading slots V1 to V38, nullable like every later slot.
            for (int i = 1; i <= 38; i++)
            {
                migrationBuilder.AddColumn<double>(
                    name: "V" + i,
                    table: "MeterValue",
                    nullable: true);
            }

            migrationBuilder.CreateIndex(
                name: "IX_Device_AddressId",
                table: "Device",
                column: "AddressId");

            migrationBuilder.CreateIndex(
                name: "IX_Meter_AddressId",
                table: "Meter",
                column: "AddressId");

            migrationBuilder.CreateIndex(
                name: "IX_Meter_DeviceId",
                table: "Meter",
                column: "DeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_MeterEvent_MeterId",
                table: "MeterEvent",
                column: "MeterId");

            migrationBuilder.CreateIndex(
                name: "IX_MeterValue_MeterId",
                table: "MeterValue",
                column: "MeterId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "MeterEvent");
            migrationBuilder.DropTable(name: "MeterValue");
            migrationBuilder.DropTable(name: "Meter");
            migrationBuilder.DropTable(name: "Device");
            migrationBuilder.DropTable(name: "Address");
        }
    }
}
