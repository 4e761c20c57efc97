/*
 * Adds the nullable floating-point columns V211 through V280 to the MeterValue table, which is 280
 * − 211 + 1 = 70 new columns. Up adds them and Down drops the same 70 names. BuildTargetModel
 * rebuilds the whole entity model as it stands once Up has run, so it must name every one of these
 * columns with the same type the Up calls create. The three parts must stay in step: a column
 * missing from any one of them leaves the schema and the recorded model disagreeing.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB.Migrations
{
    /// <summary>
    /// Binds the migration to TbkDispatcherContext, so the migration tooling only picks it up for
    /// that context. The Migration attribute's id is what is written to the history table once Up
    /// succeeds. Its leading numeric part sorts it among the other migrations, and that sort order
    /// is the order they are applied in.
    /// </summary>
    [DbContext(typeof(TbkDispatcherContext))]
    [Migration("20220614055425_Add_from_V211_to_V280_to_MeterValue")]
    public class Add_from_V211_to_V280_to_MeterValue : Migration
    {
        /// <summary>
        /// Widens MeterValue from V1..V210 to V1..V280. Each column is nullable, so rows that
        /// already exist take NULL in all 70 new columns and no default value is needed. Reading
        /// code must treat NULL as "not recorded" for old rows. Adding columns leaves existing data
        /// untouched.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) {
			// AddColumn takes the column name first and the table second, so "V211" is the new
			// column and "MeterValue" is the table. Swapping the two arguments would try to add a
			// column named MeterValue to a table named V211. The generic argument double together
			// with nullable: true matches the double? property V211 declares in the target model
			// below.
			migrationBuilder.AddColumn<double>("V211", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V212", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V213", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V214", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V215", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V216", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V217", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V218", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V219", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V220", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V221", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V222", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V223", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V224", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V225", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V226", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V227", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V228", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V229", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V230", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V231", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V232", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V233", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V234", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V235", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V236", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V237", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V238", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V239", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V240", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V241", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V242", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V243", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V244", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V245", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V246", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V247", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V248", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V249", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V250", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V251", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V252", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V253", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V254", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V255", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V256", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V257", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V258", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V259", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V260", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V261", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V262", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V263", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V264", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V265", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V266", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V267", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V268", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V269", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V270", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V271", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V272", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V273", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V274", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V275", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V276", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V277", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V278", "MeterValue", nullable: true);
			migrationBuilder.AddColumn<double>("V279", "MeterValue", nullable: true);
			// V280 closes the range. The Down list below and the target model's V properties must
			// end at this same name, or reverting would leave a column behind or drop one that was
			// never added.
			migrationBuilder.AddColumn<double>("V280", "MeterValue", nullable: true);

		}

        /// <summary>
        /// Reverses Up by removing the same 70 columns by name. Whatever values were stored in
        /// V211..V280 are discarded along with the columns. Columns V1..V210 and the other
        /// MeterValue columns are not touched, so rows keep their older readings after the revert.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder) {
			// DropColumn uses the same order as AddColumn: column name first, then table. Each
			// name here pairs one-to-one with an AddColumn call in Up, from V211 up to V280.
			migrationBuilder.DropColumn("V211", "MeterValue");
			migrationBuilder.DropColumn("V212", "MeterValue");
			migrationBuilder.DropColumn("V213", "MeterValue");
			migrationBuilder.DropColumn("V214", "MeterValue");
			migrationBuilder.DropColumn("V215", "MeterValue");
			migrationBuilder.DropColumn("V216", "MeterValue");
			migrationBuilder.DropColumn("V217", "MeterValue");
			migrationBuilder.DropColumn("V218", "MeterValue");
			migrationBuilder.DropColumn("V219", "MeterValue");
			migrationBuilder.DropColumn("V220", "MeterValue");
			migrationBuilder.DropColumn("V221", "MeterValue");
			migrationBuilder.DropColumn("V222", "MeterValue");
			migrationBuilder.DropColumn("V223", "MeterValue");
			migrationBuilder.DropColumn("V224", "MeterValue");
			migrationBuilder.DropColumn("V225", "MeterValue");
			migrationBuilder.DropColumn("V226", "MeterValue");
			migrationBuilder.DropColumn("V227", "MeterValue");
			migrationBuilder.DropColumn("V228", "MeterValue");
			migrationBuilder.DropColumn("V229", "MeterValue");
			migrationBuilder.DropColumn("V230", "MeterValue");
			migrationBuilder.DropColumn("V231", "MeterValue");
			migrationBuilder.DropColumn("V232", "MeterValue");
			migrationBuilder.DropColumn("V233", "MeterValue");
			migrationBuilder.DropColumn("V234", "MeterValue");
			migrationBuilder.DropColumn("V235", "MeterValue");
			migrationBuilder.DropColumn("V236", "MeterValue");
			migrationBuilder.DropColumn("V237", "MeterValue");
			migrationBuilder.DropColumn("V238", "MeterValue");
			migrationBuilder.DropColumn("V239", "MeterValue");
			migrationBuilder.DropColumn("V240", "MeterValue");
			migrationBuilder.DropColumn("V241", "MeterValue");
			migrationBuilder.DropColumn("V242", "MeterValue");
			migrationBuilder.DropColumn("V243", "MeterValue");
			migrationBuilder.DropColumn("V244", "MeterValue");
			migrationBuilder.DropColumn("V245", "MeterValue");
			migrationBuilder.DropColumn("V246", "MeterValue");
			migrationBuilder.DropColumn("V247", "MeterValue");
			migrationBuilder.DropColumn("V248", "MeterValue");
			migrationBuilder.DropColumn("V249", "MeterValue");
			migrationBuilder.DropColumn("V250", "MeterValue");
			migrationBuilder.DropColumn("V251", "MeterValue");
			migrationBuilder.DropColumn("V252", "MeterValue");
			migrationBuilder.DropColumn("V253", "MeterValue");
			migrationBuilder.DropColumn("V254", "MeterValue");
			migrationBuilder.DropColumn("V255", "MeterValue");
			migrationBuilder.DropColumn("V256", "MeterValue");
			migrationBuilder.DropColumn("V257", "MeterValue");
			migrationBuilder.DropColumn("V258", "MeterValue");
			migrationBuilder.DropColumn("V259", "MeterValue");
			migrationBuilder.DropColumn("V260", "MeterValue");
			migrationBuilder.DropColumn("V261", "MeterValue");
			migrationBuilder.DropColumn("V262", "MeterValue");
			migrationBuilder.DropColumn("V263", "MeterValue");
			migrationBuilder.DropColumn("V264", "MeterValue");
			migrationBuilder.DropColumn("V265", "MeterValue");
			migrationBuilder.DropColumn("V266", "MeterValue");
			migrationBuilder.DropColumn("V267", "MeterValue");
			migrationBuilder.DropColumn("V268", "MeterValue");
			migrationBuilder.DropColumn("V269", "MeterValue");
			migrationBuilder.DropColumn("V270", "MeterValue");
			migrationBuilder.DropColumn("V271", "MeterValue");
			migrationBuilder.DropColumn("V272", "MeterValue");
			migrationBuilder.DropColumn("V273", "MeterValue");
			migrationBuilder.DropColumn("V274", "MeterValue");
			migrationBuilder.DropColumn("V275", "MeterValue");
			migrationBuilder.DropColumn("V276", "MeterValue");
			migrationBuilder.DropColumn("V277", "MeterValue");
			migrationBuilder.DropColumn("V278", "MeterValue");
			migrationBuilder.DropColumn("V279", "MeterValue");
			// Last drop, matching the last AddColumn in Up; the Down list is the same 70 names in
			// the same order.
			migrationBuilder.DropColumn("V280", "MeterValue");

		}

		/// <summary>
		/// Describes the complete model this migration leads to, with every entity, column type,
		/// key, index, discriminator and relationship. The migrations framework exposes it as the
		/// migration's target model and compares it with other model snapshots. Entities are
		/// declared first, and relationships are attached afterwards in separate Entity calls for
		/// the same types. Every store type used is one of INTEGER, TEXT or REAL.
		/// </summary>
		protected override void BuildTargetModel(ModelBuilder modelBuilder) {
			// Records the tooling version string the model was built with. It is metadata on the
			// model and changes no table or column.
			modelBuilder
				.HasAnnotation("ProductVersion", "3.1.4");

			// Address is a standalone table. Its integer columns (Floor, Index, Porch) are
			// non-nullable ints, while each text column is a nullable string. Devices and Meters
			// point to it through the relationships configured at the end of this method.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Address", b => {
				// The key is generated by the database when a row is inserted, so new Address rows
				// are saved without an Id.
				b.Property<long>("Id")
					.ValueGeneratedOnAdd()
					.HasColumnType("INTEGER");

				b.Property<string>("City")
					.HasColumnType("TEXT");

				// DateTime values are mapped to TEXT columns here and in every other entity of
				// this model, so timestamps are stored as text.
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

				b.Property<int>("Index")
					.HasColumnType("INTEGER");

				b.Property<string>("Number")
					.HasColumnType("TEXT");

				b.Property<int>("Porch")
					.HasColumnType("INTEGER");

				b.Property<string>("Street")
					.HasColumnType("TEXT");

				// Id is the only key column; there is no composite key.
				b.HasKey("Id");

				b.ToTable("Address");
			});

			// Device holds connection settings for both serial and TCP links. It may be linked to
			// an Address through the nullable AddressId.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b => {
				b.Property<long>("Id")
					.ValueGeneratedOnAdd()
					.HasColumnType("INTEGER");

				// long? makes AddressId nullable, so a Device can exist without an Address. That
				// is why the Device-to-Address relationship below is optional and has no
				// IsRequired call.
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

				b.Property<DateTime?>("LastConnectionTimestamp")
					.HasColumnType("TEXT");

				// Parity is stored as text while BaudRate, DataBits and StopBits are integers.
				// Whatever reads these settings must parse Parity from a string.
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

				// A bool mapped to INTEGER, as every bool in this model is, so the column holds
				// numbers rather than a boolean type.
				b.Property<bool>("isDisabled")
					.HasColumnType("INTEGER");

				b.HasKey("Id");

				// This index backs the AddressId foreign key, so looking up the Devices of one
				// Address does not need a full table scan.
				b.HasIndex("AddressId");

				b.ToTable("Device");
			});

			// Meter carries per-meter polling settings, flags for which kinds of reading are
			// required, and the time of the last reading of each kind. Its rows are the parent of
			// MeterEvent, MeterPeriod and MeterValue rows.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b => {
				b.Property<long>("Id")
					.ValueGeneratedOnAdd()
					.HasColumnType("INTEGER");

				b.Property<bool>("Active")
					.HasColumnType("INTEGER");

				// Unlike Device.AddressId, this is a non-nullable long, so every Meter must have
				// an Address. The relationship below matches this with IsRequired and cascade
				// delete.
				b.Property<long>("AddressId")
					.HasColumnType("INTEGER");

				b.Property<int>("BaudRate")
					.HasColumnType("INTEGER");

				b.Property<DateTime>("CreatedTimestamp")
					.HasColumnType("TEXT");

				// Each *Required flag pairs with a Last*Timestamp column below.
				// CurrentValueRequired pairs with LastCurrentValueTimestamp, DayValueRequired with
				// LastDayValueTimestamp, and so on for Events, Hour and Month. The timestamps are
				// nullable, so a Meter can exist before any reading of that kind.
				b.Property<bool>("CurrentValueRequired")
					.HasColumnType("INTEGER");

				b.Property<int>("DataBits")
					.HasColumnType("INTEGER");

				b.Property<bool>("DayValueRequired")
					.HasColumnType("INTEGER");

				// Non-nullable, so each Meter belongs to exactly one Device; deleting that Device
				// deletes the Meter through the cascade configured below.
				b.Property<long>("DeviceId")
					.HasColumnType("INTEGER");

				b.Property<bool>("EventsRequired")
					.HasColumnType("INTEGER");

				b.Property<bool>("HourValueRequired")
					.HasColumnType("INTEGER");

				// A null value here means no reading of this kind has been stored for the meter.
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

				// Properties is a free-form TEXT column, so its contents have no schema in this
				// model.
				b.Property<string>("Properties")
					.HasColumnType("TEXT");

				b.Property<int>("StopBits")
					.HasColumnType("INTEGER");

				b.Property<int>("Timeout")
					.HasColumnType("INTEGER");

				// UtcOffset is the one nullable int column on Meter; null leaves it unset, which
				// is different from an offset of 0.
				b.Property<int?>("UtcOffset")
					.HasColumnType("INTEGER");

				b.HasKey("Id");

				// Two separate single-column indexes support the two foreign keys, AddressId and
				// DeviceId.
				b.HasIndex("AddressId");

				b.HasIndex("DeviceId");

				b.ToTable("Meter");
			});

			// MeterEvent stores events read from a meter. It keeps both CreatedTimestamp and
			// ReadTimestamp, plus an IsWinter flag stored as INTEGER.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b => {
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

				// Required link to the owning Meter; the relationship below gives Meter no
				// collection of events.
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

			// MeterPeriod records periods for a meter, each with a start time and a type. It is
			// linked to Meter through the MeterPeriods collection configured below.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b => {
				b.Property<long>("Id")
					.ValueGeneratedOnAdd()
					.HasColumnType("INTEGER");

				b.Property<DateTime>("CreatedTimestamp")
					.HasColumnType("TEXT");

				b.Property<long>("MeterId")
					.HasColumnType("INTEGER");

				b.Property<DateTime>("PeriodStart")
					.HasColumnType("TEXT");

				// The property is named PeriodTypeString but the column is named PeriodType. Raw
				// SQL and other tools must use PeriodType, while code must use the property name.
				b.Property<string>("PeriodTypeString")
					.HasColumnType("TEXT")
					.HasColumnName("PeriodType");

				b.HasKey("Id");

				b.HasIndex("MeterId");

				b.ToTable("MeterPeriod");
			});

			// MeterValue holds every stored reading in one table for both the base type and
			// TbkValue. The Discriminator column records which type each row is. Each reading
			// keeps up to 280 numbered double slots, V1..V280. The properties are listed in
			// ordinal string order, so V2 follows V199 and V211..V280 fall between V21..V29.
			// Searching for a column by number should not rely on numeric order.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b => {
				b.Property<long>("Id")
					.ValueGeneratedOnAdd()
					.HasColumnType("INTEGER");

				b.Property<DateTime>("CreatedTimestamp")
					.HasColumnType("TEXT");

				// The discriminator is required. A row with a NULL Discriminator could not be
				// mapped to MeterValue or TbkValue.
				b.Property<string>("Discriminator")
					.IsRequired()
					.HasColumnType("TEXT");

				// Every reading belongs to a Meter. The index and the cascade relationship below
				// make that link fast to query and remove readings along with their meter.
				b.Property<long>("MeterId")
					.HasColumnType("INTEGER");

				// ReadTimestamp is separate from CreatedTimestamp, so the time of the reading and
				// the time the row was written can differ.
				b.Property<DateTime>("ReadTimestamp")
					.HasColumnType("TEXT");

				// Each V slot is a double? mapped to REAL, so a slot can be NULL when a reading
				// has no value for it. Rows created before a slot's column was added are also NULL
				// there.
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

				// First of the 70 properties this migration adds; it matches the
				// AddColumn<double>("V211", ...) call in Up.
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

				// Last property added by this migration. It sits between V28 and V29 because of
				// the ordinal name order.
				b.Property<double?>("V280")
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

				// ValueType is a non-nullable int kept beside the V slots, so every row must carry
				// one. The meaning of each number is not defined in this model.
				b.Property<int>("ValueType")
					.HasColumnType("INTEGER");

				// Id alone is the key, so several readings for one Meter and one ReadTimestamp are
				// not blocked by any key or unique index in this model.
				b.HasKey("Id");

				b.HasIndex("MeterId");

				b.ToTable("MeterValue");

				// Rows saved as the base MeterValue type get the discriminator text "MeterValue";
				// TbkValue rows get "TbkValue" from the derived entity below.
				b.HasDiscriminator<string>("Discriminator").HasValue("MeterValue");
			});

			// Maps an entity onto "__EFMigrationsHistory", the table the migrations framework
			// writes applied migration ids into by default. This makes that table's rows readable
			// through the context. MigrationId is the key, so each migration id appears at most
			// once.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MigrationHistory", b => {
				b.Property<string>("MigrationId")
					.HasColumnType("TEXT");

				b.Property<string>("ProductVersion")
					.HasColumnType("TEXT");

				b.HasKey("MigrationId");

				b.ToTable("__EFMigrationsHistory");
			});

			// TbkValue inherits every MeterValue column and adds none of its own, so it shares the
			// MeterValue table. The only thing that tells its rows apart is the "TbkValue"
			// discriminator. Any V slot added to MeterValue, as this migration does, is therefore
			// also available to TbkValue.
			modelBuilder.Entity("Welnolin.Programs.Tbk.TbkDispatcher.Entities.TbkValue", b => {
				b.HasBaseType("Welnolin.Base.Dispatcher.Entities.MeterValue");

				b.HasDiscriminator().HasValue("TbkValue");
			});

			// Optional relationship: Device.AddressId is nullable and no delete behavior is set
			// here. Deleting an Address is therefore not configured to delete its Devices, unlike
			// Meters.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Device", b => {
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
					.WithMany("Devices")
					.HasForeignKey("AddressId");
			});

			// Both of Meter's links are required and cascade. Deleting an Address deletes its
			// Meters, and deleting a Device does the same. Either way, the cascade continues into
			// those Meters' events, periods and values through the relationships below.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.Meter", b => {
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Address", "Address")
					.WithMany("Meters")
					.HasForeignKey("AddressId")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();

				// The Device link uses the same setup as the Address link, with the Meters
				// collection on Device as its inverse.
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Device", "Device")
					.WithMany("Meters")
					.HasForeignKey("DeviceId")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});

			// WithMany() is called without a collection name, so Meter has no navigation back to
			// its events. They are reached only by querying MeterEvent by MeterId. Cascade delete
			// removes them with the Meter.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterEvent", b => {
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
					.WithMany()
					.HasForeignKey("MeterId")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});

			// This is the only child of Meter that has a named inverse collection, MeterPeriods,
			// so periods can be loaded from a Meter object.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterPeriod", b => {
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
					.WithMany("MeterPeriods")
					.HasForeignKey("MeterId")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});

			// Configured on the base MeterValue type, so it applies to TbkValue rows as well.
			// Deleting a Meter cascades to all of its readings of both types, including the values
			// in V211..V280. As with events, Meter has no collection of its values.
			modelBuilder.Entity("Welnolin.Base.Dispatcher.Entities.MeterValue", b => {
				b.HasOne("Welnolin.Base.Dispatcher.Entities.Meter", "Meter")
					.WithMany()
					.HasForeignKey("MeterId")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});
		}
	}
}
