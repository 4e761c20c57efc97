/*
 * Stores meter readings on a MeterValue under named properties while keeping them in the base
 * class's numbered nullable double slots V1 to V294. Each property passes values straight through:
 * the getter returns one base slot and the setter writes that same slot, with no conversion, range
 * check or added state. Every property has [NotMapped], so an Entity Framework model maps only the
 * base members. Every property also has a MeterValueNumber attribute naming the slot it aliases.
 * Five properties here are themselves named V1 to V5 and alias V205 to V209, which hides the
 * inherited members of those names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Welnolin.Base.Dispatcher.Entities;
namespace Welnolin.Programs.Tbk.TbkDispatcher.Entities
{
	/// <summary>
	/// The class declares no fields, so an instance holds only the state its MeterValue base holds,
	/// and serializing it captures nothing more; every property below is a view into that state. V1
	/// to V5 are redeclared here without override, so which slot a caller reaches by those names
	/// depends on the static type of the reference.
	/// </summary>
	[Serializable]
	public class TbkValue : MeterValue
	{
		/// <summary>
		/// The attribute string names the base slot, not the property. It must match the slot the
		/// accessors touch, here V1. If they differ, anything that finds values through the
		/// attribute works on a different slot from the one this property reads and writes.
		/// </summary>
		[MeterValueNumber("V1")]
		[NotMapped]
		public double? T_obr
		{
			// The base qualifier is required here and in the next four properties, because this
			// class declares its own V1 further down and an unqualified V1 would bind to that
			// alias of V205. Example: setting T_obr to 5.0 writes base.V1. Afterwards tbk.V1 on a
			// TbkValue reference returns whatever V205 holds, while the same object seen as a
			// MeterValue returns 5.0 from V1.
			get
			{
				return base.V1;
			}
			// Null passes straight through, so assigning null to T_obr empties the slot rather
			// than keeping the old value. NaN and infinities are stored unchanged as well, since
			// no check runs.
			set
			{
				base.V1 = value;
			}
		}

		/// <summary>
		/// T_pod uses slot V2 through base; dropping the qualifier from either accessor would
		/// silently redirect it to the local V2, which aliases V206.
		/// </summary>
		[MeterValueNumber("V2")]
		[NotMapped]
		public double? T_pod
		{
			get
			{
				return base.V2;
			}
			set
			{
				base.V2 = value;
			}
		}

		/// <summary>
		/// T_hi uses slot V3 through base; an unqualified V3 inside this class means the local
		/// property over V207.
		/// </summary>
		[MeterValueNumber("V3")]
		[NotMapped]
		public double? T_hi
		{
			get
			{
				return base.V3;
			}
			set
			{
				base.V3 = value;
			}
		}

		/// <summary>
		/// P_pod uses slot V4 through base; an unqualified V4 would resolve to the local alias of
		/// V208.
		/// </summary>
		[MeterValueNumber("V4")]
		[NotMapped]
		public double? P_pod
		{
			get
			{
				return base.V4;
			}
			set
			{
				base.V4 = value;
			}
		}

		/// <summary>
		/// P_obr is the last property that needs the base qualifier, because V5 is the highest slot
		/// name this class redeclares; from V6 upward the accessors name the inherited slots
		/// directly.
		/// </summary>
		[MeterValueNumber("V5")]
		[NotMapped]
		public double? P_obr
		{
			get
			{
				return base.V5;
			}
			set
			{
				base.V5 = value;
			}
		}

		/// <summary>
		/// No local member is named V6 or higher, so these unqualified names bind to the inherited
		/// slots. Adding a property named like one of them, such as V6, would hide the slot and
		/// redirect every accessor that uses the bare name, with only a hiding warning from the
		/// compiler.
		/// </summary>
		[MeterValueNumber("V6")]
		[NotMapped]
		public double? P_hi
		{
			get
			{
				return V6;
			}
			set
			{
				V6 = value;
			}
		}

		/// <summary>
		/// Slots are taken in declaration order, one new slot per property, so V7 follows V6 and
		/// the numbering has no gaps up to V294. No two named properties share a slot.
		/// </summary>
		[MeterValueNumber("V7")]
		[NotMapped]
		public double? V_pod
		{
			get
			{
				return V7;
			}
			set
			{
				V7 = value;
			}
		}

		[MeterValueNumber("V8")]
		[NotMapped]
		public double? G_pod
		{
			get
			{
				return V8;
			}
			set
			{
				V8 = value;
			}
		}

		[MeterValueNumber("V9")]
		[NotMapped]
		public double? V_obr
		{
			get
			{
				return V9;
			}
			set
			{
				V9 = value;
			}
		}

		[MeterValueNumber("V10")]
		[NotMapped]
		public double? G_obr
		{
			get
			{
				return V10;
			}
			set
			{
				V10 = value;
			}
		}

		[MeterValueNumber("V11")]
		[NotMapped]
		public double? Q_pot_zima
		{
			get
			{
				return V11;
			}
			set
			{
				V11 = value;
			}
		}

		[MeterValueNumber("V12")]
		[NotMapped]
		public double? Q_pot_leto
		{
			get
			{
				return V12;
			}
			set
			{
				V12 = value;
			}
		}

		[MeterValueNumber("V13")]
		[NotMapped]
		public double? Q_otop
		{
			get
			{
				return V13;
			}
			set
			{
				V13 = value;
			}
		}

		[MeterValueNumber("V14")]
		[NotMapped]
		public double? Q_utech
		{
			get
			{
				return V14;
			}
			set
			{
				V14 = value;
			}
		}

		[MeterValueNumber("V15")]
		[NotMapped]
		public double? V_pod_itog
		{
			get
			{
				return V15;
			}
			set
			{
				V15 = value;
			}
		}

		[MeterValueNumber("V16")]
		[NotMapped]
		public double? G_pod_itog
		{
			get
			{
				return V16;
			}
			set
			{
				V16 = value;
			}
		}

		[MeterValueNumber("V17")]
		[NotMapped]
		public double? V_obr_itog
		{
			get
			{
				return V17;
			}
			set
			{
				V17 = value;
			}
		}

		[MeterValueNumber("V18")]
		[NotMapped]
		public double? G_obr_itog
		{
			get
			{
				return V18;
			}
			set
			{
				V18 = value;
			}
		}

		[MeterValueNumber("V19")]
		[NotMapped]
		public double? Q_pot_zima_itog
		{
			get
			{
				return V19;
			}
			set
			{
				V19 = value;
			}
		}

		[MeterValueNumber("V20")]
		[NotMapped]
		public double? Q_pot_leto_itog
		{
			get
			{
				return V20;
			}
			set
			{
				V20 = value;
			}
		}

		[MeterValueNumber("V21")]
		[NotMapped]
		public double? Q_otop_itog
		{
			get
			{
				return V21;
			}
			set
			{
				V21 = value;
			}
		}

		[MeterValueNumber("V22")]
		[NotMapped]
		public double? Q_utech_itog
		{
			get
			{
				return V22;
			}
			set
			{
				V22 = value;
			}
		}

		[MeterValueNumber("V23")]
		[NotMapped]
		public double? T_pod_srvz
		{
			get
			{
				return V23;
			}
			set
			{
				V23 = value;
			}
		}

		[MeterValueNumber("V24")]
		[NotMapped]
		public double? T_obr_srvz
		{
			get
			{
				return V24;
			}
			set
			{
				V24 = value;
			}
		}

		[MeterValueNumber("V25")]
		[NotMapped]
		public double? T_nv
		{
			get
			{
				return V25;
			}
			set
			{
				V25 = value;
			}
		}

		/// <summary>
		/// The Time__ properties keep their double underscores as written. Each is an ordinary
		/// double? alias, here over V26, and its value is returned exactly as stored, with no unit
		/// or integer conversion.
		/// </summary>
		[MeterValueNumber("V26")]
		[NotMapped]
		public double? Time__G_pod__out_min
		{
			get
			{
				return V26;
			}
			set
			{
				V26 = value;
			}
		}

		/// <summary>
		/// The out_min and out_max pairs are not laid out uniformly. Here min takes V26 and max
		/// V27, but later pairs put max first (V154, V156) or place all five min slots before all
		/// five max slots (V233 to V242).
		/// </summary>
		[MeterValueNumber("V27")]
		[NotMapped]
		public double? Time__G_pod__out_max
		{
			get
			{
				return V27;
			}
			set
			{
				V27 = value;
			}
		}

		[MeterValueNumber("V28")]
		[NotMapped]
		public double? Time__G_obr__out_min
		{
			get
			{
				return V28;
			}
			set
			{
				V28 = value;
			}
		}

		[MeterValueNumber("V29")]
		[NotMapped]
		public double? Time__G_obr__out_max
		{
			get
			{
				return V29;
			}
			set
			{
				V29 = value;
			}
		}

		/// <summary>
		/// Worktime_zima (V30), Worktime_leto (V31), Worktime (V173) and All_worktime (V270) are
		/// four separate slots. Nothing here keeps them consistent with one another; each holds
		/// only what was last written to it.
		/// </summary>
		[MeterValueNumber("V30")]
		[NotMapped]
		public double? Worktime_zima
		{
			get
			{
				return V30;
			}
			set
			{
				V30 = value;
			}
		}

		[MeterValueNumber("V31")]
		[NotMapped]
		public double? Worktime_leto
		{
			get
			{
				return V31;
			}
			set
			{
				V31 = value;
			}
		}

		[MeterValueNumber("V32")]
		[NotMapped]
		public double? Time__fail_power
		{
			get
			{
				return V32;
			}
			set
			{
				V32 = value;
			}
		}

		[MeterValueNumber("V33")]
		[NotMapped]
		public double? Time__functional_fail_zima
		{
			get
			{
				return V33;
			}
			set
			{
				V33 = value;
			}
		}

		[MeterValueNumber("V34")]
		[NotMapped]
		public double? Time__functional_fail_leto
		{
			get
			{
				return V34;
			}
			set
			{
				V34 = value;
			}
		}

		[MeterValueNumber("V35")]
		[NotMapped]
		public double? Time__dtop__out_npi
		{
			get
			{
				return V35;
			}
			set
			{
				V35 = value;
			}
		}

		[MeterValueNumber("V36")]
		[NotMapped]
		public double? Time__tobr_thi__out_npi
		{
			get
			{
				return V36;
			}
			set
			{
				V36 = value;
			}
		}

		[MeterValueNumber("V37")]
		[NotMapped]
		public double? Time__pod__not_water
		{
			get
			{
				return V37;
			}
			set
			{
				V37 = value;
			}
		}

		[MeterValueNumber("V38")]
		[NotMapped]
		public double? Time__obr__not_water
		{
			get
			{
				return V38;
			}
			set
			{
				V38 = value;
			}
		}

		[MeterValueNumber("V39")]
		[NotMapped]
		public double? T_gvs
		{
			get
			{
				return V39;
			}
			set
			{
				V39 = value;
			}
		}

		[MeterValueNumber("V40")]
		[NotMapped]
		public double? T_circ
		{
			get
			{
				return V40;
			}
			set
			{
				V40 = value;
			}
		}

		[MeterValueNumber("V41")]
		[NotMapped]
		public double? P_gvs
		{
			get
			{
				return V41;
			}
			set
			{
				V41 = value;
			}
		}

		[MeterValueNumber("V42")]
		[NotMapped]
		public double? P_circ
		{
			get
			{
				return V42;
			}
			set
			{
				V42 = value;
			}
		}

		[MeterValueNumber("V43")]
		[NotMapped]
		public double? V_gvs
		{
			get
			{
				return V43;
			}
			set
			{
				V43 = value;
			}
		}

		[MeterValueNumber("V44")]
		[NotMapped]
		public double? G_gvs
		{
			get
			{
				return V44;
			}
			set
			{
				V44 = value;
			}
		}

		[MeterValueNumber("V45")]
		[NotMapped]
		public double? V_circ
		{
			get
			{
				return V45;
			}
			set
			{
				V45 = value;
			}
		}

		[MeterValueNumber("V46")]
		[NotMapped]
		public double? G_circ
		{
			get
			{
				return V46;
			}
			set
			{
				V46 = value;
			}
		}

		[MeterValueNumber("V47")]
		[NotMapped]
		public double? Q_gvs_zima
		{
			get
			{
				return V47;
			}
			set
			{
				V47 = value;
			}
		}

		[MeterValueNumber("V48")]
		[NotMapped]
		public double? Q_gvs_leto
		{
			get
			{
				return V48;
			}
			set
			{
				V48 = value;
			}
		}

		[MeterValueNumber("V49")]
		[NotMapped]
		public double? T_gvs_srvz
		{
			get
			{
				return V49;
			}
			set
			{
				V49 = value;
			}
		}

		[MeterValueNumber("V50")]
		[NotMapped]
		public double? T_circ_srvz
		{
			get
			{
				return V50;
			}
			set
			{
				V50 = value;
			}
		}

		[MeterValueNumber("V51")]
		[NotMapped]
		public double? T_hi_gvs_srvz
		{
			get
			{
				return V51;
			}
			set
			{
				V51 = value;
			}
		}

		[MeterValueNumber("V52")]
		[NotMapped]
		public double? T_hi_circ_srvz
		{
			get
			{
				return V52;
			}
			set
			{
				V52 = value;
			}
		}

		[MeterValueNumber("V53")]
		[NotMapped]
		public double? Time__G_gvs__out_min
		{
			get
			{
				return V53;
			}
			set
			{
				V53 = value;
			}
		}

		[MeterValueNumber("V54")]
		[NotMapped]
		public double? Time__G_gvs__out_max
		{
			get
			{
				return V54;
			}
			set
			{
				V54 = value;
			}
		}

		[MeterValueNumber("V55")]
		[NotMapped]
		public double? Time__G_circ__out_min
		{
			get
			{
				return V55;
			}
			set
			{
				V55 = value;
			}
		}

		[MeterValueNumber("V56")]
		[NotMapped]
		public double? Time__G_circ__out_max
		{
			get
			{
				return V56;
			}
			set
			{
				V56 = value;
			}
		}

		[MeterValueNumber("V57")]
		[NotMapped]
		public double? Time__dtgvs__out_npi
		{
			get
			{
				return V57;
			}
			set
			{
				V57 = value;
			}
		}

		[MeterValueNumber("V58")]
		[NotMapped]
		public double? Time__gvs__not_water
		{
			get
			{
				return V58;
			}
			set
			{
				V58 = value;
			}
		}

		[MeterValueNumber("V59")]
		[NotMapped]
		public double? Time__circ__not_water
		{
			get
			{
				return V59;
			}
			set
			{
				V59 = value;
			}
		}

		/// <summary>
		/// Like every other property here, MappingName is a nullable double over a single slot,
		/// V60. Its accessors perform no lookup and hold no text.
		/// </summary>
		[MeterValueNumber("V60")]
		[NotMapped]
		public double? MappingName
		{
			get
			{
				return V60;
			}
			set
			{
				V60 = value;
			}
		}

		[MeterValueNumber("V61")]
		[NotMapped]
		public double? T_pod_vent
		{
			get
			{
				return V61;
			}
			set
			{
				V61 = value;
			}
		}

		[MeterValueNumber("V62")]
		[NotMapped]
		public double? T_obr_vent
		{
			get
			{
				return V62;
			}
			set
			{
				V62 = value;
			}
		}

		[MeterValueNumber("V63")]
		[NotMapped]
		public double? P_pod_vent
		{
			get
			{
				return V63;
			}
			set
			{
				V63 = value;
			}
		}

		[MeterValueNumber("V64")]
		[NotMapped]
		public double? P_obr_vent
		{
			get
			{
				return V64;
			}
			set
			{
				V64 = value;
			}
		}

		[MeterValueNumber("V65")]
		[NotMapped]
		public double? Q_vent
		{
			get
			{
				return V65;
			}
			set
			{
				V65 = value;
			}
		}

		[MeterValueNumber("V66")]
		[NotMapped]
		public double? V_pod_vent
		{
			get
			{
				return V66;
			}
			set
			{
				V66 = value;
			}
		}

		[MeterValueNumber("V67")]
		[NotMapped]
		public double? V_obr_vent
		{
			get
			{
				return V67;
			}
			set
			{
				V67 = value;
			}
		}

		[MeterValueNumber("V68")]
		[NotMapped]
		public double? G_pod_vent
		{
			get
			{
				return V68;
			}
			set
			{
				V68 = value;
			}
		}

		[MeterValueNumber("V69")]
		[NotMapped]
		public double? G_obr_vent
		{
			get
			{
				return V69;
			}
			set
			{
				V69 = value;
			}
		}

		[MeterValueNumber("V70")]
		[NotMapped]
		public double? Time__pod_vent__not_water
		{
			get
			{
				return V70;
			}
			set
			{
				V70 = value;
			}
		}

		/// <summary>
		/// T_pod_vent_srzv (V71) and T_pod_vent_srvz (V73) differ only in two letters but use
		/// separate slots, so a value written through one never shows through the other. The same
		/// holds for T_obr_vent_srzv at V72.
		/// </summary>
		[MeterValueNumber("V71")]
		[NotMapped]
		public double? T_pod_vent_srzv
		{
			get
			{
				return V71;
			}
			set
			{
				V71 = value;
			}
		}

		[MeterValueNumber("V72")]
		[NotMapped]
		public double? T_obr_vent_srzv
		{
			get
			{
				return V72;
			}
			set
			{
				V72 = value;
			}
		}

		/// <summary>
		/// Both spellings sit close together here, so check the exact suffix before reusing a
		/// property; choosing the wrong one writes V73 instead of V71.
		/// </summary>
		[MeterValueNumber("V73")]
		[NotMapped]
		public double? T_pod_vent_srvz
		{
			get
			{
				return V73;
			}
			set
			{
				V73 = value;
			}
		}

		[MeterValueNumber("V74")]
		[NotMapped]
		public double? Time__obr_vent__not_water
		{
			get
			{
				return V74;
			}
			set
			{
				V74 = value;
			}
		}

		/// <summary>
		/// Q_potr_sum_accum (V75), Q_potr_sum_accum2 (V119) and Q_potr_sum_accum3 (V120) are
		/// independent slots with no accumulation logic in this class; any summing happens wherever
		/// these values are produced.
		/// </summary>
		[MeterValueNumber("V75")]
		[NotMapped]
		public double? Q_potr_sum_accum
		{
			get
			{
				return V75;
			}
			set
			{
				V75 = value;
			}
		}

		[MeterValueNumber("V76")]
		[NotMapped]
		public double? T_pod_gvs
		{
			get
			{
				return V76;
			}
			set
			{
				V76 = value;
			}
		}

		[MeterValueNumber("V77")]
		[NotMapped]
		public double? P_pod_gvs
		{
			get
			{
				return V77;
			}
			set
			{
				V77 = value;
			}
		}

		[MeterValueNumber("V78")]
		[NotMapped]
		public double? T_hi_pod_gvs_srvz
		{
			get
			{
				return V78;
			}
			set
			{
				V78 = value;
			}
		}

		[MeterValueNumber("V79")]
		[NotMapped]
		public double? T_pod_gvs_srvz
		{
			get
			{
				return V79;
			}
			set
			{
				V79 = value;
			}
		}

		[MeterValueNumber("V80")]
		[NotMapped]
		public double? G_pot
		{
			get
			{
				return V80;
			}
			set
			{
				V80 = value;
			}
		}

		[MeterValueNumber("V81")]
		[NotMapped]
		public double? Q_pot_gvs_leto
		{
			get
			{
				return V81;
			}
			set
			{
				V81 = value;
			}
		}

		[MeterValueNumber("V82")]
		[NotMapped]
		public double? G_utech
		{
			get
			{
				return V82;
			}
			set
			{
				V82 = value;
			}
		}

		/// <summary>
		/// In this block the order is pod min V83, obr min V84, pod max V85, obr max V86, so the
		/// slot numbers alone do not show which pairs belong together.
		/// </summary>
		[MeterValueNumber("V83")]
		[NotMapped]
		public double? Time__G_pod_vent__out_min
		{
			get
			{
				return V83;
			}
			set
			{
				V83 = value;
			}
		}

		[MeterValueNumber("V84")]
		[NotMapped]
		public double? Time__G_obr_vent__out_min
		{
			get
			{
				return V84;
			}
			set
			{
				V84 = value;
			}
		}

		[MeterValueNumber("V85")]
		[NotMapped]
		public double? Time__G_pod_vent__out_max
		{
			get
			{
				return V85;
			}
			set
			{
				V85 = value;
			}
		}

		[MeterValueNumber("V86")]
		[NotMapped]
		public double? Time__G_obr_vent__out_max
		{
			get
			{
				return V86;
			}
			set
			{
				V86 = value;
			}
		}

		[MeterValueNumber("V87")]
		[NotMapped]
		public double? Time__dt_vent__out_npi
		{
			get
			{
				return V87;
			}
			set
			{
				V87 = value;
			}
		}

		[MeterValueNumber("V88")]
		[NotMapped]
		public double? Time__functional_fail
		{
			get
			{
				return V88;
			}
			set
			{
				V88 = value;
			}
		}

		[MeterValueNumber("V89")]
		[NotMapped]
		public double? G_vent
		{
			get
			{
				return V89;
			}
			set
			{
				V89 = value;
			}
		}

		[MeterValueNumber("V90")]
		[NotMapped]
		public double? Q_podmes
		{
			get
			{
				return V90;
			}
			set
			{
				V90 = value;
			}
		}

		[MeterValueNumber("V91")]
		[NotMapped]
		public double? G_gvs_leto
		{
			get
			{
				return V91;
			}
			set
			{
				V91 = value;
			}
		}

		/// <summary>
		/// Q_utech3 takes V92 and Q_utech2 takes V96, so the suffix digits do not follow slot
		/// order. Look up the attribute rather than inferring a slot from the name.
		/// </summary>
		[MeterValueNumber("V92")]
		[NotMapped]
		public double? Q_utech3
		{
			get
			{
				return V92;
			}
			set
			{
				V92 = value;
			}
		}

		[MeterValueNumber("V93")]
		[NotMapped]
		public double? G_gvs1
		{
			get
			{
				return V93;
			}
			set
			{
				V93 = value;
			}
		}

		[MeterValueNumber("V94")]
		[NotMapped]
		public double? G_gvs2
		{
			get
			{
				return V94;
			}
			set
			{
				V94 = value;
			}
		}

		[MeterValueNumber("V95")]
		[NotMapped]
		public double? G_podp
		{
			get
			{
				return V95;
			}
			set
			{
				V95 = value;
			}
		}

		[MeterValueNumber("V96")]
		[NotMapped]
		public double? Q_utech2
		{
			get
			{
				return V96;
			}
			set
			{
				V96 = value;
			}
		}

		[MeterValueNumber("V97")]
		[NotMapped]
		public double? P_vent
		{
			get
			{
				return V97;
			}
			set
			{
				V97 = value;
			}
		}

		[MeterValueNumber("V98")]
		[NotMapped]
		public double? Q_gvs2_podp
		{
			get
			{
				return V98;
			}
			set
			{
				V98 = value;
			}
		}

		[MeterValueNumber("V99")]
		[NotMapped]
		public double? P_gvs_leto
		{
			get
			{
				return V99;
			}
			set
			{
				V99 = value;
			}
		}

		[MeterValueNumber("V100")]
		[NotMapped]
		public double? P_gvs1
		{
			get
			{
				return V100;
			}
			set
			{
				V100 = value;
			}
		}

		[MeterValueNumber("V101")]
		[NotMapped]
		public double? P_gvs2
		{
			get
			{
				return V101;
			}
			set
			{
				V101 = value;
			}
		}

		[MeterValueNumber("V102")]
		[NotMapped]
		public double? P_podp
		{
			get
			{
				return V102;
			}
			set
			{
				V102 = value;
			}
		}

		[MeterValueNumber("V103")]
		[NotMapped]
		public double? Q_vent_sum2
		{
			get
			{
				return V103;
			}
			set
			{
				V103 = value;
			}
		}

		[MeterValueNumber("V104")]
		[NotMapped]
		public double? Q_vodorazbor_gvs_zima
		{
			get
			{
				return V104;
			}
			set
			{
				V104 = value;
			}
		}

		[MeterValueNumber("V105")]
		[NotMapped]
		public double? Q_vodorazbor_gvs_leto
		{
			get
			{
				return V105;
			}
			set
			{
				V105 = value;
			}
		}

		[MeterValueNumber("V106")]
		[NotMapped]
		public double? Q_gvs_zima_sum
		{
			get
			{
				return V106;
			}
			set
			{
				V106 = value;
			}
		}

		[MeterValueNumber("V107")]
		[NotMapped]
		public double? Q_gvs_zima_sum_accum2
		{
			get
			{
				return V107;
			}
			set
			{
				V107 = value;
			}
		}

		[MeterValueNumber("V108")]
		[NotMapped]
		public double? Q_gvs_leto_sum
		{
			get
			{
				return V108;
			}
			set
			{
				V108 = value;
			}
		}

		[MeterValueNumber("V109")]
		[NotMapped]
		public double? Q_otop_zima_sum_accum2
		{
			get
			{
				return V109;
			}
			set
			{
				V109 = value;
			}
		}

		[MeterValueNumber("V110")]
		[NotMapped]
		public double? Q_otop_sum_accum
		{
			get
			{
				return V110;
			}
			set
			{
				V110 = value;
			}
		}

		[MeterValueNumber("V111")]
		[NotMapped]
		public double? Q_pod_gvs_zima
		{
			get
			{
				return V111;
			}
			set
			{
				V111 = value;
			}
		}

		[MeterValueNumber("V112")]
		[NotMapped]
		public double? Q_pod_gvs_leto
		{
			get
			{
				return V112;
			}
			set
			{
				V112 = value;
			}
		}

		[MeterValueNumber("V113")]
		[NotMapped]
		public double? Q_podp
		{
			get
			{
				return V113;
			}
			set
			{
				V113 = value;
			}
		}

		[MeterValueNumber("V114")]
		[NotMapped]
		public double? Q_potr
		{
			get
			{
				return V114;
			}
			set
			{
				V114 = value;
			}
		}

		[MeterValueNumber("V115")]
		[NotMapped]
		public double? Q_potr_zima_sum_accum2
		{
			get
			{
				return V115;
			}
			set
			{
				V115 = value;
			}
		}

		/// <summary>
		/// Q_potr_zima_sum_accum4 and accum5 take V116 and V117, right after accum2 at V115; no
		/// accum3 exists for the zima names, while Q_potr_sum_accum3 sits at V120.
		/// </summary>
		[MeterValueNumber("V116")]
		[NotMapped]
		public double? Q_potr_zima_sum_accum4
		{
			get
			{
				return V116;
			}
			set
			{
				V116 = value;
			}
		}

		[MeterValueNumber("V117")]
		[NotMapped]
		public double? Q_potr_zima_sum_accum5
		{
			get
			{
				return V117;
			}
			set
			{
				V117 = value;
			}
		}

		[MeterValueNumber("V118")]
		[NotMapped]
		public double? Q_potr_leto_sum_accum2
		{
			get
			{
				return V118;
			}
			set
			{
				V118 = value;
			}
		}

		[MeterValueNumber("V119")]
		[NotMapped]
		public double? Q_potr_sum_accum2
		{
			get
			{
				return V119;
			}
			set
			{
				V119 = value;
			}
		}

		[MeterValueNumber("V120")]
		[NotMapped]
		public double? Q_potr_sum_accum3
		{
			get
			{
				return V120;
			}
			set
			{
				V120 = value;
			}
		}

		[MeterValueNumber("V121")]
		[NotMapped]
		public double? Q_top_zima_sum_accum2
		{
			get
			{
				return V121;
			}
			set
			{
				V121 = value;
			}
		}

		[MeterValueNumber("V122")]
		[NotMapped]
		public double? Q_ut
		{
			get
			{
				return V122;
			}
			set
			{
				V122 = value;
			}
		}

		[MeterValueNumber("V123")]
		[NotMapped]
		public double? Q_circ
		{
			get
			{
				return V123;
			}
			set
			{
				V123 = value;
			}
		}

		/// <summary>
		/// T_vent (V124), T_vent_srzv (V125) and T_vent_srvz (V137) are three separate slots even
		/// though the last two differ only in spelling.
		/// </summary>
		[MeterValueNumber("V124")]
		[NotMapped]
		public double? T_vent
		{
			get
			{
				return V124;
			}
			set
			{
				V124 = value;
			}
		}

		[MeterValueNumber("V125")]
		[NotMapped]
		public double? T_vent_srzv
		{
			get
			{
				return V125;
			}
			set
			{
				V125 = value;
			}
		}

		[MeterValueNumber("V126")]
		[NotMapped]
		public double? Q_gvs2_leto
		{
			get
			{
				return V126;
			}
			set
			{
				V126 = value;
			}
		}

		[MeterValueNumber("V127")]
		[NotMapped]
		public double? T_gvs_srzv_zima
		{
			get
			{
				return V127;
			}
			set
			{
				V127 = value;
			}
		}

		[MeterValueNumber("V128")]
		[NotMapped]
		public double? T_gvs_leto
		{
			get
			{
				return V128;
			}
			set
			{
				V128 = value;
			}
		}

		[MeterValueNumber("V129")]
		[NotMapped]
		public double? T_gvs_srzv_leto
		{
			get
			{
				return V129;
			}
			set
			{
				V129 = value;
			}
		}

		[MeterValueNumber("V130")]
		[NotMapped]
		public double? T_gvs_srzv
		{
			get
			{
				return V130;
			}
			set
			{
				V130 = value;
			}
		}

		[MeterValueNumber("V131")]
		[NotMapped]
		public double? T_gvs1
		{
			get
			{
				return V131;
			}
			set
			{
				V131 = value;
			}
		}

		[MeterValueNumber("V132")]
		[NotMapped]
		public double? T_gvs1_srzv
		{
			get
			{
				return V132;
			}
			set
			{
				V132 = value;
			}
		}

		[MeterValueNumber("V133")]
		[NotMapped]
		public double? T_gvs2
		{
			get
			{
				return V133;
			}
			set
			{
				V133 = value;
			}
		}

		[MeterValueNumber("V134")]
		[NotMapped]
		public double? T_gvs2_srzv
		{
			get
			{
				return V134;
			}
			set
			{
				V134 = value;
			}
		}

		[MeterValueNumber("V135")]
		[NotMapped]
		public double? T_podp
		{
			get
			{
				return V135;
			}
			set
			{
				V135 = value;
			}
		}

		[MeterValueNumber("V136")]
		[NotMapped]
		public double? T_podp_srvz
		{
			get
			{
				return V136;
			}
			set
			{
				V136 = value;
			}
		}

		[MeterValueNumber("V137")]
		[NotMapped]
		public double? T_vent_srvz
		{
			get
			{
				return V137;
			}
			set
			{
				V137 = value;
			}
		}

		[MeterValueNumber("V138")]
		[NotMapped]
		public double? T_gvs_zima_srvz
		{
			get
			{
				return V138;
			}
			set
			{
				V138 = value;
			}
		}

		[MeterValueNumber("V139")]
		[NotMapped]
		public double? T_gvs_leto_srvz
		{
			get
			{
				return V139;
			}
			set
			{
				V139 = value;
			}
		}

		[MeterValueNumber("V140")]
		[NotMapped]
		public double? T_gvs1_srvz
		{
			get
			{
				return V140;
			}
			set
			{
				V140 = value;
			}
		}

		[MeterValueNumber("V141")]
		[NotMapped]
		public double? T_gvs2_srvz
		{
			get
			{
				return V141;
			}
			set
			{
				V141 = value;
			}
		}

		[MeterValueNumber("V142")]
		[NotMapped]
		public double? T_hi_obr_vent_srvz
		{
			get
			{
				return V142;
			}
			set
			{
				V142 = value;
			}
		}

		[MeterValueNumber("V143")]
		[NotMapped]
		public double? T_hi_obr_srvz
		{
			get
			{
				return V143;
			}
			set
			{
				V143 = value;
			}
		}

		[MeterValueNumber("V144")]
		[NotMapped]
		public double? T_hi_pod_vent_srvz
		{
			get
			{
				return V144;
			}
			set
			{
				V144 = value;
			}
		}

		[MeterValueNumber("V145")]
		[NotMapped]
		public double? T_hi_pod_srvz
		{
			get
			{
				return V145;
			}
			set
			{
				V145 = value;
			}
		}

		[MeterValueNumber("V146")]
		[NotMapped]
		public double? T_hi_podp_srvz
		{
			get
			{
				return V146;
			}
			set
			{
				V146 = value;
			}
		}

		[MeterValueNumber("V147")]
		[NotMapped]
		public double? V_vent
		{
			get
			{
				return V147;
			}
			set
			{
				V147 = value;
			}
		}

		[MeterValueNumber("V148")]
		[NotMapped]
		public double? Q_gvs2_zima
		{
			get
			{
				return V148;
			}
			set
			{
				V148 = value;
			}
		}

		[MeterValueNumber("V149")]
		[NotMapped]
		public double? V_gvs_leto
		{
			get
			{
				return V149;
			}
			set
			{
				V149 = value;
			}
		}

		[MeterValueNumber("V150")]
		[NotMapped]
		public double? V_gvs1
		{
			get
			{
				return V150;
			}
			set
			{
				V150 = value;
			}
		}

		[MeterValueNumber("V151")]
		[NotMapped]
		public double? V_gvs2
		{
			get
			{
				return V151;
			}
			set
			{
				V151 = value;
			}
		}

		[MeterValueNumber("V152")]
		[NotMapped]
		public double? V_podp
		{
			get
			{
				return V152;
			}
			set
			{
				V152 = value;
			}
		}

		[MeterValueNumber("V153")]
		[NotMapped]
		public double? Time__dt_circ__out_npi
		{
			get
			{
				return V153;
			}
			set
			{
				V153 = value;
			}
		}

		/// <summary>
		/// Here max takes V154 and min V155, the reverse of the earlier Time__G_pod__ pair, so code
		/// that assumes min precedes max by slot number would swap these.
		/// </summary>
		[MeterValueNumber("V154")]
		[NotMapped]
		public double? Time__G_vent__out_max
		{
			get
			{
				return V154;
			}
			set
			{
				V154 = value;
			}
		}

		[MeterValueNumber("V155")]
		[NotMapped]
		public double? Time__G_vent__out_min
		{
			get
			{
				return V155;
			}
			set
			{
				V155 = value;
			}
		}

		/// <summary>
		/// The gvs_zima, gvs_leto, gvs1, gvs2 and podp pairs from V156 to V165 all put out_max
		/// before out_min.
		/// </summary>
		[MeterValueNumber("V156")]
		[NotMapped]
		public double? Time__G_gvs_zima__out_max
		{
			get
			{
				return V156;
			}
			set
			{
				V156 = value;
			}
		}

		[MeterValueNumber("V157")]
		[NotMapped]
		public double? Time__G_gvs_zima__out_min
		{
			get
			{
				return V157;
			}
			set
			{
				V157 = value;
			}
		}

		[MeterValueNumber("V158")]
		[NotMapped]
		public double? Time__G_gvs_leto__out_max
		{
			get
			{
				return V158;
			}
			set
			{
				V158 = value;
			}
		}

		[MeterValueNumber("V159")]
		[NotMapped]
		public double? Time__G_gvs_leto__out_min
		{
			get
			{
				return V159;
			}
			set
			{
				V159 = value;
			}
		}

		[MeterValueNumber("V160")]
		[NotMapped]
		public double? Time__G_gvs1__out_max
		{
			get
			{
				return V160;
			}
			set
			{
				V160 = value;
			}
		}

		[MeterValueNumber("V161")]
		[NotMapped]
		public double? Time__G_gvs1__out_min
		{
			get
			{
				return V161;
			}
			set
			{
				V161 = value;
			}
		}

		[MeterValueNumber("V162")]
		[NotMapped]
		public double? Time__G_gvs2__out_max
		{
			get
			{
				return V162;
			}
			set
			{
				V162 = value;
			}
		}

		[MeterValueNumber("V163")]
		[NotMapped]
		public double? Time__G_gvs2__out_min
		{
			get
			{
				return V163;
			}
			set
			{
				V163 = value;
			}
		}

		[MeterValueNumber("V164")]
		[NotMapped]
		public double? Time__G_podp__out_max
		{
			get
			{
				return V164;
			}
			set
			{
				V164 = value;
			}
		}

		[MeterValueNumber("V165")]
		[NotMapped]
		public double? Time__G_podp__out_min
		{
			get
			{
				return V165;
			}
			set
			{
				V165 = value;
			}
		}

		[MeterValueNumber("V166")]
		[NotMapped]
		public double? Time__t_gvs_tcirc__out_npi
		{
			get
			{
				return V166;
			}
			set
			{
				V166 = value;
			}
		}

		[MeterValueNumber("V167")]
		[NotMapped]
		public double? Time__vent__not_water
		{
			get
			{
				return V167;
			}
			set
			{
				V167 = value;
			}
		}

		[MeterValueNumber("V168")]
		[NotMapped]
		public double? Time__gvs_zima__not_water
		{
			get
			{
				return V168;
			}
			set
			{
				V168 = value;
			}
		}

		[MeterValueNumber("V169")]
		[NotMapped]
		public double? Time__gvs_leto__not_water
		{
			get
			{
				return V169;
			}
			set
			{
				V169 = value;
			}
		}

		[MeterValueNumber("V170")]
		[NotMapped]
		public double? Time__gvs1__not_water
		{
			get
			{
				return V170;
			}
			set
			{
				V170 = value;
			}
		}

		[MeterValueNumber("V171")]
		[NotMapped]
		public double? Time__gvs2__not_water
		{
			get
			{
				return V171;
			}
			set
			{
				V171 = value;
			}
		}

		[MeterValueNumber("V172")]
		[NotMapped]
		public double? Time__podp__not_water
		{
			get
			{
				return V172;
			}
			set
			{
				V172 = value;
			}
		}

		[MeterValueNumber("V173")]
		[NotMapped]
		public double? Worktime
		{
			get
			{
				return V173;
			}
			set
			{
				V173 = value;
			}
		}

		[MeterValueNumber("V174")]
		[NotMapped]
		public double? Q_gvs1_zima
		{
			get
			{
				return V174;
			}
			set
			{
				V174 = value;
			}
		}

		[MeterValueNumber("V175")]
		[NotMapped]
		public double? Q_gvs1_leto
		{
			get
			{
				return V175;
			}
			set
			{
				V175 = value;
			}
		}

		[MeterValueNumber("V176")]
		[NotMapped]
		public double? G_pod_gvs
		{
			get
			{
				return V176;
			}
			set
			{
				V176 = value;
			}
		}

		[MeterValueNumber("V177")]
		[NotMapped]
		public double? V_pod_gvs
		{
			get
			{
				return V177;
			}
			set
			{
				V177 = value;
			}
		}

		[MeterValueNumber("V178")]
		[NotMapped]
		public double? P_hvs2_leto
		{
			get
			{
				return V178;
			}
			set
			{
				V178 = value;
			}
		}

		/// <summary>
		/// P aliases V179; its accessors do nothing beyond that pass-through.
		/// </summary>
		[MeterValueNumber("V179")]
		[NotMapped]
		public double? P
		{
			get
			{
				return V179;
			}
			set
			{
				V179 = value;
			}
		}

		[MeterValueNumber("V180")]
		[NotMapped]
		public double? T_ot
		{
			get
			{
				return V180;
			}
			set
			{
				V180 = value;
			}
		}

		[MeterValueNumber("V181")]
		[NotMapped]
		public double? P_hvs
		{
			get
			{
				return V181;
			}
			set
			{
				V181 = value;
			}
		}

		[MeterValueNumber("V182")]
		[NotMapped]
		public double? P_hvs1
		{
			get
			{
				return V182;
			}
			set
			{
				V182 = value;
			}
		}

		[MeterValueNumber("V183")]
		[NotMapped]
		public double? P_hvs2
		{
			get
			{
				return V183;
			}
			set
			{
				V183 = value;
			}
		}

		[MeterValueNumber("V184")]
		[NotMapped]
		public double? T_vnutr
		{
			get
			{
				return V184;
			}
			set
			{
				V184 = value;
			}
		}

		[MeterValueNumber("V185")]
		[NotMapped]
		public double? V_hvs1
		{
			get
			{
				return V185;
			}
			set
			{
				V185 = value;
			}
		}

		[MeterValueNumber("V186")]
		[NotMapped]
		public double? V_hvs2
		{
			get
			{
				return V186;
			}
			set
			{
				V186 = value;
			}
		}

		/// <summary>
		/// T1 to T5 take V187 to V191, and P1 to P5 follow at V192 to V196, so T-n maps to V(186+n)
		/// and P-n to V(191+n); for example T3 uses V189 and P3 uses V194.
		/// </summary>
		[MeterValueNumber("V187")]
		[NotMapped]
		public double? T1
		{
			get
			{
				return V187;
			}
			set
			{
				V187 = value;
			}
		}

		[MeterValueNumber("V188")]
		[NotMapped]
		public double? T2
		{
			get
			{
				return V188;
			}
			set
			{
				V188 = value;
			}
		}

		[MeterValueNumber("V189")]
		[NotMapped]
		public double? T3
		{
			get
			{
				return V189;
			}
			set
			{
				V189 = value;
			}
		}

		[MeterValueNumber("V190")]
		[NotMapped]
		public double? T4
		{
			get
			{
				return V190;
			}
			set
			{
				V190 = value;
			}
		}

		[MeterValueNumber("V191")]
		[NotMapped]
		public double? T5
		{
			get
			{
				return V191;
			}
			set
			{
				V191 = value;
			}
		}

		/// <summary>
		/// P1 lands on V192 because it is declared immediately after T5 at V191; inserting a
		/// property between them would break this only if slot numbers were renumbered, which the
		/// explicit attributes and accessors prevent.
		/// </summary>
		[MeterValueNumber("V192")]
		[NotMapped]
		public double? P1
		{
			get
			{
				return V192;
			}
			set
			{
				V192 = value;
			}
		}

		[MeterValueNumber("V193")]
		[NotMapped]
		public double? P2
		{
			get
			{
				return V193;
			}
			set
			{
				V193 = value;
			}
		}

		[MeterValueNumber("V194")]
		[NotMapped]
		public double? P3
		{
			get
			{
				return V194;
			}
			set
			{
				V194 = value;
			}
		}

		[MeterValueNumber("V195")]
		[NotMapped]
		public double? P4
		{
			get
			{
				return V195;
			}
			set
			{
				V195 = value;
			}
		}

		[MeterValueNumber("V196")]
		[NotMapped]
		public double? P5
		{
			get
			{
				return V196;
			}
			set
			{
				V196 = value;
			}
		}

		[MeterValueNumber("V197")]
		[NotMapped]
		public double? Q1_zima
		{
			get
			{
				return V197;
			}
			set
			{
				V197 = value;
			}
		}

		[MeterValueNumber("V198")]
		[NotMapped]
		public double? Q1_leto
		{
			get
			{
				return V198;
			}
			set
			{
				V198 = value;
			}
		}

		[MeterValueNumber("V199")]
		[NotMapped]
		public double? Q2_zima
		{
			get
			{
				return V199;
			}
			set
			{
				V199 = value;
			}
		}

		[MeterValueNumber("V200")]
		[NotMapped]
		public double? Q3_zima
		{
			get
			{
				return V200;
			}
			set
			{
				V200 = value;
			}
		}

		[MeterValueNumber("V201")]
		[NotMapped]
		public double? Q4_zima
		{
			get
			{
				return V201;
			}
			set
			{
				V201 = value;
			}
		}

		[MeterValueNumber("V202")]
		[NotMapped]
		public double? Q5_zima
		{
			get
			{
				return V202;
			}
			set
			{
				V202 = value;
			}
		}

		[MeterValueNumber("V203")]
		[NotMapped]
		public double? Q2_leto
		{
			get
			{
				return V203;
			}
			set
			{
				V203 = value;
			}
		}

		[MeterValueNumber("V204")]
		[NotMapped]
		public double? Q3_leto
		{
			get
			{
				return V204;
			}
			set
			{
				V204 = value;
			}
		}

		/// <summary>
		/// Declaring V1 here hides the inherited V1 rather than overriding it. Through a TbkValue
		/// reference, V1 reads and writes V205. Through a MeterValue reference, it reaches base
		/// slot V1, the same slot T_obr uses. The attribute therefore says V205, matching the slot
		/// actually used.
		/// </summary>
		[MeterValueNumber("V205")]
		[NotMapped]
		public double? V1
		{
			// V205 is named directly because no local member hides it; writing V1 here instead
			// would make the property refer to itself and recurse without end.
			get
			{
				return V205;
			}
			set
			{
				V205 = value;
			}
		}

		[MeterValueNumber("V206")]
		[NotMapped]
		public double? V2
		{
			get
			{
				return V206;
			}
			set
			{
				V206 = value;
			}
		}

		[MeterValueNumber("V207")]
		[NotMapped]
		public double? V3
		{
			get
			{
				return V207;
			}
			set
			{
				V207 = value;
			}
		}

		[MeterValueNumber("V208")]
		[NotMapped]
		public double? V4
		{
			get
			{
				return V208;
			}
			set
			{
				V208 = value;
			}
		}

		/// <summary>
		/// V5 is the last redeclared slot name. The local V-n aliases base slot V(n+204), so V2
		/// uses V206 and V5 uses V209.
		/// </summary>
		[MeterValueNumber("V209")]
		[NotMapped]
		public double? V5
		{
			get
			{
				return V209;
			}
			set
			{
				V209 = value;
			}
		}

		[MeterValueNumber("V210")]
		[NotMapped]
		public double? V_hvs
		{
			get
			{
				return V210;
			}
			set
			{
				V210 = value;
			}
		}

		/// <summary>
		/// G1 to G5 take V211 to V215, one slot after V_hvs at V210, so G-n maps to V(210+n).
		/// </summary>
		[MeterValueNumber("V211")]
		[NotMapped]
		public double? G1
		{
			get
			{
				return V211;
			}
			set
			{
				V211 = value;
			}
		}

		[MeterValueNumber("V212")]
		[NotMapped]
		public double? G2
		{
			get
			{
				return V212;
			}
			set
			{
				V212 = value;
			}
		}

		[MeterValueNumber("V213")]
		[NotMapped]
		public double? G3
		{
			get
			{
				return V213;
			}
			set
			{
				V213 = value;
			}
		}

		[MeterValueNumber("V214")]
		[NotMapped]
		public double? G4
		{
			get
			{
				return V214;
			}
			set
			{
				V214 = value;
			}
		}

		[MeterValueNumber("V215")]
		[NotMapped]
		public double? G5
		{
			get
			{
				return V215;
			}
			set
			{
				V215 = value;
			}
		}

		[MeterValueNumber("V216")]
		[NotMapped]
		public double? Time__pipe1__not_water
		{
			get
			{
				return V216;
			}
			set
			{
				V216 = value;
			}
		}

		[MeterValueNumber("V217")]
		[NotMapped]
		public double? Time__pipe2__not_water
		{
			get
			{
				return V217;
			}
			set
			{
				V217 = value;
			}
		}

		[MeterValueNumber("V218")]
		[NotMapped]
		public double? T_hi1_srvz
		{
			get
			{
				return V218;
			}
			set
			{
				V218 = value;
			}
		}

		[MeterValueNumber("V219")]
		[NotMapped]
		public double? T_hi2_srvz
		{
			get
			{
				return V219;
			}
			set
			{
				V219 = value;
			}
		}

		[MeterValueNumber("V220")]
		[NotMapped]
		public double? T_hi3_srvz
		{
			get
			{
				return V220;
			}
			set
			{
				V220 = value;
			}
		}

		[MeterValueNumber("V221")]
		[NotMapped]
		public double? T_hi4_srvz
		{
			get
			{
				return V221;
			}
			set
			{
				V221 = value;
			}
		}

		[MeterValueNumber("V222")]
		[NotMapped]
		public double? T_hi5_srvz
		{
			get
			{
				return V222;
			}
			set
			{
				V222 = value;
			}
		}

		[MeterValueNumber("V223")]
		[NotMapped]
		public double? Time__pipe3__not_water
		{
			get
			{
				return V223;
			}
			set
			{
				V223 = value;
			}
		}

		[MeterValueNumber("V224")]
		[NotMapped]
		public double? T1_srvz
		{
			get
			{
				return V224;
			}
			set
			{
				V224 = value;
			}
		}

		[MeterValueNumber("V225")]
		[NotMapped]
		public double? T2_srvz
		{
			get
			{
				return V225;
			}
			set
			{
				V225 = value;
			}
		}

		[MeterValueNumber("V226")]
		[NotMapped]
		public double? T3_srvz
		{
			get
			{
				return V226;
			}
			set
			{
				V226 = value;
			}
		}

		[MeterValueNumber("V227")]
		[NotMapped]
		public double? T4_srvz
		{
			get
			{
				return V227;
			}
			set
			{
				V227 = value;
			}
		}

		[MeterValueNumber("V228")]
		[NotMapped]
		public double? T5_srvz
		{
			get
			{
				return V228;
			}
			set
			{
				V228 = value;
			}
		}

		/// <summary>
		/// Q4_leto (V229) and Q5_leto (V230) sit far from Q3_leto (V204) because slots follow
		/// declaration order, not name grouping; related names can be many slots apart.
		/// </summary>
		[MeterValueNumber("V229")]
		[NotMapped]
		public double? Q4_leto
		{
			get
			{
				return V229;
			}
			set
			{
				V229 = value;
			}
		}

		[MeterValueNumber("V230")]
		[NotMapped]
		public double? Q5_leto
		{
			get
			{
				return V230;
			}
			set
			{
				V230 = value;
			}
		}

		[MeterValueNumber("V231")]
		[NotMapped]
		public double? Time__pipe4__not_water
		{
			get
			{
				return V231;
			}
			set
			{
				V231 = value;
			}
		}

		[MeterValueNumber("V232")]
		[NotMapped]
		public double? Time__pipe5__not_water
		{
			get
			{
				return V232;
			}
			set
			{
				V232 = value;
			}
		}

		/// <summary>
		/// The five out_min slots for G1 to G5 come first (V233 to V237), then the five out_max
		/// slots (V238 to V242). G-n min is V(232+n) and G-n max is V(237+n), so G4 max uses V241.
		/// </summary>
		[MeterValueNumber("V233")]
		[NotMapped]
		public double? Time__G1__out_min
		{
			get
			{
				return V233;
			}
			set
			{
				V233 = value;
			}
		}

		[MeterValueNumber("V234")]
		[NotMapped]
		public double? Time__G2__out_min
		{
			get
			{
				return V234;
			}
			set
			{
				V234 = value;
			}
		}

		[MeterValueNumber("V235")]
		[NotMapped]
		public double? Time__G3__out_min
		{
			get
			{
				return V235;
			}
			set
			{
				V235 = value;
			}
		}

		[MeterValueNumber("V236")]
		[NotMapped]
		public double? Time__G4__out_min
		{
			get
			{
				return V236;
			}
			set
			{
				V236 = value;
			}
		}

		[MeterValueNumber("V237")]
		[NotMapped]
		public double? Time__G5__out_min
		{
			get
			{
				return V237;
			}
			set
			{
				V237 = value;
			}
		}

		[MeterValueNumber("V238")]
		[NotMapped]
		public double? Time__G1__out_max
		{
			get
			{
				return V238;
			}
			set
			{
				V238 = value;
			}
		}

		[MeterValueNumber("V239")]
		[NotMapped]
		public double? Time__G2__out_max
		{
			get
			{
				return V239;
			}
			set
			{
				V239 = value;
			}
		}

		[MeterValueNumber("V240")]
		[NotMapped]
		public double? Time__G3__out_max
		{
			get
			{
				return V240;
			}
			set
			{
				V240 = value;
			}
		}

		[MeterValueNumber("V241")]
		[NotMapped]
		public double? Time__G4__out_max
		{
			get
			{
				return V241;
			}
			set
			{
				V241 = value;
			}
		}

		[MeterValueNumber("V242")]
		[NotMapped]
		public double? Time__G5__out_max
		{
			get
			{
				return V242;
			}
			set
			{
				V242 = value;
			}
		}

		/// <summary>
		/// The paired-sensor Time__ properties from V243 to V247 cover t1 with t2, t2 with t3, t3
		/// with t4, t4 with t5, and finally t1 with t5, each in its own slot.
		/// </summary>
		[MeterValueNumber("V243")]
		[NotMapped]
		public double? Time__t1_t2__out_npi
		{
			get
			{
				return V243;
			}
			set
			{
				V243 = value;
			}
		}

		[MeterValueNumber("V244")]
		[NotMapped]
		public double? Time__t2_t3__out_npi
		{
			get
			{
				return V244;
			}
			set
			{
				V244 = value;
			}
		}

		[MeterValueNumber("V245")]
		[NotMapped]
		public double? Time__t3_t4__out_npi
		{
			get
			{
				return V245;
			}
			set
			{
				V245 = value;
			}
		}

		[MeterValueNumber("V246")]
		[NotMapped]
		public double? Time__t4_t5__out_npi
		{
			get
			{
				return V246;
			}
			set
			{
				V246 = value;
			}
		}

		[MeterValueNumber("V247")]
		[NotMapped]
		public double? Time__t1_t5__out_npi
		{
			get
			{
				return V247;
			}
			set
			{
				V247 = value;
			}
		}

		[MeterValueNumber("V248")]
		[NotMapped]
		public double? T_hvs
		{
			get
			{
				return V248;
			}
			set
			{
				V248 = value;
			}
		}

		[MeterValueNumber("V249")]
		[NotMapped]
		public double? T_gvs_ust
		{
			get
			{
				return V249;
			}
			set
			{
				V249 = value;
			}
		}

		[MeterValueNumber("V250")]
		[NotMapped]
		public double? T_obr_po_pod_srvz
		{
			get
			{
				return V250;
			}
			set
			{
				V250 = value;
			}
		}

		[MeterValueNumber("V251")]
		[NotMapped]
		public double? T_obr_po_podp_srvz
		{
			get
			{
				return V251;
			}
			set
			{
				V251 = value;
			}
		}

		[MeterValueNumber("V252")]
		[NotMapped]
		public double? T_pod_po_obr_srvz
		{
			get
			{
				return V252;
			}
			set
			{
				V252 = value;
			}
		}

		[MeterValueNumber("V253")]
		[NotMapped]
		public double? T_pod_po_podp_srvz
		{
			get
			{
				return V253;
			}
			set
			{
				V253 = value;
			}
		}

		[MeterValueNumber("V254")]
		[NotMapped]
		public double? T_podp_po_pod_srvz
		{
			get
			{
				return V254;
			}
			set
			{
				V254 = value;
			}
		}

		[MeterValueNumber("V255")]
		[NotMapped]
		public double? T_podp_po_obr_srvz
		{
			get
			{
				return V255;
			}
			set
			{
				V255 = value;
			}
		}

		/// <summary>
		/// T_podp_po_obr_srzv (V256) and T_podp_po_obr_srvz (V255) differ only in spelling but use
		/// separate slots. Writing one leaves the other untouched.
		/// </summary>
		[MeterValueNumber("V256")]
		[NotMapped]
		public double? T_podp_po_obr_srzv
		{
			get
			{
				return V256;
			}
			set
			{
				V256 = value;
			}
		}

		[MeterValueNumber("V257")]
		[NotMapped]
		public double? T_podp_srzv
		{
			get
			{
				return V257;
			}
			set
			{
				V257 = value;
			}
		}

		[MeterValueNumber("V258")]
		[NotMapped]
		public double? T_smesi
		{
			get
			{
				return V258;
			}
			set
			{
				V258 = value;
			}
		}

		[MeterValueNumber("V259")]
		[NotMapped]
		public double? T_tc
		{
			get
			{
				return V259;
			}
			set
			{
				V259 = value;
			}
		}

		[MeterValueNumber("V260")]
		[NotMapped]
		public double? T_pod_ust
		{
			get
			{
				return V260;
			}
			set
			{
				V260 = value;
			}
		}

		[MeterValueNumber("V261")]
		[NotMapped]
		public double? T_obr_ust
		{
			get
			{
				return V261;
			}
			set
			{
				V261 = value;
			}
		}

		[MeterValueNumber("V262")]
		[NotMapped]
		public double? T_komn
		{
			get
			{
				return V262;
			}
			set
			{
				V262 = value;
			}
		}

		[MeterValueNumber("V263")]
		[NotMapped]
		public double? Time__dt_pod__out_npi
		{
			get
			{
				return V263;
			}
			set
			{
				V263 = value;
			}
		}

		[MeterValueNumber("V264")]
		[NotMapped]
		public double? Time__dt_tc__out_npi
		{
			get
			{
				return V264;
			}
			set
			{
				V264 = value;
			}
		}

		[MeterValueNumber("V265")]
		[NotMapped]
		public double? Time__dt_obr__out_npi
		{
			get
			{
				return V265;
			}
			set
			{
				V265 = value;
			}
		}

		[MeterValueNumber("V266")]
		[NotMapped]
		public double? V_tc_ust
		{
			get
			{
				return V266;
			}
			set
			{
				V266 = value;
			}
		}

		[MeterValueNumber("V267")]
		[NotMapped]
		public double? V_tc
		{
			get
			{
				return V267;
			}
			set
			{
				V267 = value;
			}
		}

		[MeterValueNumber("V268")]
		[NotMapped]
		public double? V_ot
		{
			get
			{
				return V268;
			}
			set
			{
				V268 = value;
			}
		}

		[MeterValueNumber("V269")]
		[NotMapped]
		public double? V_podm
		{
			get
			{
				return V269;
			}
			set
			{
				V269 = value;
			}
		}

		/// <summary>
		/// All_worktime at V270 begins a run of worktime slots that continues through V287, each
		/// aliased by exactly one property.
		/// </summary>
		[MeterValueNumber("V270")]
		[NotMapped]
		public double? All_worktime
		{
			get
			{
				return V270;
			}
			set
			{
				V270 = value;
			}
		}

		[MeterValueNumber("V271")]
		[NotMapped]
		public double? Worktime_ns1_circ
		{
			get
			{
				return V271;
			}
			set
			{
				V271 = value;
			}
		}

		[MeterValueNumber("V272")]
		[NotMapped]
		public double? Worktime_ns2_circ
		{
			get
			{
				return V272;
			}
			set
			{
				V272 = value;
			}
		}

		[MeterValueNumber("V273")]
		[NotMapped]
		public double? Worktime_ns1_podp
		{
			get
			{
				return V273;
			}
			set
			{
				V273 = value;
			}
		}

		[MeterValueNumber("V274")]
		[NotMapped]
		public double? Worktime_ns2_podp
		{
			get
			{
				return V274;
			}
			set
			{
				V274 = value;
			}
		}

		[MeterValueNumber("V275")]
		[NotMapped]
		public double? Worktime_ns1_gvs
		{
			get
			{
				return V275;
			}
			set
			{
				V275 = value;
			}
		}

		[MeterValueNumber("V276")]
		[NotMapped]
		public double? Worktime_ns2_gvs
		{
			get
			{
				return V276;
			}
			set
			{
				V276 = value;
			}
		}

		[MeterValueNumber("V277")]
		[NotMapped]
		public double? Worktime_ns1_circ1
		{
			get
			{
				return V277;
			}
			set
			{
				V277 = value;
			}
		}

		[MeterValueNumber("V278")]
		[NotMapped]
		public double? Worktime_ns1_circ2
		{
			get
			{
				return V278;
			}
			set
			{
				V278 = value;
			}
		}

		[MeterValueNumber("V279")]
		[NotMapped]
		public double? Worktime_ns2_circ1
		{
			get
			{
				return V279;
			}
			set
			{
				V279 = value;
			}
		}

		[MeterValueNumber("V280")]
		[NotMapped]
		public double? Worktime_ns2_circ2
		{
			get
			{
				return V280;
			}
			set
			{
				V280 = value;
			}
		}

		[MeterValueNumber("V281")]
		[NotMapped]
		public double? Worktime_ns1_podp1
		{
			get
			{
				return V281;
			}
			set
			{
				V281 = value;
			}
		}

		[MeterValueNumber("V282")]
		[NotMapped]
		public double? Worktime_ns1_podp2
		{
			get
			{
				return V282;
			}
			set
			{
				V282 = value;
			}
		}

		[MeterValueNumber("V283")]
		[NotMapped]
		public double? Worktime_ns_podp1
		{
			get
			{
				return V283;
			}
			set
			{
				V283 = value;
			}
		}

		[MeterValueNumber("V284")]
		[NotMapped]
		public double? Worktime_ns_podp2
		{
			get
			{
				return V284;
			}
			set
			{
				V284 = value;
			}
		}

		[MeterValueNumber("V285")]
		[NotMapped]
		public double? Worktime_ns_podp
		{
			get
			{
				return V285;
			}
			set
			{
				V285 = value;
			}
		}

		[MeterValueNumber("V286")]
		[NotMapped]
		public double? Worktime_ns2_podp1
		{
			get
			{
				return V286;
			}
			set
			{
				V286 = value;
			}
		}

		[MeterValueNumber("V287")]
		[NotMapped]
		public double? Worktime_ns2_podp2
		{
			get
			{
				return V287;
			}
			set
			{
				V287 = value;
			}
		}

		/// <summary>
		/// klapan is lowercase as declared. C# member names are case-sensitive, so code referring
		/// to it by name must use that exact casing.
		/// </summary>
		[MeterValueNumber("V288")]
		[NotMapped]
		public double? klapan
		{
			get
			{
				return V288;
			}
			set
			{
				V288 = value;
			}
		}

		[MeterValueNumber("V289")]
		[NotMapped]
		public double? T_komn_ust
		{
			get
			{
				return V289;
			}
			set
			{
				V289 = value;
			}
		}

		[MeterValueNumber("V290")]
		[NotMapped]
		public double? T_hvs1
		{
			get
			{
				return V290;
			}
			set
			{
				V290 = value;
			}
		}

		[MeterValueNumber("V291")]
		[NotMapped]
		public double? T_hvs2
		{
			get
			{
				return V291;
			}
			set
			{
				V291 = value;
			}
		}

		[MeterValueNumber("V292")]
		[NotMapped]
		public double? V_hvs3
		{
			get
			{
				return V292;
			}
			set
			{
				V292 = value;
			}
		}

		[MeterValueNumber("V293")]
		[NotMapped]
		public double? T_hvs1_srvz
		{
			get
			{
				return V293;
			}
			set
			{
				V293 = value;
			}
		}

		/// <summary>
		/// V294 is the highest slot aliased here. A new property needs an unused slot number, an
		/// attribute naming that same slot, and accessors that use it; if the slot is named V1 to
		/// V5, the accessors also need the base qualifier.
		/// </summary>
		[MeterValueNumber("V294")]
		[NotMapped]
		public double? T_hvs2_srvz
		{
			get
			{
				return V294;
			}
			set
			{
				V294 = value;
			}
		}
	}
}
