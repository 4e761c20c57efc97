using System;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20200812125759_2_add_from_V39_to_V79_to_MeterValue")]
    partial class _2_add_from_V39_to_V79_to_MeterValue
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder) {
            
            #pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.Address", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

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

                    b.HasKey("Id");

                    b.ToTable("Address");
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.Device", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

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

                    b.Property<string>("LastConnectionStatus")
                        .HasColumnType("TEXT");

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

                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AddressId");

                    b.ToTable("Device");
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.Meter", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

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

                    b.Property<int>("MeterResourceType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Model")
                        .HasColumnType("TEXT");

                    b.Property<bool>("MonthValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NetworkAddress")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AddressId");

                    b.HasIndex("DeviceId");

                    b.ToTable("Meter");
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.MeterEvent", b =>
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

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.MeterValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<double?>("V1")
                        .HasColumnType("REAL");

                    b.Property<double?>("V10")
                        .HasColumnType("REAL");

                    b.Property<double?>("V11")
                        .HasColumnType("REAL");

                    b.Property<double?>("V12")
                        .HasColumnType("REAL");

                    b.Property<double?>("V13")
                        .HasColumnType("REAL");

                    b.Property<double?>("V14")
                        .HasColumnType("REAL");

                    b.Property<double?>("V15")
                        .HasColumnType("REAL");

                    b.Property<double?>("V16")
                        .HasColumnType("REAL");

                    b.Property<double?>("V17")
                        .HasColumnType("REAL");

                    b.Property<double?>("V18")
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

                    b.Property<double?>("V9")
                        .HasColumnType("REAL");

                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterValue");

                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            modelBuilder.Entity("TbkDispatcher.Entities.TbkValue", b =>
                {
                    b.HasBaseType("Welnolin.MetersDispatcher.Entities.MeterValue");

                    b.HasDiscriminator().HasValue("TbkValue");
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.Device", b =>
                {
                    b.HasOne("Welnolin.MetersDispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.Meter", b =>
                {
                    b.HasOne("Welnolin.MetersDispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Welnolin.MetersDispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.MeterEvent", b =>
                {
                    b.HasOne("Welnolin.MetersDispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.MetersDispatcher.Entities.MeterValue", b =>
                {
                    b.HasOne("Welnolin.MetersDispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
