/*
 * Adds the nullable text columns ModuleType and SerialNumber to the Device table, drops them again
 * on rollback, and describes the full entity model the context has once that change is applied. EF
 * Core's migrator finds the class through its attributes. It runs Up when moving forward past this
 * migration and Down when moving back, and reads BuildTargetModel for the model state at this
 * point. Up and Down touch only Device, but the target model restates every entity, column type,
 * index, key and relationship, so it must agree with both the column changes and the entity
 * classes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welnolin.Programs.Tbk.TbkDispatcher.DB;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// Ties this migration to TbkDispatcherContext, so only that context's migrator picks it up.
    /// The id in the Migration attribute is what EF Core writes to the history table when Up
    /// completes. Migrations are applied in id order, so the numeric prefix places this one
    /// relative to the others and must not be edited once the migration has been applied anywhere.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20251114051913_Add_ModuleType_and_SerialNumber_To_Device")]
    public class Add_ModuleType_and_SerialNumber_To_Device : Migration
    {
        /// <summary>
        /// Moves the schema forward by adding two text columns to Device. Both are nullable, so
        /// existing Device rows stay valid without a default value: after Up runs, every old row
        /// reads NULL for ModuleType and SerialNumber until the application writes them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adds ModuleType as a string column with no length limit, which the target model
            // below maps to TEXT. If nullable were false, the change would need a default value
            // for the rows already in the table.
            migrationBuilder.AddColumn<string>(
                name: "ModuleType",
                table: "Device",
                nullable: true);

            // Adds SerialNumber the same way as ModuleType. The two AddColumn calls are
            // independent, so their order carries no meaning; only the column names have to match
            // the Device entity's property names.
            migrationBuilder.AddColumn<string>(
                name: "SerialNumber",
                table: "Device",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping exactly the two columns it added and nothing else. Any values
        /// stored in ModuleType or SerialNumber are lost on rollback, and the remaining Device
        /// columns and rows are left as they were.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops ModuleType by name. The name and table must match the AddColumn in Up exactly,
            // or rollback would act on a different column or fail to find one.
            migrationBuilder.DropColumn(
                name: "ModuleType",
                table: "Device");

            // Drops SerialNumber, mirroring the second AddColumn in Up, so that after Down the
            // Device table has the shape it had before this migration.
            migrationBuilder.DropColumn(
                name: "SerialNumber",
                table: "Device");
        }

        /// <summary>
        /// Describes the whole model as it stands after Up has run, using entity type names given
        /// as strings rather than CLR types. The model can therefore be built without the entity
        /// classes in their current form. Entities are declared first with their columns, keys and
        /// indexes, and relationships follow in separate blocks at the end, so every type a
        /// relationship points to already exists when HasOne refers to it.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version the model was described with, here 3.1.4. The annotation
            // is metadata only and maps to no column or table.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Address entity, stored in the Address table. Devices and Meters point to it through
            // their AddressId foreign keys, which are set up in the relationship blocks near the
            // end of this method.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
                {
                    // The long key has ValueGeneratedOnAdd, so the database assigns Id on insert.
                    // The application leaves it at 0 for a new row, and EF reads the assigned
                    // value back after SaveChanges. This pattern repeats for every entity with a
                    // long Id below.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Plain string columns such as City, Description and Flat carry no IsRequired,
                    // so they are nullable TEXT and may be absent on any address.
                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // DateTime values are stored as TEXT in SQLite, because SQLite has no date
                    // storage class. Comparisons on this column in the database are therefore text
                    // comparisons of the stored format, not date arithmetic.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Flat")
                        .HasColumnType("TEXT");

                    // Floor, Index and Porch are non-nullable int columns. Unlike the string parts
                    // of the address, a row always holds a number for them, even if none was set,
                    // in which case it holds 0.
                    b.Property<int>("Floor")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Housing")
                        .HasColumnType("TEXT");

                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<int>("Porch")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Street")
                        .HasColumnType("TEXT");

                    // Id is the primary key. No other unique constraint is declared, so two
                    // Address rows with identical text fields are allowed.
                    b.HasKey("Id");

                    b.ToTable("Address");
                });

            // Device entity, the table this migration changes. ModuleType and SerialNumber appear
            // in it below, matching the columns Up adds, so the model and the schema agree after
            // Up.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AddressId is long? with no IsRequired in the relationship block, so a Device
                    // can exist without an Address. A NULL here means the device is not attached
                    // to any address.
                    b.Property<long?>("AddressId")
                        .HasColumnType("INTEGER");

                    // BaudRate, DataBits, Parity and StopBits form a set of serial line settings
                    // kept per device. The int ones are NOT NULL, while Parity is stored as
                    // nullable text rather than a number.
                    b.Property<int>("BaudRate")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Comment")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("DataBits")
                        .HasColumnType("INTEGER");

                    // DataTransferDeviceModelType is a non-nullable int column. If the entity
                    // property is an enum, EF stores its underlying integer value here, so
                    // reordering or renumbering that enum would change the meaning of rows already
                    // stored.
                    b.Property<int>("DataTransferDeviceModelType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    // LastConnectionStatus is free text and LastConnectionTimestamp is a nullable
                    // date, so a device row can exist with neither filled in.
                    b.Property<string>("LastConnectionStatus")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastConnectionTimestamp")
                        .HasColumnType("TEXT");

                    // ModuleType, added by Up, is listed in alphabetical position among the other
                    // properties. Its nullable string type and TEXT column type match the
                    // AddColumn call in Up.
                    b.Property<string>("ModuleType")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    // SerialNumber, also added by Up, sits alphabetically between Parity and
                    // SerialPortName. It is a separate column from SerialPortName.
                    b.Property<string>("SerialNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialPortName")
                        .HasColumnType("TEXT");

                    b.Property<string>("SimNumber1")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    // TcpIpaddress and TcpPort hold network settings alongside the serial ones, so
                    // one Device row can carry both kinds. TcpPort is NOT NULL and reads 0 when no
                    // port was set.
                    b.Property<string>("TcpIpaddress")
                        .HasColumnType("TEXT");

                    b.Property<int>("TcpPort")
                        .HasColumnType("INTEGER");

                    // The bool isDisabled is stored as INTEGER, 0 or 1, since SQLite has no
                    // boolean type. The lower-case name is also the column name, so queries and
                    // the entity property must use it exactly as written.
                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // An index on AddressId speeds lookups of the devices at one address and
                    // supports the foreign key configured at the end of this method.
                    b.HasIndex("AddressId");

                    b.ToTable("Device");
                });

            // Meter entity. Each meter belongs to exactly one Address and exactly one Device, both
            // required, and owns the event, period and value rows defined after it.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Active and the *Required flags are bools stored as INTEGER 0 or 1 and are
                    // NOT NULL, so every meter row has an explicit setting for each of them.
                    b.Property<bool>("Active")
                        .HasColumnType("INTEGER");

                    // AddressId is a plain long, not long? as on Device, so a meter must always
                    // reference an existing Address. The relationship block marks it IsRequired
                    // with cascade delete to match.
                    b.Property<long>("AddressId")
                        .HasColumnType("INTEGER");

                    // A meter has its own BaudRate, DataBits, Parity and StopBits columns,
                    // separate from the ones on its Device. The schema does not tie them together,
                    // so the two sets can differ.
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

                    // DeviceId is a required long. Removing the referenced Device cascades and
                    // deletes the meter, as configured in the relationship block.
                    b.Property<long>("DeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EventsRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HourValueRequired")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IntervalValueRequired")
                        .HasColumnType("INTEGER");

                    // Each Last*Timestamp column is a nullable date. Each sits beside a
                    // non-nullable *Required flag of the same name root, such as
                    // CurrentValueRequired, DayValueRequired and EventsRequired. The schema
                    // enforces no link between a flag and its timestamp.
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

                    // MeterResourceType is a non-nullable int. If it backs an enum, the stored
                    // number is the enum's underlying value, as with DataTransferDeviceModelType
                    // on Device.
                    b.Property<int>("MeterResourceType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Model")
                        .HasColumnType("TEXT");

                    // Model and ModelType are both nullable text. ModelType is a string here,
                    // unlike Device's int-typed DataTransferDeviceModelType.
                    b.Property<string>("ModelType")
                        .HasColumnType("TEXT");

                    b.Property<bool>("MonthValueRequired")
                        .HasColumnType("INTEGER");

                    // NetworkAddress is a non-nullable int, and so is Timeout below. Both read 0
                    // when never set.
                    b.Property<int>("NetworkAddress")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Number")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    // Properties is an unstructured TEXT column. The schema places no format on
                    // its contents; whatever the application writes is stored as given.
                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    // UtcOffset is int?, so a meter may have no offset at all. NULL here is
                    // distinct from an offset of 0.
                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Meter has two indexes, on AddressId and on DeviceId, one per foreign key, so
                    // listing the meters of one address or of one device does not require a full
                    // table scan.
                    b.HasIndex("AddressId");

                    b.HasIndex("DeviceId");

                    b.ToTable("Meter");
                });

            // MeterEvent rows hang off a Meter through the required MeterId. ReadTimestamp and
            // CreatedTimestamp are separate non-nullable dates, so each event row stores both.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("DetailsDescription")
                        .HasColumnType("TEXT");

                    // IsWinter is a non-nullable bool stored as INTEGER 0 or 1 on each event row.
                    b.Property<bool>("IsWinter")
                        .HasColumnType("INTEGER");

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

            // MeterPeriod rows belong to one Meter and are reachable from it through the
            // MeterPeriods collection named in the relationship block.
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

                    // The entity property is PeriodTypeString, but HasColumnName maps it to a
                    // column named PeriodType. Raw SQL must use PeriodType, while LINQ queries use
                    // the property name.
                    b.Property<string>("PeriodTypeString")
                        .HasColumnType("TEXT")
                        .HasColumnName("PeriodType");

                    b.HasKey("Id");

                    b.HasIndex("MeterId");

                    b.ToTable("MeterPeriod");
                });

            // MeterValue uses table-per-hierarchy mapping: it and its subtype TbkValue share this
            // single table, and the Discriminator column says which type each row is. The numbered
            // V columns are nullable REAL, so a row fills only the slots it uses and leaves the
            // rest NULL.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Discriminator is required. EF writes it on every insert and filters on it
                    // when querying a subtype, so rows without it could not be materialized as any
                    // type in the hierarchy.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // The V properties are listed in string order, not numeric order. That is why
                    // V10 and V100 through V109 come before V11, and V2 only appears after V199.
                    // The numbering itself is continuous from V1 up to V310.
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

                    // V2 sits here, after V199, because of the string ordering. When looking for a
                    // slot, search by name rather than by position in this list.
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

                    // V3 likewise follows V299. The alphabetical order determines only how the
                    // model is listed, not the column order in the table, so positional
                    // assumptions about columns do not follow from this list.
                    b.Property<double?>("V3")
                        .HasColumnType("REAL");

                    b.Property<double?>("V30")
                        .HasColumnType("REAL");

                    // V300 through V310 are the highest-numbered slots. V310 is the last, and no
                    // V311 or above exists, so a row cannot store values beyond that slot without
                    // a further schema change.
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

                    b.Property<double?>("V310")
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

                    // ValueType is a non-nullable int on every value row. It is independent of
                    // Discriminator: the discriminator picks the CLR type, while ValueType is an
                    // ordinary data column.
                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // An index on MeterId serves both the foreign key and queries for the values
                    // of one meter. MeterId is the only indexed column in this table apart from
                    // the key.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterValue");

                    // Rows of the base MeterValue type carry the discriminator text "MeterValue".
                    // Rows of TbkValue carry "TbkValue", as set below. Changing either string
                    // would leave existing rows unmatched by type.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            // MigrationHistory is mapped onto __EFMigrationsHistory, the table the migrator itself
            // uses to record applied migration ids. This lets the context read that table through
            // a normal entity set.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MigrationHistory", b =>
                {
                    // MigrationId is the string key, as in the migrator's own history table.
                    // ProductVersion below is nullable text.
                    b.Property<string>("MigrationId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ProductVersion")
                        .HasColumnType("TEXT");

                    b.HasKey("MigrationId");

                    b.ToTable("__EFMigrationsHistory");
                });

            // TbkValue is a subtype of MeterValue with no properties of its own in this model. It
            // uses the base table and all its V columns, and is told apart only by its
            // discriminator value.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
                {
                    // HasBaseType places TbkValue in MeterValue's hierarchy. Without it, TbkValue
                    // would need its own table and key.
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                    // Rows written through TbkValue get the discriminator "TbkValue". Querying
                    // TbkValue adds a filter on that value, so base rows marked "MeterValue" are
                    // excluded, while querying MeterValue returns both kinds.
                    b.HasDiscriminator().HasValue("TbkValue");
                });

            // Relationships follow, each attached to the dependent entity that holds the foreign
            // key.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    // Device to Address is optional: no IsRequired and no OnDelete are given, so
                    // EF Core's default for optional relationships applies. Address exposes the
                    // devices through its Devices collection.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId");
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    // Meter to Address is required with cascade delete. Deleting an Address
                    // deletes its meters, which in turn cascades to their events, periods and
                    // values through the blocks below. For example, removing one address with two
                    // meters also removes every MeterValue row of those two meters.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Meter to Device is also required with cascade delete. Deleting a device
                    // removes its meters and, through them, their dependent rows. A meter
                    // therefore always has both an address and a device, and losing either one
                    // removes it.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    // WithMany(null) gives Meter no collection navigation for its events. The link
                    // can be followed only from MeterEvent.Meter, or queried through MeterId, and
                    // cascade delete still removes a meter's events.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany(null)
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    // MeterPeriod is the one meter child with a named back-collection,
                    // MeterPeriods, so periods can be loaded from the Meter side. Deleting the
                    // meter cascades to them.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany("MeterPeriods")
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    // MeterValue, and therefore every TbkValue through the shared table, depends
                    // on Meter with cascade delete and no collection on Meter, the same shape as
                    // MeterEvent.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany(null)
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
