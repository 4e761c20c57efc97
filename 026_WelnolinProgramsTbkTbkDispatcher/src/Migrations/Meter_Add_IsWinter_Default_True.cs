/*
 * Adds a non-null boolean IsWinter column to the MeterEvent table, fills it with true for every
 * existing row, and removes it again on rollback. EF Core runs Up when the database is migrated
 * forward past this migration and Down when it is reverted below it. The class attributes supply
 * the DbContext type and the migration ID that EF Core uses for both. BuildTargetModel describes
 * the whole entity model as it stands once Up has run: six tables, one derived type sharing the
 * MeterValue table, and the cascading foreign keys between them. Editing BuildTargetModel does not
 * change what Up and Down execute.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// The context type binds this migration to TbkDispatcherContext, so it is only picked up when
    /// migrating that context. EF Core orders migrations by the ID string and records it in its
    /// history table once Up succeeds. Renaming the ID therefore makes an applied migration look
    /// unapplied.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20210607051003_Meter_Add_IsWinter_Default_True")]
    public class Meter_Add_IsWinter_Default_True : Migration
    {
        /// <summary>
        /// Runs once when migrating forward, and the single AddColumn is the whole schema change.
        /// The table and column names must match the MeterEvent mapping in BuildTargetModel below,
        /// or the model and the database disagree.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is not nullable, existing MeterEvent rows must receive some
            // value. With defaultValue true, a table holding 500 events ends with all 500 rows at
            // IsWinter = true. The default is part of the column definition, so later raw inserts
            // that omit IsWinter also get true.
            migrationBuilder.AddColumn<bool>(
                name: "IsWinter",
                table: "MeterEvent",
                nullable: false,
                defaultValue: true);
        }

        /// <summary>
        /// Reverses Up by removing only the IsWinter column and leaves every other table and column
        /// untouched. The stored flag values are lost, so migrating forward again resets every row
        /// to true.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsWinter",
                table: "MeterEvent");
        }

        /// <summary>
        /// EF Core builds this migration's target model from this method: table names, column store
        /// types, keys, indexes, the inheritance mapping and relationships as they are after Up. It
        /// issues no schema commands itself, so hand edits here change nothing in the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // A model annotation that records the tooling version string; it carries no schema
            // information.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Address has no foreign keys of its own. Device and Meter point at it, and the
            // relationship blocks near the end give it the Devices and Meters collections.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
                {
                    // ValueGeneratedOnAdd on the long key means the database supplies Id on
                    // insert. A new entity is saved with Id left at 0, and EF Core reads the
                    // generated value back into it.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // String properties in this model carry no IsRequired, so their TEXT columns
                    // accept null.
                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // DateTime is stored with the TEXT store type. Because the property type is
                    // not nullable, the column is NOT NULL.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Flat")
                        .HasColumnType("TEXT");

                    // Floor and Porch are non-nullable int, so an unset value reaches the database
                    // as 0 rather than null.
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

            // Device keeps all its connection settings as plain columns on one row. Only the
            // non-nullable numeric and DateTime types make any of them mandatory.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AddressId is the required foreign key declared in the relationship block at
                    // the end. Because it is a non-nullable long, every Device must reference an
                    // existing Address row.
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

                    // DateTime? gives a nullable TEXT column, so LastConnectionTimestamp stays
                    // null until a value is saved. CreatedTimestamp, by contrast, is NOT NULL.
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

                    // The bool is stored with the INTEGER store type. The property name is used as
                    // the column name exactly, lower-case first letter included, so SQL against
                    // the Device table must use isDisabled.
                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Index on the foreign key column, used when looking up an Address's Devices
                    // and when the cascade from Address runs.
                    b.HasIndex("AddressId");

                    b.ToTable("Device");
                });

            // Meter references both an Address and a Device through required keys. It is itself
            // the parent of MeterEvent, MeterPeriod and MeterValue rows.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Active and the five *Required flags are NOT NULL INTEGER columns with no
                    // database default. Any insert must supply them, and EF Core always sends the
                    // entity's bool value.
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

                    // DeviceId is the second required foreign key, so a Meter cannot be saved
                    // without both an Address row and a Device row to point at.
                    b.Property<long>("DeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EventsRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HourValueRequired")
                        .HasColumnType("INTEGER");

                    // The five Last...Timestamp columns are nullable. A newly inserted meter whose
                    // timestamps were never set holds null in them rather than a placeholder date.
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

                    // The model stores MeterResourceType only as an integer and puts no range on
                    // it.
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

                    // Properties is an unconstrained TEXT column whose contents the model gives no
                    // structure. MeterEvent has a column of the same name and type.
                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    // UtcOffset is the only int? on Meter, so null is distinct from an offset of
                    // 0.
                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Meter gets one index per foreign key column, AddressId here and DeviceId
                    // next, matching the two required relationships declared later.
                    b.HasIndex("AddressId");

                    b.HasIndex("DeviceId");

                    b.ToTable("Meter");
                });

            // MeterEvent as it stands after Up: IsWinter is now part of the entity, and MeterId
            // ties each event to its Meter.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("DetailsDescription")
                        .HasColumnType("TEXT");

                    // IsWinter is declared here without a default value, so EF Core inserts send
                    // the entity's own bool, which is false when unset. The database default of
                    // true from Up only reaches rows that existed before Up and inserts that leave
                    // the column out.
                    b.Property<bool>("IsWinter")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Message")
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    // ReadTimestamp and CreatedTimestamp are both required DateTime columns that
                    // the model keeps as separate values.
                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Index on MeterId, used when listing a Meter's events and when the cascade
                    // from Meter deletes them.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterEvent");
                });

            // MeterPeriod rows belong to a Meter through MeterId, and Meter reaches them through
            // its MeterPeriods collection.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // MeterId is a NOT NULL long, so a period cannot exist without a Meter row.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("PeriodStart")
                        .HasColumnType("TEXT");

                    // The CLR property PeriodTypeString is stored in a column named PeriodType.
                    // LINQ queries use the property name, but raw SQL against the table must use
                    // PeriodType.
                    b.Property<string>("PeriodTypeString")
                        .HasColumnName("PeriodType")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterPeriod");
                });

            // MeterValue and the derived TbkValue share this one table (table-per-hierarchy). The
            // Discriminator column tells EF Core which CLR type each row becomes when read.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Discriminator is the only string property marked IsRequired, so its column
                    // is NOT NULL. EF Core fills it from the type being saved, with either
                    // MeterValue or TbkValue.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // MeterId on the shared table serves both MeterValue and TbkValue rows.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // The numbered value columns run from V1 to V210, each a nullable double
                    // stored as REAL, so a row may leave any of them null. They are listed in
                    // ordinal string order, which is why V10 and V100 come before V2.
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

                    // V2 sits after V199 because names are compared character by character: '1'
                    // sorts before '2', so every name beginning V1 comes first.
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

                    // ValueType is a required int column on the shared table, with no default and
                    // no range constraint in the model.
                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterValue");

                    // Rows saved as the base MeterValue type get the discriminator string
                    // MeterValue, which EF Core uses to pick the CLR type when reading.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            // TbkValue declares no properties of its own, so it adds no columns. Each TbkValue row
            // uses the inherited MeterValue columns, including V1 to V210.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
                {
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                    // Rows of the derived type carry the discriminator string TbkValue. A query
                    // for MeterValue returns both kinds, each built according to its
                    // discriminator.
                    b.HasDiscriminator().HasValue("TbkValue");
                });

            // The blocks below re-open entities already mapped above and add their foreign keys;
            // each one shown is required and cascades on delete.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    // Deleting an Address deletes its Devices; the Devices collection on Address
                    // is the inverse navigation.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    // A Meter also depends on its Address directly. Deleting an Address therefore
                    // reaches its Meters both through this key and through their Devices.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Device deletes its Meters, and those deletes cascade to the
                    // events, periods and values declared below. For example, removing one Device
                    // with two meters, each holding 100 value rows, removes 2 Meter rows and 200
                    // MeterValue rows, plus their events and periods.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    // WithMany() with no argument means Meter has no collection navigation for its
                    // events. Events are reached by querying MeterEvent on MeterId.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    // Unlike events and values, periods are exposed on Meter through the
                    // MeterPeriods collection.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany("MeterPeriods")
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    // Declared on the base type, so the required MeterId and its cascade also
                    // apply to TbkValue rows, which live in the same table.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
