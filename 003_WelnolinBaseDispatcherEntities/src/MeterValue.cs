/*
 * Defines a serializable meter-reading entity that pairs a meter reference and a read timestamp
 * with 310 nullable double slots, V1 through V310. The slots are protected, so code outside the
 * class hierarchy cannot reach them directly. A nested configuration class exposes them as a list
 * of strongly typed expression trees, one per slot, in ascending slot order. Outside code can walk
 * that list to name or read every slot without writing 310 property names or looking members up by
 * string. No state is shared between calls: each call to the list builder starts from a new empty
 * list, so callers never see each other's changes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Welnolin.Base.Dispatcher.Entities.Base;

namespace Welnolin.Base.Dispatcher.Entities
{
    /// <summary>
    /// A formatter that honours this attribute serializes instance fields whatever their access
    /// level. That includes the compiler-generated backing fields of every auto-property here, so
    /// the 310 protected slots travel with the object even though outside code cannot read them.
    /// Whatever object is held in Meter is reached as part of the same object graph, so its type
    /// takes part in serialization too. With such formatters, a reachable type that is not marked
    /// serializable makes the whole call throw rather than skip that member.
    /// </summary>
    [Serializable]
    public class MeterValue : BaseEntity
    {
        /// <summary>
        /// A plain long that defaults to 0 on a new instance. Nothing in this class links it to the
        /// Meter property below: setting Meter does not update MeterId, and setting MeterId does
        /// not load or clear Meter. Code that relies on the two agreeing must keep them in step
        /// itself. An instance whose MeterId is still 0 has simply never had it assigned here.
        /// </summary>
        public long MeterId { get; set; }
        /// <summary>
        /// A reference that is null until assigned. Since it is set independently of MeterId, a
        /// reading can carry an id with no loaded meter, or the reverse, and this class accepts
        /// both.
        /// </summary>
        public Meter Meter { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, so an untouched reading reports a
        /// timestamp in year 1 rather than null. The class does not fix the DateTime Kind. Local,
        /// UTC and unspecified values are all stored as given, and DateTime comparisons look only
        /// at ticks, not at Kind. For example, 12:00 local and 12:00 UTC compare as equal even
        /// though they are different instants.
        /// </summary>
        public DateTime ReadTimestamp { get; set; }
        /// <summary>
        /// An int with no validation in this class: zero, negative and any other value are stored
        /// unchanged. It defaults to 0 on a new instance.
        /// </summary>
        public int ValueType { get; set; }

        /// <summary>
        /// First of the 310 slots. Each is a Nullable&lt;double&gt; that starts as null on a new
        /// instance, so null is what marks a slot that has never been written. NaN and the
        /// infinities are real values, not null: a slot set to double.NaN has HasValue true. Code
        /// that counts only filled slots therefore treats NaN as present. Because the slots are
        /// protected, only this class, its subclasses and its nested types can name them directly.
        /// </summary>
        protected Double? V1 { get; set; }
        /// <summary>
        /// No rule ties one slot to another. Any mix of null and set slots is allowed, and nothing
        /// here compacts gaps, counts filled slots or requires them to be filled in order. If V1
        /// and V3 are set and V2 is null, the instance keeps exactly that shape. Readers must check
        /// each slot on its own rather than stopping at the first null.
        /// </summary>
        protected Double? V2 { get; set; }
        protected Double? V3 { get; set; }
        protected Double? V4 { get; set; }
        protected Double? V5 { get; set; }
        protected Double? V6 { get; set; }
        protected Double? V7 { get; set; }
        protected Double? V8 { get; set; }
        protected Double? V9 { get; set; }
        protected Double? V10 { get; set; }
        protected Double? V11 { get; set; }
        protected Double? V12 { get; set; }
        protected Double? V13 { get; set; }
        protected Double? V14 { get; set; }
        protected Double? V15 { get; set; }
        protected Double? V16 { get; set; }
        protected Double? V17 { get; set; }
        protected Double? V18 { get; set; }
        protected Double? V19 { get; set; }
        protected Double? V20 { get; set; }
        protected Double? V21 { get; set; }
        protected Double? V22 { get; set; }
        protected Double? V23 { get; set; }
        protected Double? V24 { get; set; }
        protected Double? V25 { get; set; }
        protected Double? V26 { get; set; }
        protected Double? V27 { get; set; }
        protected Double? V28 { get; set; }
        protected Double? V29 { get; set; }
        protected Double? V30 { get; set; }
        protected Double? V31 { get; set; }
        protected Double? V32 { get; set; }
        protected Double? V33 { get; set; }
        protected Double? V34 { get; set; }
        protected Double? V35 { get; set; }
        protected Double? V36 { get; set; }
        protected Double? V37 { get; set; }
        protected Double? V38 { get; set; }
        protected Double? V39 { get; set; }
        protected Double? V40 { get; set; }
        protected Double? V41 { get; set; }
        protected Double? V42 { get; set; }
        protected Double? V43 { get; set; }
        protected Double? V44 { get; set; }
        protected Double? V45 { get; set; }
        protected Double? V46 { get; set; }
        protected Double? V47 { get; set; }
        protected Double? V48 { get; set; }
        protected Double? V49 { get; set; }
        protected Double? V50 { get; set; }
        protected Double? V51 { get; set; }
        protected Double? V52 { get; set; }
        protected Double? V53 { get; set; }
        protected Double? V54 { get; set; }
        protected Double? V55 { get; set; }
        protected Double? V56 { get; set; }
        protected Double? V57 { get; set; }
        protected Double? V58 { get; set; }
        protected Double? V59 { get; set; }
        protected Double? V60 { get; set; }
        protected Double? V61 { get; set; }
        protected Double? V62 { get; set; }
        protected Double? V63 { get; set; }
        protected Double? V64 { get; set; }
        protected Double? V65 { get; set; }
        protected Double? V66 { get; set; }
        protected Double? V67 { get; set; }
        protected Double? V68 { get; set; }
        protected Double? V69 { get; set; }
        protected Double? V70 { get; set; }
        protected Double? V71 { get; set; }
        protected Double? V72 { get; set; }
        protected Double? V73 { get; set; }
        protected Double? V74 { get; set; }
        protected Double? V75 { get; set; }
        protected Double? V76 { get; set; }
        protected Double? V77 { get; set; }
        protected Double? V78 { get; set; }
        protected Double? V79 { get; set; }
        protected Double? V80 { get; set; }
        protected Double? V81 { get; set; }
        protected Double? V82 { get; set; }
        protected Double? V83 { get; set; }
        protected Double? V84 { get; set; }
        protected Double? V85 { get; set; }
        protected Double? V86 { get; set; }
        protected Double? V87 { get; set; }
        protected Double? V88 { get; set; }
        protected Double? V89 { get; set; }
        protected Double? V90 { get; set; }
        protected Double? V91 { get; set; }
        protected Double? V92 { get; set; }
        protected Double? V93 { get; set; }
        protected Double? V94 { get; set; }
        protected Double? V95 { get; set; }
        protected Double? V96 { get; set; }
        protected Double? V97 { get; set; }
        protected Double? V98 { get; set; }
        protected Double? V99 { get; set; }
        /// <summary>
        /// Arithmetic on these slots uses C# lifted operators, so a null operand makes the whole
        /// result null. For example, V99 + V100 is null if either slot is null, even when the other
        /// holds 5.0. Ordering comparisons such as V100 &gt; 0 evaluate to false when V100 is null.
        /// Equality treats two nulls as equal, so V1 == V2 is true when both are unset.
        /// </summary>
        protected Double? V100 { get; set; }
        protected Double? V101 { get; set; }
        protected Double? V102 { get; set; }
        protected Double? V103 { get; set; }
        protected Double? V104 { get; set; }
        protected Double? V105 { get; set; }
        protected Double? V106 { get; set; }
        protected Double? V107 { get; set; }
        protected Double? V108 { get; set; }
        protected Double? V109 { get; set; }
        protected Double? V110 { get; set; }
        protected Double? V111 { get; set; }
        protected Double? V112 { get; set; }
        protected Double? V113 { get; set; }
        protected Double? V114 { get; set; }
        protected Double? V115 { get; set; }
        protected Double? V116 { get; set; }
        protected Double? V117 { get; set; }
        protected Double? V118 { get; set; }
        protected Double? V119 { get; set; }
        protected Double? V120 { get; set; }
        protected Double? V121 { get; set; }
        protected Double? V122 { get; set; }
        protected Double? V123 { get; set; }
        protected Double? V124 { get; set; }
        protected Double? V125 { get; set; }
        protected Double? V126 { get; set; }
        protected Double? V127 { get; set; }
        protected Double? V128 { get; set; }
        protected Double? V129 { get; set; }
        protected Double? V130 { get; set; }
        protected Double? V131 { get; set; }
        protected Double? V132 { get; set; }
        protected Double? V133 { get; set; }
        protected Double? V134 { get; set; }
        protected Double? V135 { get; set; }
        protected Double? V136 { get; set; }
        protected Double? V137 { get; set; }
        protected Double? V138 { get; set; }
        protected Double? V139 { get; set; }
        protected Double? V140 { get; set; }
        protected Double? V141 { get; set; }
        protected Double? V142 { get; set; }
        protected Double? V143 { get; set; }
        protected Double? V144 { get; set; }
        protected Double? V145 { get; set; }
        protected Double? V146 { get; set; }
        protected Double? V147 { get; set; }
        protected Double? V148 { get; set; }
        protected Double? V149 { get; set; }
        protected Double? V150 { get; set; }
        protected Double? V151 { get; set; }
        protected Double? V152 { get; set; }
        protected Double? V153 { get; set; }
        protected Double? V154 { get; set; }
        protected Double? V155 { get; set; }
        protected Double? V156 { get; set; }
        protected Double? V157 { get; set; }
        protected Double? V158 { get; set; }
        protected Double? V159 { get; set; }
        protected Double? V160 { get; set; }
        protected Double? V161 { get; set; }
        protected Double? V162 { get; set; }
        protected Double? V163 { get; set; }
        protected Double? V164 { get; set; }
        protected Double? V165 { get; set; }
        protected Double? V166 { get; set; }
        protected Double? V167 { get; set; }
        protected Double? V168 { get; set; }
        protected Double? V169 { get; set; }
        protected Double? V170 { get; set; }
        protected Double? V171 { get; set; }
        protected Double? V172 { get; set; }
        protected Double? V173 { get; set; }
        protected Double? V174 { get; set; }
        protected Double? V175 { get; set; }
        protected Double? V176 { get; set; }
        protected Double? V177 { get; set; }
        protected Double? V178 { get; set; }
        protected Double? V179 { get; set; }
        protected Double? V180 { get; set; }
        protected Double? V181 { get; set; }
        protected Double? V182 { get; set; }
        protected Double? V183 { get; set; }
        protected Double? V184 { get; set; }
        protected Double? V185 { get; set; }
        protected Double? V186 { get; set; }
        protected Double? V187 { get; set; }
        protected Double? V188 { get; set; }
        protected Double? V189 { get; set; }
        protected Double? V190 { get; set; }
        protected Double? V191 { get; set; }
        protected Double? V192 { get; set; }
        protected Double? V193 { get; set; }
        protected Double? V194 { get; set; }
        protected Double? V195 { get; set; }
        protected Double? V196 { get; set; }
        protected Double? V197 { get; set; }
        protected Double? V198 { get; set; }
        protected Double? V199 { get; set; }
        /// <summary>
        /// GetValueOrDefault() on a slot turns null into 0.0. After that call, an unset slot cannot
        /// be told apart from one that really holds zero. Code that must keep that difference
        /// should test HasValue first. For example, V200 unset and V200 set to 0.0 both yield 0.0
        /// from GetValueOrDefault().
        /// </summary>
        protected Double? V200 { get; set; }
        protected Double? V201 { get; set; }
        protected Double? V202 { get; set; }
        protected Double? V203 { get; set; }
        protected Double? V204 { get; set; }
        protected Double? V205 { get; set; }
        protected Double? V206 { get; set; }
        protected Double? V207 { get; set; }
        protected Double? V208 { get; set; }
        protected Double? V209 { get; set; }
        protected Double? V210 { get; set; }
        protected Double? V211 { get; set; }
        protected Double? V212 { get; set; }
        protected Double? V213 { get; set; }
        protected Double? V214 { get; set; }
        protected Double? V215 { get; set; }
        protected Double? V216 { get; set; }
        protected Double? V217 { get; set; }
        protected Double? V218 { get; set; }
        protected Double? V219 { get; set; }
        protected Double? V220 { get; set; }
        protected Double? V221 { get; set; }
        protected Double? V222 { get; set; }
        protected Double? V223 { get; set; }
        protected Double? V224 { get; set; }
        protected Double? V225 { get; set; }
        protected Double? V226 { get; set; }
        protected Double? V227 { get; set; }
        protected Double? V228 { get; set; }
        protected Double? V229 { get; set; }
        protected Double? V230 { get; set; }
        protected Double? V231 { get; set; }
        protected Double? V232 { get; set; }
        protected Double? V233 { get; set; }
        protected Double? V234 { get; set; }
        protected Double? V235 { get; set; }
        protected Double? V236 { get; set; }
        protected Double? V237 { get; set; }
        protected Double? V238 { get; set; }
        protected Double? V239 { get; set; }
        protected Double? V240 { get; set; }
        protected Double? V241 { get; set; }
        protected Double? V242 { get; set; }
        protected Double? V243 { get; set; }
        protected Double? V244 { get; set; }
        protected Double? V245 { get; set; }
        protected Double? V246 { get; set; }
        protected Double? V247 { get; set; }
        protected Double? V248 { get; set; }
        protected Double? V249 { get; set; }
        protected Double? V250 { get; set; }
        protected Double? V251 { get; set; }
        protected Double? V252 { get; set; }
        protected Double? V253 { get; set; }
        protected Double? V254 { get; set; }
        protected Double? V255 { get; set; }
        protected Double? V256 { get; set; }
        protected Double? V257 { get; set; }
        protected Double? V258 { get; set; }
        protected Double? V259 { get; set; }
        protected Double? V260 { get; set; }
        protected Double? V261 { get; set; }
        protected Double? V262 { get; set; }
        protected Double? V263 { get; set; }
        protected Double? V264 { get; set; }
        protected Double? V265 { get; set; }
        protected Double? V266 { get; set; }
        protected Double? V267 { get; set; }
        protected Double? V268 { get; set; }
        protected Double? V269 { get; set; }
        protected Double? V270 { get; set; }
        protected Double? V271 { get; set; }
        protected Double? V272 { get; set; }
        protected Double? V273 { get; set; }
        protected Double? V274 { get; set; }
        protected Double? V275 { get; set; }
        protected Double? V276 { get; set; }
        protected Double? V277 { get; set; }
        protected Double? V278 { get; set; }
        protected Double? V279 { get; set; }
        protected Double? V280 { get; set; }
        protected Double? V281 { get; set; }
        protected Double? V282 { get; set; }
        protected Double? V283 { get; set; }
        protected Double? V284 { get; set; }
        protected Double? V285 { get; set; }
        protected Double? V286 { get; set; }
        protected Double? V287 { get; set; }
        protected Double? V288 { get; set; }
        protected Double? V289 { get; set; }
        protected Double? V290 { get; set; }
        protected Double? V291 { get; set; }
        protected Double? V292 { get; set; }
        protected Double? V293 { get; set; }
        protected Double? V294 { get; set; }
        protected Double? V295 { get; set; }
        protected Double? V296 { get; set; }
        protected Double? V297 { get; set; }
        protected Double? V298 { get; set; }
        protected Double? V299 { get; set; }
        /// <summary>
        /// Each slot is a 64-bit double, which holds every integer exactly only up to 2^53, that is
        /// 9,007,199,254,740,992. Above that, neighbouring integers collapse. For example, storing
        /// 9,007,199,254,740,993 yields 9,007,199,254,740,992. Whole-number counters that can grow
        /// past 2^53 lose their last digits when kept in these slots.
        /// </summary>
        protected Double? V300 { get; set; }
        protected Double? V301 { get; set; }
        protected Double? V302 { get; set; }
        protected Double? V303 { get; set; }
        protected Double? V304 { get; set; }
        protected Double? V305 { get; set; }
        protected Double? V306 { get; set; }
        protected Double? V307 { get; set; }
        protected Double? V308 { get; set; }
        protected Double? V309 { get; set; }
        /// <summary>
        /// Last slot. The 310 slots and the 310 Add calls in GetBaseProperties are matched only by
        /// hand. A new slot, say V311, appears in the returned list only if a matching Add line is
        /// written after the V310 one. Without it, any code that iterates the list never sees the
        /// new slot, and the list count stays at 310.
        /// </summary>
        protected Double? V310 { get; set; }

        /// <summary>
        /// Nested inside MeterValue, so its lambdas may name the protected slots, which a separate
        /// top-level class could not do. Outside the entity it is reached as
        /// MeterValue.MeterValueConfiguration. It has no fields and no instance members, only the
        /// static builder below, so creating an instance gives nothing extra.
        /// </summary>
        public class MeterValueConfiguration
        {
            /// <summary>
            /// Builds and returns a list of 310 expression trees, one per slot. The element at
            /// index n-1 selects Vn. Each tree's Body is a MemberExpression over its single
            /// parameter e. No Convert node wraps it, because each slot's type already matches the
            /// delegate's Double? return type, so a caller can read the slot name from the tree
            /// directly. Every call allocates all 310 trees again, so callers that need the list
            /// often pay that cost on each call.
            /// </summary>
            public static List<Expression<Func<MeterValue, Double?>>> GetBaseProperties()
            {
                        // Starts empty with default capacity, so the backing array is reallocated
                        // several times while 310 entries are added. The order of the Add calls
                        // below alone fixes each slot's index.
                        var p = new List<Expression<Func<MeterValue, Double?>>>();
                        #region 

                        // Index 0 of the list. Each lambda is converted to an expression tree
                        // rather than compiled to a delegate, because the list's element type is
                        // Expression<Func<MeterValue, Double?>>. A caller that wants the value
                        // must compile the tree, or evaluate it some other way, and pass a
                        // MeterValue instance.
                        p.Add(e => e.V1);
                        p.Add(e => e.V2);
                        p.Add(e => e.V3);
                        p.Add(e => e.V4);
                        p.Add(e => e.V5);
                        p.Add(e => e.V6);
                        p.Add(e => e.V7);
                        p.Add(e => e.V8);
                        p.Add(e => e.V9);
                        p.Add(e => e.V10);
                        p.Add(e => e.V11);
                        p.Add(e => e.V12);
                        p.Add(e => e.V13);
                        p.Add(e => e.V14);
                        p.Add(e => e.V15);
                        p.Add(e => e.V16);
                        p.Add(e => e.V17);
                        p.Add(e => e.V18);
                        p.Add(e => e.V19);
                        p.Add(e => e.V20);
                        p.Add(e => e.V21);
                        p.Add(e => e.V22);
                        p.Add(e => e.V23);
                        p.Add(e => e.V24);
                        p.Add(e => e.V25);
                        p.Add(e => e.V26);
                        p.Add(e => e.V27);
                        p.Add(e => e.V28);
                        p.Add(e => e.V29);
                        p.Add(e => e.V30);
                        p.Add(e => e.V31);
                        p.Add(e => e.V32);
                        p.Add(e => e.V33);
                        p.Add(e => e.V34);
                        p.Add(e => e.V35);
                        p.Add(e => e.V36);
                        p.Add(e => e.V37);
                        p.Add(e => e.V38);
                        p.Add(e => e.V39);
                        p.Add(e => e.V40);
                        p.Add(e => e.V41);
                        p.Add(e => e.V42);
                        p.Add(e => e.V43);
                        p.Add(e => e.V44);
                        p.Add(e => e.V45);
                        p.Add(e => e.V46);
                        p.Add(e => e.V47);
                        p.Add(e => e.V48);
                        p.Add(e => e.V49);
                        p.Add(e => e.V50);
                        p.Add(e => e.V51);
                        p.Add(e => e.V52);
                        p.Add(e => e.V53);
                        p.Add(e => e.V54);
                        p.Add(e => e.V55);
                        p.Add(e => e.V56);
                        p.Add(e => e.V57);
                        p.Add(e => e.V58);
                        p.Add(e => e.V59);
                        p.Add(e => e.V60);
                        p.Add(e => e.V61);
                        p.Add(e => e.V62);
                        p.Add(e => e.V63);
                        p.Add(e => e.V64);
                        p.Add(e => e.V65);
                        p.Add(e => e.V66);
                        p.Add(e => e.V67);
                        p.Add(e => e.V68);
                        p.Add(e => e.V69);
                        p.Add(e => e.V70);
                        p.Add(e => e.V71);
                        p.Add(e => e.V72);
                        p.Add(e => e.V73);
                        p.Add(e => e.V74);
                        p.Add(e => e.V75);
                        p.Add(e => e.V76);
                        p.Add(e => e.V77);
                        p.Add(e => e.V78);
                        p.Add(e => e.V79);
                        p.Add(e => e.V80);
                        p.Add(e => e.V81);
                        p.Add(e => e.V82);
                        p.Add(e => e.V83);
                        p.Add(e => e.V84);
                        p.Add(e => e.V85);
                        p.Add(e => e.V86);
                        p.Add(e => e.V87);
                        p.Add(e => e.V88);
                        p.Add(e => e.V89);
                        p.Add(e => e.V90);
                        p.Add(e => e.V91);
                        p.Add(e => e.V92);
                        p.Add(e => e.V93);
                        p.Add(e => e.V94);
                        p.Add(e => e.V95);
                        p.Add(e => e.V96);
                        p.Add(e => e.V97);
                        p.Add(e => e.V98);
                        p.Add(e => e.V99);
                        // A worked example of the index rule: this is the 100th Add, so V100 sits
                        // at index 99 of the returned list. Reading list[99] and taking its member
                        // name gives V100. The same offset of one holds for every entry from V1 to
                        // V310.
                        p.Add(e => e.V100);
                        p.Add(e => e.V101);
                        p.Add(e => e.V102);
                        p.Add(e => e.V103);
                        p.Add(e => e.V104);
                        p.Add(e => e.V105);
                        p.Add(e => e.V106);
                        p.Add(e => e.V107);
                        p.Add(e => e.V108);
                        p.Add(e => e.V109);
                        p.Add(e => e.V110);
                        p.Add(e => e.V111);
                        p.Add(e => e.V112);
                        p.Add(e => e.V113);
                        p.Add(e => e.V114);
                        p.Add(e => e.V115);
                        p.Add(e => e.V116);
                        p.Add(e => e.V117);
                        p.Add(e => e.V118);
                        p.Add(e => e.V119);
                        p.Add(e => e.V120);
                        p.Add(e => e.V121);
                        p.Add(e => e.V122);
                        p.Add(e => e.V123);
                        p.Add(e => e.V124);
                        p.Add(e => e.V125);
                        p.Add(e => e.V126);
                        p.Add(e => e.V127);
                        p.Add(e => e.V128);
                        p.Add(e => e.V129);
                        p.Add(e => e.V130);
                        p.Add(e => e.V131);
                        p.Add(e => e.V132);
                        p.Add(e => e.V133);
                        p.Add(e => e.V134);
                        p.Add(e => e.V135);
                        p.Add(e => e.V136);
                        p.Add(e => e.V137);
                        p.Add(e => e.V138);
                        p.Add(e => e.V139);
                        p.Add(e => e.V140);
                        p.Add(e => e.V141);
                        p.Add(e => e.V142);
                        p.Add(e => e.V143);
                        p.Add(e => e.V144);
                        p.Add(e => e.V145);
                        p.Add(e => e.V146);
                        p.Add(e => e.V147);
                        p.Add(e => e.V148);
                        p.Add(e => e.V149);
                        p.Add(e => e.V150);
                        p.Add(e => e.V151);
                        p.Add(e => e.V152);
                        p.Add(e => e.V153);
                        p.Add(e => e.V154);
                        p.Add(e => e.V155);
                        p.Add(e => e.V156);
                        p.Add(e => e.V157);
                        p.Add(e => e.V158);
                        p.Add(e => e.V159);
                        p.Add(e => e.V160);
                        p.Add(e => e.V161);
                        p.Add(e => e.V162);
                        p.Add(e => e.V163);
                        p.Add(e => e.V164);
                        p.Add(e => e.V165);
                        p.Add(e => e.V166);
                        p.Add(e => e.V167);
                        p.Add(e => e.V168);
                        p.Add(e => e.V169);
                        p.Add(e => e.V170);
                        p.Add(e => e.V171);
                        p.Add(e => e.V172);
                        p.Add(e => e.V173);
                        p.Add(e => e.V174);
                        p.Add(e => e.V175);
                        p.Add(e => e.V176);
                        p.Add(e => e.V177);
                        p.Add(e => e.V178);
                        p.Add(e => e.V179);
                        p.Add(e => e.V180);
                        p.Add(e => e.V181);
                        p.Add(e => e.V182);
                        p.Add(e => e.V183);
                        p.Add(e => e.V184);
                        p.Add(e => e.V185);
                        p.Add(e => e.V186);
                        p.Add(e => e.V187);
                        p.Add(e => e.V188);
                        p.Add(e => e.V189);
                        p.Add(e => e.V190);
                        p.Add(e => e.V191);
                        p.Add(e => e.V192);
                        p.Add(e => e.V193);
                        p.Add(e => e.V194);
                        p.Add(e => e.V195);
                        p.Add(e => e.V196);
                        p.Add(e => e.V197);
                        p.Add(e => e.V198);
                        p.Add(e => e.V199);
                        // V200 lands at index 199. Reordering or deleting any Add line above
                        // shifts the index of every later slot by the same amount. Any caller that
                        // picks entries by position would then reach a different slot with no
                        // error.
                        p.Add(e => e.V200);
                        p.Add(e => e.V201);
                        p.Add(e => e.V202);
                        p.Add(e => e.V203);
                        p.Add(e => e.V204);
                        p.Add(e => e.V205);
                        p.Add(e => e.V206);
                        p.Add(e => e.V207);
                        p.Add(e => e.V208);
                        p.Add(e => e.V209);
                        p.Add(e => e.V210);
                        p.Add(e => e.V211);
                        p.Add(e => e.V212);
                        p.Add(e => e.V213);
                        p.Add(e => e.V214);
                        p.Add(e => e.V215);
                        p.Add(e => e.V216);
                        p.Add(e => e.V217);
                        p.Add(e => e.V218);
                        p.Add(e => e.V219);
                        p.Add(e => e.V220);
                        p.Add(e => e.V221);
                        p.Add(e => e.V222);
                        p.Add(e => e.V223);
                        p.Add(e => e.V224);
                        p.Add(e => e.V225);
                        p.Add(e => e.V226);
                        p.Add(e => e.V227);
                        p.Add(e => e.V228);
                        p.Add(e => e.V229);
                        p.Add(e => e.V230);
                        p.Add(e => e.V231);
                        p.Add(e => e.V232);
                        p.Add(e => e.V233);
                        p.Add(e => e.V234);
                        p.Add(e => e.V235);
                        p.Add(e => e.V236);
                        p.Add(e => e.V237);
                        p.Add(e => e.V238);
                        p.Add(e => e.V239);
                        p.Add(e => e.V240);
                        p.Add(e => e.V241);
                        p.Add(e => e.V242);
                        p.Add(e => e.V243);
                        p.Add(e => e.V244);
                        p.Add(e => e.V245);
                        p.Add(e => e.V246);
                        p.Add(e => e.V247);
                        p.Add(e => e.V248);
                        p.Add(e => e.V249);
                        p.Add(e => e.V250);
                        p.Add(e => e.V251);
                        p.Add(e => e.V252);
                        p.Add(e => e.V253);
                        p.Add(e => e.V254);
                        p.Add(e => e.V255);
                        p.Add(e => e.V256);
                        p.Add(e => e.V257);
                        p.Add(e => e.V258);
                        p.Add(e => e.V259);
                        p.Add(e => e.V260);
                        p.Add(e => e.V261);
                        p.Add(e => e.V262);
                        p.Add(e => e.V263);
                        p.Add(e => e.V264);
                        p.Add(e => e.V265);
                        p.Add(e => e.V266);
                        p.Add(e => e.V267);
                        p.Add(e => e.V268);
                        p.Add(e => e.V269);
                        p.Add(e => e.V270);
                        p.Add(e => e.V271);
                        p.Add(e => e.V272);
                        p.Add(e => e.V273);
                        p.Add(e => e.V274);
                        p.Add(e => e.V275);
                        p.Add(e => e.V276);
                        p.Add(e => e.V277);
                        p.Add(e => e.V278);
                        p.Add(e => e.V279);
                        p.Add(e => e.V280);
                        p.Add(e => e.V281);
                        p.Add(e => e.V282);
                        p.Add(e => e.V283);
                        p.Add(e => e.V284);
                        p.Add(e => e.V285);
                        p.Add(e => e.V286);
                        p.Add(e => e.V287);
                        p.Add(e => e.V288);
                        p.Add(e => e.V289);
                        p.Add(e => e.V290);
                        p.Add(e => e.V291);
                        p.Add(e => e.V292);
                        p.Add(e => e.V293);
                        p.Add(e => e.V294);
                        p.Add(e => e.V295);
                        p.Add(e => e.V296);
                        p.Add(e => e.V297);
                        p.Add(e => e.V298);
                        p.Add(e => e.V299);
                        p.Add(e => e.V300);
                        p.Add(e => e.V301);
                        p.Add(e => e.V302);
                        p.Add(e => e.V303);
                        p.Add(e => e.V304);
                        p.Add(e => e.V305);
                        p.Add(e => e.V306);
                        p.Add(e => e.V307);
                        p.Add(e => e.V308);
                        p.Add(e => e.V309);
                        // Final Add: V310 at index 309, which leaves the list with a Count of 310,
                        // matching the number of declared slots.
                        p.Add(e => e.V310);



                        #endregion

                // Hands back the mutable list itself, not a read-only wrapper. A caller may add,
                // remove or reorder entries, and that changes indices only for that caller. The
                // next call to this method builds a fresh list in the original V1 to V310 order.
                return p;
            }
        }
    }
}
