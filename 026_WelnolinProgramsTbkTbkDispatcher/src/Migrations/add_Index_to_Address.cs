/*
 * Adds a required integer Index column to the Address table, giving every existing row 0, and
 * removes it again when the migration is rolled back. Up and Down are inverse steps that EF Core's
 * migrator runs against the database of TbkDispatcherContext. BuildTargetModel issues no SQL. It
 * describes the whole entity model as it stands once Up has run: addresses, devices, meters, meter
 * events, periods and values, and the cascade links among them. EF Core reads that description
 * through the migration's TargetModel.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to TbkDispatcherContext, so only that context's
    /// migrator picks it up. The Migration attribute's id is the key EF Core sorts on to order
    /// migrations, and it is what EF records in its history table once Up succeeds. Changing the id
    /// after it has been applied makes EF treat it as a new, unapplied migration.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20220314123220_add_Index_to_Address")]
    public class add_Index_to_Address : Migration
    {
        /// <summary>
        /// The new column is non-nullable, so rows already in Address need a value. The default of
        /// 0 supplies it: after the upgrade, every address that existed before reads Index = 0
        /// until the application writes another number. Without that default, a NOT NULL column
        /// added to a populated table has nothing to put in those rows.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The name, int type and non-null setting here must match the Index property in the
            // Address block of BuildTargetModel. If they drift apart, the schema this step creates
            // and the model EF believes it created no longer agree.
            migrationBuilder.AddColumn<int>(
                name: "Index",
                table: "Address",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Reverses Up by removing the Index column, and the numbers stored in it are lost. Running
        /// Up again afterwards brings the column back with 0 in every row, not the old values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the column added in Up is dropped. The other Address columns and all other
            // tables are left as they are.
            migrationBuilder.DropColumn(
                name: "Index",
                table: "Address");
        }
        
        /// <summary>
        /// Entity types are named here by full type-name strings rather than CLR type references.
        /// Each entity is first given its scalar properties, key, indexes and table. The
        /// relationships come afterwards in separate Entity calls for the same names, and EF merges
        /// them into the types already declared. Column types are spelt INTEGER, TEXT and REAL:
        /// int, long and bool map to INTEGER, string and DateTime to TEXT, double to REAL.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Stores the EF Core product version as a model annotation. It is metadata only and
            // creates or changes no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // After the key, Address properties are listed alphabetically. Index is the one column
            // this migration adds; all the others already existed before Up ran.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
            {
                // A long key that the database fills in on insert (ValueGeneratedOnAdd). New
                // entities should leave Id at its default of 0 and read the assigned value back
                // after saving. The same pattern is used for the key of every entity below.
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("City")
                    .HasColumnType("TEXT");

                // DateTime is stored in a TEXT column, so SQL written by hand sees a string here,
                // not a numeric time.
                b.Property<DateTime>("CreatedTimestamp")
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .HasColumnType("TEXT");

                b.Property<string>("Flat")
                    .HasColumnType("TEXT");

                // Floor and Porch are plain int and cannot be null, so an address always stores a
                // number for them, 0 unless set.
                b.Property<int>("Floor")
                    .HasColumnType("INTEGER");

                b.Property<string>("Housing")
                    .HasColumnType("TEXT");

                // Mirrors the column Up adds: a non-nullable int in which rows that predate the
                // migration hold 0.
                b.Property<int>("Index")
                    .HasColumnType("INTEGER");

                b.Property<string>("Number")
                    .HasColumnType("TEXT");

                b.Property<int>("Porch")
                    .HasColumnType("INTEGER");

                b.Property<string>("Street")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("Address");
            });

            // Device rows hang off an Address through AddressId. The index on that column is
            // declared in this block; the required cascade link is declared further down.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // AddressId is non-nullable, so every device must point at an address. The
                // relationship block below makes it a required foreign key with cascade delete.
                b.Property<long>("AddressId")
                    .HasColumnType("INTEGER");

                // BaudRate, DataBits and StopBits are INTEGER columns, but Parity is TEXT, so
                // Parity is saved as a string rather than a number.
                b.Property<int>("BaudRate")
                    .HasColumnType("INTEGER");

                b.Property<string>("Comment")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("CreatedTimestamp")
                    .HasColumnType("TEXT");

                b.Property<int>("DataBits")
                    .HasColumnType("INTEGER");

                // Stored as a plain integer, so renumbering the values it carries changes the
                // meaning of rows already saved.
                b.Property<int>("DataTransferDeviceModelType")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .HasColumnType("TEXT");

                b.Property<string>("LastConnectionStatus")
                    .HasColumnType("TEXT");

                // LastConnectionTimestamp is nullable, unlike CreatedTimestamp, so a device with
                // no recorded connection holds null here rather than a default date.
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

                // TcpIpaddress is free text, and TcpPort is a non-nullable int, so a device with
                // no port set still stores 0.
                b.Property<string>("TcpIpaddress")
                    .HasColumnType("TEXT");

                b.Property<int>("TcpPort")
                    .HasColumnType("INTEGER");

                // A bool stored as INTEGER. The property name starts with a lowercase letter and
                // must be spelt exactly so wherever the model or a query refers to it by string.
                b.Property<bool>("isDisabled")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Indexes the foreign key, so devices can be found by address, including when an
                // Address delete cascades, without scanning the whole table.
                b.HasIndex("AddressId");

                b.ToTable("Device");
            });

            // A Meter belongs to both an Address and a Device. Each foreign key gets its own index
            // in this block, and both links are made required further down.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");

                // This AddressId is a separate column from the device's AddressId. Nothing in this
                // model forces a meter and its device to name the same address.
                b.Property<long>("AddressId")
                    .HasColumnType("INTEGER");

                b.Property<int>("BaudRate")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("CreatedTimestamp")
                    .HasColumnType("TEXT");

                // Each kind of reading (current, day, hour, month, events) pairs a non-nullable
                // bool *Required flag with a nullable Last*Timestamp. A meter can therefore have
                // no timestamp recorded for a given kind.
                b.Property<bool>("CurrentValueRequired")
                    .HasColumnType("INTEGER");

                b.Property<int>("DataBits")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DayValueRequired")
                    .HasColumnType("INTEGER");

                // DeviceId is non-nullable, so a meter row cannot exist without a device.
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

                // Model and ModelType are both free TEXT here, unlike the integer
                // DataTransferDeviceModelType on Device.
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

                // Properties is a single TEXT column, so any structure it carries lives inside the
                // string and is not visible to the database as columns.
                b.Property<string>("Properties")
                    .HasColumnType("TEXT");

                b.Property<int>("StopBits")
                    .HasColumnType("INTEGER");

                b.Property<int>("Timeout")
                    .HasColumnType("INTEGER");

                // UtcOffset is the only nullable integer on Meter, so null here is distinct from
                // an offset of 0.
                b.Property<int?>("UtcOffset")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // The two indexes cover the two foreign keys. This keeps the cascades from Address
                // and from Device, and lookups by either key, from scanning the whole Meter table.
                b.HasIndex("AddressId");

                b.HasIndex("DeviceId");

                b.ToTable("Meter");
            });

            // Each MeterEvent belongs to one Meter through MeterId. The relationship below gives
            // Meter no collection of events, so events are reached by querying this table by
            // MeterId.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("CreatedTimestamp")
                    .HasColumnType("TEXT");

                b.Property<string>("DetailsDescription")
                    .HasColumnType("TEXT");

                b.Property<bool>("IsWinter")
                    .HasColumnType("INTEGER");

                b.Property<string>("Message")
                    .HasColumnType("TEXT");

                b.Property<long>("MeterId")
                    .HasColumnType("INTEGER");

                b.Property<string>("Properties")
                    .HasColumnType("TEXT");

                // ReadTimestamp and CreatedTimestamp are both non-nullable DateTime, so every
                // event row carries two separate times.
                b.Property<DateTime>("ReadTimestamp")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("MeterId");

                b.ToTable("MeterEvent");
            });

            // Each MeterPeriod belongs to one Meter. Unlike events and values, periods are also
            // reachable from Meter through a collection, declared in the relationship block below.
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

                // The CLR property is PeriodTypeString, but the column is named PeriodType. Raw
                // SQL must use PeriodType, while LINQ queries use the property name.
                b.Property<string>("PeriodTypeString")
                    .HasColumnName("PeriodType")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("MeterId");

                b.ToTable("MeterPeriod");
            });

            // MeterValue is the root of a table-per-hierarchy mapping. It and the derived TbkValue
            // share the MeterValue table, and the Discriminator column tells EF which type each
            // row is read back as.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("CreatedTimestamp")
                    .HasColumnType("TEXT");

                // A required string that EF writes on insert: MeterValue for rows of the base
                // type, TbkValue for rows of the derived type.
                b.Property<string>("Discriminator")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<long>("MeterId")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("ReadTimestamp")
                    .HasColumnType("TEXT");

                // Numbered nullable double columns up to V210 follow. They are listed in string
                // order (V1, V10, V100, … V2, V20, V200 …) rather than numeric order, so look a
                // column up by name rather than by position. Because each is nullable, a row can
                // fill only the slots a reading needs and leave the rest null.
                b.Property<double?>("V1")
                    .HasColumnType("REAL");

                b.Property<double?>("V10")
                    .HasColumnType("REAL");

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

                b.Property<double?>("V181")
                    .HasColumnType("REAL");

                b.Property<double?>("V182")
                    .HasColumnType("REAL");

                b.Property<double?>("V183")
                    .HasColumnType("REAL");

                b.Property<double?>("V184")
                    .HasColumnType("REAL");

                b.Property<double?>("V185")
                    .HasColumnType("REAL");

                b.Property<double?>("V186")
                    .HasColumnType("REAL");

                b.Property<double?>("V187")
                    .HasColumnType("REAL");

                b.Property<double?>("V188")
                    .HasColumnType("REAL");

                b.Property<double?>("V189")
                    .HasColumnType("REAL");

                b.Property<double?>("V19")
                    .HasColumnType("REAL");

                b.Property<double?>("V190")
                    .HasColumnType("REAL");

                b.Property<double?>("V191")
                    .HasColumnType("REAL");

                b.Property<double?>("V192")
                    .HasColumnType("REAL");

                b.Property<double?>("V193")
                    .HasColumnType("REAL");

                b.Property<double?>("V194")
                    .HasColumnType("REAL");

                b.Property<double?>("V195")
                    .HasColumnType("REAL");

                b.Property<double?>("V196")
                    .HasColumnType("REAL");

                b.Property<double?>("V197")
                    .HasColumnType("REAL");

                b.Property<double?>("V198")
                    .HasColumnType("REAL");

                b.Property<double?>("V199")
                    .HasColumnType("REAL");

                // V2 appears here, after V199, because of the string ordering described above.
                b.Property<double?>("V2")
                    .HasColumnType("REAL");

                b.Property<double?>("V20")
                    .HasColumnType("REAL");

                b.Property<double?>("V200")
                    .HasColumnType("REAL");

                b.Property<double?>("V201")
                    .HasColumnType("REAL");

                b.Property<double?>("V202")
                    .HasColumnType("REAL");

                b.Property<double?>("V203")
                    .HasColumnType("REAL");

                b.Property<double?>("V204")
                    .HasColumnType("REAL");

                b.Property<double?>("V205")
                    .HasColumnType("REAL");

                b.Property<double?>("V206")
                    .HasColumnType("REAL");

                b.Property<double?>("V207")
                    .HasColumnType("REAL");

                b.Property<double?>("V208")
                    .HasColumnType("REAL");

                b.Property<double?>("V209")
                    .HasColumnType("REAL");

                b.Property<double?>("V21")
                    .HasColumnType("REAL");

                b.Property<double?>("V210")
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

                // ValueType is a non-nullable int on every value row. It is a separate column from
                // Discriminator, and EF does not use it to choose the CLR type of a row.
                b.Property<int>("ValueType")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Indexes MeterId so the value rows of one meter, which can be many, are found
                // without a scan, including during cascade delete.
                b.HasIndex("MeterId");

                b.ToTable("MeterValue");

                // Names Discriminator as the hierarchy's discriminator column. Rows of the base
                // type itself are written with the value MeterValue.
                b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
            });

            // TbkValue declares no properties of its own here, so it adds no columns. Its rows
            // live in the MeterValue table with Discriminator set to TbkValue.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
            {
                b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                // HasDiscriminator() without a column name reuses the Discriminator column set on
                // the base type and only assigns this type's value.
                b.HasDiscriminator().HasValue("TbkValue");
            });

            // A required link from Device to Address with cascade delete: deleting an Address
            // deletes its devices. The inverse collection on Address is named Devices.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
            {
                b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                    .WithMany("Devices")
                    .HasForeignKey("AddressId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // Meter has two required cascade links. Deleting an Address removes its meters
            // directly through AddressId, and also through the devices that delete removes.
            // Deleting a Device removes its meters. In every case, each removed meter's events,
            // periods and values go too, through the links declared below.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
            {
                b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                    .WithMany("Meters")
                    .HasForeignKey("AddressId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // The inverse collection on Device is Meters, the same name as the one on Address.
                // The two collections belong to different types, so they do not clash.
                b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                    .WithMany("Meters")
                    .HasForeignKey("DeviceId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // WithMany() is given no name, so Meter exposes no events collection. Deleting a Meter
            // still cascades to every event row that has its MeterId.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
            {
                b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                    .WithMany()
                    .HasForeignKey("MeterId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // Periods are reachable from Meter through its MeterPeriods collection. Cascade delete
            // removes them together with their meter.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
            {
                b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                    .WithMany("MeterPeriods")
                    .HasForeignKey("MeterId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // Declared on the base type, so the link and its cascade also apply to TbkValue rows.
            // Deleting a Meter removes every value row of both types that carries its MeterId.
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
