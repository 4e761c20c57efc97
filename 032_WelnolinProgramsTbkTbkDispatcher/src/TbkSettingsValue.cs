/*
 * Gives a meter settings record named access to its numbered text slots. The class declares no
 * storage of its own: its properties read and write the base-class members V1 through V775, one
 * slot per property, and an attribute beside each property repeats that slot's name. Code
 * elsewhere can set or read a setting by a descriptive name while the value itself lives in the
 * inherited slot. The properties are marked NotMapped, so Entity Framework leaves them out of its
 * model and the wrapped base member stays the one place the value is held. Values stay strings
 * with no parsing, range check or null handling, so whatever is assigned is returned unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.Programs.Tbk.TbkDispatcher.Entities
{
    /// <summary>
    /// Marked serializable while declaring no fields, so the state that travels with an instance is
    /// whatever MeterSettingsValue holds in its slots. Keep the properties as explicit
    /// pass-throughs. Rewriting one as an auto-property would give it a hidden backing field and
    /// detach it from its V slot. That field would then serialize on its own, and setting the
    /// property would leave the base slot unchanged.
    /// </summary>
    [Serializable]
    public class TbkSettingsValue : MeterSettingsValue
    {
        /// <summary>
        /// Net_number_RS_485 shows the shape repeated below: the attribute string, the getter and
        /// the setter must all name the same slot, here V1. If they drift apart, for example the
        /// attribute says "V1" but the accessor uses base.V2, then reading by name and any code
        /// that reads the attribute will disagree about which stored value this setting is. No
        /// compile error will flag it.
        /// </summary>
        [MeterSettingsValueNumber("V1")]
        [NotMapped]
        public string Net_number_RS_485 { get => base.V1; set => base.V1 = value;}
        /// <summary>
        /// Slots follow declaration order from V1 upward, so Frequency_const_RS_485, the second
        /// property, uses V2. The number comes from the attribute string and the base member, not
        /// from the position. Inserting a new property in the middle renumbers nothing, and the new
        /// setting needs a base slot that no property here already wraps.
        /// </summary>
        [MeterSettingsValueNumber("V2")]
        [NotMapped]
        public string Frequency_const_RS_485 { get => base.V2; set => base.V2 = value;}
        /// <summary>
        /// Check_out_hour writes V3, while Checkout_hour further down writes V505. Check_out_day
        /// and Checkout_day likewise use V4 and V506. These are four separate slots: assigning
        /// Check_out_hour = "5" leaves Checkout_hour as it was, so use the member whose slot the
        /// rest of the program reads.
        /// </summary>
        [MeterSettingsValueNumber("V3")]
        [NotMapped]
        public string Check_out_hour { get => base.V3; set => base.V3 = value;}
        [MeterSettingsValueNumber("V4")]
        [NotMapped]
        public string Check_out_day { get => base.V4; set => base.V4 = value;}
        /// <summary>
        /// Interval is held as text like the other slots, so no unit, range or numeric format is
        /// enforced here. "0", "" and null are all stored and returned as given, and conversion or
        /// validation is left to the code that consumes the string.
        /// </summary>
        [MeterSettingsValueNumber("V5")]
        [NotMapped]
        public string Interval { get => base.V5; set => base.V5 = value;}
        [MeterSettingsValueNumber("V6")]
        [NotMapped]
        public string Perm_den_sum_time { get => base.V6; set => base.V6 = value;}
        [MeterSettingsValueNumber("V7")]
        [NotMapped]
        public string Units_of_heat_measurement { get => base.V7; set => base.V7 = value;}
        [MeterSettingsValueNumber("V8")]
        [NotMapped]
        public string Atmospheric_pressure { get => base.V8; set => base.V8 = value;}
        [MeterSettingsValueNumber("V9")]
        [NotMapped]
        public string Contrast { get => base.V9; set => base.V9 = value;}
        /// <summary>
        /// Date is a string rather than a DateTime, so no culture or format is applied when it is
        /// set or read. Two callers that write it in different formats both succeed, and the stored
        /// text is simply the last one assigned.
        /// </summary>
        [MeterSettingsValueNumber("V10")]
        [NotMapped]
        public string Date { get => base.V10; set => base.V10 = value;}
        /// <summary>
        /// Time is its own slot, V11, with no link to Date in this class. Setting one does not
        /// touch the other, so a caller that needs the two consistent must assign them together.
        /// </summary>
        [MeterSettingsValueNumber("V11")]
        [NotMapped]
        public string Time { get => base.V11; set => base.V11 = value;}
        /// <summary>
        /// Access sits in V12 and is passed through untouched. This class does not restrict who may
        /// read or change it, and it is exposed through the same public getter and setter as the
        /// other settings.
        /// </summary>
        [MeterSettingsValueNumber("V12")]
        [NotMapped]
        public string Access { get => base.V12; set => base.V12 = value;}
        /// <summary>
        /// The three Zaderzhki properties occupy V13 to V15, but Zaderzhki_Pressure_diff is far
        /// away at V159. Slot numbers follow declaration order, not name prefixes, so a prefix
        /// cannot be used to compute a slot number.
        /// </summary>
        [MeterSettingsValueNumber("V13")]
        [NotMapped]
        public string Zaderzhki_Starting_time { get => base.V13; set => base.V13 = value;}
        [MeterSettingsValueNumber("V14")]
        [NotMapped]
        public string Zaderzhki_pressure_set { get => base.V14; set => base.V14 = value;}
        [MeterSettingsValueNumber("V15")]
        [NotMapped]
        public string Zaderzhki_number_of_launchings { get => base.V15; set => base.V15 = value;}
        /// <summary>
        /// Circ_syst_otop takes twenty consecutive slots, V16 through V35, from dry_running to
        /// time_break. The later otop1 and otop2 blocks reuse most of these suffixes but not all of
        /// them, so their slots cannot be found by adding one fixed offset to this block; worked
        /// offsets are given at those blocks.
        /// </summary>
        [MeterSettingsValueNumber("V16")]
        [NotMapped]
        public string Circ_syst_otop_dry_running { get => base.V16; set => base.V16 = value;}
        [MeterSettingsValueNumber("V17")]
        [NotMapped]
        public string Circ_syst_otop_turning_on_aut1 { get => base.V17; set => base.V17 = value;}
        [MeterSettingsValueNumber("V18")]
        [NotMapped]
        public string Circ_syst_otop_turning_on_aut2 { get => base.V18; set => base.V18 = value;}
        [MeterSettingsValueNumber("V19")]
        [NotMapped]
        public string Circ_syst_otop_contr_phase { get => base.V19; set => base.V19 = value;}
        [MeterSettingsValueNumber("V20")]
        [NotMapped]
        public string Circ_syst_otop_turning_on_starter1 { get => base.V20; set => base.V20 = value;}
        [MeterSettingsValueNumber("V21")]
        [NotMapped]
        public string Circ_syst_otop_turning_on_starter2 { get => base.V21; set => base.V21 = value;}
        [MeterSettingsValueNumber("V22")]
        [NotMapped]
        public string Circ_syst_otop_thermal_relay1 { get => base.V22; set => base.V22 = value;}
        [MeterSettingsValueNumber("V23")]
        [NotMapped]
        public string Circ_syst_otop_thermal_relay2 { get => base.V23; set => base.V23 = value;}
        [MeterSettingsValueNumber("V24")]
        [NotMapped]
        public string Circ_syst_otop_perepad_P1 { get => base.V24; set => base.V24 = value;}
        [MeterSettingsValueNumber("V25")]
        [NotMapped]
        public string Circ_syst_otop_perepad_P2 { get => base.V25; set => base.V25 = value;}
        [MeterSettingsValueNumber("V26")]
        [NotMapped]
        public string Circ_syst_otop_automode { get => base.V26; set => base.V26 = value;}
        [MeterSettingsValueNumber("V27")]
        [NotMapped]
        public string Circ_syst_otop_perm_ns1 { get => base.V27; set => base.V27 = value;}
        [MeterSettingsValueNumber("V28")]
        [NotMapped]
        public string Circ_syst_otop_perm_ns2 { get => base.V28; set => base.V28 = value;}
        [MeterSettingsValueNumber("V29")]
        [NotMapped]
        public string Circ_syst_otop_sbros_ns { get => base.V29; set => base.V29 = value;}
        [MeterSettingsValueNumber("V30")]
        [NotMapped]
        public string Circ_syst_otop_emerg_ns1 { get => base.V30; set => base.V30 = value;}
        [MeterSettingsValueNumber("V31")]
        [NotMapped]
        public string Circ_syst_otop_emerg_ns2 { get => base.V31; set => base.V31 = value;}
        /// <summary>
        /// Circ_syst_otop_no_emerg at V32 belongs to this block. The no_emerg settings for Podp1,
        /// Podp and Gvs are instead collected together at V116 to V118, and otop2 keeps its own at
        /// the end of its block, V138.
        /// </summary>
        [MeterSettingsValueNumber("V32")]
        [NotMapped]
        public string Circ_syst_otop_no_emerg { get => base.V32; set => base.V32 = value;}
        [MeterSettingsValueNumber("V33")]
        [NotMapped]
        public string Circ_syst_otop_period_change_ns { get => base.V33; set => base.V33 = value;}
        /// <summary>
        /// time_change (V34) and time_break (V35) close this block. otop1 has a time_change at V92
        /// but no time_break, and otop2 has neither, so code that walks these blocks by suffix has
        /// to allow for members that exist in one block and not another.
        /// </summary>
        [MeterSettingsValueNumber("V34")]
        [NotMapped]
        public string Circ_syst_otop_time_change { get => base.V34; set => base.V34 = value;}
        [MeterSettingsValueNumber("V35")]
        [NotMapped]
        public string Circ_syst_otop_time_break { get => base.V35; set => base.V35 = value;}
        /// <summary>
        /// Podp fills V36 to V54, nineteen slots. Compared with Circ_syst_otop, it has pressure
        /// where that block has contr_phase. It ends with solenoid_valve, utechki and Cascade
        /// instead of no_emerg and the period and time settings. Podp_no_emerg is stored apart, at
        /// V117.
        /// </summary>
        [MeterSettingsValueNumber("V36")]
        [NotMapped]
        public string Podp_dry_running { get => base.V36; set => base.V36 = value;}
        [MeterSettingsValueNumber("V37")]
        [NotMapped]
        public string Podp_pressure { get => base.V37; set => base.V37 = value;}
        [MeterSettingsValueNumber("V38")]
        [NotMapped]
        public string Podp_turning_on_aut1 { get => base.V38; set => base.V38 = value;}
        [MeterSettingsValueNumber("V39")]
        [NotMapped]
        public string Podp_turning_on_aut2 { get => base.V39; set => base.V39 = value;}
        [MeterSettingsValueNumber("V40")]
        [NotMapped]
        public string Podp_turning_on_starter1 { get => base.V40; set => base.V40 = value;}
        [MeterSettingsValueNumber("V41")]
        [NotMapped]
        public string Podp_turning_on_starter2 { get => base.V41; set => base.V41 = value;}
        [MeterSettingsValueNumber("V42")]
        [NotMapped]
        public string Podp_thermal_relay1 { get => base.V42; set => base.V42 = value;}
        [MeterSettingsValueNumber("V43")]
        [NotMapped]
        public string Podp_thermal_relay2 { get => base.V43; set => base.V43 = value;}
        [MeterSettingsValueNumber("V44")]
        [NotMapped]
        public string Podp_perepad_P1 { get => base.V44; set => base.V44 = value;}
        [MeterSettingsValueNumber("V45")]
        [NotMapped]
        public string Podp_perepad_P2 { get => base.V45; set => base.V45 = value;}
        [MeterSettingsValueNumber("V46")]
        [NotMapped]
        public string Podp_automode { get => base.V46; set => base.V46 = value;}
        [MeterSettingsValueNumber("V47")]
        [NotMapped]
        public string Podp_perm_ns1 { get => base.V47; set => base.V47 = value;}
        [MeterSettingsValueNumber("V48")]
        [NotMapped]
        public string Podp_perm_ns2 { get => base.V48; set => base.V48 = value;}
        [MeterSettingsValueNumber("V49")]
        [NotMapped]
        public string Podp_sbros_ns { get => base.V49; set => base.V49 = value;}
        [MeterSettingsValueNumber("V50")]
        [NotMapped]
        public string Podp_emerg_ns1 { get => base.V50; set => base.V50 = value;}
        [MeterSettingsValueNumber("V51")]
        [NotMapped]
        public string Podp_emerg_ns2 { get => base.V51; set => base.V51 = value;}
        /// <summary>
        /// The last three Podp slots, V52 to V54, are followed directly by the Circ_gvs block at
        /// V55. A new Podp setting therefore cannot go here without taking a number Circ_gvs
        /// already uses; it has to take an unused base slot.
        /// </summary>
        [MeterSettingsValueNumber("V52")]
        [NotMapped]
        public string Podp_turning_on_the_solenoid_valve { get => base.V52; set => base.V52 = value;}
        [MeterSettingsValueNumber("V53")]
        [NotMapped]
        public string Podp_utechki { get => base.V53; set => base.V53 = value;}
        [MeterSettingsValueNumber("V54")]
        [NotMapped]
        public string Podp_Cascade { get => base.V54; set => base.V54 = value;}
        /// <summary>
        /// Circ_gvs occupies V55 to V70, sixteen slots, with period_change_ns last. Its no_emerg
        /// value lives at V118 under the different prefix Gvs_no_emerg, so searching by the
        /// Circ_gvs prefix alone will not find it.
        /// </summary>
        [MeterSettingsValueNumber("V55")]
        [NotMapped]
        public string Circ_gvs_dry_running { get => base.V55; set => base.V55 = value;}
        [MeterSettingsValueNumber("V56")]
        [NotMapped]
        public string Circ_gvs_turning_on_aut1 { get => base.V56; set => base.V56 = value;}
        [MeterSettingsValueNumber("V57")]
        [NotMapped]
        public string Circ_gvs_turning_on_aut2 { get => base.V57; set => base.V57 = value;}
        [MeterSettingsValueNumber("V58")]
        [NotMapped]
        public string Circ_gvs_turning_on_starter1 { get => base.V58; set => base.V58 = value;}
        [MeterSettingsValueNumber("V59")]
        [NotMapped]
        public string Circ_gvs_turning_on_starter2 { get => base.V59; set => base.V59 = value;}
        [MeterSettingsValueNumber("V60")]
        [NotMapped]
        public string Circ_gvs_thermal_relay1 { get => base.V60; set => base.V60 = value;}
        [MeterSettingsValueNumber("V61")]
        [NotMapped]
        public string Circ_gvs_thermal_relay2 { get => base.V61; set => base.V61 = value;}
        [MeterSettingsValueNumber("V62")]
        [NotMapped]
        public string Circ_gvs_perepad_P1 { get => base.V62; set => base.V62 = value;}
        [MeterSettingsValueNumber("V63")]
        [NotMapped]
        public string Circ_gvs_perepad_P2 { get => base.V63; set => base.V63 = value;}
        [MeterSettingsValueNumber("V64")]
        [NotMapped]
        public string Circ_gvs_automode { get => base.V64; set => base.V64 = value;}
        [MeterSettingsValueNumber("V65")]
        [NotMapped]
        public string Circ_gvs_perm_ns1 { get => base.V65; set => base.V65 = value;}
        [MeterSettingsValueNumber("V66")]
        [NotMapped]
        public string Circ_gvs_perm_ns2 { get => base.V66; set => base.V66 = value;}
        [MeterSettingsValueNumber("V67")]
        [NotMapped]
        public string Circ_gvs_sbros_ns { get => base.V67; set => base.V67 = value;}
        [MeterSettingsValueNumber("V68")]
        [NotMapped]
        public string Circ_gvs_emerg_ns1 { get => base.V68; set => base.V68 = value;}
        [MeterSettingsValueNumber("V69")]
        [NotMapped]
        public string Circ_gvs_emerg_ns2 { get => base.V69; set => base.V69 = value;}
        [MeterSettingsValueNumber("V70")]
        [NotMapped]
        public string Circ_gvs_period_change_ns { get => base.V70; set => base.V70 = value;}
        /// <summary>
        /// The set_pump_outouts_num pairs come two slots at a time under different prefixes: Circ1
        /// at V71–V72 and Circ at V73–V74 here, then Podp1, Podp and Gvs at V93–V98, Circ2 at
        /// V121–V122 and Podp2 at V139–V140. The digit in a prefix such as Circ1 or Circ2 has no
        /// arithmetic link to its slot numbers.
        /// </summary>
        [MeterSettingsValueNumber("V71")]
        [NotMapped]
        public string Circ1_set_pump_outouts_num_ns1 { get => base.V71; set => base.V71 = value;}
        [MeterSettingsValueNumber("V72")]
        [NotMapped]
        public string Circ1_set_pump_outouts_num_ns2 { get => base.V72; set => base.V72 = value;}
        [MeterSettingsValueNumber("V73")]
        [NotMapped]
        public string Circ_set_pump_outouts_num_ns1 { get => base.V73; set => base.V73 = value;}
        [MeterSettingsValueNumber("V74")]
        [NotMapped]
        public string Circ_set_pump_outouts_num_ns2 { get => base.V74; set => base.V74 = value;}
        /// <summary>
        /// Circ_syst_otop1 covers V75 to V92, eighteen slots, and keeps contr_phase but has no
        /// no_emerg and no time_break. Its slots match the unsuffixed block at an offset of 59 from
        /// dry_running (16 → 75) through emerg_ns2 (31 → 90). After that the offset becomes 58:
        /// period_change_ns is 33 → 91 and time_change is 34 → 92.
        /// </summary>
        [MeterSettingsValueNumber("V75")]
        [NotMapped]
        public string Circ_syst_otop1_dry_running { get => base.V75; set => base.V75 = value;}
        [MeterSettingsValueNumber("V76")]
        [NotMapped]
        public string Circ_syst_otop1_turning_on_aut1 { get => base.V76; set => base.V76 = value;}
        [MeterSettingsValueNumber("V77")]
        [NotMapped]
        public string Circ_syst_otop1_turning_on_aut2 { get => base.V77; set => base.V77 = value;}
        [MeterSettingsValueNumber("V78")]
        [NotMapped]
        public string Circ_syst_otop1_contr_phase { get => base.V78; set => base.V78 = value;}
        [MeterSettingsValueNumber("V79")]
        [NotMapped]
        public string Circ_syst_otop1_turning_on_starter1 { get => base.V79; set => base.V79 = value;}
        [MeterSettingsValueNumber("V80")]
        [NotMapped]
        public string Circ_syst_otop1_turning_on_starter2 { get => base.V80; set => base.V80 = value;}
        [MeterSettingsValueNumber("V81")]
        [NotMapped]
        public string Circ_syst_otop1_thermal_relay1 { get => base.V81; set => base.V81 = value;}
        [MeterSettingsValueNumber("V82")]
        [NotMapped]
        public string Circ_syst_otop1_thermal_relay2 { get => base.V82; set => base.V82 = value;}
        [MeterSettingsValueNumber("V83")]
        [NotMapped]
        public string Circ_syst_otop1_perepad_P1 { get => base.V83; set => base.V83 = value;}
        [MeterSettingsValueNumber("V84")]
        [NotMapped]
        public string Circ_syst_otop1_perepad_P2 { get => base.V84; set => base.V84 = value;}
        [MeterSettingsValueNumber("V85")]
        [NotMapped]
        public string Circ_syst_otop1_automode { get => base.V85; set => base.V85 = value;}
        [MeterSettingsValueNumber("V86")]
        [NotMapped]
        public string Circ_syst_otop1_perm_ns1 { get => base.V86; set => base.V86 = value;}
        [MeterSettingsValueNumber("V87")]
        [NotMapped]
        public string Circ_syst_otop1_perm_ns2 { get => base.V87; set => base.V87 = value;}
        [MeterSettingsValueNumber("V88")]
        [NotMapped]
        public string Circ_syst_otop1_sbros_ns { get => base.V88; set => base.V88 = value;}
        [MeterSettingsValueNumber("V89")]
        [NotMapped]
        public string Circ_syst_otop1_emerg_ns1 { get => base.V89; set => base.V89 = value;}
        [MeterSettingsValueNumber("V90")]
        [NotMapped]
        public string Circ_syst_otop1_emerg_ns2 { get => base.V90; set => base.V90 = value;}
        /// <summary>
        /// period_change_ns and time_change of otop1 sit at V91 and V92, directly before the
        /// pump-number slots V93 to V98. This block declares no no_emerg member at all.
        /// </summary>
        [MeterSettingsValueNumber("V91")]
        [NotMapped]
        public string Circ_syst_otop1_period_change_ns { get => base.V91; set => base.V91 = value;}
        [MeterSettingsValueNumber("V92")]
        [NotMapped]
        public string Circ_syst_otop1_time_change { get => base.V92; set => base.V92 = value;}
        /// <summary>
        /// Podp1's pump-number pair (V93, V94) comes before the Podp pair (V95, V96) and the Gvs
        /// pair (V97, V98). Mixing up Podp1 and Podp here writes to a neighbouring slot without any
        /// error, because both are plain strings.
        /// </summary>
        [MeterSettingsValueNumber("V93")]
        [NotMapped]
        public string Podp1_set_pump_outouts_num_ns1 { get => base.V93; set => base.V93 = value;}
        [MeterSettingsValueNumber("V94")]
        [NotMapped]
        public string Podp1_set_pump_outouts_num_ns2 { get => base.V94; set => base.V94 = value;}
        [MeterSettingsValueNumber("V95")]
        [NotMapped]
        public string Podp_set_pump_outouts_num_ns1 { get => base.V95; set => base.V95 = value;}
        [MeterSettingsValueNumber("V96")]
        [NotMapped]
        public string Podp_set_pump_outouts_num_ns2 { get => base.V96; set => base.V96 = value;}
        [MeterSettingsValueNumber("V97")]
        [NotMapped]
        public string Gvs_set_pump_outouts_num_ns1 { get => base.V97; set => base.V97 = value;}
        [MeterSettingsValueNumber("V98")]
        [NotMapped]
        public string Gvs_set_pump_outouts_num_ns2 { get => base.V98; set => base.V98 = value;}
        /// <summary>
        /// Podp1 starts at V99 and follows the Podp order from dry_running and pressure through
        /// emerg_ns2 and solenoid_valve, V99 to V115. That is an offset of 63 from the Podp slots
        /// V36 to V52; for example, perepad_P1 is 44 → 107.
        /// </summary>
        [MeterSettingsValueNumber("V99")]
        [NotMapped]
        public string Podp1_dry_running { get => base.V99; set => base.V99 = value;}
        [MeterSettingsValueNumber("V100")]
        [NotMapped]
        public string Podp1_pressure { get => base.V100; set => base.V100 = value;}
        [MeterSettingsValueNumber("V101")]
        [NotMapped]
        public string Podp1_turning_on_aut1 { get => base.V101; set => base.V101 = value;}
        [MeterSettingsValueNumber("V102")]
        [NotMapped]
        public string Podp1_turning_on_aut2 { get => base.V102; set => base.V102 = value;}
        [MeterSettingsValueNumber("V103")]
        [NotMapped]
        public string Podp1_turning_on_starter1 { get => base.V103; set => base.V103 = value;}
        [MeterSettingsValueNumber("V104")]
        [NotMapped]
        public string Podp1_turning_on_starter2 { get => base.V104; set => base.V104 = value;}
        [MeterSettingsValueNumber("V105")]
        [NotMapped]
        public string Podp1_thermal_relay1 { get => base.V105; set => base.V105 = value;}
        [MeterSettingsValueNumber("V106")]
        [NotMapped]
        public string Podp1_thermal_relay2 { get => base.V106; set => base.V106 = value;}
        [MeterSettingsValueNumber("V107")]
        [NotMapped]
        public string Podp1_perepad_P1 { get => base.V107; set => base.V107 = value;}
        [MeterSettingsValueNumber("V108")]
        [NotMapped]
        public string Podp1_perepad_P2 { get => base.V108; set => base.V108 = value;}
        [MeterSettingsValueNumber("V109")]
        [NotMapped]
        public string Podp1_automode { get => base.V109; set => base.V109 = value;}
        [MeterSettingsValueNumber("V110")]
        [NotMapped]
        public string Podp1_perm_ns1 { get => base.V110; set => base.V110 = value;}
        [MeterSettingsValueNumber("V111")]
        [NotMapped]
        public string Podp1_perm_ns2 { get => base.V111; set => base.V111 = value;}
        [MeterSettingsValueNumber("V112")]
        [NotMapped]
        public string Podp1_sbros_ns { get => base.V112; set => base.V112 = value;}
        [MeterSettingsValueNumber("V113")]
        [NotMapped]
        public string Podp1_emerg_ns1 { get => base.V113; set => base.V113 = value;}
        [MeterSettingsValueNumber("V114")]
        [NotMapped]
        public string Podp1_emerg_ns2 { get => base.V114; set => base.V114 = value;}
        [MeterSettingsValueNumber("V115")]
        [NotMapped]
        public string Podp1_turning_on_the_solenoid_valve { get => base.V115; set => base.V115 = value;}
        /// <summary>
        /// The offset pattern breaks here. V116 is Podp1_no_emerg, and V117 and V118 then hold
        /// Podp_no_emerg and Gvs_no_emerg for other prefixes. Only after them do Podp1_utechki and
        /// Podp1_Cascade follow, at V119 and V120. Their Podp counterparts are V53 and V54, so the
        /// offset rises from 63 to 66 for these two.
        /// </summary>
        [MeterSettingsValueNumber("V116")]
        [NotMapped]
        public string Podp1_no_emerg { get => base.V116; set => base.V116 = value;}
        [MeterSettingsValueNumber("V117")]
        [NotMapped]
        public string Podp_no_emerg { get => base.V117; set => base.V117 = value;}
        [MeterSettingsValueNumber("V118")]
        [NotMapped]
        public string Gvs_no_emerg { get => base.V118; set => base.V118 = value;}
        /// <summary>
        /// Podp1_utechki and Podp1_Cascade are separated from the rest of Podp1 by the two no_emerg
        /// slots of other prefixes, so a loop over V99 to V116 would not reach them.
        /// </summary>
        [MeterSettingsValueNumber("V119")]
        [NotMapped]
        public string Podp1_utechki { get => base.V119; set => base.V119 = value;}
        [MeterSettingsValueNumber("V120")]
        [NotMapped]
        public string Podp1_Cascade { get => base.V120; set => base.V120 = value;}
        /// <summary>
        /// Circ2's pump-number pair takes V121 and V122, ahead of the otop2 block. It uses the same
        /// naming as the Circ1 pair at V71–V72 and the Circ pair at V73–V74.
        /// </summary>
        [MeterSettingsValueNumber("V121")]
        [NotMapped]
        public string Circ2_set_pump_outouts_num_ns1 { get => base.V121; set => base.V121 = value;}
        [MeterSettingsValueNumber("V122")]
        [NotMapped]
        public string Circ2_set_pump_outouts_num_ns2 { get => base.V122; set => base.V122 = value;}
        /// <summary>
        /// Circ_syst_otop2 runs V123 to V138, sixteen slots, and has no contr_phase,
        /// period_change_ns, time_change or time_break. Against the unsuffixed block, dry_running
        /// is 16 → 123 (+107). From starter1 on, with no contr_phase, the offset is +106: starter1
        /// is 20 → 126 and no_emerg is 32 → 138.
        /// </summary>
        [MeterSettingsValueNumber("V123")]
        [NotMapped]
        public string Circ_syst_otop2_dry_running { get => base.V123; set => base.V123 = value;}
        [MeterSettingsValueNumber("V124")]
        [NotMapped]
        public string Circ_syst_otop2_turning_on_aut1 { get => base.V124; set => base.V124 = value;}
        [MeterSettingsValueNumber("V125")]
        [NotMapped]
        public string Circ_syst_otop2_turning_on_aut2 { get => base.V125; set => base.V125 = value;}
        /// <summary>
        /// starter1 of otop2, at V126, is the first slot whose offset from the unsuffixed block
        /// drops by one. From here on, the otop2 slots sit one closer than dry_running's offset
        /// would predict.
        /// </summary>
        [MeterSettingsValueNumber("V126")]
        [NotMapped]
        public string Circ_syst_otop2_turning_on_starter1 { get => base.V126; set => base.V126 = value;}
        [MeterSettingsValueNumber("V127")]
        [NotMapped]
        public string Circ_syst_otop2_turning_on_starter2 { get => base.V127; set => base.V127 = value;}
        [MeterSettingsValueNumber("V128")]
        [NotMapped]
        public string Circ_syst_otop2_thermal_relay1 { get => base.V128; set => base.V128 = value;}
        [MeterSettingsValueNumber("V129")]
        [NotMapped]
        public string Circ_syst_otop2_thermal_relay2 { get => base.V129; set => base.V129 = value;}
        [MeterSettingsValueNumber("V130")]
        [NotMapped]
        public string Circ_syst_otop2_perepad_P1 { get => base.V130; set => base.V130 = value;}
        [MeterSettingsValueNumber("V131")]
        [NotMapped]
        public string Circ_syst_otop2_perepad_P2 { get => base.V131; set => base.V131 = value;}
        [MeterSettingsValueNumber("V132")]
        [NotMapped]
        public string Circ_syst_otop2_automode { get => base.V132; set => base.V132 = value;}
        [MeterSettingsValueNumber("V133")]
        [NotMapped]
        public string Circ_syst_otop2_perm_ns1 { get => base.V133; set => base.V133 = value;}
        [MeterSettingsValueNumber("V134")]
        [NotMapped]
        public string Circ_syst_otop2_perm_ns2 { get => base.V134; set => base.V134 = value;}
        [MeterSettingsValueNumber("V135")]
        [NotMapped]
        public string Circ_syst_otop2_sbros_ns { get => base.V135; set => base.V135 = value;}
        [MeterSettingsValueNumber("V136")]
        [NotMapped]
        public string Circ_syst_otop2_emerg_ns1 { get => base.V136; set => base.V136 = value;}
        [MeterSettingsValueNumber("V137")]
        [NotMapped]
        public string Circ_syst_otop2_emerg_ns2 { get => base.V137; set => base.V137 = value;}
        /// <summary>
        /// otop2 keeps its no_emerg inside its own block at V138. Podp1, Podp and Gvs instead have
        /// theirs gathered at V116 to V118.
        /// </summary>
        [MeterSettingsValueNumber("V138")]
        [NotMapped]
        public string Circ_syst_otop2_no_emerg { get => base.V138; set => base.V138 = value;}
        /// <summary>
        /// Podp2's pump-number pair (V139, V140) comes directly before the Podp2 block, not among
        /// the other pump-number pairs at V93 to V98.
        /// </summary>
        [MeterSettingsValueNumber("V139")]
        [NotMapped]
        public string Podp2_set_pump_outouts_num_ns1 { get => base.V139; set => base.V139 = value;}
        [MeterSettingsValueNumber("V140")]
        [NotMapped]
        public string Podp2_set_pump_outouts_num_ns2 { get => base.V140; set => base.V140 = value;}
        /// <summary>
        /// Podp2 spans V141 to V158 in the same order as Podp1's V99 to V116, an offset of 42
        /// throughout. It ends with its own no_emerg at V158 and has no utechki or Cascade slot.
        /// </summary>
        [MeterSettingsValueNumber("V141")]
        [NotMapped]
        public string Podp2_dry_running { get => base.V141; set => base.V141 = value;}
        [MeterSettingsValueNumber("V142")]
        [NotMapped]
        public string Podp2_pressure { get => base.V142; set => base.V142 = value;}
        [MeterSettingsValueNumber("V143")]
        [NotMapped]
        public string Podp2_turning_on_aut1 { get => base.V143; set => base.V143 = value;}
        [MeterSettingsValueNumber("V144")]
        [NotMapped]
        public string Podp2_turning_on_aut2 { get => base.V144; set => base.V144 = value;}
        [MeterSettingsValueNumber("V145")]
        [NotMapped]
        public string Podp2_turning_on_starter1 { get => base.V145; set => base.V145 = value;}
        [MeterSettingsValueNumber("V146")]
        [NotMapped]
        public string Podp2_turning_on_starter2 { get => base.V146; set => base.V146 = value;}
        [MeterSettingsValueNumber("V147")]
        [NotMapped]
        public string Podp2_thermal_relay1 { get => base.V147; set => base.V147 = value;}
        [MeterSettingsValueNumber("V148")]
        [NotMapped]
        public string Podp2_thermal_relay2 { get => base.V148; set => base.V148 = value;}
        [MeterSettingsValueNumber("V149")]
        [NotMapped]
        public string Podp2_perepad_P1 { get => base.V149; set => base.V149 = value;}
        [MeterSettingsValueNumber("V150")]
        [NotMapped]
        public string Podp2_perepad_P2 { get => base.V150; set => base.V150 = value;}
        [MeterSettingsValueNumber("V151")]
        [NotMapped]
        public string Podp2_automode { get => base.V151; set => base.V151 = value;}
        [MeterSettingsValueNumber("V152")]
        [NotMapped]
        public string Podp2_perm_ns1 { get => base.V152; set => base.V152 = value;}
        [MeterSettingsValueNumber("V153")]
        [NotMapped]
        public string Podp2_perm_ns2 { get => base.V153; set => base.V153 = value;}
        [MeterSettingsValueNumber("V154")]
        [NotMapped]
        public string Podp2_sbros_ns { get => base.V154; set => base.V154 = value;}
        [MeterSettingsValueNumber("V155")]
        [NotMapped]
        public string Podp2_emerg_ns1 { get => base.V155; set => base.V155 = value;}
        [MeterSettingsValueNumber("V156")]
        [NotMapped]
        public string Podp2_emerg_ns2 { get => base.V156; set => base.V156 = value;}
        [MeterSettingsValueNumber("V157")]
        [NotMapped]
        public string Podp2_turning_on_the_solenoid_valve { get => base.V157; set => base.V157 = value;}
        [MeterSettingsValueNumber("V158")]
        [NotMapped]
        public string Podp2_no_emerg { get => base.V158; set => base.V158 = value;}
        /// <summary>
        /// Zaderzhki_Pressure_diff at V159 shares its prefix with the Zaderzhki slots at V13 to V15
        /// but is stored far from them.
        /// </summary>
        [MeterSettingsValueNumber("V159")]
        [NotMapped]
        public string Zaderzhki_Pressure_diff { get => base.V159; set => base.V159 = value;}
        /// <summary>
        /// Filters_set_number_filt1 to filt8 fill eight consecutive slots, V160 to V167, so filtN
        /// is at V(159 + N); filt5, for instance, is V164. The class holds exactly eight, so a
        /// ninth would need its own property and an unused slot.
        /// </summary>
        [MeterSettingsValueNumber("V160")]
        [NotMapped]
        public string Filters_set_number_filt1 { get => base.V160; set => base.V160 = value;}
        [MeterSettingsValueNumber("V161")]
        [NotMapped]
        public string Filters_set_number_filt2 { get => base.V161; set => base.V161 = value;}
        [MeterSettingsValueNumber("V162")]
        [NotMapped]
        public string Filters_set_number_filt3 { get => base.V162; set => base.V162 = value;}
        [MeterSettingsValueNumber("V163")]
        [NotMapped]
        public string Filters_set_number_filt4 { get => base.V163; set => base.V163 = value;}
        [MeterSettingsValueNumber("V164")]
        [NotMapped]
        public string Filters_set_number_filt5 { get => base.V164; set => base.V164 = value;}
        [MeterSettingsValueNumber("V165")]
        [NotMapped]
        public string Filters_set_number_filt6 { get => base.V165; set => base.V165 = value;}
        [MeterSettingsValueNumber("V166")]
        [NotMapped]
        public string Filters_set_number_filt7 { get => base.V166; set => base.V166 = value;}
        [MeterSettingsValueNumber("V167")]
        [NotMapped]
        public string Filters_set_number_filt8 { get => base.V167; set => base.V167 = value;}
        /// <summary>
        /// Syst_clean_water uses V168 to V174: two zatopl settings, perepad_P, prom, cycle_time,
        /// time_of_prom and pause. They are independent strings, and nothing here relates one to
        /// another or checks that any of them parse.
        /// </summary>
        [MeterSettingsValueNumber("V168")]
        [NotMapped]
        public string Syst_clean_water_zatopl1 { get => base.V168; set => base.V168 = value;}
        [MeterSettingsValueNumber("V169")]
        [NotMapped]
        public string Syst_clean_water_zatopl2 { get => base.V169; set => base.V169 = value;}
        [MeterSettingsValueNumber("V170")]
        [NotMapped]
        public string Syst_clean_water_perepad_P { get => base.V170; set => base.V170 = value;}
        [MeterSettingsValueNumber("V171")]
        [NotMapped]
        public string Syst_clean_water_prom { get => base.V171; set => base.V171 = value;}
        /// <summary>
        /// cycle_time, time_of_prom and pause sit side by side in V172 to V174. A caller writing
        /// one of them does not change the other two.
        /// </summary>
        [MeterSettingsValueNumber("V172")]
        [NotMapped]
        public string Syst_clean_water_cycle_time { get => base.V172; set => base.V172 = value;}
        [MeterSettingsValueNumber("V173")]
        [NotMapped]
        public string Syst_clean_water_time_of_prom { get => base.V173; set => base.V173 = value;}
        [MeterSettingsValueNumber("V174")]
        [NotMapped]
        public string Syst_clean_water_pause { get => base.V174; set => base.V174 = value;}
        /// <summary>
        /// The seasonal masks come in triples. ost, osd and osr take V175–V177 for winter and
        /// V178–V180 for summer; nst, nsd and nsr take V181–V183 and V184–V186. Within a triple,
        /// the summer slot is the winter slot plus three, e.g. Mask_osd_winter V176 →
        /// Mask_osd_summer V179.
        /// </summary>
        [MeterSettingsValueNumber("V175")]
        [NotMapped]
        public string Mask_ost_winter { get => base.V175; set => base.V175 = value;}
        [MeterSettingsValueNumber("V176")]
        [NotMapped]
        public string Mask_osd_winter { get => base.V176; set => base.V176 = value;}
        [MeterSettingsValueNumber("V177")]
        [NotMapped]
        public string Mask_osr_winter { get => base.V177; set => base.V177 = value;}
        [MeterSettingsValueNumber("V178")]
        [NotMapped]
        public string Mask_ost_summer { get => base.V178; set => base.V178 = value;}
        [MeterSettingsValueNumber("V179")]
        [NotMapped]
        public string Mask_osd_summer { get => base.V179; set => base.V179 = value;}
        [MeterSettingsValueNumber("V180")]
        [NotMapped]
        public string Mask_osr_summer { get => base.V180; set => base.V180 = value;}
        /// <summary>
        /// Mask_nst_winter through Mask_nsr_summer are distinct from the unseasoned Mask_nst and
        /// Mask_nsd at V514 and V515. Writing the seasonal ones leaves those two unchanged.
        /// </summary>
        [MeterSettingsValueNumber("V181")]
        [NotMapped]
        public string Mask_nst_winter { get => base.V181; set => base.V181 = value;}
        [MeterSettingsValueNumber("V182")]
        [NotMapped]
        public string Mask_nsd_winter { get => base.V182; set => base.V182 = value;}
        [MeterSettingsValueNumber("V183")]
        [NotMapped]
        public string Mask_nsr_winter { get => base.V183; set => base.V183 = value;}
        [MeterSettingsValueNumber("V184")]
        [NotMapped]
        public string Mask_nst_summer { get => base.V184; set => base.V184 = value;}
        [MeterSettingsValueNumber("V185")]
        [NotMapped]
        public string Mask_nsd_summer { get => base.V185; set => base.V185 = value;}
        [MeterSettingsValueNumber("V186")]
        [NotMapped]
        public string Mask_nsr_summer { get => base.V186; set => base.V186 = value;}
        /// <summary>
        /// Mask_pt, Mask_pd and Mask_pr close the mask run at V187 to V189 with no season suffix. A
        /// separate Mask_p sits at V516.
        /// </summary>
        [MeterSettingsValueNumber("V187")]
        [NotMapped]
        public string Mask_pt { get => base.V187; set => base.V187 = value;}
        [MeterSettingsValueNumber("V188")]
        [NotMapped]
        public string Mask_pd { get => base.V188; set => base.V188 = value;}
        [MeterSettingsValueNumber("V189")]
        [NotMapped]
        public string Mask_pr { get => base.V189; set => base.V189 = value;}
        /// <summary>
        /// The temperature channel settings start at V190. The usual group is five slots in the
        /// order Channel_num, W100, Max_temp, R_tek, Zamena, so in a run of such groups the next
        /// one begins five slots later: Tpod at V190, Tobr at V195. The Tvozd group and the
        /// nine-slot Tgvs group break this pattern, as noted where they occur. Tpod has more
        /// settings at V724 to V727.
        /// </summary>
        [MeterSettingsValueNumber("V190")]
        [NotMapped]
        public string Channel_num_Tpod { get => base.V190; set => base.V190 = value;}
        [MeterSettingsValueNumber("V191")]
        [NotMapped]
        public string W100_Tpod { get => base.V191; set => base.V191 = value;}
        [MeterSettingsValueNumber("V192")]
        [NotMapped]
        public string Max_temp_Tpod { get => base.V192; set => base.V192 = value;}
        /// <summary>
        /// R_tek_Tpod (V193) and Max_temp_Tpod before it are plain strings. The class does not
        /// compare them or restrict either to a range.
        /// </summary>
        [MeterSettingsValueNumber("V193")]
        [NotMapped]
        public string R_tek_Tpod { get => base.V193; set => base.V193 = value;}
        /// <summary>
        /// Zamena_Tpod ends the first group at V194. R0_Tpod, NSH_Tpod, Min_temp_Tpod and Corr_Tpod
        /// for the same name are at V724 to V727, so code handling Tpod must collect from both
        /// ranges.
        /// </summary>
        [MeterSettingsValueNumber("V194")]
        [NotMapped]
        public string Zamena_Tpod { get => base.V194; set => base.V194 = value;}
        /// <summary>
        /// Tobr follows the usual five-slot order at V195 to V199. Its R0, NSH, Min_temp and Corr
        /// slots are at V728 to V731, the same split used for Tpod.
        /// </summary>
        [MeterSettingsValueNumber("V195")]
        [NotMapped]
        public string Channel_num_Tobr { get => base.V195; set => base.V195 = value;}
        [MeterSettingsValueNumber("V196")]
        [NotMapped]
        public string W100_Tobr { get => base.V196; set => base.V196 = value;}
        [MeterSettingsValueNumber("V197")]
        [NotMapped]
        public string Max_temp_Tobr { get => base.V197; set => base.V197 = value;}
        [MeterSettingsValueNumber("V198")]
        [NotMapped]
        public string R_tek_Tobr { get => base.V198; set => base.V198 = value;}
        [MeterSettingsValueNumber("V199")]
        [NotMapped]
        public string Zamena_Tobr { get => base.V199; set => base.V199 = value;}
        /// <summary>
        /// Tvozd departs from the usual group. Its five slots, V200 to V204, are Channel_num, W100,
        /// Zamena, R_tek and NSH, with no Max_temp; its R0, Max_temp, Min_temp and Corr slots are
        /// at V507 to V510. Look up each Tvozd member by its own attribute rather than by stride:
        /// Zamena_Tvozd is at offset 2 in its group, while Zamena_Tpod is at offset 4.
        /// </summary>
        [MeterSettingsValueNumber("V200")]
        [NotMapped]
        public string Channel_num_Tvozd { get => base.V200; set => base.V200 = value;}
        [MeterSettingsValueNumber("V201")]
        [NotMapped]
        public string W100_Tvozd { get => base.V201; set => base.V201 = value;}
        [MeterSettingsValueNumber("V202")]
        [NotMapped]
        public string Zamena_Tvozd { get => base.V202; set => base.V202 = value;}
        [MeterSettingsValueNumber("V203")]
        [NotMapped]
        public string R_tek_Tvozd { get => base.V203; set => base.V203 = value;}
        [MeterSettingsValueNumber("V204")]
        [NotMapped]
        public string NSH_Tvozd { get => base.V204; set => base.V204 = value;}
        /// <summary>
        /// Thi returns to the usual five-slot order, V205 to V209, and has no further slots
        /// elsewhere in this class.
        /// </summary>
        [MeterSettingsValueNumber("V205")]
        [NotMapped]
        public string Channel_num_Thi { get => base.V205; set => base.V205 = value;}
        [MeterSettingsValueNumber("V206")]
        [NotMapped]
        public string W100_Thi { get => base.V206; set => base.V206 = value;}
        [MeterSettingsValueNumber("V207")]
        [NotMapped]
        public string Max_temp_Thi { get => base.V207; set => base.V207 = value;}
        [MeterSettingsValueNumber("V208")]
        [NotMapped]
        public string R_tek_Thi { get => base.V208; set => base.V208 = value;}
        [MeterSettingsValueNumber("V209")]
        [NotMapped]
        public string Zamena_Thi { get => base.V209; set => base.V209 = value;}
        /// <summary>
        /// Tgvs1 (V210–V214) and Tgvs2 (V215–V219) are two usual groups back to back, so a Tgvs2
        /// slot is the matching Tgvs1 slot plus five.
        /// </summary>
        [MeterSettingsValueNumber("V210")]
        [NotMapped]
        public string Channel_num_Tgvs1 { get => base.V210; set => base.V210 = value;}
        [MeterSettingsValueNumber("V211")]
        [NotMapped]
        public string W100_Tgvs1 { get => base.V211; set => base.V211 = value;}
        [MeterSettingsValueNumber("V212")]
        [NotMapped]
        public string Max_temp_Tgvs1 { get => base.V212; set => base.V212 = value;}
        [MeterSettingsValueNumber("V213")]
        [NotMapped]
        public string R_tek_Tgvs1 { get => base.V213; set => base.V213 = value;}
        [MeterSettingsValueNumber("V214")]
        [NotMapped]
        public string Zamena_Tgvs1 { get => base.V214; set => base.V214 = value;}
        [MeterSettingsValueNumber("V215")]
        [NotMapped]
        public string Channel_num_Tgvs2 { get => base.V215; set => base.V215 = value;}
        [MeterSettingsValueNumber("V216")]
        [NotMapped]
        public string W100_Tgvs2 { get => base.V216; set => base.V216 = value;}
        [MeterSettingsValueNumber("V217")]
        [NotMapped]
        public string Max_temp_Tgvs2 { get => base.V217; set => base.V217 = value;}
        [MeterSettingsValueNumber("V218")]
        [NotMapped]
        public string R_tek_Tgvs2 { get => base.V218; set => base.V218 = value;}
        [MeterSettingsValueNumber("V219")]
        [NotMapped]
        public string Zamena_Tgvs2 { get => base.V219; set => base.V219 = value;}
        /// <summary>
        /// Tpod_gvs at V220 to V224 is a separate group from Tpod at V190. The shared Tpod text in
        /// the names does not mean shared storage.
        /// </summary>
        [MeterSettingsValueNumber("V220")]
        [NotMapped]
        public string Channel_num_Tpod_gvs { get => base.V220; set => base.V220 = value;}
        [MeterSettingsValueNumber("V221")]
        [NotMapped]
        public string W100_Tpod_gvs { get => base.V221; set => base.V221 = value;}
        [MeterSettingsValueNumber("V222")]
        [NotMapped]
        public string Max_temp_Tpod_gvs { get => base.V222; set => base.V222 = value;}
        [MeterSettingsValueNumber("V223")]
        [NotMapped]
        public string R_tek_Tpod_gvs { get => base.V223; set => base.V223 = value;}
        [MeterSettingsValueNumber("V224")]
        [NotMapped]
        public string Zamena_Tpod_gvs { get => base.V224; set => base.V224 = value;}
        /// <summary>
        /// Tcirc's five usual slots are V225 to V229, and its R0, NSH, Min_temp and Corr settings
        /// come later, at V548 to V551. Min_temp_Tcirc and Max_temp_Tcirc are therefore 323 slots
        /// apart, and nothing here keeps the minimum at or below the maximum.
        /// </summary>
        [MeterSettingsValueNumber("V225")]
        [NotMapped]
        public string Channel_num_Tcirc { get => base.V225; set => base.V225 = value;}
        [MeterSettingsValueNumber("V226")]
        [NotMapped]
        public string W100_Tcirc { get => base.V226; set => base.V226 = value;}
        [MeterSettingsValueNumber("V227")]
        [NotMapped]
        public string Max_temp_Tcirc { get => base.V227; set => base.V227 = value;}
        [MeterSettingsValueNumber("V228")]
        [NotMapped]
        public string R_tek_Tcirc { get => base.V228; set => base.V228 = value;}
        [MeterSettingsValueNumber("V229")]
        [NotMapped]
        public string Zamena_Tcirc { get => base.V229; set => base.V229 = value;}
        [MeterSettingsValueNumber("V230")]
        [NotMapped]
        public string Channel_num_Tpodp { get => base.V230; set => base.V230 = value;}
        [MeterSettingsValueNumber("V231")]
        [NotMapped]
        public string W100_Tpodp { get => base.V231; set => base.V231 = value;}
        [MeterSettingsValueNumber("V232")]
        [NotMapped]
        public string Max_temp_Tpodp { get => base.V232; set => base.V232 = value;}
        [MeterSettingsValueNumber("V233")]
        [NotMapped]
        public string R_tek_Tpodp { get => base.V233; set => base.V233 = value;}
        [MeterSettingsValueNumber("V234")]
        [NotMapped]
        public string Zamena_Tpodp { get => base.V234; set => base.V234 = value;}
        /// <summary>
        /// Tpodp at V230–V234 and Tgvs_summer at V235–V239 are the last usual groups before the
        /// Tgvs group breaks the five-slot stride.
        /// </summary>
        [MeterSettingsValueNumber("V235")]
        [NotMapped]
        public string Channel_num_Tgvs_summer { get => base.V235; set => base.V235 = value;}
        [MeterSettingsValueNumber("V236")]
        [NotMapped]
        public string W100_Tgvs_summer { get => base.V236; set => base.V236 = value;}
        [MeterSettingsValueNumber("V237")]
        [NotMapped]
        public string Max_temp_Tgvs_summer { get => base.V237; set => base.V237 = value;}
        [MeterSettingsValueNumber("V238")]
        [NotMapped]
        public string R_tek_Tgvs_summer { get => base.V238; set => base.V238 = value;}
        [MeterSettingsValueNumber("V239")]
        [NotMapped]
        public string Zamena_Tgvs_summer { get => base.V239; set => base.V239 = value;}
        /// <summary>
        /// Tgvs takes nine slots, V240 to V248: Channel_num, W100, R0, NSH, Max_temp, Min_temp,
        /// Corr, R_tek, Zamena. The group after it, Tvent, therefore starts at V249 rather than at
        /// V245, where a five-slot stride from V240 would put it.
        /// </summary>
        [MeterSettingsValueNumber("V240")]
        [NotMapped]
        public string Channel_num_Tgvs { get => base.V240; set => base.V240 = value;}
        [MeterSettingsValueNumber("V241")]
        [NotMapped]
        public string W100_Tgvs { get => base.V241; set => base.V241 = value;}
        [MeterSettingsValueNumber("V242")]
        [NotMapped]
        public string R0_Tgvs { get => base.V242; set => base.V242 = value;}
        [MeterSettingsValueNumber("V243")]
        [NotMapped]
        public string NSH_Tgvs { get => base.V243; set => base.V243 = value;}
        [MeterSettingsValueNumber("V244")]
        [NotMapped]
        public string Max_temp_Tgvs { get => base.V244; set => base.V244 = value;}
        /// <summary>
        /// Min_temp_Tgvs (V245) directly follows Max_temp_Tgvs (V244). Both are text, and as
        /// strings "10" sorts before "9", so any comparison has to parse them first.
        /// </summary>
        [MeterSettingsValueNumber("V245")]
        [NotMapped]
        public string Min_temp_Tgvs { get => base.V245; set => base.V245 = value;}
        [MeterSettingsValueNumber("V246")]
        [NotMapped]
        public string Corr_Tgvs { get => base.V246; set => base.V246 = value;}
        [MeterSettingsValueNumber("V247")]
        [NotMapped]
        public string R_tek_Tgvs { get => base.V247; set => base.V247 = value;}
        [MeterSettingsValueNumber("V248")]
        [NotMapped]
        public string Zamena_Tgvs { get => base.V248; set => base.V248 = value;}
        /// <summary>
        /// Tvent, Tpod_vent and Tobr_vent use the usual five-slot order starting at V249, V254 and
        /// V259, each five slots after the one before.
        /// </summary>
        [MeterSettingsValueNumber("V249")]
        [NotMapped]
        public string Channel_num_Tvent { get => base.V249; set => base.V249 = value;}
        [MeterSettingsValueNumber("V250")]
        [NotMapped]
        public string W100_Tvent { get => base.V250; set => base.V250 = value;}
        [MeterSettingsValueNumber("V251")]
        [NotMapped]
        public string Max_temp_Tvent { get => base.V251; set => base.V251 = value;}
        [MeterSettingsValueNumber("V252")]
        [NotMapped]
        public string R_tek_Tvent { get => base.V252; set => base.V252 = value;}
        [MeterSettingsValueNumber("V253")]
        [NotMapped]
        public string Zamena_Tvent { get => base.V253; set => base.V253 = value;}
        [MeterSettingsValueNumber("V254")]
        [NotMapped]
        public string Channel_num_Tpod_vent { get => base.V254; set => base.V254 = value;}
        [MeterSettingsValueNumber("V255")]
        [NotMapped]
        public string W100_Tpod_vent { get => base.V255; set => base.V255 = value;}
        [MeterSettingsValueNumber("V256")]
        [NotMapped]
        public string Max_temp_Tpod_vent { get => base.V256; set => base.V256 = value;}
        [MeterSettingsValueNumber("V257")]
        [NotMapped]
        public string R_tek_Tpod_vent { get => base.V257; set => base.V257 = value;}
        [MeterSettingsValueNumber("V258")]
        [NotMapped]
        public string Zamena_Tpod_vent { get => base.V258; set => base.V258 = value;}
        [MeterSettingsValueNumber("V259")]
        [NotMapped]
        public string Channel_num_Tobr_vent { get => base.V259; set => base.V259 = value;}
        [MeterSettingsValueNumber("V260")]
        [NotMapped]
        public string W100_Tobr_vent { get => base.V260; set => base.V260 = value;}
        [MeterSettingsValueNumber("V261")]
        [NotMapped]
        public string Max_temp_Tobr_vent { get => base.V261; set => base.V261 = value;}
        [MeterSettingsValueNumber("V262")]
        [NotMapped]
        public string R_tek_Tobr_vent { get => base.V262; set => base.V262 = value;}
        [MeterSettingsValueNumber("V263")]
        [NotMapped]
        public string Zamena_Tobr_vent { get => base.V263; set => base.V263 = value;}
        /// <summary>
        /// T1 to T5 are usual groups from V264 to V288, so TN starts at V(259 + 5N): T1 at V264, T3
        /// at V274, T5 at V284.
        /// </summary>
        [MeterSettingsValueNumber("V264")]
        [NotMapped]
        public string Channel_num_T1 { get => base.V264; set => base.V264 = value;}
        [MeterSettingsValueNumber("V265")]
        [NotMapped]
        public string W100_T1 { get => base.V265; set => base.V265 = value;}
        [MeterSettingsValueNumber("V266")]
        [NotMapped]
        public string Max_temp_T1 { get => base.V266; set => base.V266 = value;}
        [MeterSettingsValueNumber("V267")]
        [NotMapped]
        public string R_tek_T1 { get => base.V267; set => base.V267 = value;}
        [MeterSettingsValueNumber("V268")]
        [NotMapped]
        public string Zamena_T1 { get => base.V268; set => base.V268 = value;}
        [MeterSettingsValueNumber("V269")]
        [NotMapped]
        public string Channel_num_T2 { get => base.V269; set => base.V269 = value;}
        [MeterSettingsValueNumber("V270")]
        [NotMapped]
        public string W100_T2 { get => base.V270; set => base.V270 = value;}
        [MeterSettingsValueNumber("V271")]
        [NotMapped]
        public string Max_temp_T2 { get => base.V271; set => base.V271 = value;}
        [MeterSettingsValueNumber("V272")]
        [NotMapped]
        public string R_tek_T2 { get => base.V272; set => base.V272 = value;}
        [MeterSettingsValueNumber("V273")]
        [NotMapped]
        public string Zamena_T2 { get => base.V273; set => base.V273 = value;}
        [MeterSettingsValueNumber("V274")]
        [NotMapped]
        public string Channel_num_T3 { get => base.V274; set => base.V274 = value;}
        [MeterSettingsValueNumber("V275")]
        [NotMapped]
        public string W100_T3 { get => base.V275; set => base.V275 = value;}
        [MeterSettingsValueNumber("V276")]
        [NotMapped]
        public string Max_temp_T3 { get => base.V276; set => base.V276 = value;}
        [MeterSettingsValueNumber("V277")]
        [NotMapped]
        public string R_tek_T3 { get => base.V277; set => base.V277 = value;}
        [MeterSettingsValueNumber("V278")]
        [NotMapped]
        public string Zamena_T3 { get => base.V278; set => base.V278 = value;}
        [MeterSettingsValueNumber("V279")]
        [NotMapped]
        public string Channel_num_T4 { get => base.V279; set => base.V279 = value;}
        [MeterSettingsValueNumber("V280")]
        [NotMapped]
        public string W100_T4 { get => base.V280; set => base.V280 = value;}
        [MeterSettingsValueNumber("V281")]
        [NotMapped]
        public string Max_temp_T4 { get => base.V281; set => base.V281 = value;}
        [MeterSettingsValueNumber("V282")]
        [NotMapped]
        public string R_tek_T4 { get => base.V282; set => base.V282 = value;}
        [MeterSettingsValueNumber("V283")]
        [NotMapped]
        public string Zamena_T4 { get => base.V283; set => base.V283 = value;}
        /// <summary>
        /// T5 at V284 to V288 ends this temperature run, and the pressure groups begin at V289.
        /// Tsmesi, Thvs, Tot, Ttc, Tkomn, Thvs1 and Thvs2 are declared much later, with their own
        /// layouts.
        /// </summary>
        [MeterSettingsValueNumber("V284")]
        [NotMapped]
        public string Channel_num_T5 { get => base.V284; set => base.V284 = value;}
        [MeterSettingsValueNumber("V285")]
        [NotMapped]
        public string W100_T5 { get => base.V285; set => base.V285 = value;}
        [MeterSettingsValueNumber("V286")]
        [NotMapped]
        public string Max_temp_T5 { get => base.V286; set => base.V286 = value;}
        [MeterSettingsValueNumber("V287")]
        [NotMapped]
        public string R_tek_T5 { get => base.V287; set => base.V287 = value;}
        [MeterSettingsValueNumber("V288")]
        [NotMapped]
        public string Zamena_T5 { get => base.V288; set => base.V288 = value;}
        /// <summary>
        /// The pressure groups begin at V289 and keep one five-slot order up to V393: Channel_num,
        /// VPI, KT, Pressure_measurement_units, Zamena. There are twenty-one groups, and the Kth
        /// starts at V(284 + 5K): Ppod, the first, at V289, and P5, the twenty-first, at V389.
        /// </summary>
        [MeterSettingsValueNumber("V289")]
        [NotMapped]
        public string Channel_num_Ppod { get => base.V289; set => base.V289 = value;}
        /// <summary>
        /// VPI_Ppod and KT_Ppod (V290, V291) are stored as text with no numeric type or scale.
        /// "1.6" and "1,6" are different stored values, so parsing has to handle the culture in
        /// use.
        /// </summary>
        [MeterSettingsValueNumber("V290")]
        [NotMapped]
        public string VPI_Ppod { get => base.V290; set => base.V290 = value;}
        [MeterSettingsValueNumber("V291")]
        [NotMapped]
        public string KT_Ppod { get => base.V291; set => base.V291 = value;}
        /// <summary>
        /// Each pressure group has its own units slot. Changing Pressure_measurement_units_Ppod
        /// leaves Pobr's units slot (V297) and the others untouched, and Units_of_heat_measurement
        /// at V7 is yet another separate slot.
        /// </summary>
        [MeterSettingsValueNumber("V292")]
        [NotMapped]
        public string Pressure_measurement_units_Ppod { get => base.V292; set => base.V292 = value;}
        [MeterSettingsValueNumber("V293")]
        [NotMapped]
        public string Zamena_Ppod { get => base.V293; set => base.V293 = value;}
        [MeterSettingsValueNumber("V294")]
        [NotMapped]
        public string Channel_num_Pobr { get => base.V294; set => base.V294 = value;}
        [MeterSettingsValueNumber("V295")]
        [NotMapped]
        public string VPI_Pobr { get => base.V295; set => base.V295 = value;}
        [MeterSettingsValueNumber("V296")]
        [NotMapped]
        public string KT_Pobr { get => base.V296; set => base.V296 = value;}
        [MeterSettingsValueNumber("V297")]
        [NotMapped]
        public string Pressure_measurement_units_Pobr { get => base.V297; set => base.V297 = value;}
        [MeterSettingsValueNumber("V298")]
        [NotMapped]
        public string Zamena_Pobr { get => base.V298; set => base.V298 = value;}
        [MeterSettingsValueNumber("V299")]
        [NotMapped]
        public string Channel_num_Phi { get => base.V299; set => base.V299 = value;}
        [MeterSettingsValueNumber("V300")]
        [NotMapped]
        public string VPI_Phi { get => base.V300; set => base.V300 = value;}
        [MeterSettingsValueNumber("V301")]
        [NotMapped]
        public string KT_Phi { get => base.V301; set => base.V301 = value;}
        [MeterSettingsValueNumber("V302")]
        [NotMapped]
        public string Pressure_measurement_units_Phi { get => base.V302; set => base.V302 = value;}
        [MeterSettingsValueNumber("V303")]
        [NotMapped]
        public string Zamena_Phi { get => base.V303; set => base.V303 = value;}
        /// <summary>
        /// Pgvs1 (V304–V308) and Pgvs2 (V309–V313) are adjacent, like Tgvs1 and Tgvs2. The pressure
        /// and temperature groups do not share one offset, though: Tgvs1 → Pgvs1 is 210 → 304
        /// (+94), while Tpod → Ppod is 190 → 289 (+99).
        /// </summary>
        [MeterSettingsValueNumber("V304")]
        [NotMapped]
        public string Channel_num_Pgvs1 { get => base.V304; set => base.V304 = value;}
        [MeterSettingsValueNumber("V305")]
        [NotMapped]
        public string VPI_Pgvs1 { get => base.V305; set => base.V305 = value;}
        [MeterSettingsValueNumber("V306")]
        [NotMapped]
        public string KT_Pgvs1 { get => base.V306; set => base.V306 = value;}
        [MeterSettingsValueNumber("V307")]
        [NotMapped]
        public string Pressure_measurement_units_Pgvs1 { get => base.V307; set => base.V307 = value;}
        [MeterSettingsValueNumber("V308")]
        [NotMapped]
        public string Zamena_Pgvs1 { get => base.V308; set => base.V308 = value;}
        [MeterSettingsValueNumber("V309")]
        [NotMapped]
        public string Channel_num_Pgvs2 { get => base.V309; set => base.V309 = value;}
        [MeterSettingsValueNumber("V310")]
        [NotMapped]
        public string VPI_Pgvs2 { get => base.V310; set => base.V310 = value;}
        [MeterSettingsValueNumber("V311")]
        [NotMapped]
        public string KT_Pgvs2 { get => base.V311; set => base.V311 = value;}
        [MeterSettingsValueNumber("V312")]
        [NotMapped]
        public string Pressure_measurement_units_Pgvs2 { get => base.V312; set => base.V312 = value;}
        [MeterSettingsValueNumber("V313")]
        [NotMapped]
        public string Zamena_Pgvs2 { get => base.V313; set => base.V313 = value;}
        [MeterSettingsValueNumber("V314")]
        [NotMapped]
        public string Channel_num_Ppod_gvs { get => base.V314; set => base.V314 = value;}
        [MeterSettingsValueNumber("V315")]
        [NotMapped]
        public string VPI_Ppod_gvs { get => base.V315; set => base.V315 = value;}
        [MeterSettingsValueNumber("V316")]
        [NotMapped]
        public string KT_Ppod_gvs { get => base.V316; set => base.V316 = value;}
        [MeterSettingsValueNumber("V317")]
        [NotMapped]
        public string Pressure_measurement_units_Ppod_gvs { get => base.V317; set => base.V317 = value;}
        [MeterSettingsValueNumber("V318")]
        [NotMapped]
        public string Zamena_Ppod_gvs { get => base.V318; set => base.V318 = value;}
        [MeterSettingsValueNumber("V319")]
        [NotMapped]
        public string Channel_num_Pcirc { get => base.V319; set => base.V319 = value;}
        [MeterSettingsValueNumber("V320")]
        [NotMapped]
        public string VPI_Pcirc { get => base.V320; set => base.V320 = value;}
        [MeterSettingsValueNumber("V321")]
        [NotMapped]
        public string KT_Pcirc { get => base.V321; set => base.V321 = value;}
        [MeterSettingsValueNumber("V322")]
        [NotMapped]
        public string Pressure_measurement_units_Pcirc { get => base.V322; set => base.V322 = value;}
        [MeterSettingsValueNumber("V323")]
        [NotMapped]
        public string Zamena_Pcirc { get => base.V323; set => base.V323 = value;}
        [MeterSettingsValueNumber("V324")]
        [NotMapped]
        public string Channel_num_Ppodp { get => base.V324; set => base.V324 = value;}
        [MeterSettingsValueNumber("V325")]
        [NotMapped]
        public string VPI_Ppodp { get => base.V325; set => base.V325 = value;}
        [MeterSettingsValueNumber("V326")]
        [NotMapped]
        public string KT_Ppodp { get => base.V326; set => base.V326 = value;}
        [MeterSettingsValueNumber("V327")]
        [NotMapped]
        public string Pressure_measurement_units_Ppodp { get => base.V327; set => base.V327 = value;}
        [MeterSettingsValueNumber("V328")]
        [NotMapped]
        public string Zamena_Ppodp { get => base.V328; set => base.V328 = value;}
        [MeterSettingsValueNumber("V329")]
        [NotMapped]
        public string Channel_num_Pgvs_summer { get => base.V329; set => base.V329 = value;}
        [MeterSettingsValueNumber("V330")]
        [NotMapped]
        public string VPI_Pgvs_summer { get => base.V330; set => base.V330 = value;}
        [MeterSettingsValueNumber("V331")]
        [NotMapped]
        public string KT_Pgvs_summer { get => base.V331; set => base.V331 = value;}
        [MeterSettingsValueNumber("V332")]
        [NotMapped]
        public string Pressure_measurement_units_Pgvs_summer { get => base.V332; set => base.V332 = value;}
        [MeterSettingsValueNumber("V333")]
        [NotMapped]
        public string Zamena_Pgvs_summer { get => base.V333; set => base.V333 = value;}
        /// <summary>
        /// Pgvs (V334–V338) is distinct from the ungrouped Channel_num_P, VPI_P, KT_P and
        /// Pressure_measurement_units_P at V739 to V742. Those four have no Zamena slot.
        /// </summary>
        [MeterSettingsValueNumber("V334")]
        [NotMapped]
        public string Channel_num_Pgvs { get => base.V334; set => base.V334 = value;}
        [MeterSettingsValueNumber("V335")]
        [NotMapped]
        public string VPI_Pgvs { get => base.V335; set => base.V335 = value;}
        [MeterSettingsValueNumber("V336")]
        [NotMapped]
        public string KT_Pgvs { get => base.V336; set => base.V336 = value;}
        [MeterSettingsValueNumber("V337")]
        [NotMapped]
        public string Pressure_measurement_units_Pgvs { get => base.V337; set => base.V337 = value;}
        [MeterSettingsValueNumber("V338")]
        [NotMapped]
        public string Zamena_Pgvs { get => base.V338; set => base.V338 = value;}
        [MeterSettingsValueNumber("V339")]
        [NotMapped]
        public string Channel_num_Pvent { get => base.V339; set => base.V339 = value;}
        [MeterSettingsValueNumber("V340")]
        [NotMapped]
        public string VPI_Pvent { get => base.V340; set => base.V340 = value;}
        [MeterSettingsValueNumber("V341")]
        [NotMapped]
        public string KT_Pvent { get => base.V341; set => base.V341 = value;}
        [MeterSettingsValueNumber("V342")]
        [NotMapped]
        public string Pressure_measurement_units_Pvent { get => base.V342; set => base.V342 = value;}
        [MeterSettingsValueNumber("V343")]
        [NotMapped]
        public string Zamena_Pvent { get => base.V343; set => base.V343 = value;}
        [MeterSettingsValueNumber("V344")]
        [NotMapped]
        public string Channel_num_Ppod_vent { get => base.V344; set => base.V344 = value;}
        [MeterSettingsValueNumber("V345")]
        [NotMapped]
        public string VPI_Ppod_vent { get => base.V345; set => base.V345 = value;}
        [MeterSettingsValueNumber("V346")]
        [NotMapped]
        public string KT_Ppod_vent { get => base.V346; set => base.V346 = value;}
        [MeterSettingsValueNumber("V347")]
        [NotMapped]
        public string Pressure_measurement_units_Ppod_vent { get => base.V347; set => base.V347 = value;}
        [MeterSettingsValueNumber("V348")]
        [NotMapped]
        public string Zamena_Ppod_vent { get => base.V348; set => base.V348 = value;}
        [MeterSettingsValueNumber("V349")]
        [NotMapped]
        public string Channel_num_Pobr_vent { get => base.V349; set => base.V349 = value;}
        [MeterSettingsValueNumber("V350")]
        [NotMapped]
        public string VPI_Pobr_vent { get => base.V350; set => base.V350 = value;}
        [MeterSettingsValueNumber("V351")]
        [NotMapped]
        public string KT_Pobr_vent { get => base.V351; set => base.V351 = value;}
        [MeterSettingsValueNumber("V352")]
        [NotMapped]
        public string Pressure_measurement_units_Pobr_vent { get => base.V352; set => base.V352 = value;}
        [MeterSettingsValueNumber("V353")]
        [NotMapped]
        public string Zamena_Pobr_vent { get => base.V353; set => base.V353 = value;}
        /// <summary>
        /// Phvs, Phvs1 and Phvs2 run in that order from V354 to V368. The similarly named flow
        /// groups come in a different order, Vhvs1 and Vhvs2 first and then Vhvs, so a position
        /// within one section does not carry over to the other.
        /// </summary>
        [MeterSettingsValueNumber("V354")]
        [NotMapped]
        public string Channel_num_Phvs { get => base.V354; set => base.V354 = value;}
        [MeterSettingsValueNumber("V355")]
        [NotMapped]
        public string VPI_Phvs { get => base.V355; set => base.V355 = value;}
        [MeterSettingsValueNumber("V356")]
        [NotMapped]
        public string KT_Phvs { get => base.V356; set => base.V356 = value;}
        [MeterSettingsValueNumber("V357")]
        [NotMapped]
        public string Pressure_measurement_units_Phvs { get => base.V357; set => base.V357 = value;}
        [MeterSettingsValueNumber("V358")]
        [NotMapped]
        public string Zamena_Phvs { get => base.V358; set => base.V358 = value;}
        [MeterSettingsValueNumber("V359")]
        [NotMapped]
        public string Channel_num_Phvs1 { get => base.V359; set => base.V359 = value;}
        [MeterSettingsValueNumber("V360")]
        [NotMapped]
        public string VPI_Phvs1 { get => base.V360; set => base.V360 = value;}
        [MeterSettingsValueNumber("V361")]
        [NotMapped]
        public string KT_Phvs1 { get => base.V361; set => base.V361 = value;}
        [MeterSettingsValueNumber("V362")]
        [NotMapped]
        public string Pressure_measurement_units_Phvs1 { get => base.V362; set => base.V362 = value;}
        [MeterSettingsValueNumber("V363")]
        [NotMapped]
        public string Zamena_Phvs1 { get => base.V363; set => base.V363 = value;}
        [MeterSettingsValueNumber("V364")]
        [NotMapped]
        public string Channel_num_Phvs2 { get => base.V364; set => base.V364 = value;}
        [MeterSettingsValueNumber("V365")]
        [NotMapped]
        public string VPI_Phvs2 { get => base.V365; set => base.V365 = value;}
        [MeterSettingsValueNumber("V366")]
        [NotMapped]
        public string KT_Phvs2 { get => base.V366; set => base.V366 = value;}
        [MeterSettingsValueNumber("V367")]
        [NotMapped]
        public string Pressure_measurement_units_Phvs2 { get => base.V367; set => base.V367 = value;}
        [MeterSettingsValueNumber("V368")]
        [NotMapped]
        public string Zamena_Phvs2 { get => base.V368; set => base.V368 = value;}
        /// <summary>
        /// P1 to P5 take V369 to V393, so PN starts at V(364 + 5N): P1 at V369, P4 at V384.
        /// </summary>
        [MeterSettingsValueNumber("V369")]
        [NotMapped]
        public string Channel_num_P1 { get => base.V369; set => base.V369 = value;}
        [MeterSettingsValueNumber("V370")]
        [NotMapped]
        public string VPI_P1 { get => base.V370; set => base.V370 = value;}
        [MeterSettingsValueNumber("V371")]
        [NotMapped]
        public string KT_P1 { get => base.V371; set => base.V371 = value;}
        [MeterSettingsValueNumber("V372")]
        [NotMapped]
        public string Pressure_measurement_units_P1 { get => base.V372; set => base.V372 = value;}
        [MeterSettingsValueNumber("V373")]
        [NotMapped]
        public string Zamena_P1 { get => base.V373; set => base.V373 = value;}
        [MeterSettingsValueNumber("V374")]
        [NotMapped]
        public string Channel_num_P2 { get => base.V374; set => base.V374 = value;}
        [MeterSettingsValueNumber("V375")]
        [NotMapped]
        public string VPI_P2 { get => base.V375; set => base.V375 = value;}
        [MeterSettingsValueNumber("V376")]
        [NotMapped]
        public string KT_P2 { get => base.V376; set => base.V376 = value;}
        [MeterSettingsValueNumber("V377")]
        [NotMapped]
        public string Pressure_measurement_units_P2 { get => base.V377; set => base.V377 = value;}
        [MeterSettingsValueNumber("V378")]
        [NotMapped]
        public string Zamena_P2 { get => base.V378; set => base.V378 = value;}
        [MeterSettingsValueNumber("V379")]
        [NotMapped]
        public string Channel_num_P3 { get => base.V379; set => base.V379 = value;}
        [MeterSettingsValueNumber("V380")]
        [NotMapped]
        public string VPI_P3 { get => base.V380; set => base.V380 = value;}
        [MeterSettingsValueNumber("V381")]
        [NotMapped]
        public string KT_P3 { get => base.V381; set => base.V381 = value;}
        [MeterSettingsValueNumber("V382")]
        [NotMapped]
        public string Pressure_measurement_units_P3 { get => base.V382; set => base.V382 = value;}
        [MeterSettingsValueNumber("V383")]
        [NotMapped]
        public string Zamena_P3 { get => base.V383; set => base.V383 = value;}
        [MeterSettingsValueNumber("V384")]
        [NotMapped]
        public string Channel_num_P4 { get => base.V384; set => base.V384 = value;}
        [MeterSettingsValueNumber("V385")]
        [NotMapped]
        public string VPI_P4 { get => base.V385; set => base.V385 = value;}
        [MeterSettingsValueNumber("V386")]
        [NotMapped]
        public string KT_P4 { get => base.V386; set => base.V386 = value;}
        [MeterSettingsValueNumber("V387")]
        [NotMapped]
        public string Pressure_measurement_units_P4 { get => base.V387; set => base.V387 = value;}
        [MeterSettingsValueNumber("V388")]
        [NotMapped]
        public string Zamena_P4 { get => base.V388; set => base.V388 = value;}
        /// <summary>
        /// Zamena_P5 at V393 is the last pressure slot of this run; V394 begins the flow groups.
        /// </summary>
        [MeterSettingsValueNumber("V389")]
        [NotMapped]
        public string Channel_num_P5 { get => base.V389; set => base.V389 = value;}
        [MeterSettingsValueNumber("V390")]
        [NotMapped]
        public string VPI_P5 { get => base.V390; set => base.V390 = value;}
        [MeterSettingsValueNumber("V391")]
        [NotMapped]
        public string KT_P5 { get => base.V391; set => base.V391 = value;}
        [MeterSettingsValueNumber("V392")]
        [NotMapped]
        public string Pressure_measurement_units_P5 { get => base.V392; set => base.V392 = value;}
        [MeterSettingsValueNumber("V393")]
        [NotMapped]
        public string Zamena_P5 { get => base.V393; set => base.V393 = value;}
        /// <summary>
        /// The flow groups begin at V394 and use the order Channel_num, Sensor_pulse_weight, Min,
        /// Max, Zamena. From Gpod to Vhvs there are twenty-one of them, V394 to V498, and the Kth
        /// starts at V(389 + 5K): Gpod at V394, Ggvs (K = 9) at V434, Vhvs (K = 21) at V494.
        /// </summary>
        [MeterSettingsValueNumber("V394")]
        [NotMapped]
        public string Channel_num_Gpod { get => base.V394; set => base.V394 = value;}
        /// <summary>
        /// Sensor_pulse_weight_Gpod (V395) is a string, so the class applies no multiplier or unit.
        /// Code that uses the weight has to read and parse it itself.
        /// </summary>
        [MeterSettingsValueNumber("V395")]
        [NotMapped]
        public string Sensor_pulse_weight_Gpod { get => base.V395; set => base.V395 = value;}
        /// <summary>
        /// Min_Gpod and Max_Gpod (V396, V397) are independent strings. Nothing keeps Min at or
        /// below Max, and an empty string or null in either is stored as given.
        /// </summary>
        [MeterSettingsValueNumber("V396")]
        [NotMapped]
        public string Min_Gpod { get => base.V396; set => base.V396 = value;}
        [MeterSettingsValueNumber("V397")]
        [NotMapped]
        public string Max_Gpod { get => base.V397; set => base.V397 = value;}
        [MeterSettingsValueNumber("V398")]
        [NotMapped]
        public string Zamena_Gpod { get => base.V398; set => base.V398 = value;}
        [MeterSettingsValueNumber("V399")]
        [NotMapped]
        public string Channel_num_Gobr { get => base.V399; set => base.V399 = value;}
        [MeterSettingsValueNumber("V400")]
        [NotMapped]
        public string Sensor_pulse_weight_Gobr { get => base.V400; set => base.V400 = value;}
        [MeterSettingsValueNumber("V401")]
        [NotMapped]
        public string Min_Gobr { get => base.V401; set => base.V401 = value;}
        [MeterSettingsValueNumber("V402")]
        [NotMapped]
        public string Max_Gobr { get => base.V402; set => base.V402 = value;}
        [MeterSettingsValueNumber("V403")]
        [NotMapped]
        public string Zamena_Gobr { get => base.V403; set => base.V403 = value;}
        [MeterSettingsValueNumber("V404")]
        [NotMapped]
        public string Channel_num_Ggvs1 { get => base.V404; set => base.V404 = value;}
        [MeterSettingsValueNumber("V405")]
        [NotMapped]
        public string Sensor_pulse_weight_Ggvs1 { get => base.V405; set => base.V405 = value;}
        [MeterSettingsValueNumber("V406")]
        [NotMapped]
        public string Min_Ggvs1 { get => base.V406; set => base.V406 = value;}
        [MeterSettingsValueNumber("V407")]
        [NotMapped]
        public string Max_Ggvs1 { get => base.V407; set => base.V407 = value;}
        [MeterSettingsValueNumber("V408")]
        [NotMapped]
        public string Zamena_Ggvs1 { get => base.V408; set => base.V408 = value;}
        [MeterSettingsValueNumber("V409")]
        [NotMapped]
        public string Channel_num_Ggvs2 { get => base.V409; set => base.V409 = value;}
        [MeterSettingsValueNumber("V410")]
        [NotMapped]
        public string Sensor_pulse_weight_Ggvs2 { get => base.V410; set => base.V410 = value;}
        [MeterSettingsValueNumber("V411")]
        [NotMapped]
        public string Min_Ggvs2 { get => base.V411; set => base.V411 = value;}
        [MeterSettingsValueNumber("V412")]
        [NotMapped]
        public string Max_Ggvs2 { get => base.V412; set => base.V412 = value;}
        [MeterSettingsValueNumber("V413")]
        [NotMapped]
        public string Zamena_Ggvs2 { get => base.V413; set => base.V413 = value;}
        [MeterSettingsValueNumber("V414")]
        [NotMapped]
        public string Channel_num_Gpod_gvs { get => base.V414; set => base.V414 = value;}
        [MeterSettingsValueNumber("V415")]
        [NotMapped]
        public string Sensor_pulse_weight_Gpod_gvs { get => base.V415; set => base.V415 = value;}
        [MeterSettingsValueNumber("V416")]
        [NotMapped]
        public string Min_Gpod_gvs { get => base.V416; set => base.V416 = value;}
        [MeterSettingsValueNumber("V417")]
        [NotMapped]
        public string Max_Gpod_gvs { get => base.V417; set => base.V417 = value;}
        [MeterSettingsValueNumber("V418")]
        [NotMapped]
        public string Zamena_Gpod_gvs { get => base.V418; set => base.V418 = value;}
        [MeterSettingsValueNumber("V419")]
        [NotMapped]
        public string Channel_num_Gcirc { get => base.V419; set => base.V419 = value;}
        [MeterSettingsValueNumber("V420")]
        [NotMapped]
        public string Sensor_pulse_weight_Gcirc { get => base.V420; set => base.V420 = value;}
        [MeterSettingsValueNumber("V421")]
        [NotMapped]
        public string Min_Gcirc { get => base.V421; set => base.V421 = value;}
        [MeterSettingsValueNumber("V422")]
        [NotMapped]
        public string Max_Gcirc { get => base.V422; set => base.V422 = value;}
        [MeterSettingsValueNumber("V423")]
        [NotMapped]
        public string Zamena_Gcirc { get => base.V423; set => base.V423 = value;}
        [MeterSettingsValueNumber("V424")]
        [NotMapped]
        public string Channel_num_Gpodp { get => base.V424; set => base.V424 = value;}
        [MeterSettingsValueNumber("V425")]
        [NotMapped]
        public string Sensor_pulse_weight_Gpodp { get => base.V425; set => base.V425 = value;}
        [MeterSettingsValueNumber("V426")]
        [NotMapped]
        public string Min_Gpodp { get => base.V426; set => base.V426 = value;}
        [MeterSettingsValueNumber("V427")]
        [NotMapped]
        public string Max_Gpodp { get => base.V427; set => base.V427 = value;}
        [MeterSettingsValueNumber("V428")]
        [NotMapped]
        public string Zamena_Gpodp { get => base.V428; set => base.V428 = value;}
        [MeterSettingsValueNumber("V429")]
        [NotMapped]
        public string Channel_num_Ggvs_summer { get => base.V429; set => base.V429 = value;}
        [MeterSettingsValueNumber("V430")]
        [NotMapped]
        public string Sensor_pulse_weight_Ggvs_summer { get => base.V430; set => base.V430 = value;}
        [MeterSettingsValueNumber("V431")]
        [NotMapped]
        public string Min_Ggvs_summer { get => base.V431; set => base.V431 = value;}
        [MeterSettingsValueNumber("V432")]
        [NotMapped]
        public string Max_Ggvs_summer { get => base.V432; set => base.V432 = value;}
        [MeterSettingsValueNumber("V433")]
        [NotMapped]
        public string Zamena_Ggvs_summer { get => base.V433; set => base.V433 = value;}
        /// <summary>
        /// Ggvs at V434 to V438 is separate from Ggvs1, Ggvs2 and Ggvs_summer earlier in this run.
        /// The four share a prefix but no storage.
        /// </summary>
        [MeterSettingsValueNumber("V434")]
        [NotMapped]
        public string Channel_num_Ggvs { get => base.V434; set => base.V434 = value;}
        [MeterSettingsValueNumber("V435")]
        [NotMapped]
        public string Sensor_pulse_weight_Ggvs { get => base.V435; set => base.V435 = value;}
        [MeterSettingsValueNumber("V436")]
        [NotMapped]
        public string Min_Ggvs { get => base.V436; set => base.V436 = value;}
        [MeterSettingsValueNumber("V437")]
        [NotMapped]
        public string Max_Ggvs { get => base.V437; set => base.V437 = value;}
        [MeterSettingsValueNumber("V438")]
        [NotMapped]
        public string Zamena_Ggvs { get => base.V438; set => base.V438 = value;}
        [MeterSettingsValueNumber("V439")]
        [NotMapped]
        public string Channel_num_Gvent { get => base.V439; set => base.V439 = value;}
        [MeterSettingsValueNumber("V440")]
        [NotMapped]
        public string Sensor_pulse_weight_Gvent { get => base.V440; set => base.V440 = value;}
        [MeterSettingsValueNumber("V441")]
        [NotMapped]
        public string Min_Gvent { get => base.V441; set => base.V441 = value;}
        [MeterSettingsValueNumber("V442")]
        [NotMapped]
        public string Max_Gvent { get => base.V442; set => base.V442 = value;}
        [MeterSettingsValueNumber("V443")]
        [NotMapped]
        public string Zamena_Gvent { get => base.V443; set => base.V443 = value;}
        [MeterSettingsValueNumber("V444")]
        [NotMapped]
        public string Channel_num_Gpod_vent { get => base.V444; set => base.V444 = value;}
        [MeterSettingsValueNumber("V445")]
        [NotMapped]
        public string Sensor_pulse_weight_Gpod_vent { get => base.V445; set => base.V445 = value;}
        [MeterSettingsValueNumber("V446")]
        [NotMapped]
        public string Min_Gpod_vent { get => base.V446; set => base.V446 = value;}
        [MeterSettingsValueNumber("V447")]
        [NotMapped]
        public string Max_Gpod_vent { get => base.V447; set => base.V447 = value;}
        [MeterSettingsValueNumber("V448")]
        [NotMapped]
        public string Zamena_Gpod_vent { get => base.V448; set => base.V448 = value;}
        [MeterSettingsValueNumber("V449")]
        [NotMapped]
        public string Channel_num_Gobr_vent { get => base.V449; set => base.V449 = value;}
        [MeterSettingsValueNumber("V450")]
        [NotMapped]
        public string Sensor_pulse_weight_Gobr_vent { get => base.V450; set => base.V450 = value;}
        [MeterSettingsValueNumber("V451")]
        [NotMapped]
        public string Min_Gobr_vent { get => base.V451; set => base.V451 = value;}
        [MeterSettingsValueNumber("V452")]
        [NotMapped]
        public string Max_Gobr_vent { get => base.V452; set => base.V452 = value;}
        [MeterSettingsValueNumber("V453")]
        [NotMapped]
        public string Zamena_Gobr_vent { get => base.V453; set => base.V453 = value;}
        /// <summary>
        /// G1 to G5 fill V454 to V478, so GN starts at V(449 + 5N): G2 at V459, G5 at V474.
        /// </summary>
        [MeterSettingsValueNumber("V454")]
        [NotMapped]
        public string Channel_num_G1 { get => base.V454; set => base.V454 = value;}
        [MeterSettingsValueNumber("V455")]
        [NotMapped]
        public string Sensor_pulse_weight_G1 { get => base.V455; set => base.V455 = value;}
        [MeterSettingsValueNumber("V456")]
        [NotMapped]
        public string Min_G1 { get => base.V456; set => base.V456 = value;}
        [MeterSettingsValueNumber("V457")]
        [NotMapped]
        public string Max_G1 { get => base.V457; set => base.V457 = value;}
        [MeterSettingsValueNumber("V458")]
        [NotMapped]
        public string Zamena_G1 { get => base.V458; set => base.V458 = value;}
        [MeterSettingsValueNumber("V459")]
        [NotMapped]
        public string Channel_num_G2 { get => base.V459; set => base.V459 = value;}
        [MeterSettingsValueNumber("V460")]
        [NotMapped]
        public string Sensor_pulse_weight_G2 { get => base.V460; set => base.V460 = value;}
        [MeterSettingsValueNumber("V461")]
        [NotMapped]
        public string Min_G2 { get => base.V461; set => base.V461 = value;}
        [MeterSettingsValueNumber("V462")]
        [NotMapped]
        public string Max_G2 { get => base.V462; set => base.V462 = value;}
        [MeterSettingsValueNumber("V463")]
        [NotMapped]
        public string Zamena_G2 { get => base.V463; set => base.V463 = value;}
        [MeterSettingsValueNumber("V464")]
        [NotMapped]
        public string Channel_num_G3 { get => base.V464; set => base.V464 = value;}
        [MeterSettingsValueNumber("V465")]
        [NotMapped]
        public string Sensor_pulse_weight_G3 { get => base.V465; set => base.V465 = value;}
        [MeterSettingsValueNumber("V466")]
        [NotMapped]
        public string Min_G3 { get => base.V466; set => base.V466 = value;}
        [MeterSettingsValueNumber("V467")]
        [NotMapped]
        public string Max_G3 { get => base.V467; set => base.V467 = value;}
        [MeterSettingsValueNumber("V468")]
        [NotMapped]
        public string Zamena_G3 { get => base.V468; set => base.V468 = value;}
        [MeterSettingsValueNumber("V469")]
        [NotMapped]
        public string Channel_num_G4 { get => base.V469; set => base.V469 = value;}
        [MeterSettingsValueNumber("V470")]
        [NotMapped]
        public string Sensor_pulse_weight_G4 { get => base.V470; set => base.V470 = value;}
        [MeterSettingsValueNumber("V471")]
        [NotMapped]
        public string Min_G4 { get => base.V471; set => base.V471 = value;}
        [MeterSettingsValueNumber("V472")]
        [NotMapped]
        public string Max_G4 { get => base.V472; set => base.V472 = value;}
        [MeterSettingsValueNumber("V473")]
        [NotMapped]
        public string Zamena_G4 { get => base.V473; set => base.V473 = value;}
        [MeterSettingsValueNumber("V474")]
        [NotMapped]
        public string Channel_num_G5 { get => base.V474; set => base.V474 = value;}
        [MeterSettingsValueNumber("V475")]
        [NotMapped]
        public string Sensor_pulse_weight_G5 { get => base.V475; set => base.V475 = value;}
        [MeterSettingsValueNumber("V476")]
        [NotMapped]
        public string Min_G5 { get => base.V476; set => base.V476 = value;}
        [MeterSettingsValueNumber("V477")]
        [NotMapped]
        public string Max_G5 { get => base.V477; set => base.V477 = value;}
        [MeterSettingsValueNumber("V478")]
        [NotMapped]
        public string Zamena_G5 { get => base.V478; set => base.V478 = value;}
        /// <summary>
        /// Ghvs at V479 to V483 is the last G group. The three V groups after it use the same
        /// five-slot layout, so the stride carries straight on to V484.
        /// </summary>
        [MeterSettingsValueNumber("V479")]
        [NotMapped]
        public string Channel_num_Ghvs { get => base.V479; set => base.V479 = value;}
        [MeterSettingsValueNumber("V480")]
        [NotMapped]
        public string Sensor_pulse_weight_Ghvs { get => base.V480; set => base.V480 = value;}
        [MeterSettingsValueNumber("V481")]
        [NotMapped]
        public string Min_Ghvs { get => base.V481; set => base.V481 = value;}
        [MeterSettingsValueNumber("V482")]
        [NotMapped]
        public string Max_Ghvs { get => base.V482; set => base.V482 = value;}
        [MeterSettingsValueNumber("V483")]
        [NotMapped]
        public string Zamena_Ghvs { get => base.V483; set => base.V483 = value;}
        /// <summary>
        /// Vhvs1 and Vhvs2 (starting at V484 and V489) come before the unsuffixed Vhvs at V494. A
        /// fourth group of this layout, Vhvs3, is declared at the end at V771 to V775, and
        /// Min_freq_Vhvs is elsewhere again, at V562.
        /// </summary>
        [MeterSettingsValueNumber("V484")]
        [NotMapped]
        public string Channel_num_Vhvs1 { get => base.V484; set => base.V484 = value;}
        [MeterSettingsValueNumber("V485")]
        [NotMapped]
        public string Sensor_pulse_weight_Vhvs1 { get => base.V485; set => base.V485 = value;}
        [MeterSettingsValueNumber("V486")]
        [NotMapped]
        public string Min_Vhvs1 { get => base.V486; set => base.V486 = value;}
        [MeterSettingsValueNumber("V487")]
        [NotMapped]
        public string Max_Vhvs1 { get => base.V487; set => base.V487 = value;}
        [MeterSettingsValueNumber("V488")]
        [NotMapped]
        public string Zamena_Vhvs1 { get => base.V488; set => base.V488 = value;}
        [MeterSettingsValueNumber("V489")]
        [NotMapped]
        public string Channel_num_Vhvs2 { get => base.V489; set => base.V489 = value;}
        [MeterSettingsValueNumber("V490")]
        [NotMapped]
        public string Sensor_pulse_weight_Vhvs2 { get => base.V490; set => base.V490 = value;}
        [MeterSettingsValueNumber("V491")]
        [NotMapped]
        public string Min_Vhvs2 { get => base.V491; set => base.V491 = value;}
        [MeterSettingsValueNumber("V492")]
        [NotMapped]
        public string Max_Vhvs2 { get => base.V492; set => base.V492 = value;}
        [MeterSettingsValueNumber("V493")]
        [NotMapped]
        public string Zamena_Vhvs2 { get => base.V493; set => base.V493 = value;}
        /// <summary>
        /// Vhvs ends the flow run with Zamena_Vhvs at V498. The next slots hold single settings
        /// rather than another sensor group.
        /// </summary>
        [MeterSettingsValueNumber("V494")]
        [NotMapped]
        public string Channel_num_Vhvs { get => base.V494; set => base.V494 = value;}
        [MeterSettingsValueNumber("V495")]
        [NotMapped]
        public string Sensor_pulse_weight_Vhvs { get => base.V495; set => base.V495 = value;}
        [MeterSettingsValueNumber("V496")]
        [NotMapped]
        public string Min_Vhvs { get => base.V496; set => base.V496 = value;}
        [MeterSettingsValueNumber("V497")]
        [NotMapped]
        public string Max_Vhvs { get => base.V497; set => base.V497 = value;}
        [MeterSettingsValueNumber("V498")]
        [NotMapped]
        public string Zamena_Vhvs { get => base.V498; set => base.V498 = value;}
        /// <summary>
        /// Time_klapan_opening through Type_OS_klapan take V499 to V503. The opening and closing
        /// times are separate strings, and no common unit is enforced here.
        /// </summary>
        [MeterSettingsValueNumber("V499")]
        [NotMapped]
        public string Time_klapan_opening { get => base.V499; set => base.V499 = value;}
        [MeterSettingsValueNumber("V500")]
        [NotMapped]
        public string Time_klapan_closing { get => base.V500; set => base.V500 = value;}
        [MeterSettingsValueNumber("V501")]
        [NotMapped]
        public string MIN_SHIM_klapan { get => base.V501; set => base.V501 = value;}
        /// <summary>
        /// Position_ns_klapan and Type_OS_klapan are stored verbatim. The class maps no codes to
        /// meanings, so whatever strings the caller chooses are the values kept.
        /// </summary>
        [MeterSettingsValueNumber("V502")]
        [NotMapped]
        public string Position_ns_klapan { get => base.V502; set => base.V502 = value;}
        [MeterSettingsValueNumber("V503")]
        [NotMapped]
        public string Type_OS_klapan { get => base.V503; set => base.V503 = value;}
        /// <summary>
        /// Password_naladchik is another plain string slot, V504. It goes through the same public
        /// getter and setter as every other property here, and this class applies no masking,
        /// hashing or other transformation to it.
        /// </summary>
        [MeterSettingsValueNumber("V504")]
        [NotMapped]
        public string Password_naladchik { get => base.V504; set => base.V504 = value;}
        /// <summary>
        /// Checkout_hour and Checkout_day (V505, V506) are distinct from Check_out_hour and
        /// Check_out_day at V3 and V4. An update through one spelling does not reach the other
        /// pair.
        /// </summary>
        [MeterSettingsValueNumber("V505")]
        [NotMapped]
        public string Checkout_hour { get => base.V505; set => base.V505 = value;}
        [MeterSettingsValueNumber("V506")]
        [NotMapped]
        public string Checkout_day { get => base.V506; set => base.V506 = value;}
        /// <summary>
        /// R0_Tvozd, Max_temp_Tvozd, Min_temp_Tvozd and Corr_Tvozd (V507–V510) complete the Tvozd
        /// settings begun at V200. Tpod and Tobr have their extra slots at V724 and later, but
        /// Tvozd's are here, and they include the Max_temp that the first Tvozd group lacks.
        /// </summary>
        [MeterSettingsValueNumber("V507")]
        [NotMapped]
        public string R0_Tvozd { get => base.V507; set => base.V507 = value;}
        [MeterSettingsValueNumber("V508")]
        [NotMapped]
        public string Max_temp_Tvozd { get => base.V508; set => base.V508 = value;}
        [MeterSettingsValueNumber("V509")]
        [NotMapped]
        public string Min_temp_Tvozd { get => base.V509; set => base.V509 = value;}
        [MeterSettingsValueNumber("V510")]
        [NotMapped]
        public string Corr_Tvozd { get => base.V510; set => base.V510 = value;}
        /// <summary>
        /// Holiday_list, Workday_list and Weekends (V511–V513) each hold a whole list in one
        /// string. The class does not split, sort or deduplicate entries, so the separator and
        /// format are set entirely by the code that writes them.
        /// </summary>
        [MeterSettingsValueNumber("V511")]
        [NotMapped]
        public string Holiday_list { get => base.V511; set => base.V511 = value;}
        [MeterSettingsValueNumber("V512")]
        [NotMapped]
        public string Workday_list { get => base.V512; set => base.V512 = value;}
        [MeterSettingsValueNumber("V513")]
        [NotMapped]
        public string Weekends { get => base.V513; set => base.V513 = value;}
        /// <summary>
        /// Mask_nst, Mask_nsd and Mask_p (V514–V516) carry no season suffix and are stored apart
        /// from the seasonal masks at V175 to V189.
        /// </summary>
        [MeterSettingsValueNumber("V514")]
        [NotMapped]
        public string Mask_nst { get => base.V514; set => base.V514 = value;}
        [MeterSettingsValueNumber("V515")]
        [NotMapped]
        public string Mask_nsd { get => base.V515; set => base.V515 = value;}
        [MeterSettingsValueNumber("V516")]
        [NotMapped]
        public string Mask_p { get => base.V516; set => base.V516 = value;}
        /// <summary>
        /// Koef_prop_vtc at V517 is followed by Koef_dif_tpod at V518. Koef_prop_tpod is declared
        /// elsewhere, at V581, so the tpod coefficients are not adjacent.
        /// </summary>
        [MeterSettingsValueNumber("V517")]
        [NotMapped]
        public string Koef_prop_vtc { get => base.V517; set => base.V517 = value;}
        [MeterSettingsValueNumber("V518")]
        [NotMapped]
        public string Koef_dif_tpod { get => base.V518; set => base.V518 = value;}
        /// <summary>
        /// The three Zone_of_ins vtc slots, incr, decr and diff (V519–V521), are independent
        /// strings; nothing relates one to another.
        /// </summary>
        [MeterSettingsValueNumber("V519")]
        [NotMapped]
        public string Zone_of_ins_incr_vtc { get => base.V519; set => base.V519 = value;}
        [MeterSettingsValueNumber("V520")]
        [NotMapped]
        public string Zone_of_ins_decr_vtc { get => base.V520; set => base.V520 = value;}
        [MeterSettingsValueNumber("V521")]
        [NotMapped]
        public string Zone_of_ins_diff_vtc { get => base.V521; set => base.V521 = value;}
        /// <summary>
        /// KPD_TO_dop_gvs, Ogr_tobr_dop_gvs and Ogr_tobr_dop1_gvs occupy V522 to V524. The dop and
        /// dop1 variants are two slots, not one value with two names.
        /// </summary>
        [MeterSettingsValueNumber("V522")]
        [NotMapped]
        public string KPD_TO_dop_gvs { get => base.V522; set => base.V522 = value;}
        [MeterSettingsValueNumber("V523")]
        [NotMapped]
        public string Ogr_tobr_dop_gvs { get => base.V523; set => base.V523 = value;}
        [MeterSettingsValueNumber("V524")]
        [NotMapped]
        public string Ogr_tobr_dop1_gvs { get => base.V524; set => base.V524 = value;}
        /// <summary>
        /// Alg_ogr_vtc heads V525 to V529, followed by Min_vtc_ogr_vtc, Max_vtc_ogr_vtc,
        /// Corr_tgvs_ogr_vtc and Dopusk_ogr_vtc. Min_vtc_ogr_vtc and Max_vtc_ogr_vtc are distinct
        /// from Min_Vtc and Max_Vtc at V542 and V543.
        /// </summary>
        [MeterSettingsValueNumber("V525")]
        [NotMapped]
        public string Alg_ogr_vtc { get => base.V525; set => base.V525 = value;}
        [MeterSettingsValueNumber("V526")]
        [NotMapped]
        public string Min_vtc_ogr_vtc { get => base.V526; set => base.V526 = value;}
        [MeterSettingsValueNumber("V527")]
        [NotMapped]
        public string Max_vtc_ogr_vtc { get => base.V527; set => base.V527 = value;}
        [MeterSettingsValueNumber("V528")]
        [NotMapped]
        public string Corr_tgvs_ogr_vtc { get => base.V528; set => base.V528 = value;}
        [MeterSettingsValueNumber("V529")]
        [NotMapped]
        public string Dopusk_ogr_vtc { get => base.V529; set => base.V529 = value;}
        /// <summary>
        /// Tsmesi is a seven-slot temperature group at V530 to V536, in the order Channel_num, R0,
        /// W100, NSH, Max_temp, Min_temp, Corr. It has no R_tek or Zamena slot, and its R0 comes
        /// before W100, whereas in Tgvs R0 comes after W100.
        /// </summary>
        [MeterSettingsValueNumber("V530")]
        [NotMapped]
        public string Channel_num_Tsmesi { get => base.V530; set => base.V530 = value;}
        [MeterSettingsValueNumber("V531")]
        [NotMapped]
        public string R0_Tsmesi { get => base.V531; set => base.V531 = value;}
        [MeterSettingsValueNumber("V532")]
        [NotMapped]
        public string W100_Tsmesi { get => base.V532; set => base.V532 = value;}
        [MeterSettingsValueNumber("V533")]
        [NotMapped]
        public string NSH_Tsmesi { get => base.V533; set => base.V533 = value;}
        [MeterSettingsValueNumber("V534")]
        [NotMapped]
        public string Max_temp_Tsmesi { get => base.V534; set => base.V534 = value;}
        [MeterSettingsValueNumber("V535")]
        [NotMapped]
        public string Min_temp_Tsmesi { get => base.V535; set => base.V535 = value;}
        [MeterSettingsValueNumber("V536")]
        [NotMapped]
        public string Corr_Tsmesi { get => base.V536; set => base.V536 = value;}
        /// <summary>
        /// Vgvs (V537–V540), Vtc (V541–V544), Vcirc (V558–V561), Vot (V569–V572) and Vpodm
        /// (V573–V576) share a four-slot order: Channel_num, Min, Max, Min_freq. This differs from
        /// the five-slot Vhvs groups, which have Sensor_pulse_weight and Zamena but no Min_freq.
        /// </summary>
        [MeterSettingsValueNumber("V537")]
        [NotMapped]
        public string Channel_num_Vgvs { get => base.V537; set => base.V537 = value;}
        [MeterSettingsValueNumber("V538")]
        [NotMapped]
        public string Min_Vgvs { get => base.V538; set => base.V538 = value;}
        [MeterSettingsValueNumber("V539")]
        [NotMapped]
        public string Max_Vgvs { get => base.V539; set => base.V539 = value;}
        [MeterSettingsValueNumber("V540")]
        [NotMapped]
        public string Min_freq_Vgvs { get => base.V540; set => base.V540 = value;}
        [MeterSettingsValueNumber("V541")]
        [NotMapped]
        public string Channel_num_Vtc { get => base.V541; set => base.V541 = value;}
        [MeterSettingsValueNumber("V542")]
        [NotMapped]
        public string Min_Vtc { get => base.V542; set => base.V542 = value;}
        [MeterSettingsValueNumber("V543")]
        [NotMapped]
        public string Max_Vtc { get => base.V543; set => base.V543 = value;}
        [MeterSettingsValueNumber("V544")]
        [NotMapped]
        public string Min_freq_Vtc { get => base.V544; set => base.V544 = value;}
        /// <summary>
        /// Kontr_vodorazb_min, zaderzhka and corr (V545–V547) are separate strings. None of them is
        /// checked against Vgvs or any other group here.
        /// </summary>
        [MeterSettingsValueNumber("V545")]
        [NotMapped]
        public string Kontr_vodorazb_min { get => base.V545; set => base.V545 = value;}
        [MeterSettingsValueNumber("V546")]
        [NotMapped]
        public string Kontr_vodorazb_zaderzhka { get => base.V546; set => base.V546 = value;}
        [MeterSettingsValueNumber("V547")]
        [NotMapped]
        public string Kontr_vodorazb_corr { get => base.V547; set => base.V547 = value;}
        /// <summary>
        /// R0_Tcirc, NSH_Tcirc, Min_temp_Tcirc and Corr_Tcirc (V548–V551) complete Tcirc from V225.
        /// Reconfiguring Tcirc means touching both ranges.
        /// </summary>
        [MeterSettingsValueNumber("V548")]
        [NotMapped]
        public string R0_Tcirc { get => base.V548; set => base.V548 = value;}
        [MeterSettingsValueNumber("V549")]
        [NotMapped]
        public string NSH_Tcirc { get => base.V549; set => base.V549 = value;}
        [MeterSettingsValueNumber("V550")]
        [NotMapped]
        public string Min_temp_Tcirc { get => base.V550; set => base.V550 = value;}
        [MeterSettingsValueNumber("V551")]
        [NotMapped]
        public string Corr_Tcirc { get => base.V551; set => base.V551 = value;}
        /// <summary>
        /// Thvs is a six-slot group at V552 to V557: Channel_num, R0, W100, Max_temp, Min_temp,
        /// Corr, with no NSH, R_tek or Zamena. Thvs1 and Thvs2, at V761 and V766, use the usual
        /// five-slot layout instead, so the three share a prefix but not a shape.
        /// </summary>
        [MeterSettingsValueNumber("V552")]
        [NotMapped]
        public string Channel_num_Thvs { get => base.V552; set => base.V552 = value;}
        [MeterSettingsValueNumber("V553")]
        [NotMapped]
        public string R0_Thvs { get => base.V553; set => base.V553 = value;}
        [MeterSettingsValueNumber("V554")]
        [NotMapped]
        public string W100_Thvs { get => base.V554; set => base.V554 = value;}
        [MeterSettingsValueNumber("V555")]
        [NotMapped]
        public string Max_temp_Thvs { get => base.V555; set => base.V555 = value;}
        [MeterSettingsValueNumber("V556")]
        [NotMapped]
        public string Min_temp_Thvs { get => base.V556; set => base.V556 = value;}
        [MeterSettingsValueNumber("V557")]
        [NotMapped]
        public string Corr_Thvs { get => base.V557; set => base.V557 = value;}
        /// <summary>
        /// Vcirc at V558 to V561 follows the four-slot layout. Channel_num_Vcirc is a different
        /// slot from Channel_num_Gcirc at V419 and Channel_num_Tcirc at V225.
        /// </summary>
        [MeterSettingsValueNumber("V558")]
        [NotMapped]
        public string Channel_num_Vcirc { get => base.V558; set => base.V558 = value;}
        [MeterSettingsValueNumber("V559")]
        [NotMapped]
        public string Min_Vcirc { get => base.V559; set => base.V559 = value;}
        [MeterSettingsValueNumber("V560")]
        [NotMapped]
        public string Max_Vcirc { get => base.V560; set => base.V560 = value;}
        [MeterSettingsValueNumber("V561")]
        [NotMapped]
        public string Min_freq_Vcirc { get => base.V561; set => base.V561 = value;}
        /// <summary>
        /// Min_freq_Vhvs at V562 is the single Min_freq setting named for Vhvs. The Vhvs groups at
        /// V484–V498 and V771–V775 have no Min_freq slot of their own.
        /// </summary>
        [MeterSettingsValueNumber("V562")]
        [NotMapped]
        public string Min_freq_Vhvs { get => base.V562; set => base.V562 = value;}
        /// <summary>
        /// Tot at V563 to V568 follows the same six-slot order as Thvs: Channel_num, R0, W100,
        /// Max_temp, Min_temp, Corr.
        /// </summary>
        [MeterSettingsValueNumber("V563")]
        [NotMapped]
        public string Channel_num_Tot { get => base.V563; set => base.V563 = value;}
        [MeterSettingsValueNumber("V564")]
        [NotMapped]
        public string R0_Tot { get => base.V564; set => base.V564 = value;}
        [MeterSettingsValueNumber("V565")]
        [NotMapped]
        public string W100_Tot { get => base.V565; set => base.V565 = value;}
        [MeterSettingsValueNumber("V566")]
        [NotMapped]
        public string Max_temp_Tot { get => base.V566; set => base.V566 = value;}
        [MeterSettingsValueNumber("V567")]
        [NotMapped]
        public string Min_temp_Tot { get => base.V567; set => base.V567 = value;}
        [MeterSettingsValueNumber("V568")]
        [NotMapped]
        public string Corr_Tot { get => base.V568; set => base.V568 = value;}
        /// <summary>
        /// Vot (V569–V572) directly follows Tot and uses the four-slot Channel_num, Min, Max,
        /// Min_freq layout.
        /// </summary>
        [MeterSettingsValueNumber("V569")]
        [NotMapped]
        public string Channel_num_Vot { get => base.V569; set => base.V569 = value;}
        [MeterSettingsValueNumber("V570")]
        [NotMapped]
        public string Min_Vot { get => base.V570; set => base.V570 = value;}
        [MeterSettingsValueNumber("V571")]
        [NotMapped]
        public string Max_Vot { get => base.V571; set => base.V571 = value;}
        [MeterSettingsValueNumber("V572")]
        [NotMapped]
        public string Min_freq_Vot { get => base.V572; set => base.V572 = value;}
        /// <summary>
        /// Vpodm at V573 to V576 is the last four-slot V group in this class.
        /// </summary>
        [MeterSettingsValueNumber("V573")]
        [NotMapped]
        public string Channel_num_Vpodm { get => base.V573; set => base.V573 = value;}
        [MeterSettingsValueNumber("V574")]
        [NotMapped]
        public string Min_Vpodm { get => base.V574; set => base.V574 = value;}
        [MeterSettingsValueNumber("V575")]
        [NotMapped]
        public string Max_Vpodm { get => base.V575; set => base.V575 = value;}
        [MeterSettingsValueNumber("V576")]
        [NotMapped]
        public string Min_freq_Vpodm { get => base.V576; set => base.V576 = value;}
        /// <summary>
        /// Ust_komn_temp_korr_otop at V577 stands alone. Usl_temp (V695) and Ust_temp_gvs (V684)
        /// are separate slots.
        /// </summary>
        [MeterSettingsValueNumber("V577")]
        [NotMapped]
        public string Ust_komn_temp_korr_otop { get => base.V577; set => base.V577 = value;}
        /// <summary>
        /// Qmax_dop_tepl_sch, Tvozd_min_dop_tepl_sch and Ogr_tobr_dop_tepl_sch (V578–V580) share
        /// the dop_tepl_sch suffix with Qdop_dop_tepl_sch, which is declared much later, at V758.
        /// </summary>
        [MeterSettingsValueNumber("V578")]
        [NotMapped]
        public string Qmax_dop_tepl_sch { get => base.V578; set => base.V578 = value;}
        [MeterSettingsValueNumber("V579")]
        [NotMapped]
        public string Tvozd_min_dop_tepl_sch { get => base.V579; set => base.V579 = value;}
        [MeterSettingsValueNumber("V580")]
        [NotMapped]
        public string Ogr_tobr_dop_tepl_sch { get => base.V580; set => base.V580 = value;}
        /// <summary>
        /// Koef_prop_tpod (V581) and the two tpod Zone_of_ins slots (V582, V583) sit 63 slots after
        /// Koef_dif_tpod at V518. Edit these tpod settings by name, not by position.
        /// </summary>
        [MeterSettingsValueNumber("V581")]
        [NotMapped]
        public string Koef_prop_tpod { get => base.V581; set => base.V581 = value;}
        [MeterSettingsValueNumber("V582")]
        [NotMapped]
        public string Zone_of_ins_ust_tpod { get => base.V582; set => base.V582 = value;}
        [MeterSettingsValueNumber("V583")]
        [NotMapped]
        public string Zone_of_ins_proizv_tpod { get => base.V583; set => base.V583 = value;}
        /// <summary>
        /// The numbered point sets start here. Y1 to Y8_Tpod_Tvozd take V584 to V591, and X1 to
        /// X8_Tpod_Tvozd take V592 to V599. Point N of this set is X at V(591 + N) and Y at V(583 +
        /// N); point 3, for example, is X3 at V594 and Y3 at V586. The class does not check that
        /// the X values ascend or that both halves are filled.
        /// </summary>
        [MeterSettingsValueNumber("V584")]
        [NotMapped]
        public string Y1_Tpod_Tvozd { get => base.V584; set => base.V584 = value;}
        [MeterSettingsValueNumber("V585")]
        [NotMapped]
        public string Y2_Tpod_Tvozd { get => base.V585; set => base.V585 = value;}
        [MeterSettingsValueNumber("V586")]
        [NotMapped]
        public string Y3_Tpod_Tvozd { get => base.V586; set => base.V586 = value;}
        [MeterSettingsValueNumber("V587")]
        [NotMapped]
        public string Y4_Tpod_Tvozd { get => base.V587; set => base.V587 = value;}
        [MeterSettingsValueNumber("V588")]
        [NotMapped]
        public string Y5_Tpod_Tvozd { get => base.V588; set => base.V588 = value;}
        [MeterSettingsValueNumber("V589")]
        [NotMapped]
        public string Y6_Tpod_Tvozd { get => base.V589; set => base.V589 = value;}
        [MeterSettingsValueNumber("V590")]
        [NotMapped]
        public string Y7_Tpod_Tvozd { get => base.V590; set => base.V590 = value;}
        [MeterSettingsValueNumber("V591")]
        [NotMapped]
        public string Y8_Tpod_Tvozd { get => base.V591; set => base.V591 = value;}
        /// <summary>
        /// For Tpod_Tvozd the X slots come after the Y slots, but for Tobr_Tvozd the X slots
        /// (V600–V607) come before the Y slots (V616–V623). The X/Y order differs from set to set,
        /// so look up every slot by name.
        /// </summary>
        [MeterSettingsValueNumber("V592")]
        [NotMapped]
        public string X1_Tpod_Tvozd { get => base.V592; set => base.V592 = value;}
        [MeterSettingsValueNumber("V593")]
        [NotMapped]
        public string X2_Tpod_Tvozd { get => base.V593; set => base.V593 = value;}
        [MeterSettingsValueNumber("V594")]
        [NotMapped]
        public string X3_Tpod_Tvozd { get => base.V594; set => base.V594 = value;}
        [MeterSettingsValueNumber("V595")]
        [NotMapped]
        public string X4_Tpod_Tvozd { get => base.V595; set => base.V595 = value;}
        [MeterSettingsValueNumber("V596")]
        [NotMapped]
        public string X5_Tpod_Tvozd { get => base.V596; set => base.V596 = value;}
        [MeterSettingsValueNumber("V597")]
        [NotMapped]
        public string X6_Tpod_Tvozd { get => base.V597; set => base.V597 = value;}
        [MeterSettingsValueNumber("V598")]
        [NotMapped]
        public string X7_Tpod_Tvozd { get => base.V598; set => base.V598 = value;}
        [MeterSettingsValueNumber("V599")]
        [NotMapped]
        public string X8_Tpod_Tvozd { get => base.V599; set => base.V599 = value;}
        /// <summary>
        /// X1 to X8_Tobr_Tvozd at V600 to V607 are separated from their Y slots by the eight
        /// Y_Ttc_Tvozd slots. Xn_Tobr_Tvozd is at V(599 + n) and Yn_Tobr_Tvozd at V(615 + n),
        /// sixteen apart.
        /// </summary>
        [MeterSettingsValueNumber("V600")]
        [NotMapped]
        public string X1_Tobr_Tvozd { get => base.V600; set => base.V600 = value;}
        [MeterSettingsValueNumber("V601")]
        [NotMapped]
        public string X2_Tobr_Tvozd { get => base.V601; set => base.V601 = value;}
        [MeterSettingsValueNumber("V602")]
        [NotMapped]
        public string X3_Tobr_Tvozd { get => base.V602; set => base.V602 = value;}
        [MeterSettingsValueNumber("V603")]
        [NotMapped]
        public string X4_Tobr_Tvozd { get => base.V603; set => base.V603 = value;}
        [MeterSettingsValueNumber("V604")]
        [NotMapped]
        public string X5_Tobr_Tvozd { get => base.V604; set => base.V604 = value;}
        [MeterSettingsValueNumber("V605")]
        [NotMapped]
        public string X6_Tobr_Tvozd { get => base.V605; set => base.V605 = value;}
        [MeterSettingsValueNumber("V606")]
        [NotMapped]
        public string X7_Tobr_Tvozd { get => base.V606; set => base.V606 = value;}
        [MeterSettingsValueNumber("V607")]
        [NotMapped]
        public string X8_Tobr_Tvozd { get => base.V607; set => base.V607 = value;}
        /// <summary>
        /// Y1 to Y8_Ttc_Tvozd (V608–V615) have no X slots bearing the Ttc_Tvozd name in this class.
        /// They sit between the X and Y halves of Tobr_Tvozd.
        /// </summary>
        [MeterSettingsValueNumber("V608")]
        [NotMapped]
        public string Y1_Ttc_Tvozd { get => base.V608; set => base.V608 = value;}
        [MeterSettingsValueNumber("V609")]
        [NotMapped]
        public string Y2_Ttc_Tvozd { get => base.V609; set => base.V609 = value;}
        [MeterSettingsValueNumber("V610")]
        [NotMapped]
        public string Y3_Ttc_Tvozd { get => base.V610; set => base.V610 = value;}
        [MeterSettingsValueNumber("V611")]
        [NotMapped]
        public string Y4_Ttc_Tvozd { get => base.V611; set => base.V611 = value;}
        [MeterSettingsValueNumber("V612")]
        [NotMapped]
        public string Y5_Ttc_Tvozd { get => base.V612; set => base.V612 = value;}
        [MeterSettingsValueNumber("V613")]
        [NotMapped]
        public string Y6_Ttc_Tvozd { get => base.V613; set => base.V613 = value;}
        [MeterSettingsValueNumber("V614")]
        [NotMapped]
        public string Y7_Ttc_Tvozd { get => base.V614; set => base.V614 = value;}
        [MeterSettingsValueNumber("V615")]
        [NotMapped]
        public string Y8_Ttc_Tvozd { get => base.V615; set => base.V615 = value;}
        /// <summary>
        /// Y1 to Y8_Tobr_Tvozd at V616 to V623 pair by name with the X slots at V600 to V607.
        /// Writing the eight Y values leaves the X slots as they were.
        /// </summary>
        [MeterSettingsValueNumber("V616")]
        [NotMapped]
        public string Y1_Tobr_Tvozd { get => base.V616; set => base.V616 = value;}
        [MeterSettingsValueNumber("V617")]
        [NotMapped]
        public string Y2_Tobr_Tvozd { get => base.V617; set => base.V617 = value;}
        [MeterSettingsValueNumber("V618")]
        [NotMapped]
        public string Y3_Tobr_Tvozd { get => base.V618; set => base.V618 = value;}
        [MeterSettingsValueNumber("V619")]
        [NotMapped]
        public string Y4_Tobr_Tvozd { get => base.V619; set => base.V619 = value;}
        [MeterSettingsValueNumber("V620")]
        [NotMapped]
        public string Y5_Tobr_Tvozd { get => base.V620; set => base.V620 = value;}
        [MeterSettingsValueNumber("V621")]
        [NotMapped]
        public string Y6_Tobr_Tvozd { get => base.V621; set => base.V621 = value;}
        [MeterSettingsValueNumber("V622")]
        [NotMapped]
        public string Y7_Tobr_Tvozd { get => base.V622; set => base.V622 = value;}
        [MeterSettingsValueNumber("V623")]
        [NotMapped]
        public string Y8_Tobr_Tvozd { get => base.V623; set => base.V623 = value;}
        /// <summary>
        /// Y1 to Y8_Tpod_Ttc (V624–V631) are followed by X1 to X8_Ttc (V632–V639), whose names
        /// carry only Ttc. The class does not link the two sets, so which X values a consumer pairs
        /// with these Y values is decided outside this class.
        /// </summary>
        [MeterSettingsValueNumber("V624")]
        [NotMapped]
        public string Y1_Tpod_Ttc { get => base.V624; set => base.V624 = value;}
        [MeterSettingsValueNumber("V625")]
        [NotMapped]
        public string Y2_Tpod_Ttc { get => base.V625; set => base.V625 = value;}
        [MeterSettingsValueNumber("V626")]
        [NotMapped]
        public string Y3_Tpod_Ttc { get => base.V626; set => base.V626 = value;}
        [MeterSettingsValueNumber("V627")]
        [NotMapped]
        public string Y4_Tpod_Ttc { get => base.V627; set => base.V627 = value;}
        [MeterSettingsValueNumber("V628")]
        [NotMapped]
        public string Y5_Tpod_Ttc { get => base.V628; set => base.V628 = value;}
        [MeterSettingsValueNumber("V629")]
        [NotMapped]
        public string Y6_Tpod_Ttc { get => base.V629; set => base.V629 = value;}
        [MeterSettingsValueNumber("V630")]
        [NotMapped]
        public string Y7_Tpod_Ttc { get => base.V630; set => base.V630 = value;}
        [MeterSettingsValueNumber("V631")]
        [NotMapped]
        public string Y8_Tpod_Ttc { get => base.V631; set => base.V631 = value;}
        /// <summary>
        /// X1_Ttc to X8_Ttc take V632 to V639, so Xn_Ttc is at V(631 + n). X8_Ttc at V639 is
        /// followed by the four tgvs tuning slots, not by more point data.
        /// </summary>
        [MeterSettingsValueNumber("V632")]
        [NotMapped]
        public string X1_Ttc { get => base.V632; set => base.V632 = value;}
        [MeterSettingsValueNumber("V633")]
        [NotMapped]
        public string X2_Ttc { get => base.V633; set => base.V633 = value;}
        [MeterSettingsValueNumber("V634")]
        [NotMapped]
        public string X3_Ttc { get => base.V634; set => base.V634 = value;}
        [MeterSettingsValueNumber("V635")]
        [NotMapped]
        public string X4_Ttc { get => base.V635; set => base.V635 = value;}
        [MeterSettingsValueNumber("V636")]
        [NotMapped]
        public string X5_Ttc { get => base.V636; set => base.V636 = value;}
        [MeterSettingsValueNumber("V637")]
        [NotMapped]
        public string X6_Ttc { get => base.V637; set => base.V637 = value;}
        [MeterSettingsValueNumber("V638")]
        [NotMapped]
        public string X7_Ttc { get => base.V638; set => base.V638 = value;}
        [MeterSettingsValueNumber("V639")]
        [NotMapped]
        public string X8_Ttc { get => base.V639; set => base.V639 = value;}
        /// <summary>
        /// Koef_prop_tgvs, Koef_dif_tgvs and the two tgvs Zone_of_ins slots (V640–V643) break up
        /// the point sets. The Tobr_Ttc set resumes at V644, so the point data does not form one
        /// continuous range from V584 to V659.
        /// </summary>
        [MeterSettingsValueNumber("V640")]
        [NotMapped]
        public string Koef_prop_tgvs { get => base.V640; set => base.V640 = value;}
        [MeterSettingsValueNumber("V641")]
        [NotMapped]
        public string Koef_dif_tgvs { get => base.V641; set => base.V641 = value;}
        [MeterSettingsValueNumber("V642")]
        [NotMapped]
        public string Zone_of_ins_ust_tgvs { get => base.V642; set => base.V642 = value;}
        [MeterSettingsValueNumber("V643")]
        [NotMapped]
        public string Zone_of_ins_proizv_tgvs { get => base.V643; set => base.V643 = value;}
        /// <summary>
        /// Y1 to Y8_Tobr_Ttc at V644 to V651 come before X1 to X8_Tobr_Ttc at V652 to V659. Yn is
        /// at V(643 + n) and Xn at V(651 + n), eight apart.
        /// </summary>
        [MeterSettingsValueNumber("V644")]
        [NotMapped]
        public string Y1_Tobr_Ttc { get => base.V644; set => base.V644 = value;}
        [MeterSettingsValueNumber("V645")]
        [NotMapped]
        public string Y2_Tobr_Ttc { get => base.V645; set => base.V645 = value;}
        [MeterSettingsValueNumber("V646")]
        [NotMapped]
        public string Y3_Tobr_Ttc { get => base.V646; set => base.V646 = value;}
        [MeterSettingsValueNumber("V647")]
        [NotMapped]
        public string Y4_Tobr_Ttc { get => base.V647; set => base.V647 = value;}
        [MeterSettingsValueNumber("V648")]
        [NotMapped]
        public string Y5_Tobr_Ttc { get => base.V648; set => base.V648 = value;}
        [MeterSettingsValueNumber("V649")]
        [NotMapped]
        public string Y6_Tobr_Ttc { get => base.V649; set => base.V649 = value;}
        [MeterSettingsValueNumber("V650")]
        [NotMapped]
        public string Y7_Tobr_Ttc { get => base.V650; set => base.V650 = value;}
        [MeterSettingsValueNumber("V651")]
        [NotMapped]
        public string Y8_Tobr_Ttc { get => base.V651; set => base.V651 = value;}
        /// <summary>
        /// X8_Tobr_Ttc at V659 is the last point slot; the schedule settings start at V660.
        /// </summary>
        [MeterSettingsValueNumber("V652")]
        [NotMapped]
        public string X1_Tobr_Ttc { get => base.V652; set => base.V652 = value;}
        [MeterSettingsValueNumber("V653")]
        [NotMapped]
        public string X2_Tobr_Ttc { get => base.V653; set => base.V653 = value;}
        [MeterSettingsValueNumber("V654")]
        [NotMapped]
        public string X3_Tobr_Ttc { get => base.V654; set => base.V654 = value;}
        [MeterSettingsValueNumber("V655")]
        [NotMapped]
        public string X4_Tobr_Ttc { get => base.V655; set => base.V655 = value;}
        [MeterSettingsValueNumber("V656")]
        [NotMapped]
        public string X5_Tobr_Ttc { get => base.V656; set => base.V656 = value;}
        [MeterSettingsValueNumber("V657")]
        [NotMapped]
        public string X6_Tobr_Ttc { get => base.V657; set => base.V657 = value;}
        [MeterSettingsValueNumber("V658")]
        [NotMapped]
        public string X7_Tobr_Ttc { get => base.V658; set => base.V658 = value;}
        [MeterSettingsValueNumber("V659")]
        [NotMapped]
        public string X8_Tobr_Ttc { get => base.V659; set => base.V659 = value;}
        /// <summary>
        /// The workday schedule stores four times, Time_T1 to Time_T4_workdays at V660 to V663, and
        /// then five modes at V664 to V668. The modes are named for the spans 00–T1, T1–T2, T2–T3,
        /// T3–T4 and T4–24. Keep five modes for four times when adding entries; the class does not
        /// check that the times parse or ascend.
        /// </summary>
        [MeterSettingsValueNumber("V660")]
        [NotMapped]
        public string Time_T1_workdays { get => base.V660; set => base.V660 = value;}
        [MeterSettingsValueNumber("V661")]
        [NotMapped]
        public string Time_T2_workdays { get => base.V661; set => base.V661 = value;}
        [MeterSettingsValueNumber("V662")]
        [NotMapped]
        public string Time_T3_workdays { get => base.V662; set => base.V662 = value;}
        [MeterSettingsValueNumber("V663")]
        [NotMapped]
        public string Time_T4_workdays { get => base.V663; set => base.V663 = value;}
        /// <summary>
        /// Mode_00_T1_workdays through Mode_T4_24_workdays are strings. The class has no list of
        /// allowed modes, so any text is stored.
        /// </summary>
        [MeterSettingsValueNumber("V664")]
        [NotMapped]
        public string Mode_00_T1_workdays { get => base.V664; set => base.V664 = value;}
        [MeterSettingsValueNumber("V665")]
        [NotMapped]
        public string Mode_T1_T2_workdays { get => base.V665; set => base.V665 = value;}
        [MeterSettingsValueNumber("V666")]
        [NotMapped]
        public string Mode_T2_T3_workdays { get => base.V666; set => base.V666 = value;}
        [MeterSettingsValueNumber("V667")]
        [NotMapped]
        public string Mode_T3_T4_workdays { get => base.V667; set => base.V667 = value;}
        [MeterSettingsValueNumber("V668")]
        [NotMapped]
        public string Mode_T4_24_workdays { get => base.V668; set => base.V668 = value;}
        /// <summary>
        /// The weekend schedule repeats the workday shape nine slots later: Time_T1_weekends is
        /// V669 (V660 + 9) and Mode_T4_24_weekends is V677 (V668 + 9).
        /// </summary>
        [MeterSettingsValueNumber("V669")]
        [NotMapped]
        public string Time_T1_weekends { get => base.V669; set => base.V669 = value;}
        [MeterSettingsValueNumber("V670")]
        [NotMapped]
        public string Time_T2_weekends { get => base.V670; set => base.V670 = value;}
        [MeterSettingsValueNumber("V671")]
        [NotMapped]
        public string Time_T3_weekends { get => base.V671; set => base.V671 = value;}
        [MeterSettingsValueNumber("V672")]
        [NotMapped]
        public string Time_T4_weekends { get => base.V672; set => base.V672 = value;}
        [MeterSettingsValueNumber("V673")]
        [NotMapped]
        public string Mode_00_T1_weekends { get => base.V673; set => base.V673 = value;}
        [MeterSettingsValueNumber("V674")]
        [NotMapped]
        public string Mode_T1_T2_weekends { get => base.V674; set => base.V674 = value;}
        [MeterSettingsValueNumber("V675")]
        [NotMapped]
        public string Mode_T2_T3_weekends { get => base.V675; set => base.V675 = value;}
        [MeterSettingsValueNumber("V676")]
        [NotMapped]
        public string Mode_T3_T4_weekends { get => base.V676; set => base.V676 = value;}
        [MeterSettingsValueNumber("V677")]
        [NotMapped]
        public string Mode_T4_24_weekends { get => base.V677; set => base.V677 = value;}
        /// <summary>
        /// Type_of_graph_otop, Type_of_regul_otop and Type_of_regul_gvs (V678–V680) are free
        /// strings, and no enumeration restricts them here.
        /// </summary>
        [MeterSettingsValueNumber("V678")]
        [NotMapped]
        public string Type_of_graph_otop { get => base.V678; set => base.V678 = value;}
        [MeterSettingsValueNumber("V679")]
        [NotMapped]
        public string Type_of_regul_otop { get => base.V679; set => base.V679 = value;}
        [MeterSettingsValueNumber("V680")]
        [NotMapped]
        public string Type_of_regul_gvs { get => base.V680; set => base.V680 = value;}
        /// <summary>
        /// Corr_ust_norm_gvs, Corr_ust_ekon_gvs and Corr_ust_comf_gvs (V681–V683) have otop
        /// counterparts eleven slots on: norm 681 → 692, ekon 682 → 693, comf 683 → 694.
        /// </summary>
        [MeterSettingsValueNumber("V681")]
        [NotMapped]
        public string Corr_ust_norm_gvs { get => base.V681; set => base.V681 = value;}
        [MeterSettingsValueNumber("V682")]
        [NotMapped]
        public string Corr_ust_ekon_gvs { get => base.V682; set => base.V682 = value;}
        [MeterSettingsValueNumber("V683")]
        [NotMapped]
        public string Corr_ust_comf_gvs { get => base.V683; set => base.V683 = value;}
        /// <summary>
        /// Ust_temp_gvs at V684 is a single value between the gvs corrections and the gvs Tobr
        /// limit block.
        /// </summary>
        [MeterSettingsValueNumber("V684")]
        [NotMapped]
        public string Ust_temp_gvs { get => base.V684; set => base.V684 = value;}
        /// <summary>
        /// Alg_ogr_tobr_gvs through Zone_of_ins_dif_tobr_gvs (V685–V691) parallel the otop block at
        /// V698 to V705 with one shift, because the gvs block has no Koef_infl slot.
        /// Alg_ogr_tobr_gvs at V685 pairs with Alg_ogr_tobr at V698, thirteen on.
        /// Koef_prop_tobr_gvs at V687 pairs with Koef_prop_tobr_otop at V701, fourteen on.
        /// </summary>
        [MeterSettingsValueNumber("V685")]
        [NotMapped]
        public string Alg_ogr_tobr_gvs { get => base.V685; set => base.V685 = value;}
        [MeterSettingsValueNumber("V686")]
        [NotMapped]
        public string Tobr_min_ogr_gvs { get => base.V686; set => base.V686 = value;}
        [MeterSettingsValueNumber("V687")]
        [NotMapped]
        public string Koef_prop_tobr_gvs { get => base.V687; set => base.V687 = value;}
        [MeterSettingsValueNumber("V688")]
        [NotMapped]
        public string Koef_dif_tobr_gvs { get => base.V688; set => base.V688 = value;}
        /// <summary>
        /// Period_SHIM_tobr_gvs (V689) is one of four Period_SHIM slots, with Period_SHIM_tobr_otop
        /// at V703, Period_SHIM_p at V710 and Period_SHIM_kontr_ttc at V752. They are independent,
        /// and MIN_SHIM_klapan at V501 is yet another separate slot.
        /// </summary>
        [MeterSettingsValueNumber("V689")]
        [NotMapped]
        public string Period_SHIM_tobr_gvs { get => base.V689; set => base.V689 = value;}
        [MeterSettingsValueNumber("V690")]
        [NotMapped]
        public string Zone_of_ins_tobr_gvs { get => base.V690; set => base.V690 = value;}
        [MeterSettingsValueNumber("V691")]
        [NotMapped]
        public string Zone_of_ins_dif_tobr_gvs { get => base.V691; set => base.V691 = value;}
        /// <summary>
        /// Corr_ust_norm_otop to Corr_ust_comf_otop (V692–V694) follow the same norm, ekon, comf
        /// order as the gvs corrections at V681 to V683.
        /// </summary>
        [MeterSettingsValueNumber("V692")]
        [NotMapped]
        public string Corr_ust_norm_otop { get => base.V692; set => base.V692 = value;}
        [MeterSettingsValueNumber("V693")]
        [NotMapped]
        public string Corr_ust_ekon_otop { get => base.V693; set => base.V693 = value;}
        [MeterSettingsValueNumber("V694")]
        [NotMapped]
        public string Corr_ust_comf_otop { get => base.V694; set => base.V694 = value;}
        /// <summary>
        /// Usl_temp, Zone_of_ins_Tkomf and Koef_infl_dtp_dtkomf (V695–V697) sit between the otop
        /// corrections and the otop Tobr block.
        /// </summary>
        [MeterSettingsValueNumber("V695")]
        [NotMapped]
        public string Usl_temp { get => base.V695; set => base.V695 = value;}
        [MeterSettingsValueNumber("V696")]
        [NotMapped]
        public string Zone_of_ins_Tkomf { get => base.V696; set => base.V696 = value;}
        [MeterSettingsValueNumber("V697")]
        [NotMapped]
        public string Koef_infl_dtp_dtkomf { get => base.V697; set => base.V697 = value;}
        /// <summary>
        /// Alg_ogr_tobr to Zone_of_ins_dif_tobr_otop (V698–V705) form eight slots.
        /// Koef_infl_dtp_dtobr at V700 has a similarly named slot, Koef_infl_dtp_dtkomf, three
        /// slots earlier at V697.
        /// </summary>
        [MeterSettingsValueNumber("V698")]
        [NotMapped]
        public string Alg_ogr_tobr { get => base.V698; set => base.V698 = value;}
        [MeterSettingsValueNumber("V699")]
        [NotMapped]
        public string Tobr_min { get => base.V699; set => base.V699 = value;}
        [MeterSettingsValueNumber("V700")]
        [NotMapped]
        public string Koef_infl_dtp_dtobr { get => base.V700; set => base.V700 = value;}
        [MeterSettingsValueNumber("V701")]
        [NotMapped]
        public string Koef_prop_tobr_otop { get => base.V701; set => base.V701 = value;}
        [MeterSettingsValueNumber("V702")]
        [NotMapped]
        public string Koef_dif_tobr_otop { get => base.V702; set => base.V702 = value;}
        [MeterSettingsValueNumber("V703")]
        [NotMapped]
        public string Period_SHIM_tobr_otop { get => base.V703; set => base.V703 = value;}
        [MeterSettingsValueNumber("V704")]
        [NotMapped]
        public string Zone_of_ins_tobr_otop { get => base.V704; set => base.V704 = value;}
        [MeterSettingsValueNumber("V705")]
        [NotMapped]
        public string Zone_of_ins_dif_tobr_otop { get => base.V705; set => base.V705 = value;}
        /// <summary>
        /// Alg_ogr_p, P_max and the five p tuning slots (V706–V712) follow the same seven-slot
        /// shape as the gvs Tobr block: algorithm, limit, Koef_prop, Koef_dif, Period_SHIM and two
        /// Zone_of_ins slots.
        /// </summary>
        [MeterSettingsValueNumber("V706")]
        [NotMapped]
        public string Alg_ogr_p { get => base.V706; set => base.V706 = value;}
        [MeterSettingsValueNumber("V707")]
        [NotMapped]
        public string P_max { get => base.V707; set => base.V707 = value;}
        [MeterSettingsValueNumber("V708")]
        [NotMapped]
        public string Koef_prop_p { get => base.V708; set => base.V708 = value;}
        [MeterSettingsValueNumber("V709")]
        [NotMapped]
        public string Koef_dif_p { get => base.V709; set => base.V709 = value;}
        [MeterSettingsValueNumber("V710")]
        [NotMapped]
        public string Period_SHIM_p { get => base.V710; set => base.V710 = value;}
        [MeterSettingsValueNumber("V711")]
        [NotMapped]
        public string Zone_of_ins_p { get => base.V711; set => base.V711 = value;}
        [MeterSettingsValueNumber("V712")]
        [NotMapped]
        public string Zone_of_ins_dif_p { get => base.V712; set => base.V712 = value;}
        /// <summary>
        /// Alg_season_popravka and the three nastr slots, Tvozd_nastr, Ttc_nastr and Tobr_nastr
        /// (V713–V716), are independent strings.
        /// </summary>
        [MeterSettingsValueNumber("V713")]
        [NotMapped]
        public string Alg_season_popravka { get => base.V713; set => base.V713 = value;}
        [MeterSettingsValueNumber("V714")]
        [NotMapped]
        public string Tvozd_nastr { get => base.V714; set => base.V714 = value;}
        [MeterSettingsValueNumber("V715")]
        [NotMapped]
        public string Ttc_nastr { get => base.V715; set => base.V715 = value;}
        [MeterSettingsValueNumber("V716")]
        [NotMapped]
        public string Tobr_nastr { get => base.V716; set => base.V716 = value;}
        /// <summary>
        /// Ttc is a seven-slot group at V717 to V723, in the same order as Tsmesi at V530:
        /// Channel_num, R0, W100, NSH, Max_temp, Min_temp, Corr.
        /// </summary>
        [MeterSettingsValueNumber("V717")]
        [NotMapped]
        public string Channel_num_Ttc { get => base.V717; set => base.V717 = value;}
        [MeterSettingsValueNumber("V718")]
        [NotMapped]
        public string R0_Ttc { get => base.V718; set => base.V718 = value;}
        [MeterSettingsValueNumber("V719")]
        [NotMapped]
        public string W100_Ttc { get => base.V719; set => base.V719 = value;}
        [MeterSettingsValueNumber("V720")]
        [NotMapped]
        public string NSH_Ttc { get => base.V720; set => base.V720 = value;}
        [MeterSettingsValueNumber("V721")]
        [NotMapped]
        public string Max_temp_Ttc { get => base.V721; set => base.V721 = value;}
        [MeterSettingsValueNumber("V722")]
        [NotMapped]
        public string Min_temp_Ttc { get => base.V722; set => base.V722 = value;}
        [MeterSettingsValueNumber("V723")]
        [NotMapped]
        public string Corr_Ttc { get => base.V723; set => base.V723 = value;}
        /// <summary>
        /// R0_Tpod, NSH_Tpod, Min_temp_Tpod and Corr_Tpod (V724–V727) extend the Tpod group at
        /// V190. Its five slots plus these four make nine, the same members Tgvs keeps in one range
        /// at V240 to V248.
        /// </summary>
        [MeterSettingsValueNumber("V724")]
        [NotMapped]
        public string R0_Tpod { get => base.V724; set => base.V724 = value;}
        [MeterSettingsValueNumber("V725")]
        [NotMapped]
        public string NSH_Tpod { get => base.V725; set => base.V725 = value;}
        [MeterSettingsValueNumber("V726")]
        [NotMapped]
        public string Min_temp_Tpod { get => base.V726; set => base.V726 = value;}
        [MeterSettingsValueNumber("V727")]
        [NotMapped]
        public string Corr_Tpod { get => base.V727; set => base.V727 = value;}
        /// <summary>
        /// R0_Tobr, NSH_Tobr, Min_temp_Tobr and Corr_Tobr (V728–V731) extend Tobr from V195 in the
        /// same way, four slots after the Tpod extension.
        /// </summary>
        [MeterSettingsValueNumber("V728")]
        [NotMapped]
        public string R0_Tobr { get => base.V728; set => base.V728 = value;}
        [MeterSettingsValueNumber("V729")]
        [NotMapped]
        public string NSH_Tobr { get => base.V729; set => base.V729 = value;}
        [MeterSettingsValueNumber("V730")]
        [NotMapped]
        public string Min_temp_Tobr { get => base.V730; set => base.V730 = value;}
        [MeterSettingsValueNumber("V731")]
        [NotMapped]
        public string Corr_Tobr { get => base.V731; set => base.V731 = value;}
        /// <summary>
        /// Tkomn at V732 to V738 uses the seven-slot order of Ttc and Tsmesi.
        /// </summary>
        [MeterSettingsValueNumber("V732")]
        [NotMapped]
        public string Channel_num_Tkomn { get => base.V732; set => base.V732 = value;}
        [MeterSettingsValueNumber("V733")]
        [NotMapped]
        public string R0_Tkomn { get => base.V733; set => base.V733 = value;}
        [MeterSettingsValueNumber("V734")]
        [NotMapped]
        public string W100_Tkomn { get => base.V734; set => base.V734 = value;}
        [MeterSettingsValueNumber("V735")]
        [NotMapped]
        public string NSH_Tkomn { get => base.V735; set => base.V735 = value;}
        [MeterSettingsValueNumber("V736")]
        [NotMapped]
        public string Max_temp_Tkomn { get => base.V736; set => base.V736 = value;}
        [MeterSettingsValueNumber("V737")]
        [NotMapped]
        public string Min_temp_Tkomn { get => base.V737; set => base.V737 = value;}
        [MeterSettingsValueNumber("V738")]
        [NotMapped]
        public string Corr_Tkomn { get => base.V738; set => base.V738 = value;}
        /// <summary>
        /// Channel_num_P, VPI_P, KT_P and Pressure_measurement_units_P (V739–V742) match the first
        /// four members of a pressure group but have no Zamena_P. They are separate from P1 to P5
        /// at V369 to V393.
        /// </summary>
        [MeterSettingsValueNumber("V739")]
        [NotMapped]
        public string Channel_num_P { get => base.V739; set => base.V739 = value;}
        [MeterSettingsValueNumber("V740")]
        [NotMapped]
        public string VPI_P { get => base.V740; set => base.V740 = value;}
        [MeterSettingsValueNumber("V741")]
        [NotMapped]
        public string KT_P { get => base.V741; set => base.V741 = value;}
        [MeterSettingsValueNumber("V742")]
        [NotMapped]
        public string Pressure_measurement_units_P { get => base.V742; set => base.V742 = value;}
        /// <summary>
        /// Alg_antibact, Tantibact, Time_antibact, Day_of_week_antibact and Duration_antibact take
        /// V743 to V747, five separate strings.
        /// </summary>
        [MeterSettingsValueNumber("V743")]
        [NotMapped]
        public string Alg_antibact { get => base.V743; set => base.V743 = value;}
        [MeterSettingsValueNumber("V744")]
        [NotMapped]
        public string Tantibact { get => base.V744; set => base.V744 = value;}
        [MeterSettingsValueNumber("V745")]
        [NotMapped]
        public string Time_antibact { get => base.V745; set => base.V745 = value;}
        /// <summary>
        /// Day_of_week_antibact is a string, so nothing here limits it to a weekday name or number.
        /// Time_antibact and Duration_antibact likewise carry no unit.
        /// </summary>
        [MeterSettingsValueNumber("V746")]
        [NotMapped]
        public string Day_of_week_antibact { get => base.V746; set => base.V746 = value;}
        [MeterSettingsValueNumber("V747")]
        [NotMapped]
        public string Duration_antibact { get => base.V747; set => base.V747 = value;}
        /// <summary>
        /// Alg_kontr_ttc to Zone_of_ins_dif_kontr_ttc (V748–V754) use the seven-slot tuning shape
        /// of the gvs and p blocks: algorithm, Kontr_ttc_tmin, Koef_prop, Koef_dif, Period_SHIM and
        /// two Zone_of_ins slots.
        /// </summary>
        [MeterSettingsValueNumber("V748")]
        [NotMapped]
        public string Alg_kontr_ttc { get => base.V748; set => base.V748 = value;}
        [MeterSettingsValueNumber("V749")]
        [NotMapped]
        public string Kontr_ttc_tmin { get => base.V749; set => base.V749 = value;}
        [MeterSettingsValueNumber("V750")]
        [NotMapped]
        public string Koef_prop_ttc { get => base.V750; set => base.V750 = value;}
        [MeterSettingsValueNumber("V751")]
        [NotMapped]
        public string Koef_dif_ttc { get => base.V751; set => base.V751 = value;}
        [MeterSettingsValueNumber("V752")]
        [NotMapped]
        public string Period_SHIM_kontr_ttc { get => base.V752; set => base.V752 = value;}
        [MeterSettingsValueNumber("V753")]
        [NotMapped]
        public string Zone_of_ins_kontr_ttc { get => base.V753; set => base.V753 = value;}
        [MeterSettingsValueNumber("V754")]
        [NotMapped]
        public string Zone_of_ins_dif_kontr_ttc { get => base.V754; set => base.V754 = value;}
        /// <summary>
        /// Corr_perepad_p_alg, Corr_perepad_p_dP0 and Corr_perepad_p_koef_prop_max (V755–V757) are
        /// three separate slots with no cross-checks.
        /// </summary>
        [MeterSettingsValueNumber("V755")]
        [NotMapped]
        public string Corr_perepad_p_alg { get => base.V755; set => base.V755 = value;}
        [MeterSettingsValueNumber("V756")]
        [NotMapped]
        public string Corr_perepad_p_dP0 { get => base.V756; set => base.V756 = value;}
        [MeterSettingsValueNumber("V757")]
        [NotMapped]
        public string Corr_perepad_p_koef_prop_max { get => base.V757; set => base.V757 = value;}
        /// <summary>
        /// Qdop_dop_tepl_sch at V758 shares its suffix with the dop_tepl_sch slots at V578 to V580
        /// but is stored here.
        /// </summary>
        [MeterSettingsValueNumber("V758")]
        [NotMapped]
        public string Qdop_dop_tepl_sch { get => base.V758; set => base.V758 = value;}
        /// <summary>
        /// Alg_ogr_Qtc and Max_ogr_Qtc (V759, V760) form a two-slot pair; this class has no Min
        /// slot for Qtc.
        /// </summary>
        [MeterSettingsValueNumber("V759")]
        [NotMapped]
        public string Alg_ogr_Qtc { get => base.V759; set => base.V759 = value;}
        [MeterSettingsValueNumber("V760")]
        [NotMapped]
        public string Max_ogr_Qtc { get => base.V760; set => base.V760 = value;}
        /// <summary>
        /// Thvs1 (V761–V765) and Thvs2 (V766–V770) use the usual five-slot temperature order
        /// Channel_num, W100, Max_temp, R_tek, Zamena, not the six-slot Thvs layout at V552.
        /// </summary>
        [MeterSettingsValueNumber("V761")]
        [NotMapped]
        public string Channel_num_Thvs1 { get => base.V761; set => base.V761 = value;}
        [MeterSettingsValueNumber("V762")]
        [NotMapped]
        public string W100_Thvs1 { get => base.V762; set => base.V762 = value;}
        [MeterSettingsValueNumber("V763")]
        [NotMapped]
        public string Max_temp_Thvs1 { get => base.V763; set => base.V763 = value;}
        [MeterSettingsValueNumber("V764")]
        [NotMapped]
        public string R_tek_Thvs1 { get => base.V764; set => base.V764 = value;}
        [MeterSettingsValueNumber("V765")]
        [NotMapped]
        public string Zamena_Thvs1 { get => base.V765; set => base.V765 = value;}
        /// <summary>
        /// A Thvs2 slot is the matching Thvs1 slot plus five, e.g. Zamena_Thvs1 V765 → Zamena_Thvs2
        /// V770.
        /// </summary>
        [MeterSettingsValueNumber("V766")]
        [NotMapped]
        public string Channel_num_Thvs2 { get => base.V766; set => base.V766 = value;}
        [MeterSettingsValueNumber("V767")]
        [NotMapped]
        public string W100_Thvs2 { get => base.V767; set => base.V767 = value;}
        [MeterSettingsValueNumber("V768")]
        [NotMapped]
        public string Max_temp_Thvs2 { get => base.V768; set => base.V768 = value;}
        [MeterSettingsValueNumber("V769")]
        [NotMapped]
        public string R_tek_Thvs2 { get => base.V769; set => base.V769 = value;}
        [MeterSettingsValueNumber("V770")]
        [NotMapped]
        public string Zamena_Thvs2 { get => base.V770; set => base.V770 = value;}
        /// <summary>
        /// Vhvs3 at V771 to V775 uses the flow-group order Channel_num, Sensor_pulse_weight, Min,
        /// Max, Zamena, like Vhvs1 and Vhvs2. It starts 277 slots after Vhvs at V494.
        /// </summary>
        [MeterSettingsValueNumber("V771")]
        [NotMapped]
        public string Channel_num_Vhvs3 { get => base.V771; set => base.V771 = value;}
        [MeterSettingsValueNumber("V772")]
        [NotMapped]
        public string Sensor_pulse_weight_Vhvs3 { get => base.V772; set => base.V772 = value;}
        [MeterSettingsValueNumber("V773")]
        [NotMapped]
        public string Min_Vhvs3 { get => base.V773; set => base.V773 = value;}
        [MeterSettingsValueNumber("V774")]
        [NotMapped]
        public string Max_Vhvs3 { get => base.V774; set => base.V774 = value;}
        /// <summary>
        /// Zamena_Vhvs3 maps V775, the highest slot this class uses. A new property must wrap a
        /// member that exists on MeterSettingsValue and that no property here already wraps, since
        /// two properties on one slot would silently overwrite each other.
        /// </summary>
        [MeterSettingsValueNumber("V775")]
        [NotMapped]
        public string Zamena_Vhvs3 { get => base.V775; set => base.V775 = value;}
    }
}
