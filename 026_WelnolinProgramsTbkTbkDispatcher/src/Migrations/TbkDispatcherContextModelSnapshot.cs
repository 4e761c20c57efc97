/*
 * Describes, for EF Core, the SQLite schema the TbkDispatcher context has been migrated to:
 * addresses, devices and meters, plus the events, periods, settings rows and value rows that hang
 * off each meter. BuildModel first declares every entity's columns, key, indexes and table name,
 * then the two Tbk types that share the settings and value tables through a Discriminator column,
 * and only after that the foreign keys between entities. EF Core compares the live context model
 * with this snapshot when a migration is added, and the difference becomes that migration's
 * operations. Entities are named by strings rather than by CLR types, so this class compiles
 * whatever happens to the entity classes later.
 */
using System;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    [DbContext(typeof(TbkDispatcherContext))]
    partial class TbkDispatcherContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the EF Core version that wrote this model as a model annotation. It is
            // metadata read by the tooling and produces no column, table or row in the database.
            modelBuilder.HasAnnotation("ProductVersion", "3.1.4");

            // Address sits at the root of the graph: it points at no other table, while Device and
            // Meter both carry an AddressId that the relationship pass at the end of the method
            // binds to Address.Id. Its text parts (City, Street, Number, Housing, Flat,
            // Description) are all optional strings, and its numeric parts (Floor, Index, Porch)
            // are required ints. The navigations Devices and Meters that Address exposes are
            // declared from the other side, in the Device and Meter relationship blocks.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
                {
                    // Id is a long held in an SQLite INTEGER column. ValueGeneratedOnAdd tells EF
                    // to leave the column out of the INSERT while the property still holds the CLR
                    // default and to read back the key the database assigns. Example: a new
                    // Address with Id 0 is added and saved into an empty table; afterwards the
                    // object's Id is 1, and the next new row gets 2. Every entity in this model
                    // uses this pattern for Id except MigrationHistory, whose key is a string.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // City, like every string property on Address, maps to TEXT without
                    // IsRequired, so the column accepts NULL. An Address can therefore be saved
                    // with no city, street or number at all; only the value-type columns Floor,
                    // Index, Porch and CreatedTimestamp are NOT NULL.
                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // The SQLite provider stores DateTime as TEXT: the value is written as a
                    // formatted string and parsed back when read. The DateTimeKind is not part of
                    // that text, so a value saved as UTC is read back with Kind Unspecified. Code
                    // that compares CreatedTimestamp with DateTime.UtcNow or DateTime.Now has to
                    // follow one convention for what it writes. The same holds for every DateTime
                    // and DateTime? column in this model.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Description is optional free text with no length limit in the schema; SQLite
                    // TEXT columns store strings of any length, so nothing at this level trims or
                    // rejects long input.
                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Flat")
                        .HasColumnType("TEXT");

                    // Floor is a non-nullable int, so its column is NOT NULL and an Address saved
                    // without setting it stores 0. The schema cannot tell a ground floor recorded
                    // as 0 from a floor that was never filled in; Porch and Index behave the same
                    // way.
                    b.Property<int>("Floor")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Housing")
                        .HasColumnType("TEXT");

                    // Index is also an SQL keyword. EF quotes identifiers in the SQL it produces,
                    // so LINQ queries on this property work, but SQL written by hand against the
                    // Address table has to quote this column name as well.
                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<int>("Porch")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Street")
                        .HasColumnType("TEXT");

                    // Address is keyed on Id alone and no other index is declared on it, so
                    // lookups by City, Street or any other text column scan the whole table.
                    b.HasKey("Id");

                    // The table name is recorded here explicitly. If the live model later maps
                    // Address to a different table name, the next migration will contain a table
                    // rename computed from the difference between that name and this one.
                    b.ToTable("Address");
                });

            // Device is the row that meters point at through their DeviceId. A single row holds
            // serial-line settings (SerialPortName, BaudRate, DataBits, StopBits, Parity) next to
            // network settings (TcpIpaddress, TcpPort), and nothing in the schema marks which of
            // the two sets applies, so either set, both or neither may be filled. Its AddressId is
            // optional, unlike the one on Meter.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    // Same database-assigned long key as on Address; a Device saved with Id 0
                    // receives its Id from SQLite on insert, and Meter rows refer to that value
                    // through DeviceId.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Declaring AddressId as long? makes the column nullable, so a Device can
                    // exist without an Address. HasIndex at the end of this block indexes the
                    // column, and the relationship pass binds it to Address.Id. Example: a device
                    // with AddressId NULL belongs to no address and appears in no Address.Devices
                    // collection.
                    b.Property<long?>("AddressId")
                        .HasColumnType("INTEGER");

                    // BaudRate, DataBits and StopBits are plain ints and NOT NULL, so each is 0
                    // when not set. The schema puts no range on them: a row with BaudRate 0 or
                    // StopBits 7 can be stored, and any check for a usable setting has to be made
                    // by the code that reads the row. Parity, by contrast, is nullable TEXT.
                    b.Property<int>("BaudRate")
                        .HasColumnType("INTEGER");

                    // Comment and Description are two separate optional text columns; the schema
                    // keeps them independent, and either may be NULL while the other is set.
                    b.Property<string>("Comment")
                        .HasColumnType("TEXT");

                    // CreatedTimestamp is a required DateTime, so it is always present in the row;
                    // when code never assigns it, EF writes DateTime.MinValue in text form rather
                    // than NULL.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("DataBits")
                        .HasColumnType("INTEGER");

                    // DataTransferDeviceModelType is stored as INTEGER NOT NULL. If the CLR
                    // property is an enum, EF stores its numeric value, so renumbering or
                    // reordering that enum changes the meaning of rows already saved without any
                    // schema change showing up in a migration.
                    b.Property<int>("DataTransferDeviceModelType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    // LastConnectionStatus is nullable text and LastConnectionTimestamp a nullable
                    // DateTime. A device that has never been contacted can hold NULL in both, and
                    // the schema does not force the two to be set or cleared together.
                    b.Property<string>("LastConnectionStatus")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastConnectionTimestamp")
                        .HasColumnType("TEXT");

                    // ModuleType is optional text; the schema stores whatever string is written
                    // and compares it as text, so values that differ only in case count as
                    // different values.
                    b.Property<string>("ModuleType")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    // SerialNumber, SerialPortName and SimNumber1 are nullable text without a
                    // unique index, so two devices may share the same serial number or port name;
                    // any uniqueness has to be enforced by the code that writes devices.
                    b.Property<string>("SerialNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialPortName")
                        .HasColumnType("TEXT");

                    b.Property<string>("SimNumber1")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    // TcpIpaddress is free text and TcpPort an int NOT NULL. No format or range is
                    // enforced: a TcpPort of 70000 can be stored even though it lies outside the 0
                    // to 65535 range a TCP port allows, and an empty or malformed address string
                    // is accepted too.
                    b.Property<string>("TcpIpaddress")
                        .HasColumnType("TEXT");

                    b.Property<int>("TcpPort")
                        .HasColumnType("INTEGER");

                    // isDisabled is a bool stored in an INTEGER column, false as 0 and true as 1.
                    // It is NOT NULL, so every Device row has a definite value, 0 unless code sets
                    // it.
                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    // Device's primary key; Meter.DeviceId and the Address.Devices relationship
                    // both resolve against this Id.
                    b.HasKey("Id");

                    // This index serves lookups of the devices at one address and the join behind
                    // Address.Devices. EF adds an index on each foreign key column by convention,
                    // and the same index appears on Meter, MeterEvent, MeterPeriod,
                    // MeterSettingsValue and MeterValue.
                    b.HasIndex("AddressId");

                    // Device rows live in the table Device; the relationship blocks further down
                    // refer to the entity by its full type name, not by this table name.
                    b.ToTable("Device");
                });

            // Meter sits in the middle of the graph: it requires both an Address and a Device,
            // both with cascading delete (see the relationship pass), and MeterEvent, MeterPeriod,
            // MeterSettingsValue and MeterValue rows all point at it. Besides serial-line settings
            // that repeat Device's, it carries six required bool flags and six nullable timestamps
            // whose names pair them up by kind: current, day, hour, interval, month and events.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    // Meter's database-assigned key; the four child tables copy this value into
                    // their MeterId column, and those rows are deleted when the meter is.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Active is a required bool (0 or 1). It is stored independently of the six
                    // request flags, so a row may be inactive while its flags remain set, or
                    // active with none of them set.
                    b.Property<bool>("Active")
                        .HasColumnType("INTEGER");

                    // AddressId here is long, not long?, so every Meter must reference an Address.
                    // A Meter whose AddressId matches no Address row breaks the foreign key, and
                    // leaving it at 0 does so as well, because keys SQLite assigns on insert start
                    // at 1.
                    b.Property<long>("AddressId")
                        .HasColumnType("INTEGER");

                    // BaudRate, DataBits, StopBits and Parity repeat the names of Device's columns
                    // but are stored separately. Nothing in the schema copies or links them, so
                    // changing a Device's BaudRate leaves the BaudRate of each of its meters
                    // unchanged.
                    b.Property<int>("BaudRate")
                        .HasColumnType("INTEGER");

                    // Required creation time of the meter row, stored as TEXT like every other
                    // DateTime in this model; it has no link to the Last* timestamps below.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // CurrentValueRequired is the first of six required bool flags on Meter
                    // (Current, Day, Events, Hour, Interval and Month). Each is stored as 0 or 1
                    // and defaults to 0 when not set, so a newly saved meter has all six off
                    // unless code switches them on.
                    b.Property<bool>("CurrentValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataBits")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DayValueRequired")
                        .HasColumnType("INTEGER");

                    // DeviceId is a required long, so every Meter belongs to exactly one Device.
                    // The relationship pass makes deleting that Device delete the meter and,
                    // through further cascades, every child row of the meter.
                    b.Property<long>("DeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EventsRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HourValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IntervalValueRequired")
                        .HasColumnType("INTEGER");

                    // LastCurrentValueTimestamp is the first of six nullable timestamps. NULL
                    // stands apart from any real time: a meter that has never recorded a day value
                    // holds NULL in LastDayValueTimestamp. Code that selects meters whose
                    // timestamp is older than some limit has to handle NULL explicitly, since in
                    // SQL a comparison with NULL is neither true nor false and such rows drop out
                    // of both branches.
                    b.Property<DateTime?>("LastCurrentValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastDayValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastEventsTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastHourValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastIntervalValueTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastMonthValueTimestamp")
                        .HasColumnType("TEXT");

                    // MeterResourceType is a required int column, 0 when not set; as with Device's
                    // model type, an enum behind it would be stored as its number.
                    b.Property<int>("MeterResourceType")
                        .HasColumnType("INTEGER");

                    // Model and ModelType are two separate optional text columns; the schema gives
                    // no link between them or to MeterResourceType, so consistency among the three
                    // rests with the code that writes them.
                    b.Property<string>("Model")
                        .HasColumnType("TEXT");

                    b.Property<string>("ModelType")
                        .HasColumnType("TEXT");

                    b.Property<bool>("MonthValueRequired")
                        .HasColumnType("INTEGER");

                    // NetworkAddress is a required int without a unique index. Two meters with the
                    // same DeviceId and the same NetworkAddress can both be stored, so telling
                    // meters on one device apart by this number relies on the code that writes
                    // them.
                    b.Property<int>("NetworkAddress")
                        .HasColumnType("INTEGER");

                    // Number and Series are optional text columns without an index; finding a
                    // meter by its Number means scanning the Meter table.
                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    // Properties is a single TEXT column whose inner structure the schema knows
                    // nothing about. Whatever format code writes there is opaque to the database,
                    // so it cannot be indexed or filtered by its parts in SQL. MeterEvent has a
                    // Properties column of the same kind.
                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<string>("Series")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    // Timeout is a required int, 0 when unset. The schema records no unit, so the
                    // meaning of a stored number is defined entirely by the code that reads it.
                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    // UtcOffset is the only nullable int on Meter: NULL means no offset was
                    // stored, which stays distinct from an offset of 0. Since the DateTime columns
                    // keep no kind or offset of their own, this column is the only place in the
                    // Meter row where an offset can be recorded.
                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    // Meter's primary key; it is the principal key for four child tables, so each
                    // of them is deleted along with the meter.
                    b.HasKey("Id");

                    // Index on the required AddressId; it speeds up Address.Meters and lets the
                    // database find the meters to delete when an Address is deleted.
                    b.HasIndex("AddressId");

                    // Index on DeviceId; it serves Device.Meters and the cascade from Device: when
                    // a device row is deleted, the database finds its meters through this index.
                    b.HasIndex("DeviceId");

                    // Meter rows live in the table Meter.
                    b.ToTable("Meter");
                });

            // MeterEvent holds rows tied to one Meter each. Meter has no collection navigation for
            // them (the relationship pass uses WithMany() with no name), so events are reached by
            // querying this entity with a filter on MeterId, not through a property on Meter.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    // Database-assigned long key; the events of one meter can be ordered by this
                    // Id or by ReadTimestamp, and the schema does not guarantee that the two
                    // orders match.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Two required times per event: CreatedTimestamp and ReadTimestamp. Both are
                    // NOT NULL and the schema places no constraint on how they relate, so
                    // ReadTimestamp may be earlier or later than CreatedTimestamp.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // DetailsDescription and Message are optional text columns; an event row can
                    // be stored with both empty.
                    b.Property<string>("DetailsDescription")
                        .HasColumnType("TEXT");

                    // IsWinter is a required bool (0 or 1). It cannot be NULL, so rows saved
                    // without setting it read back as false.
                    b.Property<bool>("IsWinter")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Message")
                        .HasColumnType("TEXT");

                    // MeterId is a required long; the relationship pass makes the event depend on
                    // its Meter with cascading delete.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    // ReadTimestamp is required and not indexed; queries on the events of one
                    // meter within a time range use the MeterId index and then filter the times.
                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // MeterEvent's primary key.
                    b.HasKey("Id");

                    // Index on MeterId, used both by queries for one meter's events and by the
                    // cascade when a meter is deleted.
                    b.HasIndex("MeterId");

                    // Events live in the table MeterEvent.
                    b.ToTable("MeterEvent");
                });

            // MeterPeriod holds rows with a start time and a period type per meter. Unlike events,
            // settings and values, these are reachable from Meter through the MeterPeriods
            // collection declared in the relationship pass.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    // Database-assigned long key for period rows.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Required creation time of the period row, stored as TEXT.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // MeterId is required; deleting the Meter deletes its periods through the
                    // cascade configured below.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    // PeriodStart is required. No unique index covers (MeterId, PeriodType,
                    // PeriodStart), so two rows for the same meter, type and start can both exist;
                    // any deduplication has to be done in code.
                    b.Property<DateTime>("PeriodStart")
                        .HasColumnType("TEXT");

                    // The property is named PeriodTypeString while its column is named PeriodType.
                    // LINQ queries use the property name and EF translates it, whereas raw SQL
                    // must use the column name. Example: Where(p => p.PeriodTypeString == x)
                    // becomes a WHERE condition on the PeriodType column.
                    b.Property<string>("PeriodTypeString")
                        .HasColumnType("TEXT")
                        .HasColumnName("PeriodType");

                    // MeterPeriod's primary key.
                    b.HasKey("Id");

                    // Index on MeterId; it backs the Meter.MeterPeriods collection and the cascade
                    // on meter deletion.
                    b.HasIndex("MeterId");

                    // Periods live in the table MeterPeriod.
                    b.ToTable("MeterPeriod");
                });

            // MeterSettingsValue shares its table with the class hierarchy below it: rows of this
            // base type and of TbkSettingsValue are stored together and told apart by the
            // Discriminator column. Each row belongs to one Meter and carries string columns V1
            // through V790, so one row can hold up to 790 separate text values. Meter has no
            // collection for these rows; they are queried by MeterId.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue", b =>
                {
                    // Database-assigned long key; base and derived rows draw their keys from the
                    // same sequence because they share one table.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Required creation time of the settings row, stored as TEXT.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Discriminator is a required text column that EF fills on insert with the
                    // entity's type name from this model: "MeterSettingsValue" for base rows and
                    // "TbkSettingsValue" for derived ones. When EF reads a row, it uses this value
                    // to decide which CLR type to create.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // MeterId is required; every settings row, base or derived, is deleted
                    // together with its Meter.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    // V1 is the first of the settings columns V1 through V790. Each is nullable
                    // TEXT without IsRequired, a length limit or an index, so unset slots store
                    // NULL, values of any length fit, and a search on the contents of any V column
                    // scans the whole table.
                    b.Property<string>("V1")
                        .HasColumnType("TEXT");

                    // Properties are listed in string order, not numeric order: V10 comes right
                    // after V1 and before V100. To find a slot, search for its name rather than
                    // counting positions.
                    b.Property<string>("V10")
                        .HasColumnType("TEXT");

                    // V100 through V109 follow V10 for the same string-order reason; their
                    // relative place in this list does not define their meaning or their order in
                    // any other listing.
                    b.Property<string>("V100")
                        .HasColumnType("TEXT");

                    b.Property<string>("V101")
                        .HasColumnType("TEXT");

                    b.Property<string>("V102")
                        .HasColumnType("TEXT");

                    b.Property<string>("V103")
                        .HasColumnType("TEXT");

                    b.Property<string>("V104")
                        .HasColumnType("TEXT");

                    b.Property<string>("V105")
                        .HasColumnType("TEXT");

                    b.Property<string>("V106")
                        .HasColumnType("TEXT");

                    b.Property<string>("V107")
                        .HasColumnType("TEXT");

                    b.Property<string>("V108")
                        .HasColumnType("TEXT");

                    b.Property<string>("V109")
                        .HasColumnType("TEXT");

                    b.Property<string>("V11")
                        .HasColumnType("TEXT");

                    b.Property<string>("V110")
                        .HasColumnType("TEXT");

                    b.Property<string>("V111")
                        .HasColumnType("TEXT");

                    b.Property<string>("V112")
                        .HasColumnType("TEXT");

                    b.Property<string>("V113")
                        .HasColumnType("TEXT");

                    b.Property<string>("V114")
                        .HasColumnType("TEXT");

                    b.Property<string>("V115")
                        .HasColumnType("TEXT");

                    b.Property<string>("V116")
                        .HasColumnType("TEXT");

                    b.Property<string>("V117")
                        .HasColumnType("TEXT");

                    b.Property<string>("V118")
                        .HasColumnType("TEXT");

                    b.Property<string>("V119")
                        .HasColumnType("TEXT");

                    b.Property<string>("V12")
                        .HasColumnType("TEXT");

                    b.Property<string>("V120")
                        .HasColumnType("TEXT");

                    b.Property<string>("V121")
                        .HasColumnType("TEXT");

                    b.Property<string>("V122")
                        .HasColumnType("TEXT");

                    b.Property<string>("V123")
                        .HasColumnType("TEXT");

                    b.Property<string>("V124")
                        .HasColumnType("TEXT");

                    b.Property<string>("V125")
                        .HasColumnType("TEXT");

                    b.Property<string>("V126")
                        .HasColumnType("TEXT");

                    b.Property<string>("V127")
                        .HasColumnType("TEXT");

                    b.Property<string>("V128")
                        .HasColumnType("TEXT");

                    b.Property<string>("V129")
                        .HasColumnType("TEXT");

                    b.Property<string>("V13")
                        .HasColumnType("TEXT");

                    b.Property<string>("V130")
                        .HasColumnType("TEXT");

                    b.Property<string>("V131")
                        .HasColumnType("TEXT");

                    b.Property<string>("V132")
                        .HasColumnType("TEXT");

                    b.Property<string>("V133")
                        .HasColumnType("TEXT");

                    b.Property<string>("V134")
                        .HasColumnType("TEXT");

                    b.Property<string>("V135")
                        .HasColumnType("TEXT");

                    b.Property<string>("V136")
                        .HasColumnType("TEXT");

                    b.Property<string>("V137")
                        .HasColumnType("TEXT");

                    b.Property<string>("V138")
                        .HasColumnType("TEXT");

                    b.Property<string>("V139")
                        .HasColumnType("TEXT");

                    b.Property<string>("V14")
                        .HasColumnType("TEXT");

                    b.Property<string>("V140")
                        .HasColumnType("TEXT");

                    b.Property<string>("V141")
                        .HasColumnType("TEXT");

                    b.Property<string>("V142")
                        .HasColumnType("TEXT");

                    b.Property<string>("V143")
                        .HasColumnType("TEXT");

                    b.Property<string>("V144")
                        .HasColumnType("TEXT");

                    b.Property<string>("V145")
                        .HasColumnType("TEXT");

                    b.Property<string>("V146")
                        .HasColumnType("TEXT");

                    b.Property<string>("V147")
                        .HasColumnType("TEXT");

                    b.Property<string>("V148")
                        .HasColumnType("TEXT");

                    b.Property<string>("V149")
                        .HasColumnType("TEXT");

                    b.Property<string>("V15")
                        .HasColumnType("TEXT");

                    b.Property<string>("V150")
                        .HasColumnType("TEXT");

                    b.Property<string>("V151")
                        .HasColumnType("TEXT");

                    b.Property<string>("V152")
                        .HasColumnType("TEXT");

                    b.Property<string>("V153")
                        .HasColumnType("TEXT");

                    b.Property<string>("V154")
                        .HasColumnType("TEXT");

                    b.Property<string>("V155")
                        .HasColumnType("TEXT");

                    b.Property<string>("V156")
                        .HasColumnType("TEXT");

                    b.Property<string>("V157")
                        .HasColumnType("TEXT");

                    b.Property<string>("V158")
                        .HasColumnType("TEXT");

                    b.Property<string>("V159")
                        .HasColumnType("TEXT");

                    b.Property<string>("V16")
                        .HasColumnType("TEXT");

                    b.Property<string>("V160")
                        .HasColumnType("TEXT");

                    b.Property<string>("V161")
                        .HasColumnType("TEXT");

                    b.Property<string>("V162")
                        .HasColumnType("TEXT");

                    b.Property<string>("V163")
                        .HasColumnType("TEXT");

                    b.Property<string>("V164")
                        .HasColumnType("TEXT");

                    b.Property<string>("V165")
                        .HasColumnType("TEXT");

                    b.Property<string>("V166")
                        .HasColumnType("TEXT");

                    b.Property<string>("V167")
                        .HasColumnType("TEXT");

                    b.Property<string>("V168")
                        .HasColumnType("TEXT");

                    b.Property<string>("V169")
                        .HasColumnType("TEXT");

                    b.Property<string>("V17")
                        .HasColumnType("TEXT");

                    b.Property<string>("V170")
                        .HasColumnType("TEXT");

                    b.Property<string>("V171")
                        .HasColumnType("TEXT");

                    b.Property<string>("V172")
                        .HasColumnType("TEXT");

                    b.Property<string>("V173")
                        .HasColumnType("TEXT");

                    b.Property<string>("V174")
                        .HasColumnType("TEXT");

                    b.Property<string>("V175")
                        .HasColumnType("TEXT");

                    b.Property<string>("V176")
                        .HasColumnType("TEXT");

                    b.Property<string>("V177")
                        .HasColumnType("TEXT");

                    b.Property<string>("V178")
                        .HasColumnType("TEXT");

                    b.Property<string>("V179")
                        .HasColumnType("TEXT");

                    b.Property<string>("V18")
                        .HasColumnType("TEXT");

                    b.Property<string>("V180")
                        .HasColumnType("TEXT");

                    b.Property<string>("V181")
                        .HasColumnType("TEXT");

                    b.Property<string>("V182")
                        .HasColumnType("TEXT");

                    b.Property<string>("V183")
                        .HasColumnType("TEXT");

                    b.Property<string>("V184")
                        .HasColumnType("TEXT");

                    b.Property<string>("V185")
                        .HasColumnType("TEXT");

                    b.Property<string>("V186")
                        .HasColumnType("TEXT");

                    b.Property<string>("V187")
                        .HasColumnType("TEXT");

                    b.Property<string>("V188")
                        .HasColumnType("TEXT");

                    b.Property<string>("V189")
                        .HasColumnType("TEXT");

                    b.Property<string>("V19")
                        .HasColumnType("TEXT");

                    b.Property<string>("V190")
                        .HasColumnType("TEXT");

                    b.Property<string>("V191")
                        .HasColumnType("TEXT");

                    b.Property<string>("V192")
                        .HasColumnType("TEXT");

                    b.Property<string>("V193")
                        .HasColumnType("TEXT");

                    b.Property<string>("V194")
                        .HasColumnType("TEXT");

                    b.Property<string>("V195")
                        .HasColumnType("TEXT");

                    b.Property<string>("V196")
                        .HasColumnType("TEXT");

                    b.Property<string>("V197")
                        .HasColumnType("TEXT");

                    b.Property<string>("V198")
                        .HasColumnType("TEXT");

                    b.Property<string>("V199")
                        .HasColumnType("TEXT");

                    // V2 appears only after V199, and V20 and V200 follow it: the string sort
                    // compares the first digits, so every name starting with V1 precedes every
                    // name starting with V2.
                    b.Property<string>("V2")
                        .HasColumnType("TEXT");

                    b.Property<string>("V20")
                        .HasColumnType("TEXT");

                    b.Property<string>("V200")
                        .HasColumnType("TEXT");

                    b.Property<string>("V201")
                        .HasColumnType("TEXT");

                    b.Property<string>("V202")
                        .HasColumnType("TEXT");

                    b.Property<string>("V203")
                        .HasColumnType("TEXT");

                    b.Property<string>("V204")
                        .HasColumnType("TEXT");

                    b.Property<string>("V205")
                        .HasColumnType("TEXT");

                    b.Property<string>("V206")
                        .HasColumnType("TEXT");

                    b.Property<string>("V207")
                        .HasColumnType("TEXT");

                    b.Property<string>("V208")
                        .HasColumnType("TEXT");

                    b.Property<string>("V209")
                        .HasColumnType("TEXT");

                    b.Property<string>("V21")
                        .HasColumnType("TEXT");

                    b.Property<string>("V210")
                        .HasColumnType("TEXT");

                    b.Property<string>("V211")
                        .HasColumnType("TEXT");

                    b.Property<string>("V212")
                        .HasColumnType("TEXT");

                    b.Property<string>("V213")
                        .HasColumnType("TEXT");

                    b.Property<string>("V214")
                        .HasColumnType("TEXT");

                    b.Property<string>("V215")
                        .HasColumnType("TEXT");

                    b.Property<string>("V216")
                        .HasColumnType("TEXT");

                    b.Property<string>("V217")
                        .HasColumnType("TEXT");

                    b.Property<string>("V218")
                        .HasColumnType("TEXT");

                    b.Property<string>("V219")
                        .HasColumnType("TEXT");

                    b.Property<string>("V22")
                        .HasColumnType("TEXT");

                    b.Property<string>("V220")
                        .HasColumnType("TEXT");

                    b.Property<string>("V221")
                        .HasColumnType("TEXT");

                    b.Property<string>("V222")
                        .HasColumnType("TEXT");

                    b.Property<string>("V223")
                        .HasColumnType("TEXT");

                    b.Property<string>("V224")
                        .HasColumnType("TEXT");

                    b.Property<string>("V225")
                        .HasColumnType("TEXT");

                    b.Property<string>("V226")
                        .HasColumnType("TEXT");

                    b.Property<string>("V227")
                        .HasColumnType("TEXT");

                    b.Property<string>("V228")
                        .HasColumnType("TEXT");

                    b.Property<string>("V229")
                        .HasColumnType("TEXT");

                    b.Property<string>("V23")
                        .HasColumnType("TEXT");

                    b.Property<string>("V230")
                        .HasColumnType("TEXT");

                    b.Property<string>("V231")
                        .HasColumnType("TEXT");

                    b.Property<string>("V232")
                        .HasColumnType("TEXT");

                    b.Property<string>("V233")
                        .HasColumnType("TEXT");

                    b.Property<string>("V234")
                        .HasColumnType("TEXT");

                    b.Property<string>("V235")
                        .HasColumnType("TEXT");

                    b.Property<string>("V236")
                        .HasColumnType("TEXT");

                    b.Property<string>("V237")
                        .HasColumnType("TEXT");

                    b.Property<string>("V238")
                        .HasColumnType("TEXT");

                    b.Property<string>("V239")
                        .HasColumnType("TEXT");

                    b.Property<string>("V24")
                        .HasColumnType("TEXT");

                    b.Property<string>("V240")
                        .HasColumnType("TEXT");

                    b.Property<string>("V241")
                        .HasColumnType("TEXT");

                    b.Property<string>("V242")
                        .HasColumnType("TEXT");

                    b.Property<string>("V243")
                        .HasColumnType("TEXT");

                    b.Property<string>("V244")
                        .HasColumnType("TEXT");

                    b.Property<string>("V245")
                        .HasColumnType("TEXT");

                    b.Property<string>("V246")
                        .HasColumnType("TEXT");

                    b.Property<string>("V247")
                        .HasColumnType("TEXT");

                    b.Property<string>("V248")
                        .HasColumnType("TEXT");

                    b.Property<string>("V249")
                        .HasColumnType("TEXT");

                    b.Property<string>("V25")
                        .HasColumnType("TEXT");

                    b.Property<string>("V250")
                        .HasColumnType("TEXT");

                    b.Property<string>("V251")
                        .HasColumnType("TEXT");

                    b.Property<string>("V252")
                        .HasColumnType("TEXT");

                    b.Property<string>("V253")
                        .HasColumnType("TEXT");

                    b.Property<string>("V254")
                        .HasColumnType("TEXT");

                    b.Property<string>("V255")
                        .HasColumnType("TEXT");

                    b.Property<string>("V256")
                        .HasColumnType("TEXT");

                    b.Property<string>("V257")
                        .HasColumnType("TEXT");

                    b.Property<string>("V258")
                        .HasColumnType("TEXT");

                    b.Property<string>("V259")
                        .HasColumnType("TEXT");

                    b.Property<string>("V26")
                        .HasColumnType("TEXT");

                    b.Property<string>("V260")
                        .HasColumnType("TEXT");

                    b.Property<string>("V261")
                        .HasColumnType("TEXT");

                    b.Property<string>("V262")
                        .HasColumnType("TEXT");

                    b.Property<string>("V263")
                        .HasColumnType("TEXT");

                    b.Property<string>("V264")
                        .HasColumnType("TEXT");

                    b.Property<string>("V265")
                        .HasColumnType("TEXT");

                    b.Property<string>("V266")
                        .HasColumnType("TEXT");

                    b.Property<string>("V267")
                        .HasColumnType("TEXT");

                    b.Property<string>("V268")
                        .HasColumnType("TEXT");

                    b.Property<string>("V269")
                        .HasColumnType("TEXT");

                    b.Property<string>("V27")
                        .HasColumnType("TEXT");

                    b.Property<string>("V270")
                        .HasColumnType("TEXT");

                    b.Property<string>("V271")
                        .HasColumnType("TEXT");

                    b.Property<string>("V272")
                        .HasColumnType("TEXT");

                    b.Property<string>("V273")
                        .HasColumnType("TEXT");

                    b.Property<string>("V274")
                        .HasColumnType("TEXT");

                    b.Property<string>("V275")
                        .HasColumnType("TEXT");

                    b.Property<string>("V276")
                        .HasColumnType("TEXT");

                    b.Property<string>("V277")
                        .HasColumnType("TEXT");

                    b.Property<string>("V278")
                        .HasColumnType("TEXT");

                    b.Property<string>("V279")
                        .HasColumnType("TEXT");

                    b.Property<string>("V28")
                        .HasColumnType("TEXT");

                    b.Property<string>("V280")
                        .HasColumnType("TEXT");

                    b.Property<string>("V281")
                        .HasColumnType("TEXT");

                    b.Property<string>("V282")
                        .HasColumnType("TEXT");

                    b.Property<string>("V283")
                        .HasColumnType("TEXT");

                    b.Property<string>("V284")
                        .HasColumnType("TEXT");

                    b.Property<string>("V285")
                        .HasColumnType("TEXT");

                    b.Property<string>("V286")
                        .HasColumnType("TEXT");

                    b.Property<string>("V287")
                        .HasColumnType("TEXT");

                    b.Property<string>("V288")
                        .HasColumnType("TEXT");

                    b.Property<string>("V289")
                        .HasColumnType("TEXT");

                    b.Property<string>("V29")
                        .HasColumnType("TEXT");

                    b.Property<string>("V290")
                        .HasColumnType("TEXT");

                    b.Property<string>("V291")
                        .HasColumnType("TEXT");

                    b.Property<string>("V292")
                        .HasColumnType("TEXT");

                    b.Property<string>("V293")
                        .HasColumnType("TEXT");

                    b.Property<string>("V294")
                        .HasColumnType("TEXT");

                    b.Property<string>("V295")
                        .HasColumnType("TEXT");

                    b.Property<string>("V296")
                        .HasColumnType("TEXT");

                    b.Property<string>("V297")
                        .HasColumnType("TEXT");

                    b.Property<string>("V298")
                        .HasColumnType("TEXT");

                    b.Property<string>("V299")
                        .HasColumnType("TEXT");

                    b.Property<string>("V3")
                        .HasColumnType("TEXT");

                    b.Property<string>("V30")
                        .HasColumnType("TEXT");

                    // TbkSettingsValue declares no properties of its own, so a derived row stores
                    // all of its data in these same shared V columns, alongside its Discriminator
                    // value.
                    b.Property<string>("V300")
                        .HasColumnType("TEXT");

                    b.Property<string>("V301")
                        .HasColumnType("TEXT");

                    b.Property<string>("V302")
                        .HasColumnType("TEXT");

                    b.Property<string>("V303")
                        .HasColumnType("TEXT");

                    b.Property<string>("V304")
                        .HasColumnType("TEXT");

                    b.Property<string>("V305")
                        .HasColumnType("TEXT");

                    b.Property<string>("V306")
                        .HasColumnType("TEXT");

                    b.Property<string>("V307")
                        .HasColumnType("TEXT");

                    b.Property<string>("V308")
                        .HasColumnType("TEXT");

                    b.Property<string>("V309")
                        .HasColumnType("TEXT");

                    b.Property<string>("V31")
                        .HasColumnType("TEXT");

                    b.Property<string>("V310")
                        .HasColumnType("TEXT");

                    b.Property<string>("V311")
                        .HasColumnType("TEXT");

                    b.Property<string>("V312")
                        .HasColumnType("TEXT");

                    b.Property<string>("V313")
                        .HasColumnType("TEXT");

                    b.Property<string>("V314")
                        .HasColumnType("TEXT");

                    b.Property<string>("V315")
                        .HasColumnType("TEXT");

                    b.Property<string>("V316")
                        .HasColumnType("TEXT");

                    b.Property<string>("V317")
                        .HasColumnType("TEXT");

                    b.Property<string>("V318")
                        .HasColumnType("TEXT");

                    b.Property<string>("V319")
                        .HasColumnType("TEXT");

                    b.Property<string>("V32")
                        .HasColumnType("TEXT");

                    b.Property<string>("V320")
                        .HasColumnType("TEXT");

                    b.Property<string>("V321")
                        .HasColumnType("TEXT");

                    b.Property<string>("V322")
                        .HasColumnType("TEXT");

                    b.Property<string>("V323")
                        .HasColumnType("TEXT");

                    b.Property<string>("V324")
                        .HasColumnType("TEXT");

                    b.Property<string>("V325")
                        .HasColumnType("TEXT");

                    b.Property<string>("V326")
                        .HasColumnType("TEXT");

                    b.Property<string>("V327")
                        .HasColumnType("TEXT");

                    b.Property<string>("V328")
                        .HasColumnType("TEXT");

                    b.Property<string>("V329")
                        .HasColumnType("TEXT");

                    b.Property<string>("V33")
                        .HasColumnType("TEXT");

                    b.Property<string>("V330")
                        .HasColumnType("TEXT");

                    b.Property<string>("V331")
                        .HasColumnType("TEXT");

                    b.Property<string>("V332")
                        .HasColumnType("TEXT");

                    b.Property<string>("V333")
                        .HasColumnType("TEXT");

                    b.Property<string>("V334")
                        .HasColumnType("TEXT");

                    b.Property<string>("V335")
                        .HasColumnType("TEXT");

                    b.Property<string>("V336")
                        .HasColumnType("TEXT");

                    b.Property<string>("V337")
                        .HasColumnType("TEXT");

                    b.Property<string>("V338")
                        .HasColumnType("TEXT");

                    b.Property<string>("V339")
                        .HasColumnType("TEXT");

                    b.Property<string>("V34")
                        .HasColumnType("TEXT");

                    b.Property<string>("V340")
                        .HasColumnType("TEXT");

                    b.Property<string>("V341")
                        .HasColumnType("TEXT");

                    b.Property<string>("V342")
                        .HasColumnType("TEXT");

                    b.Property<string>("V343")
                        .HasColumnType("TEXT");

                    b.Property<string>("V344")
                        .HasColumnType("TEXT");

                    b.Property<string>("V345")
                        .HasColumnType("TEXT");

                    b.Property<string>("V346")
                        .HasColumnType("TEXT");

                    b.Property<string>("V347")
                        .HasColumnType("TEXT");

                    b.Property<string>("V348")
                        .HasColumnType("TEXT");

                    b.Property<string>("V349")
                        .HasColumnType("TEXT");

                    b.Property<string>("V35")
                        .HasColumnType("TEXT");

                    b.Property<string>("V350")
                        .HasColumnType("TEXT");

                    b.Property<string>("V351")
                        .HasColumnType("TEXT");

                    b.Property<string>("V352")
                        .HasColumnType("TEXT");

                    b.Property<string>("V353")
                        .HasColumnType("TEXT");

                    b.Property<string>("V354")
                        .HasColumnType("TEXT");

                    b.Property<string>("V355")
                        .HasColumnType("TEXT");

                    b.Property<string>("V356")
                        .HasColumnType("TEXT");

                    b.Property<string>("V357")
                        .HasColumnType("TEXT");

                    b.Property<string>("V358")
                        .HasColumnType("TEXT");

                    b.Property<string>("V359")
                        .HasColumnType("TEXT");

                    b.Property<string>("V36")
                        .HasColumnType("TEXT");

                    b.Property<string>("V360")
                        .HasColumnType("TEXT");

                    b.Property<string>("V361")
                        .HasColumnType("TEXT");

                    b.Property<string>("V362")
                        .HasColumnType("TEXT");

                    b.Property<string>("V363")
                        .HasColumnType("TEXT");

                    b.Property<string>("V364")
                        .HasColumnType("TEXT");

                    b.Property<string>("V365")
                        .HasColumnType("TEXT");

                    b.Property<string>("V366")
                        .HasColumnType("TEXT");

                    b.Property<string>("V367")
                        .HasColumnType("TEXT");

                    b.Property<string>("V368")
                        .HasColumnType("TEXT");

                    b.Property<string>("V369")
                        .HasColumnType("TEXT");

                    b.Property<string>("V37")
                        .HasColumnType("TEXT");

                    b.Property<string>("V370")
                        .HasColumnType("TEXT");

                    b.Property<string>("V371")
                        .HasColumnType("TEXT");

                    b.Property<string>("V372")
                        .HasColumnType("TEXT");

                    b.Property<string>("V373")
                        .HasColumnType("TEXT");

                    b.Property<string>("V374")
                        .HasColumnType("TEXT");

                    b.Property<string>("V375")
                        .HasColumnType("TEXT");

                    b.Property<string>("V376")
                        .HasColumnType("TEXT");

                    b.Property<string>("V377")
                        .HasColumnType("TEXT");

                    b.Property<string>("V378")
                        .HasColumnType("TEXT");

                    b.Property<string>("V379")
                        .HasColumnType("TEXT");

                    b.Property<string>("V38")
                        .HasColumnType("TEXT");

                    b.Property<string>("V380")
                        .HasColumnType("TEXT");

                    b.Property<string>("V381")
                        .HasColumnType("TEXT");

                    b.Property<string>("V382")
                        .HasColumnType("TEXT");

                    b.Property<string>("V383")
                        .HasColumnType("TEXT");

                    b.Property<string>("V384")
                        .HasColumnType("TEXT");

                    b.Property<string>("V385")
                        .HasColumnType("TEXT");

                    b.Property<string>("V386")
                        .HasColumnType("TEXT");

                    b.Property<string>("V387")
                        .HasColumnType("TEXT");

                    b.Property<string>("V388")
                        .HasColumnType("TEXT");

                    b.Property<string>("V389")
                        .HasColumnType("TEXT");

                    b.Property<string>("V39")
                        .HasColumnType("TEXT");

                    b.Property<string>("V390")
                        .HasColumnType("TEXT");

                    b.Property<string>("V391")
                        .HasColumnType("TEXT");

                    b.Property<string>("V392")
                        .HasColumnType("TEXT");

                    b.Property<string>("V393")
                        .HasColumnType("TEXT");

                    b.Property<string>("V394")
                        .HasColumnType("TEXT");

                    b.Property<string>("V395")
                        .HasColumnType("TEXT");

                    b.Property<string>("V396")
                        .HasColumnType("TEXT");

                    b.Property<string>("V397")
                        .HasColumnType("TEXT");

                    b.Property<string>("V398")
                        .HasColumnType("TEXT");

                    b.Property<string>("V399")
                        .HasColumnType("TEXT");

                    b.Property<string>("V4")
                        .HasColumnType("TEXT");

                    b.Property<string>("V40")
                        .HasColumnType("TEXT");

                    b.Property<string>("V400")
                        .HasColumnType("TEXT");

                    b.Property<string>("V401")
                        .HasColumnType("TEXT");

                    b.Property<string>("V402")
                        .HasColumnType("TEXT");

                    b.Property<string>("V403")
                        .HasColumnType("TEXT");

                    b.Property<string>("V404")
                        .HasColumnType("TEXT");

                    b.Property<string>("V405")
                        .HasColumnType("TEXT");

                    b.Property<string>("V406")
                        .HasColumnType("TEXT");

                    b.Property<string>("V407")
                        .HasColumnType("TEXT");

                    b.Property<string>("V408")
                        .HasColumnType("TEXT");

                    b.Property<string>("V409")
                        .HasColumnType("TEXT");

                    b.Property<string>("V41")
                        .HasColumnType("TEXT");

                    b.Property<string>("V410")
                        .HasColumnType("TEXT");

                    b.Property<string>("V411")
                        .HasColumnType("TEXT");

                    b.Property<string>("V412")
                        .HasColumnType("TEXT");

                    b.Property<string>("V413")
                        .HasColumnType("TEXT");

                    b.Property<string>("V414")
                        .HasColumnType("TEXT");

                    b.Property<string>("V415")
                        .HasColumnType("TEXT");

                    b.Property<string>("V416")
                        .HasColumnType("TEXT");

                    b.Property<string>("V417")
                        .HasColumnType("TEXT");

                    b.Property<string>("V418")
                        .HasColumnType("TEXT");

                    b.Property<string>("V419")
                        .HasColumnType("TEXT");

                    b.Property<string>("V42")
                        .HasColumnType("TEXT");

                    b.Property<string>("V420")
                        .HasColumnType("TEXT");

                    b.Property<string>("V421")
                        .HasColumnType("TEXT");

                    b.Property<string>("V422")
                        .HasColumnType("TEXT");

                    b.Property<string>("V423")
                        .HasColumnType("TEXT");

                    b.Property<string>("V424")
                        .HasColumnType("TEXT");

                    b.Property<string>("V425")
                        .HasColumnType("TEXT");

                    b.Property<string>("V426")
                        .HasColumnType("TEXT");

                    b.Property<string>("V427")
                        .HasColumnType("TEXT");

                    b.Property<string>("V428")
                        .HasColumnType("TEXT");

                    b.Property<string>("V429")
                        .HasColumnType("TEXT");

                    b.Property<string>("V43")
                        .HasColumnType("TEXT");

                    b.Property<string>("V430")
                        .HasColumnType("TEXT");

                    b.Property<string>("V431")
                        .HasColumnType("TEXT");

                    b.Property<string>("V432")
                        .HasColumnType("TEXT");

                    b.Property<string>("V433")
                        .HasColumnType("TEXT");

                    b.Property<string>("V434")
                        .HasColumnType("TEXT");

                    b.Property<string>("V435")
                        .HasColumnType("TEXT");

                    b.Property<string>("V436")
                        .HasColumnType("TEXT");

                    b.Property<string>("V437")
                        .HasColumnType("TEXT");

                    b.Property<string>("V438")
                        .HasColumnType("TEXT");

                    b.Property<string>("V439")
                        .HasColumnType("TEXT");

                    b.Property<string>("V44")
                        .HasColumnType("TEXT");

                    b.Property<string>("V440")
                        .HasColumnType("TEXT");

                    b.Property<string>("V441")
                        .HasColumnType("TEXT");

                    b.Property<string>("V442")
                        .HasColumnType("TEXT");

                    b.Property<string>("V443")
                        .HasColumnType("TEXT");

                    b.Property<string>("V444")
                        .HasColumnType("TEXT");

                    b.Property<string>("V445")
                        .HasColumnType("TEXT");

                    b.Property<string>("V446")
                        .HasColumnType("TEXT");

                    b.Property<string>("V447")
                        .HasColumnType("TEXT");

                    b.Property<string>("V448")
                        .HasColumnType("TEXT");

                    b.Property<string>("V449")
                        .HasColumnType("TEXT");

                    b.Property<string>("V45")
                        .HasColumnType("TEXT");

                    b.Property<string>("V450")
                        .HasColumnType("TEXT");

                    b.Property<string>("V451")
                        .HasColumnType("TEXT");

                    b.Property<string>("V452")
                        .HasColumnType("TEXT");

                    b.Property<string>("V453")
                        .HasColumnType("TEXT");

                    b.Property<string>("V454")
                        .HasColumnType("TEXT");

                    b.Property<string>("V455")
                        .HasColumnType("TEXT");

                    b.Property<string>("V456")
                        .HasColumnType("TEXT");

                    b.Property<string>("V457")
                        .HasColumnType("TEXT");

                    b.Property<string>("V458")
                        .HasColumnType("TEXT");

                    b.Property<string>("V459")
                        .HasColumnType("TEXT");

                    b.Property<string>("V46")
                        .HasColumnType("TEXT");

                    b.Property<string>("V460")
                        .HasColumnType("TEXT");

                    b.Property<string>("V461")
                        .HasColumnType("TEXT");

                    b.Property<string>("V462")
                        .HasColumnType("TEXT");

                    b.Property<string>("V463")
                        .HasColumnType("TEXT");

                    b.Property<string>("V464")
                        .HasColumnType("TEXT");

                    b.Property<string>("V465")
                        .HasColumnType("TEXT");

                    b.Property<string>("V466")
                        .HasColumnType("TEXT");

                    b.Property<string>("V467")
                        .HasColumnType("TEXT");

                    b.Property<string>("V468")
                        .HasColumnType("TEXT");

                    b.Property<string>("V469")
                        .HasColumnType("TEXT");

                    b.Property<string>("V47")
                        .HasColumnType("TEXT");

                    b.Property<string>("V470")
                        .HasColumnType("TEXT");

                    b.Property<string>("V471")
                        .HasColumnType("TEXT");

                    b.Property<string>("V472")
                        .HasColumnType("TEXT");

                    b.Property<string>("V473")
                        .HasColumnType("TEXT");

                    b.Property<string>("V474")
                        .HasColumnType("TEXT");

                    b.Property<string>("V475")
                        .HasColumnType("TEXT");

                    b.Property<string>("V476")
                        .HasColumnType("TEXT");

                    b.Property<string>("V477")
                        .HasColumnType("TEXT");

                    b.Property<string>("V478")
                        .HasColumnType("TEXT");

                    b.Property<string>("V479")
                        .HasColumnType("TEXT");

                    b.Property<string>("V48")
                        .HasColumnType("TEXT");

                    b.Property<string>("V480")
                        .HasColumnType("TEXT");

                    b.Property<string>("V481")
                        .HasColumnType("TEXT");

                    b.Property<string>("V482")
                        .HasColumnType("TEXT");

                    b.Property<string>("V483")
                        .HasColumnType("TEXT");

                    b.Property<string>("V484")
                        .HasColumnType("TEXT");

                    b.Property<string>("V485")
                        .HasColumnType("TEXT");

                    b.Property<string>("V486")
                        .HasColumnType("TEXT");

                    b.Property<string>("V487")
                        .HasColumnType("TEXT");

                    b.Property<string>("V488")
                        .HasColumnType("TEXT");

                    b.Property<string>("V489")
                        .HasColumnType("TEXT");

                    b.Property<string>("V49")
                        .HasColumnType("TEXT");

                    b.Property<string>("V490")
                        .HasColumnType("TEXT");

                    b.Property<string>("V491")
                        .HasColumnType("TEXT");

                    b.Property<string>("V492")
                        .HasColumnType("TEXT");

                    b.Property<string>("V493")
                        .HasColumnType("TEXT");

                    b.Property<string>("V494")
                        .HasColumnType("TEXT");

                    b.Property<string>("V495")
                        .HasColumnType("TEXT");

                    b.Property<string>("V496")
                        .HasColumnType("TEXT");

                    b.Property<string>("V497")
                        .HasColumnType("TEXT");

                    b.Property<string>("V498")
                        .HasColumnType("TEXT");

                    b.Property<string>("V499")
                        .HasColumnType("TEXT");

                    b.Property<string>("V5")
                        .HasColumnType("TEXT");

                    b.Property<string>("V50")
                        .HasColumnType("TEXT");

                    // With Id, CreatedTimestamp, Discriminator, MeterId and V1 through V790, this
                    // table has 794 columns. SQLite allows 2000 columns per table by default, so
                    // the layout fits, though every added slot widens every row of the table.
                    b.Property<string>("V500")
                        .HasColumnType("TEXT");

                    b.Property<string>("V501")
                        .HasColumnType("TEXT");

                    b.Property<string>("V502")
                        .HasColumnType("TEXT");

                    b.Property<string>("V503")
                        .HasColumnType("TEXT");

                    b.Property<string>("V504")
                        .HasColumnType("TEXT");

                    b.Property<string>("V505")
                        .HasColumnType("TEXT");

                    b.Property<string>("V506")
                        .HasColumnType("TEXT");

                    b.Property<string>("V507")
                        .HasColumnType("TEXT");

                    b.Property<string>("V508")
                        .HasColumnType("TEXT");

                    b.Property<string>("V509")
                        .HasColumnType("TEXT");

                    b.Property<string>("V51")
                        .HasColumnType("TEXT");

                    b.Property<string>("V510")
                        .HasColumnType("TEXT");

                    b.Property<string>("V511")
                        .HasColumnType("TEXT");

                    b.Property<string>("V512")
                        .HasColumnType("TEXT");

                    b.Property<string>("V513")
                        .HasColumnType("TEXT");

                    b.Property<string>("V514")
                        .HasColumnType("TEXT");

                    b.Property<string>("V515")
                        .HasColumnType("TEXT");

                    b.Property<string>("V516")
                        .HasColumnType("TEXT");

                    b.Property<string>("V517")
                        .HasColumnType("TEXT");

                    b.Property<string>("V518")
                        .HasColumnType("TEXT");

                    b.Property<string>("V519")
                        .HasColumnType("TEXT");

                    b.Property<string>("V52")
                        .HasColumnType("TEXT");

                    b.Property<string>("V520")
                        .HasColumnType("TEXT");

                    b.Property<string>("V521")
                        .HasColumnType("TEXT");

                    b.Property<string>("V522")
                        .HasColumnType("TEXT");

                    b.Property<string>("V523")
                        .HasColumnType("TEXT");

                    b.Property<string>("V524")
                        .HasColumnType("TEXT");

                    b.Property<string>("V525")
                        .HasColumnType("TEXT");

                    b.Property<string>("V526")
                        .HasColumnType("TEXT");

                    b.Property<string>("V527")
                        .HasColumnType("TEXT");

                    b.Property<string>("V528")
                        .HasColumnType("TEXT");

                    b.Property<string>("V529")
                        .HasColumnType("TEXT");

                    b.Property<string>("V53")
                        .HasColumnType("TEXT");

                    b.Property<string>("V530")
                        .HasColumnType("TEXT");

                    b.Property<string>("V531")
                        .HasColumnType("TEXT");

                    b.Property<string>("V532")
                        .HasColumnType("TEXT");

                    b.Property<string>("V533")
                        .HasColumnType("TEXT");

                    b.Property<string>("V534")
                        .HasColumnType("TEXT");

                    b.Property<string>("V535")
                        .HasColumnType("TEXT");

                    b.Property<string>("V536")
                        .HasColumnType("TEXT");

                    b.Property<string>("V537")
                        .HasColumnType("TEXT");

                    b.Property<string>("V538")
                        .HasColumnType("TEXT");

                    b.Property<string>("V539")
                        .HasColumnType("TEXT");

                    b.Property<string>("V54")
                        .HasColumnType("TEXT");

                    b.Property<string>("V540")
                        .HasColumnType("TEXT");

                    b.Property<string>("V541")
                        .HasColumnType("TEXT");

                    b.Property<string>("V542")
                        .HasColumnType("TEXT");

                    b.Property<string>("V543")
                        .HasColumnType("TEXT");

                    b.Property<string>("V544")
                        .HasColumnType("TEXT");

                    b.Property<string>("V545")
                        .HasColumnType("TEXT");

                    b.Property<string>("V546")
                        .HasColumnType("TEXT");

                    b.Property<string>("V547")
                        .HasColumnType("TEXT");

                    b.Property<string>("V548")
                        .HasColumnType("TEXT");

                    b.Property<string>("V549")
                        .HasColumnType("TEXT");

                    b.Property<string>("V55")
                        .HasColumnType("TEXT");

                    b.Property<string>("V550")
                        .HasColumnType("TEXT");

                    b.Property<string>("V551")
                        .HasColumnType("TEXT");

                    b.Property<string>("V552")
                        .HasColumnType("TEXT");

                    b.Property<string>("V553")
                        .HasColumnType("TEXT");

                    b.Property<string>("V554")
                        .HasColumnType("TEXT");

                    b.Property<string>("V555")
                        .HasColumnType("TEXT");

                    b.Property<string>("V556")
                        .HasColumnType("TEXT");

                    b.Property<string>("V557")
                        .HasColumnType("TEXT");

                    b.Property<string>("V558")
                        .HasColumnType("TEXT");

                    b.Property<string>("V559")
                        .HasColumnType("TEXT");

                    b.Property<string>("V56")
                        .HasColumnType("TEXT");

                    b.Property<string>("V560")
                        .HasColumnType("TEXT");

                    b.Property<string>("V561")
                        .HasColumnType("TEXT");

                    b.Property<string>("V562")
                        .HasColumnType("TEXT");

                    b.Property<string>("V563")
                        .HasColumnType("TEXT");

                    b.Property<string>("V564")
                        .HasColumnType("TEXT");

                    b.Property<string>("V565")
                        .HasColumnType("TEXT");

                    b.Property<string>("V566")
                        .HasColumnType("TEXT");

                    b.Property<string>("V567")
                        .HasColumnType("TEXT");

                    b.Property<string>("V568")
                        .HasColumnType("TEXT");

                    b.Property<string>("V569")
                        .HasColumnType("TEXT");

                    b.Property<string>("V57")
                        .HasColumnType("TEXT");

                    b.Property<string>("V570")
                        .HasColumnType("TEXT");

                    b.Property<string>("V571")
                        .HasColumnType("TEXT");

                    b.Property<string>("V572")
                        .HasColumnType("TEXT");

                    b.Property<string>("V573")
                        .HasColumnType("TEXT");

                    b.Property<string>("V574")
                        .HasColumnType("TEXT");

                    b.Property<string>("V575")
                        .HasColumnType("TEXT");

                    b.Property<string>("V576")
                        .HasColumnType("TEXT");

                    b.Property<string>("V577")
                        .HasColumnType("TEXT");

                    b.Property<string>("V578")
                        .HasColumnType("TEXT");

                    b.Property<string>("V579")
                        .HasColumnType("TEXT");

                    b.Property<string>("V58")
                        .HasColumnType("TEXT");

                    b.Property<string>("V580")
                        .HasColumnType("TEXT");

                    b.Property<string>("V581")
                        .HasColumnType("TEXT");

                    b.Property<string>("V582")
                        .HasColumnType("TEXT");

                    b.Property<string>("V583")
                        .HasColumnType("TEXT");

                    b.Property<string>("V584")
                        .HasColumnType("TEXT");

                    b.Property<string>("V585")
                        .HasColumnType("TEXT");

                    b.Property<string>("V586")
                        .HasColumnType("TEXT");

                    b.Property<string>("V587")
                        .HasColumnType("TEXT");

                    b.Property<string>("V588")
                        .HasColumnType("TEXT");

                    b.Property<string>("V589")
                        .HasColumnType("TEXT");

                    b.Property<string>("V59")
                        .HasColumnType("TEXT");

                    b.Property<string>("V590")
                        .HasColumnType("TEXT");

                    b.Property<string>("V591")
                        .HasColumnType("TEXT");

                    b.Property<string>("V592")
                        .HasColumnType("TEXT");

                    b.Property<string>("V593")
                        .HasColumnType("TEXT");

                    b.Property<string>("V594")
                        .HasColumnType("TEXT");

                    b.Property<string>("V595")
                        .HasColumnType("TEXT");

                    b.Property<string>("V596")
                        .HasColumnType("TEXT");

                    b.Property<string>("V597")
                        .HasColumnType("TEXT");

                    b.Property<string>("V598")
                        .HasColumnType("TEXT");

                    b.Property<string>("V599")
                        .HasColumnType("TEXT");

                    b.Property<string>("V6")
                        .HasColumnType("TEXT");

                    b.Property<string>("V60")
                        .HasColumnType("TEXT");

                    b.Property<string>("V600")
                        .HasColumnType("TEXT");

                    b.Property<string>("V601")
                        .HasColumnType("TEXT");

                    b.Property<string>("V602")
                        .HasColumnType("TEXT");

                    b.Property<string>("V603")
                        .HasColumnType("TEXT");

                    b.Property<string>("V604")
                        .HasColumnType("TEXT");

                    b.Property<string>("V605")
                        .HasColumnType("TEXT");

                    b.Property<string>("V606")
                        .HasColumnType("TEXT");

                    b.Property<string>("V607")
                        .HasColumnType("TEXT");

                    b.Property<string>("V608")
                        .HasColumnType("TEXT");

                    b.Property<string>("V609")
                        .HasColumnType("TEXT");

                    b.Property<string>("V61")
                        .HasColumnType("TEXT");

                    b.Property<string>("V610")
                        .HasColumnType("TEXT");

                    b.Property<string>("V611")
                        .HasColumnType("TEXT");

                    b.Property<string>("V612")
                        .HasColumnType("TEXT");

                    b.Property<string>("V613")
                        .HasColumnType("TEXT");

                    b.Property<string>("V614")
                        .HasColumnType("TEXT");

                    b.Property<string>("V615")
                        .HasColumnType("TEXT");

                    b.Property<string>("V616")
                        .HasColumnType("TEXT");

                    b.Property<string>("V617")
                        .HasColumnType("TEXT");

                    b.Property<string>("V618")
                        .HasColumnType("TEXT");

                    b.Property<string>("V619")
                        .HasColumnType("TEXT");

                    b.Property<string>("V62")
                        .HasColumnType("TEXT");

                    b.Property<string>("V620")
                        .HasColumnType("TEXT");

                    b.Property<string>("V621")
                        .HasColumnType("TEXT");

                    b.Property<string>("V622")
                        .HasColumnType("TEXT");

                    b.Property<string>("V623")
                        .HasColumnType("TEXT");

                    b.Property<string>("V624")
                        .HasColumnType("TEXT");

                    b.Property<string>("V625")
                        .HasColumnType("TEXT");

                    b.Property<string>("V626")
                        .HasColumnType("TEXT");

                    b.Property<string>("V627")
                        .HasColumnType("TEXT");

                    b.Property<string>("V628")
                        .HasColumnType("TEXT");

                    b.Property<string>("V629")
                        .HasColumnType("TEXT");

                    b.Property<string>("V63")
                        .HasColumnType("TEXT");

                    b.Property<string>("V630")
                        .HasColumnType("TEXT");

                    b.Property<string>("V631")
                        .HasColumnType("TEXT");

                    b.Property<string>("V632")
                        .HasColumnType("TEXT");

                    b.Property<string>("V633")
                        .HasColumnType("TEXT");

                    b.Property<string>("V634")
                        .HasColumnType("TEXT");

                    b.Property<string>("V635")
                        .HasColumnType("TEXT");

                    b.Property<string>("V636")
                        .HasColumnType("TEXT");

                    b.Property<string>("V637")
                        .HasColumnType("TEXT");

                    b.Property<string>("V638")
                        .HasColumnType("TEXT");

                    b.Property<string>("V639")
                        .HasColumnType("TEXT");

                    b.Property<string>("V64")
                        .HasColumnType("TEXT");

                    b.Property<string>("V640")
                        .HasColumnType("TEXT");

                    b.Property<string>("V641")
                        .HasColumnType("TEXT");

                    b.Property<string>("V642")
                        .HasColumnType("TEXT");

                    b.Property<string>("V643")
                        .HasColumnType("TEXT");

                    b.Property<string>("V644")
                        .HasColumnType("TEXT");

                    b.Property<string>("V645")
                        .HasColumnType("TEXT");

                    b.Property<string>("V646")
                        .HasColumnType("TEXT");

                    b.Property<string>("V647")
                        .HasColumnType("TEXT");

                    b.Property<string>("V648")
                        .HasColumnType("TEXT");

                    b.Property<string>("V649")
                        .HasColumnType("TEXT");

                    b.Property<string>("V65")
                        .HasColumnType("TEXT");

                    b.Property<string>("V650")
                        .HasColumnType("TEXT");

                    b.Property<string>("V651")
                        .HasColumnType("TEXT");

                    b.Property<string>("V652")
                        .HasColumnType("TEXT");

                    b.Property<string>("V653")
                        .HasColumnType("TEXT");

                    b.Property<string>("V654")
                        .HasColumnType("TEXT");

                    b.Property<string>("V655")
                        .HasColumnType("TEXT");

                    b.Property<string>("V656")
                        .HasColumnType("TEXT");

                    b.Property<string>("V657")
                        .HasColumnType("TEXT");

                    b.Property<string>("V658")
                        .HasColumnType("TEXT");

                    b.Property<string>("V659")
                        .HasColumnType("TEXT");

                    b.Property<string>("V66")
                        .HasColumnType("TEXT");

                    b.Property<string>("V660")
                        .HasColumnType("TEXT");

                    b.Property<string>("V661")
                        .HasColumnType("TEXT");

                    b.Property<string>("V662")
                        .HasColumnType("TEXT");

                    b.Property<string>("V663")
                        .HasColumnType("TEXT");

                    b.Property<string>("V664")
                        .HasColumnType("TEXT");

                    b.Property<string>("V665")
                        .HasColumnType("TEXT");

                    b.Property<string>("V666")
                        .HasColumnType("TEXT");

                    b.Property<string>("V667")
                        .HasColumnType("TEXT");

                    b.Property<string>("V668")
                        .HasColumnType("TEXT");

                    b.Property<string>("V669")
                        .HasColumnType("TEXT");

                    b.Property<string>("V67")
                        .HasColumnType("TEXT");

                    b.Property<string>("V670")
                        .HasColumnType("TEXT");

                    b.Property<string>("V671")
                        .HasColumnType("TEXT");

                    b.Property<string>("V672")
                        .HasColumnType("TEXT");

                    b.Property<string>("V673")
                        .HasColumnType("TEXT");

                    b.Property<string>("V674")
                        .HasColumnType("TEXT");

                    b.Property<string>("V675")
                        .HasColumnType("TEXT");

                    b.Property<string>("V676")
                        .HasColumnType("TEXT");

                    b.Property<string>("V677")
                        .HasColumnType("TEXT");

                    b.Property<string>("V678")
                        .HasColumnType("TEXT");

                    b.Property<string>("V679")
                        .HasColumnType("TEXT");

                    b.Property<string>("V68")
                        .HasColumnType("TEXT");

                    b.Property<string>("V680")
                        .HasColumnType("TEXT");

                    b.Property<string>("V681")
                        .HasColumnType("TEXT");

                    b.Property<string>("V682")
                        .HasColumnType("TEXT");

                    b.Property<string>("V683")
                        .HasColumnType("TEXT");

                    b.Property<string>("V684")
                        .HasColumnType("TEXT");

                    b.Property<string>("V685")
                        .HasColumnType("TEXT");

                    b.Property<string>("V686")
                        .HasColumnType("TEXT");

                    b.Property<string>("V687")
                        .HasColumnType("TEXT");

                    b.Property<string>("V688")
                        .HasColumnType("TEXT");

                    b.Property<string>("V689")
                        .HasColumnType("TEXT");

                    b.Property<string>("V69")
                        .HasColumnType("TEXT");

                    b.Property<string>("V690")
                        .HasColumnType("TEXT");

                    b.Property<string>("V691")
                        .HasColumnType("TEXT");

                    b.Property<string>("V692")
                        .HasColumnType("TEXT");

                    b.Property<string>("V693")
                        .HasColumnType("TEXT");

                    b.Property<string>("V694")
                        .HasColumnType("TEXT");

                    b.Property<string>("V695")
                        .HasColumnType("TEXT");

                    b.Property<string>("V696")
                        .HasColumnType("TEXT");

                    b.Property<string>("V697")
                        .HasColumnType("TEXT");

                    b.Property<string>("V698")
                        .HasColumnType("TEXT");

                    b.Property<string>("V699")
                        .HasColumnType("TEXT");

                    b.Property<string>("V7")
                        .HasColumnType("TEXT");

                    b.Property<string>("V70")
                        .HasColumnType("TEXT");

                    b.Property<string>("V700")
                        .HasColumnType("TEXT");

                    b.Property<string>("V701")
                        .HasColumnType("TEXT");

                    b.Property<string>("V702")
                        .HasColumnType("TEXT");

                    b.Property<string>("V703")
                        .HasColumnType("TEXT");

                    b.Property<string>("V704")
                        .HasColumnType("TEXT");

                    b.Property<string>("V705")
                        .HasColumnType("TEXT");

                    b.Property<string>("V706")
                        .HasColumnType("TEXT");

                    b.Property<string>("V707")
                        .HasColumnType("TEXT");

                    b.Property<string>("V708")
                        .HasColumnType("TEXT");

                    b.Property<string>("V709")
                        .HasColumnType("TEXT");

                    b.Property<string>("V71")
                        .HasColumnType("TEXT");

                    b.Property<string>("V710")
                        .HasColumnType("TEXT");

                    b.Property<string>("V711")
                        .HasColumnType("TEXT");

                    b.Property<string>("V712")
                        .HasColumnType("TEXT");

                    b.Property<string>("V713")
                        .HasColumnType("TEXT");

                    b.Property<string>("V714")
                        .HasColumnType("TEXT");

                    b.Property<string>("V715")
                        .HasColumnType("TEXT");

                    b.Property<string>("V716")
                        .HasColumnType("TEXT");

                    b.Property<string>("V717")
                        .HasColumnType("TEXT");

                    b.Property<string>("V718")
                        .HasColumnType("TEXT");

                    b.Property<string>("V719")
                        .HasColumnType("TEXT");

                    b.Property<string>("V72")
                        .HasColumnType("TEXT");

                    b.Property<string>("V720")
                        .HasColumnType("TEXT");

                    b.Property<string>("V721")
                        .HasColumnType("TEXT");

                    b.Property<string>("V722")
                        .HasColumnType("TEXT");

                    b.Property<string>("V723")
                        .HasColumnType("TEXT");

                    b.Property<string>("V724")
                        .HasColumnType("TEXT");

                    b.Property<string>("V725")
                        .HasColumnType("TEXT");

                    b.Property<string>("V726")
                        .HasColumnType("TEXT");

                    b.Property<string>("V727")
                        .HasColumnType("TEXT");

                    b.Property<string>("V728")
                        .HasColumnType("TEXT");

                    b.Property<string>("V729")
                        .HasColumnType("TEXT");

                    b.Property<string>("V73")
                        .HasColumnType("TEXT");

                    b.Property<string>("V730")
                        .HasColumnType("TEXT");

                    b.Property<string>("V731")
                        .HasColumnType("TEXT");

                    b.Property<string>("V732")
                        .HasColumnType("TEXT");

                    b.Property<string>("V733")
                        .HasColumnType("TEXT");

                    b.Property<string>("V734")
                        .HasColumnType("TEXT");

                    b.Property<string>("V735")
                        .HasColumnType("TEXT");

                    b.Property<string>("V736")
                        .HasColumnType("TEXT");

                    b.Property<string>("V737")
                        .HasColumnType("TEXT");

                    b.Property<string>("V738")
                        .HasColumnType("TEXT");

                    b.Property<string>("V739")
                        .HasColumnType("TEXT");

                    b.Property<string>("V74")
                        .HasColumnType("TEXT");

                    b.Property<string>("V740")
                        .HasColumnType("TEXT");

                    b.Property<string>("V741")
                        .HasColumnType("TEXT");

                    b.Property<string>("V742")
                        .HasColumnType("TEXT");

                    b.Property<string>("V743")
                        .HasColumnType("TEXT");

                    b.Property<string>("V744")
                        .HasColumnType("TEXT");

                    b.Property<string>("V745")
                        .HasColumnType("TEXT");

                    b.Property<string>("V746")
                        .HasColumnType("TEXT");

                    b.Property<string>("V747")
                        .HasColumnType("TEXT");

                    b.Property<string>("V748")
                        .HasColumnType("TEXT");

                    b.Property<string>("V749")
                        .HasColumnType("TEXT");

                    b.Property<string>("V75")
                        .HasColumnType("TEXT");

                    b.Property<string>("V750")
                        .HasColumnType("TEXT");

                    b.Property<string>("V751")
                        .HasColumnType("TEXT");

                    b.Property<string>("V752")
                        .HasColumnType("TEXT");

                    b.Property<string>("V753")
                        .HasColumnType("TEXT");

                    b.Property<string>("V754")
                        .HasColumnType("TEXT");

                    b.Property<string>("V755")
                        .HasColumnType("TEXT");

                    b.Property<string>("V756")
                        .HasColumnType("TEXT");

                    b.Property<string>("V757")
                        .HasColumnType("TEXT");

                    b.Property<string>("V758")
                        .HasColumnType("TEXT");

                    b.Property<string>("V759")
                        .HasColumnType("TEXT");

                    b.Property<string>("V76")
                        .HasColumnType("TEXT");

                    b.Property<string>("V760")
                        .HasColumnType("TEXT");

                    b.Property<string>("V761")
                        .HasColumnType("TEXT");

                    b.Property<string>("V762")
                        .HasColumnType("TEXT");

                    b.Property<string>("V763")
                        .HasColumnType("TEXT");

                    b.Property<string>("V764")
                        .HasColumnType("TEXT");

                    b.Property<string>("V765")
                        .HasColumnType("TEXT");

                    b.Property<string>("V766")
                        .HasColumnType("TEXT");

                    b.Property<string>("V767")
                        .HasColumnType("TEXT");

                    b.Property<string>("V768")
                        .HasColumnType("TEXT");

                    b.Property<string>("V769")
                        .HasColumnType("TEXT");

                    b.Property<string>("V77")
                        .HasColumnType("TEXT");

                    b.Property<string>("V770")
                        .HasColumnType("TEXT");

                    b.Property<string>("V771")
                        .HasColumnType("TEXT");

                    b.Property<string>("V772")
                        .HasColumnType("TEXT");

                    b.Property<string>("V773")
                        .HasColumnType("TEXT");

                    b.Property<string>("V774")
                        .HasColumnType("TEXT");

                    b.Property<string>("V775")
                        .HasColumnType("TEXT");

                    b.Property<string>("V776")
                        .HasColumnType("TEXT");

                    b.Property<string>("V777")
                        .HasColumnType("TEXT");

                    b.Property<string>("V778")
                        .HasColumnType("TEXT");

                    b.Property<string>("V779")
                        .HasColumnType("TEXT");

                    b.Property<string>("V78")
                        .HasColumnType("TEXT");

                    b.Property<string>("V780")
                        .HasColumnType("TEXT");

                    b.Property<string>("V781")
                        .HasColumnType("TEXT");

                    b.Property<string>("V782")
                        .HasColumnType("TEXT");

                    b.Property<string>("V783")
                        .HasColumnType("TEXT");

                    b.Property<string>("V784")
                        .HasColumnType("TEXT");

                    b.Property<string>("V785")
                        .HasColumnType("TEXT");

                    b.Property<string>("V786")
                        .HasColumnType("TEXT");

                    b.Property<string>("V787")
                        .HasColumnType("TEXT");

                    b.Property<string>("V788")
                        .HasColumnType("TEXT");

                    b.Property<string>("V789")
                        .HasColumnType("TEXT");

                    b.Property<string>("V79")
                        .HasColumnType("TEXT");

                    // V790 is the highest-numbered slot. A V791 property added to the model would
                    // appear in the next migration as one new nullable TEXT column, holding NULL
                    // in every existing row.
                    b.Property<string>("V790")
                        .HasColumnType("TEXT");

                    // V8 comes after V790 because '8' sorts after '7'; the V8, V80 to V89 and V9,
                    // V90 to V99 groups close out the list.
                    b.Property<string>("V8")
                        .HasColumnType("TEXT");

                    b.Property<string>("V80")
                        .HasColumnType("TEXT");

                    b.Property<string>("V81")
                        .HasColumnType("TEXT");

                    b.Property<string>("V82")
                        .HasColumnType("TEXT");

                    b.Property<string>("V83")
                        .HasColumnType("TEXT");

                    b.Property<string>("V84")
                        .HasColumnType("TEXT");

                    b.Property<string>("V85")
                        .HasColumnType("TEXT");

                    b.Property<string>("V86")
                        .HasColumnType("TEXT");

                    b.Property<string>("V87")
                        .HasColumnType("TEXT");

                    b.Property<string>("V88")
                        .HasColumnType("TEXT");

                    b.Property<string>("V89")
                        .HasColumnType("TEXT");

                    b.Property<string>("V9")
                        .HasColumnType("TEXT");

                    b.Property<string>("V90")
                        .HasColumnType("TEXT");

                    b.Property<string>("V91")
                        .HasColumnType("TEXT");

                    b.Property<string>("V92")
                        .HasColumnType("TEXT");

                    b.Property<string>("V93")
                        .HasColumnType("TEXT");

                    b.Property<string>("V94")
                        .HasColumnType("TEXT");

                    b.Property<string>("V95")
                        .HasColumnType("TEXT");

                    b.Property<string>("V96")
                        .HasColumnType("TEXT");

                    b.Property<string>("V97")
                        .HasColumnType("TEXT");

                    b.Property<string>("V98")
                        .HasColumnType("TEXT");

                    // V99 is the last property listed, since "V99" sorts after every other V name
                    // in this entity.
                    b.Property<string>("V99")
                        .HasColumnType("TEXT");

                    // One primary key shared by base and derived settings rows.
                    b.HasKey("Id");

                    // Index on MeterId; settings rows of a meter are found through it, and the
                    // cascade from Meter uses it.
                    b.HasIndex("MeterId");

                    // Both MeterSettingsValue and TbkSettingsValue rows are stored in this one
                    // table.
                    b.ToTable("MeterSettingsValue");

                    // Sets the discriminator column and gives base-type rows the value
                    // "MeterSettingsValue"; the derived block further down adds "TbkSettingsValue"
                    // for its rows.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterSettingsValue");
                });

            // MeterValue uses the same shared-table layout as settings, but its slots V1 through
            // V310 are nullable doubles instead of strings, and it adds ReadTimestamp and a
            // required ValueType. Base rows and TbkValue rows live together and are told apart by
            // the Discriminator column. As with settings, Meter has no collection for these rows,
            // so they are queried by MeterId.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    // Database-assigned long key, shared by base and derived value rows.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Required creation time of the value row; it is stored independently of
                    // ReadTimestamp.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Required text that EF fills on insert: "MeterValue" for base rows and
                    // "TbkValue" for derived rows; on reading, it decides which CLR type is
                    // created.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // MeterId is required; value rows are deleted along with their Meter.
                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    // ReadTimestamp is required and not indexed. Picking the latest value of a
                    // meter uses the MeterId index and then sorts or filters on this TEXT column.
                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // V1 is the first of the value slots V1 through V310, each a double? stored as
                    // REAL, which SQLite keeps as an 8-byte floating-point number, the same size
                    // as a C# double. An unset slot stores NULL, not 0. Example: a row that fills
                    // only V1 and V2 reads back with null in V3 through V310.
                    b.Property<double?>("V1")
                        .HasColumnType("REAL");

                    // String order again: V10 follows V1 and precedes V100, so list position says
                    // nothing about slot number.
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

                    // V2 follows V199 for the same reason; all V1x names come first.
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

                    b.Property<double?>("V211")
                        .HasColumnType("REAL");

                    b.Property<double?>("V212")
                        .HasColumnType("REAL");

                    b.Property<double?>("V213")
                        .HasColumnType("REAL");

                    b.Property<double?>("V214")
                        .HasColumnType("REAL");

                    b.Property<double?>("V215")
                        .HasColumnType("REAL");

                    b.Property<double?>("V216")
                        .HasColumnType("REAL");

                    b.Property<double?>("V217")
                        .HasColumnType("REAL");

                    b.Property<double?>("V218")
                        .HasColumnType("REAL");

                    b.Property<double?>("V219")
                        .HasColumnType("REAL");

                    b.Property<double?>("V22")
                        .HasColumnType("REAL");

                    b.Property<double?>("V220")
                        .HasColumnType("REAL");

                    b.Property<double?>("V221")
                        .HasColumnType("REAL");

                    b.Property<double?>("V222")
                        .HasColumnType("REAL");

                    b.Property<double?>("V223")
                        .HasColumnType("REAL");

                    b.Property<double?>("V224")
                        .HasColumnType("REAL");

                    b.Property<double?>("V225")
                        .HasColumnType("REAL");

                    b.Property<double?>("V226")
                        .HasColumnType("REAL");

                    b.Property<double?>("V227")
                        .HasColumnType("REAL");

                    b.Property<double?>("V228")
                        .HasColumnType("REAL");

                    b.Property<double?>("V229")
                        .HasColumnType("REAL");

                    b.Property<double?>("V23")
                        .HasColumnType("REAL");

                    b.Property<double?>("V230")
                        .HasColumnType("REAL");

                    b.Property<double?>("V231")
                        .HasColumnType("REAL");

                    b.Property<double?>("V232")
                        .HasColumnType("REAL");

                    b.Property<double?>("V233")
                        .HasColumnType("REAL");

                    b.Property<double?>("V234")
                        .HasColumnType("REAL");

                    b.Property<double?>("V235")
                        .HasColumnType("REAL");

                    b.Property<double?>("V236")
                        .HasColumnType("REAL");

                    b.Property<double?>("V237")
                        .HasColumnType("REAL");

                    b.Property<double?>("V238")
                        .HasColumnType("REAL");

                    b.Property<double?>("V239")
                        .HasColumnType("REAL");

                    b.Property<double?>("V24")
                        .HasColumnType("REAL");

                    b.Property<double?>("V240")
                        .HasColumnType("REAL");

                    b.Property<double?>("V241")
                        .HasColumnType("REAL");

                    b.Property<double?>("V242")
                        .HasColumnType("REAL");

                    b.Property<double?>("V243")
                        .HasColumnType("REAL");

                    b.Property<double?>("V244")
                        .HasColumnType("REAL");

                    b.Property<double?>("V245")
                        .HasColumnType("REAL");

                    b.Property<double?>("V246")
                        .HasColumnType("REAL");

                    b.Property<double?>("V247")
                        .HasColumnType("REAL");

                    b.Property<double?>("V248")
                        .HasColumnType("REAL");

                    b.Property<double?>("V249")
                        .HasColumnType("REAL");

                    b.Property<double?>("V25")
                        .HasColumnType("REAL");

                    b.Property<double?>("V250")
                        .HasColumnType("REAL");

                    b.Property<double?>("V251")
                        .HasColumnType("REAL");

                    b.Property<double?>("V252")
                        .HasColumnType("REAL");

                    b.Property<double?>("V253")
                        .HasColumnType("REAL");

                    b.Property<double?>("V254")
                        .HasColumnType("REAL");

                    b.Property<double?>("V255")
                        .HasColumnType("REAL");

                    b.Property<double?>("V256")
                        .HasColumnType("REAL");

                    b.Property<double?>("V257")
                        .HasColumnType("REAL");

                    b.Property<double?>("V258")
                        .HasColumnType("REAL");

                    b.Property<double?>("V259")
                        .HasColumnType("REAL");

                    b.Property<double?>("V26")
                        .HasColumnType("REAL");

                    b.Property<double?>("V260")
                        .HasColumnType("REAL");

                    b.Property<double?>("V261")
                        .HasColumnType("REAL");

                    b.Property<double?>("V262")
                        .HasColumnType("REAL");

                    b.Property<double?>("V263")
                        .HasColumnType("REAL");

                    b.Property<double?>("V264")
                        .HasColumnType("REAL");

                    b.Property<double?>("V265")
                        .HasColumnType("REAL");

                    b.Property<double?>("V266")
                        .HasColumnType("REAL");

                    b.Property<double?>("V267")
                        .HasColumnType("REAL");

                    b.Property<double?>("V268")
                        .HasColumnType("REAL");

                    b.Property<double?>("V269")
                        .HasColumnType("REAL");

                    b.Property<double?>("V27")
                        .HasColumnType("REAL");

                    b.Property<double?>("V270")
                        .HasColumnType("REAL");

                    b.Property<double?>("V271")
                        .HasColumnType("REAL");

                    b.Property<double?>("V272")
                        .HasColumnType("REAL");

                    b.Property<double?>("V273")
                        .HasColumnType("REAL");

                    b.Property<double?>("V274")
                        .HasColumnType("REAL");

                    b.Property<double?>("V275")
                        .HasColumnType("REAL");

                    b.Property<double?>("V276")
                        .HasColumnType("REAL");

                    b.Property<double?>("V277")
                        .HasColumnType("REAL");

                    b.Property<double?>("V278")
                        .HasColumnType("REAL");

                    b.Property<double?>("V279")
                        .HasColumnType("REAL");

                    b.Property<double?>("V28")
                        .HasColumnType("REAL");

                    b.Property<double?>("V280")
                        .HasColumnType("REAL");

                    b.Property<double?>("V281")
                        .HasColumnType("REAL");

                    b.Property<double?>("V282")
                        .HasColumnType("REAL");

                    b.Property<double?>("V283")
                        .HasColumnType("REAL");

                    b.Property<double?>("V284")
                        .HasColumnType("REAL");

                    b.Property<double?>("V285")
                        .HasColumnType("REAL");

                    b.Property<double?>("V286")
                        .HasColumnType("REAL");

                    b.Property<double?>("V287")
                        .HasColumnType("REAL");

                    b.Property<double?>("V288")
                        .HasColumnType("REAL");

                    b.Property<double?>("V289")
                        .HasColumnType("REAL");

                    b.Property<double?>("V29")
                        .HasColumnType("REAL");

                    b.Property<double?>("V290")
                        .HasColumnType("REAL");

                    b.Property<double?>("V291")
                        .HasColumnType("REAL");

                    b.Property<double?>("V292")
                        .HasColumnType("REAL");

                    b.Property<double?>("V293")
                        .HasColumnType("REAL");

                    b.Property<double?>("V294")
                        .HasColumnType("REAL");

                    b.Property<double?>("V295")
                        .HasColumnType("REAL");

                    b.Property<double?>("V296")
                        .HasColumnType("REAL");

                    b.Property<double?>("V297")
                        .HasColumnType("REAL");

                    b.Property<double?>("V298")
                        .HasColumnType("REAL");

                    b.Property<double?>("V299")
                        .HasColumnType("REAL");

                    b.Property<double?>("V3")
                        .HasColumnType("REAL");

                    b.Property<double?>("V30")
                        .HasColumnType("REAL");

                    b.Property<double?>("V300")
                        .HasColumnType("REAL");

                    b.Property<double?>("V301")
                        .HasColumnType("REAL");

                    b.Property<double?>("V302")
                        .HasColumnType("REAL");

                    b.Property<double?>("V303")
                        .HasColumnType("REAL");

                    b.Property<double?>("V304")
                        .HasColumnType("REAL");

                    b.Property<double?>("V305")
                        .HasColumnType("REAL");

                    b.Property<double?>("V306")
                        .HasColumnType("REAL");

                    b.Property<double?>("V307")
                        .HasColumnType("REAL");

                    b.Property<double?>("V308")
                        .HasColumnType("REAL");

                    b.Property<double?>("V309")
                        .HasColumnType("REAL");

                    b.Property<double?>("V31")
                        .HasColumnType("REAL");

                    // V310 is the highest value slot, so this table has 316 columns: Id,
                    // CreatedTimestamp, Discriminator, MeterId, ReadTimestamp, V1 through V310 and
                    // ValueType.
                    b.Property<double?>("V310")
                        .HasColumnType("REAL");

                    // After V310 the list goes on with V32: there is no V311, so the V3 group ends
                    // at V310 and the two-digit names V32 to V39 follow.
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

                    // V99 is the last slot listed, because "V99" sorts after every other V name in
                    // this entity.
                    b.Property<double?>("V99")
                        .HasColumnType("REAL");

                    // ValueType is a required int stored as INTEGER, so every value row carries a
                    // number, 0 when not set; the schema holds no list of allowed values, and what
                    // each number means is up to the code that writes and reads it.
                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    // One primary key shared by base and derived value rows.
                    b.HasKey("Id");

                    // Index on MeterId; it serves per-meter value queries and the cascade from
                    // Meter.
                    b.HasIndex("MeterId");

                    // MeterValue and TbkValue rows are stored in this one table.
                    b.ToTable("MeterValue");

                    // Sets the discriminator and gives base-type rows the value "MeterValue";
                    // TbkValue rows get "TbkValue" from the derived block.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            // Maps __EFMigrationsHistory, the table the EF Core migrator uses to record which
            // migrations have been applied, as the MigrationHistory entity. Reading it through the
            // context lists applied migrations with the version that applied each. Because the
            // table is in this model, any change to its mapping in the live model shows up in the
            // next migration diff like any other entity.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MigrationHistory", b =>
                {
                    // MigrationId is a string key with no value generation, so EF expects the key
                    // to be supplied rather than assigned by the database, unlike the long keys
                    // elsewhere in the model.
                    b.Property<string>("MigrationId")
                        .HasColumnType("TEXT");

                    // ProductVersion is optional text in this mapping; the schema allows NULL
                    // here.
                    b.Property<string>("ProductVersion")
                        .HasColumnType("TEXT");

                    // The string MigrationId alone is the key, so each migration id can appear
                    // only once in the table.
                    b.HasKey("MigrationId");

                    // The table name is the fixed name EF Core uses for its migration history;
                    // renaming it here would point this entity at a different table than the one
                    // the migrator writes.
                    b.ToTable("__EFMigrationsHistory");
                });

            // TbkSettingsValue is a subtype of MeterSettingsValue with no properties of its own.
            // Its rows live in the MeterSettingsValue table with Discriminator "TbkSettingsValue".
            // A query on the base set returns TbkSettingsValue instances for those rows, and a
            // query on the derived set filters on that discriminator value.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkSettingsValue", b =>
                {
                    // HasBaseType names the base by its full type name; the base must already be
                    // configured, which is why the derived blocks come after every base entity.
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue");

                    // Fixes the discriminator value that EF writes and filters on for this
                    // subtype; changing it in the live model would leave already stored rows with
                    // the old value.
                    b.HasDiscriminator().HasValue("TbkSettingsValue");
                });

            // TbkValue is a subtype of MeterValue with no properties of its own. Its rows share
            // the MeterValue table and its V1 through V310 columns, with Discriminator "TbkValue".
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
                {
                    // Names MeterValue as the base type; its key, columns and MeterId relationship
                    // are inherited from there.
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                    // Rows of this subtype are written with Discriminator "TbkValue" and selected
                    // by that value when the TbkValue set is queried.
                    b.HasDiscriminator().HasValue("TbkValue");
                });

            // The relationship pass starts here: each block reopens an entity already configured
            // above and adds only its foreign keys, so every name it refers to already exists in
            // the model.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    // Device to Address is optional: AddressId is nullable and neither IsRequired
                    // nor OnDelete is given, so EF's default for optional relationships applies.
                    // When an Address is deleted, EF sets AddressId to null on the devices it has
                    // loaded rather than deleting them; the database does not do this for devices
                    // that are not loaded. Address gets the Devices collection, Device the Address
                    // navigation.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId");
                });

            // Meter depends on two principals, Address and Device, both required and both
            // cascading. A meter is removed when either of them is deleted, and its events,
            // periods, settings and values go with it.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    // Required Address relationship with Cascade: deleting an Address deletes all
                    // of its meters. Devices at that address are not deleted, because the Device
                    // relationship above does not cascade. Address gets the Meters collection.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required Device relationship with Cascade. Example: deleting Device 5
                    // deletes every Meter with DeviceId 5 and, through the cascades below, every
                    // MeterEvent, MeterPeriod, MeterSettingsValue (including TbkSettingsValue) and
                    // MeterValue (including TbkValue) row of those meters. Device gets the Meters
                    // collection.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // MeterEvent requires a Meter and cascades from it.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    // WithMany() with no name gives Meter no events collection; MeterEvent keeps
                    // its Meter navigation, so events are read by querying with MeterId or by
                    // loading Meter from the event side.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // MeterPeriod requires a Meter and cascades from it.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    // This is the only child relationship here with a collection on Meter, named
                    // MeterPeriods, so periods can be loaded from a Meter through Include or lazy
                    // loading where enabled.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany("MeterPeriods")
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The settings relationship is declared on the base type, so TbkSettingsValue rows
            // inherit the required MeterId and the cascade.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue", b =>
                {
                    // No collection on Meter for settings rows; they are reached by filtering on
                    // MeterId, and deleting the Meter deletes them all, base and derived alike.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The value relationship is declared on the base type, so TbkValue rows inherit the
            // required MeterId and the cascade.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    // No collection on Meter for value rows; deleting a Meter deletes all of them
                    // through this cascade, which can reach many rows when a meter has a long
                    // value history.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
