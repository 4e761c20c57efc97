using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    public partial class Add_v751_v760_to_MeterSettingsValue : Migration
    {
        /// <summary>
        /// This method only describes the full model as it stands once this step is applied, and it
        /// runs no SQL. EF Core compares the next step's model against this one to work out schema
        /// changes. An edit here that the database does not match will therefore make the next
        /// comparison add, drop or leave out the wrong columns.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version this model was built with. It does not change the
            // schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b =>
                {
                    // The key is stored as SQLite's INTEGER primary key. With ValueGeneratedOnAdd,
                    // a new row left at 0 receives its id from the database on insert.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // SQLite has no date type, so every DateTime here is stored as text in one
                    // fixed format. Range filters and ORDER BY compare these strings, which follow
                    // time order only because the format is fixed. DateTimeKind is not stored, so
                    // values read back as Unspecified whatever kind was written.
                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Flat")
                        .HasColumnType("TEXT");

                    // Floor, Index and Porch are non-nullable ints, so every address row holds a
                    // number there, 0 when none was set.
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

                    b.HasKey("Id");

                    // Table names are singular and match the class names. Raw SQL must use these
                    // names.
                    b.ToTable("Address");
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The device's address is optional. A device row can exist with AddressId
                    // null.
                    b.Property<long?>("AddressId")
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

                    // Null until a connection time has been written.
                    b.Property<DateTime?>("LastConnectionTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("ModuleType")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parity")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialNumber")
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

                    // Stored as 0 or 1. The column name is the property name exactly as written,
                    // so renaming the property renames the column.
                    b.Property<bool>("isDisabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexing AddressId keeps lookups of devices by address from scanning the
                    // table.
                    b.HasIndex("AddressId");

                    b.ToTable("Device");
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Active")
                        .HasColumnType("INTEGER");

                    // Unlike Device.AddressId, this key and DeviceId are non-nullable. Every meter
                    // needs both an existing address and an existing device.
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

                    b.Property<bool>("IntervalValueRequired")
                        .HasColumnType("INTEGER");

                    // All Last...Timestamp columns are nullable and stay null until a time is
                    // first written.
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

                    b.Property<string>("Properties")
                        .HasColumnType("TEXT");

                    b.Property<string>("Series")
                        .HasColumnType("TEXT");

                    b.Property<int>("StopBits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Timeout")
                        .HasColumnType("INTEGER");

                    // UtcOffset is nullable, so a meter can have no offset at all. Null is not the
                    // same as an offset of 0.
                    b.Property<int?>("UtcOffset")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Both foreign keys are indexed, so the cascades from Address and from Device
                    // find their meters without a full scan.
                    b.HasIndex("AddressId");

                    b.HasIndex("DeviceId");

                    b.ToTable("Meter");
                });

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

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Non-unique index: a meter can have any number of events.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterEvent");
                });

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

                    // The property name and the column name differ. LINQ queries use
                    // PeriodTypeString, while raw SQL uses PeriodType. Renaming the property keeps
                    // the column only while this HasColumnName stays.
                    b.Property<string>("PeriodTypeString")
                        .HasColumnType("TEXT")
                        .HasColumnName("PeriodType");

                    b.HasKey("Id");

                    // Non-unique index: a meter can have any number of periods.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterPeriod");
                });

            // One table holds rows of MeterSettingsValue and of every subtype, told apart by
            // Discriminator. TbkSettingsValue declares no columns of its own, so its rows use
            // these same V columns. Here the V columns are strings, unlike the numeric V columns
            // of MeterValue.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Discriminator is required and holds each row's type key. Base rows get
                    // "MeterSettingsValue" and subtype rows get "TbkSettingsValue". If either
                    // value changes, rows already stored with the old value match no type until
                    // they are updated as well.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    // Properties are listed in ordinal string order, not numeric order. V10 and
                    // V100 therefore come before V11, and V751 to V760 sit between V750 and V76. A
                    // column's position in this list carries no meaning, so find it by name.
                    b.Property<string>("V1")
                        .HasColumnType("TEXT");

                    b.Property<string>("V10")
                        .HasColumnType("TEXT");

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

                    // V751 to V760 are the ten columns this step adds. Like every V column they
                    // are nullable TEXT with no default, so settings rows that existed before them
                    // read back null in all ten.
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

                    // V760 is the highest settings column. Together with Id, CreatedTimestamp,
                    // Discriminator and MeterId, the table holds 760 + 4 = 764 columns. That is
                    // under SQLite's default build limit of 2000 columns per table, which leaves
                    // room for 1236 more.
                    b.Property<string>("V760")
                        .HasColumnType("TEXT");

                    b.Property<string>("V77")
                        .HasColumnType("TEXT");

                    b.Property<string>("V78")
                        .HasColumnType("TEXT");

                    b.Property<string>("V79")
                        .HasColumnType("TEXT");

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

                    b.Property<string>("V99")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This index is not unique, so one meter may own any number of settings rows.
                    // The index keeps lookups by meter and the cascade deletes from scanning the
                    // whole table.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterSettingsValue");

                    // Only rows saved as the base type carry this value. The subtype's value is
                    // set in the TbkSettingsValue block below.
                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterSettingsValue");
                });

            // MeterValue uses the same one-table layout for readings. It has V1 to V310 as
            // nullable REAL plus ReadTimestamp and ValueType, for 310 + 6 = 316 columns. Its V
            // numbering is separate from the settings table: MeterValue.V5 and
            // MeterSettingsValue.V5 are unrelated columns.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedTimestamp")
                        .HasColumnType("TEXT");

                    // Required, as in the settings table. Rows get "MeterValue" or "TbkValue", set
                    // by the two HasValue calls.
                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("MeterId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReadTimestamp")
                        .HasColumnType("TEXT");

                    // REAL is an 8-byte float, the same size as double, so stored readings come
                    // back unchanged. Null means no value was stored, which is distinct from 0.0.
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

                    b.Property<int>("ValueType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This index is not unique either, so a meter holds many value rows, one per
                    // read.
                    b.HasIndex("MeterId");

                    b.ToTable("MeterValue");

                    b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
                });

            // This maps the history table EF Core itself keeps, with one row per applied migration
            // keyed by its id. Adding or deleting rows through this entity changes which steps EF
            // Core treats as applied. A deleted row makes the next migrate run try to apply that
            // step again.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MigrationHistory", b =>
                {
                    b.Property<string>("MigrationId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ProductVersion")
                        .HasColumnType("TEXT");

                    b.HasKey("MigrationId");

                    // The name must stay exactly the table name EF Core's migrator reads. Under
                    // any other name this entity would map a separate table that the migrator
                    // ignores.
                    b.ToTable("__EFMigrationsHistory");
                });

            // TbkSettingsValue adds no properties. Its rows live in the MeterSettingsValue table
            // and differ from base rows only by their discriminator value.
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkSettingsValue", b =>
                {
                    // The subtype is stored in the MeterSettingsValue table, not a table of its
                    // own.
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue");

                    b.HasDiscriminator().HasValue("TbkSettingsValue");
                });

            // TbkValue adds no properties. Its rows share the MeterValue table and V columns and
            // differ only by the discriminator value "TbkValue".
            modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b =>
                {
                    // The subtype is stored in the MeterValue table, not a table of its own.
                    b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

                    b.HasDiscriminator().HasValue("TbkValue");
                });

            // This link is optional, with no delete behavior set, so the database does not cascade
            // it. When an Address is deleted, its meters go through the cascade above, but its
            // devices do not. EF Core clears AddressId only on devices it has loaded.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Devices")
                        .HasForeignKey("AddressId");
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b =>
                {
                    // A meter must have an address, and deleting an Address deletes its meters.
                    // Each meter's deletion then cascades on to its events, periods, settings rows
                    // and value rows. For example, an address with 2 meters holding 100 value rows
                    // each loses 2 + 200 rows, plus those meters' events, periods and settings.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
                        .WithMany("Meters")
                        .HasForeignKey("AddressId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Device also deletes every meter on it, with all of their
                    // dependent rows. Deleting a meter never removes its device.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
                        .WithMany("Meters")
                        .HasForeignKey("DeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Meter has no events collection either, so events are reached through MeterId.
            // Removing the meter removes them.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b =>
                {
                    // Here the inverse collection is Meter.MeterPeriods, so periods load through
                    // the meter as well as by MeterId.
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany("MeterPeriods")
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // WithMany() names no collection, so Meter has no navigation to its settings rows.
            // Load them by MeterId instead. They are deleted along with their meter.
            modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterSettingsValue", b =>
                {
                    b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
                        .WithMany()
                        .HasForeignKey("MeterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Value rows of both MeterValue and TbkValue hang off a meter and are deleted with it.
            // Meter exposes no collection of them.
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
