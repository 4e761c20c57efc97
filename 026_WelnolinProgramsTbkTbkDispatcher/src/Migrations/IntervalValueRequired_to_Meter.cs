/*
 * Adds two columns to the Meter table and records the whole entity model the database should match
 * once they exist. Up adds a non-null boolean IntervalValueRequired, set to true in every row
 * already in the table, and a nullable LastIntervalValueTimestamp; Down drops the same two
 * columns. BuildTargetModel never touches the database. It describes, by string type names, the
 * Address, Device, Meter, MeterEvent, MeterPeriod, MeterValue and MigrationHistory entities, the
 * TbkValue subtype that shares the MeterValue table, and the delete rules linking them. Entity
 * Framework runs Up or Down when it migrates the schema and reads the target model when it
 * compares against the context's model.
 */
using System;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Welnolin.Programs.Tbk.TbkDispatcher.DB;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to TbkDispatcherContext, so only that context's
    /// migrator finds and applies it. A context of another type never runs it, even against the
    /// same database file.
    /// </summary>
    [DbContext (typeof (TbkDispatcherContext))]
    [Migration ("20251023095352_IntervalValueRequired_to_Meter")]
    public class IntervalValueRequired_to_Meter : Migration
    {
        /// <summary>
        /// Runs both column additions in order, which keeps Meter rows intact. For example, a meter
        /// row that held only the older flags gains IntervalValueRequired = 1 and
        /// LastIntervalValueTimestamp = NULL, and its other values stay as they were.
        /// </summary>
        protected override void Up (MigrationBuilder migrationBuilder)
        {
            // A non-null column cannot be added to a table with rows unless it has a default, so
            // defaultValue is what fills existing rows. The bool is stored as INTEGER, so each
            // existing meter reads back as true. The target model below records no default for
            // this column, so this value acts only on the rows present when the column is added.
            migrationBuilder.AddColumn<bool> (
                name: "IntervalValueRequired",
                table: "Meter",
                nullable: false,
                defaultValue: true);

            // Nullable and given no default, so every existing meter starts with NULL here. Code
            // that reads the Meter entity must accept a null LastIntervalValueTimestamp for those
            // rows until a value is written.
            migrationBuilder.AddColumn<System.DateTime> (
                name: "LastIntervalValueTimestamp",
                table: "Meter",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by removing the two columns it added, and their data is lost. Nothing else
        /// in the Meter table is touched, so the remaining columns and rows keep their values.
        /// </summary>
        protected override void Down (MigrationBuilder migrationBuilder)
        {
            // Removes the flag column added first in Up. Any per-meter settings stored in it after
            // Up are discarded.
            migrationBuilder.DropColumn (
                name: "IntervalValueRequired",
                table: "Meter");

            // Removes the nullable timestamp column, discarding any timestamps recorded in it.
            migrationBuilder.DropColumn (
                name: "LastIntervalValueTimestamp",
                table: "Meter");
        }

        /// <summary>
        /// Describes the complete model as it stands after this migration: entities, column store
        /// types, keys, indexes, discriminator and relationships. Entities are named by strings,
        /// not CLR types, so this description keeps working when the entity classes later change
        /// shape. Up and Down do not read it, and editing it changes no schema by itself.
        /// </summary>
        protected override void BuildTargetModel (ModelBuilder modelBuilder)
        {
            // Records the Entity Framework version string that built this model description as an
            // annotation on the model. It is metadata and produces no column or table.
            modelBuilder.HasAnnotation ("ProductVersion", "3.1.4");

            // Address holds postal fields. Besides its key, only CreatedTimestamp and the three
            // int fields are non-null; every string field may be NULL.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.Address", b =>
            {
                // ValueGeneratedOnAdd means the database assigns the key on insert. An entity
                // added with Id left at 0 gets its number from the store, and the same pattern
                // holds for each long Id in this model.
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                b.Property<string> ("City")
                    .HasColumnType ("TEXT");

                // DateTime values use the TEXT store type, so timestamps are kept as formatted
                // strings. Being non-nullable, a row inserted without an explicit value gets
                // DateTime's default rather than NULL.
                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<string> ("Description")
                    .HasColumnType ("TEXT");

                b.Property<string> ("Flat")
                    .HasColumnType ("TEXT");

                // Floor, Index and Porch are non-null ints, so an address with none of these set
                // stores 0 rather than NULL, and a stored 0 cannot be told apart from "not given".
                b.Property<int> ("Floor")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Housing")
                    .HasColumnType ("TEXT");

                b.Property<int> ("Index")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Number")
                    .HasColumnType ("TEXT");

                b.Property<int> ("Porch")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Street")
                    .HasColumnType ("TEXT");

                // The key is the single Id column, and the Device.AddressId and Meter.AddressId
                // foreign keys declared further down refer to it.
                b.HasKey ("Id");

                // Maps the entity to a table named Address. The relationships later in this method
                // refer to the entity by its full type name, not by this table name.
                b.ToTable ("Address");
            });

            // Device carries the connection settings: serial line parameters, TCP address and
            // port, a SIM number and the outcome of the last connection. Meters point to a device
            // through Meter.DeviceId.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.Device", b =>
            {
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                // long? makes the address optional, so a device row may have NULL here. The
                // relationship block near the end configures no cascade for it.
                b.Property<long?> ("AddressId")
                    .HasColumnType ("INTEGER");

                // BaudRate, DataBits and StopBits are non-null ints, while Parity and
                // SerialPortName are strings that may be NULL. Meter carries its own copies of the
                // same serial fields, which are separate columns.
                b.Property<int> ("BaudRate")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Comment")
                    .HasColumnType ("TEXT");

                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<int> ("DataBits")
                    .HasColumnType ("INTEGER");

                b.Property<int> ("DataTransferDeviceModelType")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Description")
                    .HasColumnType ("TEXT");

                // The last connection result is kept as free text, and the time beside it is
                // nullable, so a device that has never recorded a connection holds NULL in both.
                b.Property<string> ("LastConnectionStatus")
                    .HasColumnType ("TEXT");

                b.Property<DateTime?> ("LastConnectionTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<string> ("Parity")
                    .HasColumnType ("TEXT");

                b.Property<string> ("SerialPortName")
                    .HasColumnType ("TEXT");

                b.Property<string> ("SimNumber1")
                    .HasColumnType ("TEXT");

                b.Property<int> ("StopBits")
                    .HasColumnType ("INTEGER");

                // The address is a string and the port a non-null int, so a device with no TCP
                // settings still stores port 0.
                b.Property<string> ("TcpIpaddress")
                    .HasColumnType ("TEXT");

                b.Property<int> ("TcpPort")
                    .HasColumnType ("INTEGER");

                // The only property here whose name starts with a lowercase letter. Properties are
                // listed in ordinal name order after the key, which places it last. The bool is
                // stored as INTEGER.
                b.Property<bool> ("isDisabled")
                    .HasColumnType ("INTEGER");

                b.HasKey ("Id");

                // The index on AddressId supports finding the devices at a given address through
                // the optional Address relationship.
                b.HasIndex ("AddressId");

                b.ToTable ("Device");
            });

            // Meter is the central entity. It belongs to one Address and one Device, both
            // required, and it holds per-meter serial settings, a set of boolean "Required" flags,
            // and a nullable "Last…Timestamp" column for most of those flags. MeterEvent,
            // MeterPeriod and MeterValue rows all point back to a meter.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.Meter", b =>
            {
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                b.Property<bool> ("Active")
                    .HasColumnType ("INTEGER");

                // long, not long?, so every meter must reference an existing Address row; the
                // relationship below marks it IsRequired.
                b.Property<long> ("AddressId")
                    .HasColumnType ("INTEGER");

                b.Property<int> ("BaudRate")
                    .HasColumnType ("INTEGER");

                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                // Each *Required flag is a non-null bool stored as INTEGER. Only
                // IntervalValueRequired is added by this migration; CurrentValueRequired,
                // DayValueRequired, EventsRequired, HourValueRequired and MonthValueRequired
                // already exist in the table Up alters.
                b.Property<bool> ("CurrentValueRequired")
                    .HasColumnType ("INTEGER");

                b.Property<int> ("DataBits")
                    .HasColumnType ("INTEGER");

                b.Property<bool> ("DayValueRequired")
                    .HasColumnType ("INTEGER");

                b.Property<long> ("DeviceId")
                    .HasColumnType ("INTEGER");

                b.Property<bool> ("EventsRequired")
                    .HasColumnType ("INTEGER");

                b.Property<bool> ("HourValueRequired")
                    .HasColumnType ("INTEGER");

                // Must stay bool and non-nullable to match the column Up adds with nullable:
                // false. Changing either side alone would make the model and the database
                // disagree.
                b.Property<bool> ("IntervalValueRequired")
                    .HasColumnType ("INTEGER");

                // The Last… timestamps are DateTime? stored as TEXT, so NULL is allowed. After Up,
                // existing rows hold NULL in the new LastIntervalValueTimestamp, just as a freshly
                // added meter would in any of them.
                b.Property<DateTime?> ("LastCurrentValueTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<DateTime?> ("LastDayValueTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<DateTime?> ("LastEventsTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<DateTime?> ("LastHourValueTimestamp")
                    .HasColumnType ("TEXT");

                // Matches the column Up adds with nullable: true. The property is DateTime?
                // because the column may hold NULL.
                b.Property<DateTime?> ("LastIntervalValueTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<DateTime?> ("LastMonthValueTimestamp")
                    .HasColumnType ("TEXT");

                // MeterResourceType is stored as a plain INTEGER. Whatever type the entity
                // declares for it, only the number reaches the database.
                b.Property<int> ("MeterResourceType")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Model")
                    .HasColumnType ("TEXT");

                b.Property<string> ("ModelType")
                    .HasColumnType ("TEXT");

                b.Property<bool> ("MonthValueRequired")
                    .HasColumnType ("INTEGER");

                b.Property<int> ("NetworkAddress")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Number")
                    .HasColumnType ("TEXT");

                b.Property<string> ("Parity")
                    .HasColumnType ("TEXT");

                // Properties is a single TEXT column that may be NULL. The database sees one
                // string and knows nothing of its inner structure; MeterEvent has a column of the
                // same name and kind.
                b.Property<string> ("Properties")
                    .HasColumnType ("TEXT");

                b.Property<int> ("StopBits")
                    .HasColumnType ("INTEGER");

                b.Property<int> ("Timeout")
                    .HasColumnType ("INTEGER");

                // The only nullable int on Meter, so a meter may hold no UtcOffset at all, which
                // is distinct from a stored 0.
                b.Property<int?> ("UtcOffset")
                    .HasColumnType ("INTEGER");

                b.HasKey ("Id");

                // The two indexes cover the foreign keys, so looking up or cascading meters by
                // address or by device does not scan the whole table.
                b.HasIndex ("AddressId");

                b.HasIndex ("DeviceId");

                b.ToTable ("Meter");
            });

            // MeterEvent rows store messages read for a meter. Each row has a required MeterId.
            // The relationship near the end has no inverse collection, so events are reached by
            // querying on MeterId rather than through a Meter navigation.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
            {
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<string> ("DetailsDescription")
                    .HasColumnType ("TEXT");

                // A non-null bool stored as INTEGER, so every event row is recorded as either 1 or
                // 0 here, never NULL.
                b.Property<bool> ("IsWinter")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Message")
                    .HasColumnType ("TEXT");

                b.Property<long> ("MeterId")
                    .HasColumnType ("INTEGER");

                b.Property<string> ("Properties")
                    .HasColumnType ("TEXT");

                // Both timestamps are non-null: ReadTimestamp belongs to the event and
                // CreatedTimestamp to the row, and they may differ for the same event.
                b.Property<DateTime> ("ReadTimestamp")
                    .HasColumnType ("TEXT");

                b.HasKey ("Id");

                b.HasIndex ("MeterId");

                b.ToTable ("MeterEvent");
            });

            // MeterPeriod ties a meter to a period start and a period type. It is the only child
            // of Meter with a navigation collection on the Meter side, named MeterPeriods.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
            {
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                b.Property<long> ("MeterId")
                    .HasColumnType ("INTEGER");

                // Non-null, so every period row needs a start time; a row added without one stores
                // DateTime's default.
                b.Property<DateTime> ("PeriodStart")
                    .HasColumnType ("TEXT");

                // The CLR property is PeriodTypeString but the column is PeriodType, so raw SQL
                // and the database must use PeriodType while LINQ uses the property name.
                b.Property<string> ("PeriodTypeString")
                    .HasColumnType ("TEXT")
                    .HasColumnName ("PeriodType");

                b.HasKey ("Id");

                b.HasIndex ("MeterId");

                b.ToTable ("MeterPeriod");
            });

            // MeterValue stores readings in one wide table. Besides its key, it has a required
            // MeterId, read and created timestamps, an int ValueType, a run of nullable REAL
            // columns named V1, V2 and so on, and a Discriminator string that tells the row's CLR
            // type.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
            {
                b.Property<long> ("Id")
                    .ValueGeneratedOnAdd ()
                    .HasColumnType ("INTEGER");

                b.Property<DateTime> ("CreatedTimestamp")
                    .HasColumnType ("TEXT");

                // IsRequired makes Discriminator non-null. Entity Framework fills it on insert
                // with "MeterValue" or "TbkValue" and filters on it when a query targets one type,
                // so rows written outside the context need a valid value here.
                b.Property<string> ("Discriminator")
                    .IsRequired ()
                    .HasColumnType ("TEXT");

                b.Property<long> ("MeterId")
                    .HasColumnType ("INTEGER");

                b.Property<DateTime> ("ReadTimestamp")
                    .HasColumnType ("TEXT");

                // Each V column is a double? stored as REAL. A reading that fills only V1 to V3
                // leaves every other V column NULL, and NULL stays distinct from a stored 0.0.
                b.Property<double?> ("V1")
                    .HasColumnType ("REAL");

                // The V columns are sorted as strings, not numbers, so V10 and V100–V109 come
                // before V11, and V2 appears much later. A column should be found by name, not by
                // position in this list.
                b.Property<double?> ("V10")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V100")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V101")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V102")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V103")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V104")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V105")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V106")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V107")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V108")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V109")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V11")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V110")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V111")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V112")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V113")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V114")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V115")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V116")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V117")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V118")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V119")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V12")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V120")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V121")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V122")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V123")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V124")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V125")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V126")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V127")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V128")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V129")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V13")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V130")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V131")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V132")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V133")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V134")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V135")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V136")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V137")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V138")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V139")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V14")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V140")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V141")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V142")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V143")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V144")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V145")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V146")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V147")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V148")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V149")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V15")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V150")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V151")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V152")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V153")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V154")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V155")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V156")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V157")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V158")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V159")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V16")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V160")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V161")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V162")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V163")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V164")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V165")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V166")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V167")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V168")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V169")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V17")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V170")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V171")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V172")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V173")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V174")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V175")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V176")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V177")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V178")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V179")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V18")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V180")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V181")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V182")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V183")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V184")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V185")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V186")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V187")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V188")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V189")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V19")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V190")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V191")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V192")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V193")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V194")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V195")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V196")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V197")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V198")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V199")
                    .HasColumnType ("REAL");

                // V2 sits here because ordinal string order puts every name that starts with V1
                // first. It has the same double? REAL mapping as all the others.
                b.Property<double?> ("V2")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V20")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V200")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V201")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V202")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V203")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V204")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V205")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V206")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V207")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V208")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V209")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V21")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V210")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V211")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V212")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V213")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V214")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V215")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V216")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V217")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V218")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V219")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V22")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V220")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V221")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V222")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V223")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V224")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V225")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V226")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V227")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V228")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V229")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V23")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V230")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V231")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V232")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V233")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V234")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V235")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V236")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V237")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V238")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V239")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V24")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V240")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V241")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V242")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V243")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V244")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V245")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V246")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V247")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V248")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V249")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V25")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V250")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V251")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V252")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V253")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V254")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V255")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V256")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V257")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V258")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V259")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V26")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V260")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V261")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V262")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V263")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V264")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V265")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V266")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V267")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V268")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V269")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V27")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V270")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V271")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V272")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V273")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V274")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V275")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V276")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V277")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V278")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V279")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V28")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V280")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V281")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V282")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V283")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V284")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V285")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V286")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V287")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V288")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V289")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V29")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V290")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V291")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V292")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V293")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V294")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V295")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V296")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V297")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V298")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V299")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V3")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V30")
                    .HasColumnType ("REAL");

                // V300 onward continue the same pattern: a nullable double with the REAL store
                // type, and no index or constraint on any of them.
                b.Property<double?> ("V300")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V301")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V302")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V303")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V304")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V305")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V306")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V307")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V308")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V309")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V31")
                    .HasColumnType ("REAL");

                // V310 is the highest-numbered value column listed. It is placed before V32
                // because "V31" sorts ahead of "V32".
                b.Property<double?> ("V310")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V32")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V33")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V34")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V35")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V36")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V37")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V38")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V39")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V4")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V40")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V41")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V42")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V43")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V44")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V45")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V46")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V47")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V48")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V49")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V5")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V50")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V51")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V52")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V53")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V54")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V55")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V56")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V57")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V58")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V59")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V6")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V60")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V61")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V62")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V63")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V64")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V65")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V66")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V67")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V68")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V69")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V7")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V70")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V71")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V72")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V73")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V74")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V75")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V76")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V77")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V78")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V79")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V8")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V80")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V81")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V82")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V83")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V84")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V85")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V86")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V87")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V88")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V89")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V9")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V90")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V91")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V92")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V93")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V94")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V95")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V96")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V97")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V98")
                    .HasColumnType ("REAL");

                b.Property<double?> ("V99")
                    .HasColumnType ("REAL");

                // ValueType is a non-null int placed after V99, because a lowercase "a" sorts
                // after the digit "9". Unlike Discriminator, it does not choose the CLR type of
                // the row.
                b.Property<int> ("ValueType")
                    .HasColumnType ("INTEGER");

                // The single Id key is shared by MeterValue and TbkValue rows, since both live in
                // the same table.
                b.HasKey ("Id");

                b.HasIndex ("MeterId");

                b.ToTable ("MeterValue");

                // Marks the base type's discriminator value. A row holding "MeterValue" loads as a
                // plain MeterValue, and one holding "TbkValue" loads as the subtype declared
                // below.
                b.HasDiscriminator<string> ("Discriminator").HasValue ("MeterValue");
            });

            // Maps the migration history table as an ordinary entity, keyed by MigrationId and
            // carrying ProductVersion, so the context can query which migrations are recorded.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MigrationHistory", b =>
            {
                // MigrationId is a string key and has no ValueGeneratedOnAdd, so every row must
                // supply its own id; the id from this file's Migration attribute is one such
                // value.
                b.Property<string> ("MigrationId")
                    .HasColumnType ("TEXT");

                b.Property<string> ("ProductVersion")
                    .HasColumnType ("TEXT");

                // A string primary key means two rows with the same migration id cannot both be
                // stored.
                b.HasKey ("MigrationId");

                // The name begins with two underscores and must match the history table's name
                // exactly, or the entity would point at a different, empty table.
                b.ToTable ("__EFMigrationsHistory");
            });

            // TbkValue adds no properties of its own. It reuses every MeterValue column, including
            // the V columns, and differs only in its CLR type and its discriminator value.
            modelBuilder.Entity ("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
            {
                // Declaring the base type puts TbkValue in the MeterValue table through the shared
                // Discriminator column rather than giving it a separate table.
                b.HasBaseType ("Welnolin.Base.Dispatcher.Entities.MeterValue");

                // Rows written as TbkValue get "TbkValue" in Discriminator. Querying TbkValue
                // returns only those rows, while querying MeterValue returns rows of both kinds.
                b.HasDiscriminator ().HasValue ("TbkValue");
            });

            // A second Entity call with the same name adds to the Device entity defined above
            // rather than creating a new one. Here it carries only the relationship to Address.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.Device", b =>
            {
                // Optional one-to-many: an address has many Devices, and a device has at most one
                // Address. With no IsRequired and no OnDelete, deleting an address is not
                // configured here to delete its devices.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                    .WithMany ("Devices")
                    .HasForeignKey ("AddressId");
            });

            // Meter has two required parents, each with cascade delete, so removing either an
            // address or a device also removes the meters that point to it.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.Meter", b =>
            {
                // Required, with cascade. Deleting an address deletes its meters, while its
                // devices only lose the link under the optional relationship above. In that case
                // the meters go and the devices remain.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                    .WithMany ("Meters")
                    .HasForeignKey ("AddressId")
                    .OnDelete (DeleteBehavior.Cascade)
                    .IsRequired ();

                // Required, with cascade. Deleting a device deletes its meters, and through the
                // three relationships below also every MeterEvent, MeterPeriod and MeterValue row
                // of those meters.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                    .WithMany ("Meters")
                    .HasForeignKey ("DeviceId")
                    .OnDelete (DeleteBehavior.Cascade)
                    .IsRequired ();
            });

            // Events belong to exactly one meter. Deleting that meter deletes its events with it.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
            {
                // WithMany() has no argument, so Meter has no collection of events. Events are
                // loaded by querying MeterEvent on MeterId, not through the meter.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                    .WithMany ()
                    .HasForeignKey ("MeterId")
                    .OnDelete (DeleteBehavior.Cascade)
                    .IsRequired ();
            });

            // Periods belong to one meter and are deleted along with it.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
            {
                // The only child relationship whose inverse collection, MeterPeriods, exists on
                // Meter, so a meter's periods can be loaded or added through the meter itself.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                    .WithMany ("MeterPeriods")
                    .HasForeignKey ("MeterId")
                    .OnDelete (DeleteBehavior.Cascade)
                    .IsRequired ();
            });

            // Declared on the base MeterValue type, so the rule applies to TbkValue rows as well:
            // deleting a meter removes every value row with its MeterId, whatever the
            // Discriminator.
            modelBuilder.Entity ("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
            {
                // Required and cascading, with no collection on Meter. A value row cannot exist
                // without its meter, and values are reached by querying on MeterId.
                b.HasOne ("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                    .WithMany ()
                    .HasForeignKey ("MeterId")
                    .OnDelete (DeleteBehavior.Cascade)
                    .IsRequired ();
            });
        }
    }
}
