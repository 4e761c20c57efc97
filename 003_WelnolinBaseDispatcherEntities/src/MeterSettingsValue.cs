/*
 * Defines an entity that ties 790 hidden text slots to one meter, and a helper that hands out
 * typed access paths to those slots. The record holds a meter key, a meter reference, and the
 * string properties V1 through V790, all protected, so ordinary callers cannot read or write them
 * by name. The nested configuration class can see those members. It builds a list of expression
 * trees that select each slot in numeric order. Outside code works with the slots only through
 * that list, by position or by the member each expression points at.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Welnolin.Base.Dispatcher.Entities.Base;

namespace Welnolin.Base.Dispatcher.Entities
{
    /// <summary>
    /// Marks the type for runtime serialization, such as BinaryFormatter. That serializer writes
    /// fields, including the compiler-generated backing fields behind every protected V property.
    /// It also follows the Meter reference, so a non-null Meter whose type is not serializable
    /// makes serialization throw. The same happens if BaseEntity is not marked serializable.
    /// </summary>
    [Serializable]
    public class MeterSettingsValue : BaseEntity
    {
        /// <summary>
        /// Defaults to 0 on a new instance. Nothing in this class sets it from Meter or checks it
        /// against Meter, so the key and the reference can be assigned separately.
        /// </summary>
        public long MeterId { get; set; }
        /// <summary>
        /// Null until assigned. Setting it leaves MeterId untouched, and setting MeterId leaves
        /// this reference untouched, because both are plain auto-properties with no linking logic
        /// here.
        /// </summary>
        public Meter Meter { get; set; }

        /// <summary>
        /// Each V property is a protected auto-property of type string, so its value is null until
        /// something assigns it. Only this class, classes derived from it, and the nested
        /// configuration class can name these members directly. Code elsewhere must go through the
        /// expression list, which puts V1 at index 0.
        /// </summary>
        protected string V1 { get; set; }
        protected string V2 { get; set; }
        protected string V3 { get; set; }
        protected string V4 { get; set; }
        protected string V5 { get; set; }
        protected string V6 { get; set; }
        protected string V7 { get; set; }
        protected string V8 { get; set; }
        protected string V9 { get; set; }
        protected string V10 { get; set; }
        protected string V11 { get; set; }
        protected string V12 { get; set; }
        protected string V13 { get; set; }
        protected string V14 { get; set; }
        protected string V15 { get; set; }
        protected string V16 { get; set; }
        protected string V17 { get; set; }
        protected string V18 { get; set; }
        protected string V19 { get; set; }
        protected string V20 { get; set; }
        protected string V21 { get; set; }
        protected string V22 { get; set; }
        protected string V23 { get; set; }
        protected string V24 { get; set; }
        protected string V25 { get; set; }
        protected string V26 { get; set; }
        protected string V27 { get; set; }
        protected string V28 { get; set; }
        protected string V29 { get; set; }
        protected string V30 { get; set; }
        protected string V31 { get; set; }
        protected string V32 { get; set; }
        protected string V33 { get; set; }
        protected string V34 { get; set; }
        protected string V35 { get; set; }
        protected string V36 { get; set; }
        protected string V37 { get; set; }
        protected string V38 { get; set; }
        protected string V39 { get; set; }
        protected string V40 { get; set; }
        protected string V41 { get; set; }
        protected string V42 { get; set; }
        protected string V43 { get; set; }
        protected string V44 { get; set; }
        protected string V45 { get; set; }
        protected string V46 { get; set; }
        protected string V47 { get; set; }
        protected string V48 { get; set; }
        protected string V49 { get; set; }
        protected string V50 { get; set; }
        protected string V51 { get; set; }
        protected string V52 { get; set; }
        protected string V53 { get; set; }
        protected string V54 { get; set; }
        protected string V55 { get; set; }
        protected string V56 { get; set; }
        protected string V57 { get; set; }
        protected string V58 { get; set; }
        protected string V59 { get; set; }
        protected string V60 { get; set; }
        protected string V61 { get; set; }
        protected string V62 { get; set; }
        protected string V63 { get; set; }
        protected string V64 { get; set; }
        protected string V65 { get; set; }
        protected string V66 { get; set; }
        protected string V67 { get; set; }
        protected string V68 { get; set; }
        protected string V69 { get; set; }
        protected string V70 { get; set; }
        protected string V71 { get; set; }
        protected string V72 { get; set; }
        protected string V73 { get; set; }
        protected string V74 { get; set; }
        protected string V75 { get; set; }
        protected string V76 { get; set; }
        protected string V77 { get; set; }
        protected string V78 { get; set; }
        protected string V79 { get; set; }
        protected string V80 { get; set; }
        protected string V81 { get; set; }
        protected string V82 { get; set; }
        protected string V83 { get; set; }
        protected string V84 { get; set; }
        protected string V85 { get; set; }
        protected string V86 { get; set; }
        protected string V87 { get; set; }
        protected string V88 { get; set; }
        protected string V89 { get; set; }
        protected string V90 { get; set; }
        protected string V91 { get; set; }
        protected string V92 { get; set; }
        protected string V93 { get; set; }
        protected string V94 { get; set; }
        protected string V95 { get; set; }
        protected string V96 { get; set; }
        protected string V97 { get; set; }
        protected string V98 { get; set; }
        protected string V99 { get; set; }
        protected string V100 { get; set; }
        protected string V101 { get; set; }
        protected string V102 { get; set; }
        protected string V103 { get; set; }
        protected string V104 { get; set; }
        protected string V105 { get; set; }
        protected string V106 { get; set; }
        protected string V107 { get; set; }
        protected string V108 { get; set; }
        protected string V109 { get; set; }
        protected string V110 { get; set; }
        protected string V111 { get; set; }
        protected string V112 { get; set; }
        protected string V113 { get; set; }
        protected string V114 { get; set; }
        protected string V115 { get; set; }
        protected string V116 { get; set; }
        protected string V117 { get; set; }
        protected string V118 { get; set; }
        protected string V119 { get; set; }
        protected string V120 { get; set; }
        protected string V121 { get; set; }
        protected string V122 { get; set; }
        protected string V123 { get; set; }
        protected string V124 { get; set; }
        protected string V125 { get; set; }
        protected string V126 { get; set; }
        protected string V127 { get; set; }
        protected string V128 { get; set; }
        protected string V129 { get; set; }
        protected string V130 { get; set; }
        protected string V131 { get; set; }
        protected string V132 { get; set; }
        protected string V133 { get; set; }
        protected string V134 { get; set; }
        protected string V135 { get; set; }
        protected string V136 { get; set; }
        protected string V137 { get; set; }
        protected string V138 { get; set; }
        protected string V139 { get; set; }
        protected string V140 { get; set; }
        protected string V141 { get; set; }
        protected string V142 { get; set; }
        protected string V143 { get; set; }
        protected string V144 { get; set; }
        protected string V145 { get; set; }
        protected string V146 { get; set; }
        protected string V147 { get; set; }
        protected string V148 { get; set; }
        protected string V149 { get; set; }
        protected string V150 { get; set; }
        protected string V151 { get; set; }
        protected string V152 { get; set; }
        protected string V153 { get; set; }
        protected string V154 { get; set; }
        protected string V155 { get; set; }
        protected string V156 { get; set; }
        protected string V157 { get; set; }
        protected string V158 { get; set; }
        protected string V159 { get; set; }
        protected string V160 { get; set; }
        protected string V161 { get; set; }
        protected string V162 { get; set; }
        protected string V163 { get; set; }
        protected string V164 { get; set; }
        protected string V165 { get; set; }
        protected string V166 { get; set; }
        protected string V167 { get; set; }
        protected string V168 { get; set; }
        protected string V169 { get; set; }
        protected string V170 { get; set; }
        protected string V171 { get; set; }
        protected string V172 { get; set; }
        protected string V173 { get; set; }
        protected string V174 { get; set; }
        protected string V175 { get; set; }
        protected string V176 { get; set; }
        protected string V177 { get; set; }
        protected string V178 { get; set; }
        protected string V179 { get; set; }
        protected string V180 { get; set; }
        protected string V181 { get; set; }
        protected string V182 { get; set; }
        protected string V183 { get; set; }
        protected string V184 { get; set; }
        protected string V185 { get; set; }
        protected string V186 { get; set; }
        protected string V187 { get; set; }
        protected string V188 { get; set; }
        protected string V189 { get; set; }
        protected string V190 { get; set; }
        protected string V191 { get; set; }
        protected string V192 { get; set; }
        protected string V193 { get; set; }
        protected string V194 { get; set; }
        protected string V195 { get; set; }
        protected string V196 { get; set; }
        protected string V197 { get; set; }
        protected string V198 { get; set; }
        protected string V199 { get; set; }
        protected string V200 { get; set; }
        protected string V201 { get; set; }
        protected string V202 { get; set; }
        protected string V203 { get; set; }
        protected string V204 { get; set; }
        protected string V205 { get; set; }
        protected string V206 { get; set; }
        protected string V207 { get; set; }
        protected string V208 { get; set; }
        protected string V209 { get; set; }
        protected string V210 { get; set; }
        protected string V211 { get; set; }
        protected string V212 { get; set; }
        protected string V213 { get; set; }
        protected string V214 { get; set; }
        protected string V215 { get; set; }
        protected string V216 { get; set; }
        protected string V217 { get; set; }
        protected string V218 { get; set; }
        protected string V219 { get; set; }
        protected string V220 { get; set; }
        protected string V221 { get; set; }
        protected string V222 { get; set; }
        protected string V223 { get; set; }
        protected string V224 { get; set; }
        protected string V225 { get; set; }
        protected string V226 { get; set; }
        protected string V227 { get; set; }
        protected string V228 { get; set; }
        protected string V229 { get; set; }
        protected string V230 { get; set; }
        protected string V231 { get; set; }
        protected string V232 { get; set; }
        protected string V233 { get; set; }
        protected string V234 { get; set; }
        protected string V235 { get; set; }
        protected string V236 { get; set; }
        protected string V237 { get; set; }
        protected string V238 { get; set; }
        protected string V239 { get; set; }
        protected string V240 { get; set; }
        protected string V241 { get; set; }
        protected string V242 { get; set; }
        protected string V243 { get; set; }
        protected string V244 { get; set; }
        protected string V245 { get; set; }
        protected string V246 { get; set; }
        protected string V247 { get; set; }
        protected string V248 { get; set; }
        protected string V249 { get; set; }
        protected string V250 { get; set; }
        protected string V251 { get; set; }
        protected string V252 { get; set; }
        protected string V253 { get; set; }
        protected string V254 { get; set; }
        protected string V255 { get; set; }
        protected string V256 { get; set; }
        protected string V257 { get; set; }
        protected string V258 { get; set; }
        protected string V259 { get; set; }
        protected string V260 { get; set; }
        protected string V261 { get; set; }
        protected string V262 { get; set; }
        protected string V263 { get; set; }
        protected string V264 { get; set; }
        protected string V265 { get; set; }
        protected string V266 { get; set; }
        protected string V267 { get; set; }
        protected string V268 { get; set; }
        protected string V269 { get; set; }
        protected string V270 { get; set; }
        protected string V271 { get; set; }
        protected string V272 { get; set; }
        protected string V273 { get; set; }
        protected string V274 { get; set; }
        protected string V275 { get; set; }
        protected string V276 { get; set; }
        protected string V277 { get; set; }
        protected string V278 { get; set; }
        protected string V279 { get; set; }
        protected string V280 { get; set; }
        protected string V281 { get; set; }
        protected string V282 { get; set; }
        protected string V283 { get; set; }
        protected string V284 { get; set; }
        protected string V285 { get; set; }
        protected string V286 { get; set; }
        protected string V287 { get; set; }
        protected string V288 { get; set; }
        protected string V289 { get; set; }
        protected string V290 { get; set; }
        protected string V291 { get; set; }
        protected string V292 { get; set; }
        protected string V293 { get; set; }
        protected string V294 { get; set; }
        protected string V295 { get; set; }
        protected string V296 { get; set; }
        protected string V297 { get; set; }
        protected string V298 { get; set; }
        protected string V299 { get; set; }
        protected string V300 { get; set; }
        protected string V301 { get; set; }
        protected string V302 { get; set; }
        protected string V303 { get; set; }
        protected string V304 { get; set; }
        protected string V305 { get; set; }
        protected string V306 { get; set; }
        protected string V307 { get; set; }
        protected string V308 { get; set; }
        protected string V309 { get; set; }
        protected string V310 { get; set; }
        protected string V311 { get; set; }
        protected string V312 { get; set; }
        protected string V313 { get; set; }
        protected string V314 { get; set; }
        protected string V315 { get; set; }
        protected string V316 { get; set; }
        protected string V317 { get; set; }
        protected string V318 { get; set; }
        protected string V319 { get; set; }
        protected string V320 { get; set; }
        protected string V321 { get; set; }
        protected string V322 { get; set; }
        protected string V323 { get; set; }
        protected string V324 { get; set; }
        protected string V325 { get; set; }
        protected string V326 { get; set; }
        protected string V327 { get; set; }
        protected string V328 { get; set; }
        protected string V329 { get; set; }
        protected string V330 { get; set; }
        protected string V331 { get; set; }
        protected string V332 { get; set; }
        protected string V333 { get; set; }
        protected string V334 { get; set; }
        protected string V335 { get; set; }
        protected string V336 { get; set; }
        protected string V337 { get; set; }
        protected string V338 { get; set; }
        protected string V339 { get; set; }
        protected string V340 { get; set; }
        protected string V341 { get; set; }
        protected string V342 { get; set; }
        protected string V343 { get; set; }
        protected string V344 { get; set; }
        protected string V345 { get; set; }
        protected string V346 { get; set; }
        protected string V347 { get; set; }
        protected string V348 { get; set; }
        protected string V349 { get; set; }
        protected string V350 { get; set; }
        protected string V351 { get; set; }
        protected string V352 { get; set; }
        protected string V353 { get; set; }
        protected string V354 { get; set; }
        protected string V355 { get; set; }
        protected string V356 { get; set; }
        protected string V357 { get; set; }
        protected string V358 { get; set; }
        protected string V359 { get; set; }
        protected string V360 { get; set; }
        protected string V361 { get; set; }
        protected string V362 { get; set; }
        protected string V363 { get; set; }
        protected string V364 { get; set; }
        protected string V365 { get; set; }
        protected string V366 { get; set; }
        protected string V367 { get; set; }
        protected string V368 { get; set; }
        protected string V369 { get; set; }
        protected string V370 { get; set; }
        protected string V371 { get; set; }
        protected string V372 { get; set; }
        protected string V373 { get; set; }
        protected string V374 { get; set; }
        protected string V375 { get; set; }
        protected string V376 { get; set; }
        protected string V377 { get; set; }
        protected string V378 { get; set; }
        protected string V379 { get; set; }
        protected string V380 { get; set; }
        protected string V381 { get; set; }
        protected string V382 { get; set; }
        protected string V383 { get; set; }
        protected string V384 { get; set; }
        protected string V385 { get; set; }
        protected string V386 { get; set; }
        protected string V387 { get; set; }
        protected string V388 { get; set; }
        protected string V389 { get; set; }
        protected string V390 { get; set; }
        protected string V391 { get; set; }
        protected string V392 { get; set; }
        protected string V393 { get; set; }
        protected string V394 { get; set; }
        protected string V395 { get; set; }
        protected string V396 { get; set; }
        protected string V397 { get; set; }
        protected string V398 { get; set; }
        protected string V399 { get; set; }
        protected string V400 { get; set; }
        protected string V401 { get; set; }
        protected string V402 { get; set; }
        protected string V403 { get; set; }
        protected string V404 { get; set; }
        protected string V405 { get; set; }
        protected string V406 { get; set; }
        protected string V407 { get; set; }
        protected string V408 { get; set; }
        protected string V409 { get; set; }
        protected string V410 { get; set; }
        protected string V411 { get; set; }
        protected string V412 { get; set; }
        protected string V413 { get; set; }
        protected string V414 { get; set; }
        protected string V415 { get; set; }
        protected string V416 { get; set; }
        protected string V417 { get; set; }
        protected string V418 { get; set; }
        protected string V419 { get; set; }
        protected string V420 { get; set; }
        protected string V421 { get; set; }
        protected string V422 { get; set; }
        protected string V423 { get; set; }
        protected string V424 { get; set; }
        protected string V425 { get; set; }
        protected string V426 { get; set; }
        protected string V427 { get; set; }
        protected string V428 { get; set; }
        protected string V429 { get; set; }
        protected string V430 { get; set; }
        protected string V431 { get; set; }
        protected string V432 { get; set; }
        protected string V433 { get; set; }
        protected string V434 { get; set; }
        protected string V435 { get; set; }
        protected string V436 { get; set; }
        protected string V437 { get; set; }
        protected string V438 { get; set; }
        protected string V439 { get; set; }
        protected string V440 { get; set; }
        protected string V441 { get; set; }
        protected string V442 { get; set; }
        protected string V443 { get; set; }
        protected string V444 { get; set; }
        protected string V445 { get; set; }
        protected string V446 { get; set; }
        protected string V447 { get; set; }
        protected string V448 { get; set; }
        protected string V449 { get; set; }
        protected string V450 { get; set; }
        protected string V451 { get; set; }
        protected string V452 { get; set; }
        protected string V453 { get; set; }
        protected string V454 { get; set; }
        protected string V455 { get; set; }
        protected string V456 { get; set; }
        protected string V457 { get; set; }
        protected string V458 { get; set; }
        protected string V459 { get; set; }
        protected string V460 { get; set; }
        protected string V461 { get; set; }
        protected string V462 { get; set; }
        protected string V463 { get; set; }
        protected string V464 { get; set; }
        protected string V465 { get; set; }
        protected string V466 { get; set; }
        protected string V467 { get; set; }
        protected string V468 { get; set; }
        protected string V469 { get; set; }
        protected string V470 { get; set; }
        protected string V471 { get; set; }
        protected string V472 { get; set; }
        protected string V473 { get; set; }
        protected string V474 { get; set; }
        protected string V475 { get; set; }
        protected string V476 { get; set; }
        protected string V477 { get; set; }
        protected string V478 { get; set; }
        protected string V479 { get; set; }
        protected string V480 { get; set; }
        protected string V481 { get; set; }
        protected string V482 { get; set; }
        protected string V483 { get; set; }
        protected string V484 { get; set; }
        protected string V485 { get; set; }
        protected string V486 { get; set; }
        protected string V487 { get; set; }
        protected string V488 { get; set; }
        protected string V489 { get; set; }
        protected string V490 { get; set; }
        protected string V491 { get; set; }
        protected string V492 { get; set; }
        protected string V493 { get; set; }
        protected string V494 { get; set; }
        protected string V495 { get; set; }
        protected string V496 { get; set; }
        protected string V497 { get; set; }
        protected string V498 { get; set; }
        protected string V499 { get; set; }
        protected string V500 { get; set; }
        protected string V501 { get; set; }
        protected string V502 { get; set; }
        protected string V503 { get; set; }
        protected string V504 { get; set; }
        protected string V505 { get; set; }
        protected string V506 { get; set; }
        protected string V507 { get; set; }
        protected string V508 { get; set; }
        protected string V509 { get; set; }
        protected string V510 { get; set; }
        protected string V511 { get; set; }
        protected string V512 { get; set; }
        protected string V513 { get; set; }
        protected string V514 { get; set; }
        protected string V515 { get; set; }
        protected string V516 { get; set; }
        protected string V517 { get; set; }
        protected string V518 { get; set; }
        protected string V519 { get; set; }
        protected string V520 { get; set; }
        protected string V521 { get; set; }
        protected string V522 { get; set; }
        protected string V523 { get; set; }
        protected string V524 { get; set; }
        protected string V525 { get; set; }
        protected string V526 { get; set; }
        protected string V527 { get; set; }
        protected string V528 { get; set; }
        protected string V529 { get; set; }
        protected string V530 { get; set; }
        protected string V531 { get; set; }
        protected string V532 { get; set; }
        protected string V533 { get; set; }
        protected string V534 { get; set; }
        protected string V535 { get; set; }
        protected string V536 { get; set; }
        protected string V537 { get; set; }
        protected string V538 { get; set; }
        protected string V539 { get; set; }
        protected string V540 { get; set; }
        protected string V541 { get; set; }
        protected string V542 { get; set; }
        protected string V543 { get; set; }
        protected string V544 { get; set; }
        protected string V545 { get; set; }
        protected string V546 { get; set; }
        protected string V547 { get; set; }
        protected string V548 { get; set; }
        protected string V549 { get; set; }
        protected string V550 { get; set; }
        protected string V551 { get; set; }
        protected string V552 { get; set; }
        protected string V553 { get; set; }
        protected string V554 { get; set; }
        protected string V555 { get; set; }
        protected string V556 { get; set; }
        protected string V557 { get; set; }
        protected string V558 { get; set; }
        protected string V559 { get; set; }
        protected string V560 { get; set; }
        protected string V561 { get; set; }
        protected string V562 { get; set; }
        protected string V563 { get; set; }
        protected string V564 { get; set; }
        protected string V565 { get; set; }
        protected string V566 { get; set; }
        protected string V567 { get; set; }
        protected string V568 { get; set; }
        protected string V569 { get; set; }
        protected string V570 { get; set; }
        protected string V571 { get; set; }
        protected string V572 { get; set; }
        protected string V573 { get; set; }
        protected string V574 { get; set; }
        protected string V575 { get; set; }
        protected string V576 { get; set; }
        protected string V577 { get; set; }
        protected string V578 { get; set; }
        protected string V579 { get; set; }
        protected string V580 { get; set; }
        protected string V581 { get; set; }
        protected string V582 { get; set; }
        protected string V583 { get; set; }
        protected string V584 { get; set; }
        protected string V585 { get; set; }
        protected string V586 { get; set; }
        protected string V587 { get; set; }
        protected string V588 { get; set; }
        protected string V589 { get; set; }
        protected string V590 { get; set; }
        protected string V591 { get; set; }
        protected string V592 { get; set; }
        protected string V593 { get; set; }
        protected string V594 { get; set; }
        protected string V595 { get; set; }
        protected string V596 { get; set; }
        protected string V597 { get; set; }
        protected string V598 { get; set; }
        protected string V599 { get; set; }
        protected string V600 { get; set; }
        protected string V601 { get; set; }
        protected string V602 { get; set; }
        protected string V603 { get; set; }
        protected string V604 { get; set; }
        protected string V605 { get; set; }
        protected string V606 { get; set; }
        protected string V607 { get; set; }
        protected string V608 { get; set; }
        protected string V609 { get; set; }
        protected string V610 { get; set; }
        protected string V611 { get; set; }
        protected string V612 { get; set; }
        protected string V613 { get; set; }
        protected string V614 { get; set; }
        protected string V615 { get; set; }
        protected string V616 { get; set; }
        protected string V617 { get; set; }
        protected string V618 { get; set; }
        protected string V619 { get; set; }
        protected string V620 { get; set; }
        protected string V621 { get; set; }
        protected string V622 { get; set; }
        protected string V623 { get; set; }
        protected string V624 { get; set; }
        protected string V625 { get; set; }
        protected string V626 { get; set; }
        protected string V627 { get; set; }
        protected string V628 { get; set; }
        protected string V629 { get; set; }
        protected string V630 { get; set; }
        protected string V631 { get; set; }
        protected string V632 { get; set; }
        protected string V633 { get; set; }
        protected string V634 { get; set; }
        protected string V635 { get; set; }
        protected string V636 { get; set; }
        protected string V637 { get; set; }
        protected string V638 { get; set; }
        protected string V639 { get; set; }
        protected string V640 { get; set; }
        protected string V641 { get; set; }
        protected string V642 { get; set; }
        protected string V643 { get; set; }
        protected string V644 { get; set; }
        protected string V645 { get; set; }
        protected string V646 { get; set; }
        protected string V647 { get; set; }
        protected string V648 { get; set; }
        protected string V649 { get; set; }
        protected string V650 { get; set; }
        protected string V651 { get; set; }
        protected string V652 { get; set; }
        protected string V653 { get; set; }
        protected string V654 { get; set; }
        protected string V655 { get; set; }
        protected string V656 { get; set; }
        protected string V657 { get; set; }
        protected string V658 { get; set; }
        protected string V659 { get; set; }
        protected string V660 { get; set; }
        protected string V661 { get; set; }
        protected string V662 { get; set; }
        protected string V663 { get; set; }
        protected string V664 { get; set; }
        protected string V665 { get; set; }
        protected string V666 { get; set; }
        protected string V667 { get; set; }
        protected string V668 { get; set; }
        protected string V669 { get; set; }
        protected string V670 { get; set; }
        protected string V671 { get; set; }
        protected string V672 { get; set; }
        protected string V673 { get; set; }
        protected string V674 { get; set; }
        protected string V675 { get; set; }
        protected string V676 { get; set; }
        protected string V677 { get; set; }
        protected string V678 { get; set; }
        protected string V679 { get; set; }
        protected string V680 { get; set; }
        protected string V681 { get; set; }
        protected string V682 { get; set; }
        protected string V683 { get; set; }
        protected string V684 { get; set; }
        protected string V685 { get; set; }
        protected string V686 { get; set; }
        protected string V687 { get; set; }
        protected string V688 { get; set; }
        protected string V689 { get; set; }
        protected string V690 { get; set; }
        protected string V691 { get; set; }
        protected string V692 { get; set; }
        protected string V693 { get; set; }
        protected string V694 { get; set; }
        protected string V695 { get; set; }
        protected string V696 { get; set; }
        protected string V697 { get; set; }
        protected string V698 { get; set; }
        protected string V699 { get; set; }
        protected string V700 { get; set; }
        protected string V701 { get; set; }
        protected string V702 { get; set; }
        protected string V703 { get; set; }
        protected string V704 { get; set; }
        protected string V705 { get; set; }
        protected string V706 { get; set; }
        protected string V707 { get; set; }
        protected string V708 { get; set; }
        protected string V709 { get; set; }
        protected string V710 { get; set; }
        protected string V711 { get; set; }
        protected string V712 { get; set; }
        protected string V713 { get; set; }
        protected string V714 { get; set; }
        protected string V715 { get; set; }
        protected string V716 { get; set; }
        protected string V717 { get; set; }
        protected string V718 { get; set; }
        protected string V719 { get; set; }
        protected string V720 { get; set; }
        protected string V721 { get; set; }
        protected string V722 { get; set; }
        protected string V723 { get; set; }
        protected string V724 { get; set; }
        protected string V725 { get; set; }
        protected string V726 { get; set; }
        protected string V727 { get; set; }
        protected string V728 { get; set; }
        protected string V729 { get; set; }
        protected string V730 { get; set; }
        protected string V731 { get; set; }
        protected string V732 { get; set; }
        protected string V733 { get; set; }
        protected string V734 { get; set; }
        protected string V735 { get; set; }
        protected string V736 { get; set; }
        protected string V737 { get; set; }
        protected string V738 { get; set; }
        protected string V739 { get; set; }
        protected string V740 { get; set; }
        protected string V741 { get; set; }
        protected string V742 { get; set; }
        protected string V743 { get; set; }
        protected string V744 { get; set; }
        protected string V745 { get; set; }
        protected string V746 { get; set; }
        protected string V747 { get; set; }
        protected string V748 { get; set; }
        protected string V749 { get; set; }
        protected string V750 { get; set; }
        protected string V751 { get; set; }
        protected string V752 { get; set; }
        protected string V753 { get; set; }
        protected string V754 { get; set; }
        protected string V755 { get; set; }
        protected string V756 { get; set; }
        protected string V757 { get; set; }
        protected string V758 { get; set; }
        protected string V759 { get; set; }
        protected string V760 { get; set; }
        protected string V761 { get; set; }
        protected string V762 { get; set; }
        protected string V763 { get; set; }
        protected string V764 { get; set; }
        protected string V765 { get; set; }
        protected string V766 { get; set; }
        protected string V767 { get; set; }
        protected string V768 { get; set; }
        protected string V769 { get; set; }
        protected string V770 { get; set; }
        protected string V771 { get; set; }
        protected string V772 { get; set; }
        protected string V773 { get; set; }
        protected string V774 { get; set; }
        protected string V775 { get; set; }
        protected string V776 { get; set; }
        protected string V777 { get; set; }
        protected string V778 { get; set; }
        protected string V779 { get; set; }
        protected string V780 { get; set; }
        protected string V781 { get; set; }
        protected string V782 { get; set; }
        protected string V783 { get; set; }
        protected string V784 { get; set; }
        protected string V785 { get; set; }
        protected string V786 { get; set; }
        protected string V787 { get; set; }
        protected string V788 { get; set; }
        protected string V789 { get; set; }
        /// <summary>
        /// V790 is the last slot and sits at index 789 of the list. A new property such as V791 is
        /// absent from that list unless a matching Add is placed after the V790 entry. Placing the
        /// Add earlier would shift the index of every later slot by one.
        /// </summary>
        protected string V790 { get; set; }

        /// <summary>
        /// A nested type may reach the protected members of the type that contains it, so the
        /// selectors below compile here when they would not compile in an unrelated class. Being
        /// public, it is reachable from outside as
        /// MeterSettingsValue.MeterValueSettingsConfiguration. It holds no fields, so calls never
        /// share state.
        /// </summary>
        public class MeterValueSettingsConfiguration
        {
            /// <summary>
            /// Returns one selector per slot, in ascending numeric order, so position i always
            /// selects V(i+1). Each element's Body is a MemberExpression over the lambda's
            /// parameter. Callers can therefore read the selected member's name, or cast Member to
            /// PropertyInfo. Through that PropertyInfo they can set a value with reflection, even
            /// though the setter is protected.
            /// </summary>
            public static List<Expression<Func<MeterSettingsValue, string>>> GetBaseProperties()
            {
                // A new list and new expression trees are built on every call, about 790 trees
                // each time. A caller that reorders, removes or adds entries changes only its own
                // copy, and later calls still return the full ordered set.
                var resultList = new List<Expression<Func<MeterSettingsValue, string>>>();
                // The lambda becomes an expression tree rather than a delegate, because the list's
                // element type is Expression<Func<MeterSettingsValue, string>>. Calling Compile()
                // turns it into a Func. For an entity whose V1 was never assigned,
                // resultList[0].Compile()(entity) returns null. Passing a null entity to the
                // compiled delegate throws NullReferenceException.
                resultList.Add(m => m.V1);
                resultList.Add(m => m.V2);
                resultList.Add(m => m.V3);
                resultList.Add(m => m.V4);
                resultList.Add(m => m.V5);
                resultList.Add(m => m.V6);
                resultList.Add(m => m.V7);
                resultList.Add(m => m.V8);
                resultList.Add(m => m.V9);
                // V10 sits at index 9. Sorting the member names as ordinal strings would put "V10"
                // before "V2", so callers that need slot order should rely on list position rather
                // than name order.
                resultList.Add(m => m.V10);
                resultList.Add(m => m.V11);
                resultList.Add(m => m.V12);
                resultList.Add(m => m.V13);
                resultList.Add(m => m.V14);
                resultList.Add(m => m.V15);
                resultList.Add(m => m.V16);
                resultList.Add(m => m.V17);
                resultList.Add(m => m.V18);
                resultList.Add(m => m.V19);
                resultList.Add(m => m.V20);
                resultList.Add(m => m.V21);
                resultList.Add(m => m.V22);
                resultList.Add(m => m.V23);
                resultList.Add(m => m.V24);
                resultList.Add(m => m.V25);
                resultList.Add(m => m.V26);
                resultList.Add(m => m.V27);
                resultList.Add(m => m.V28);
                resultList.Add(m => m.V29);
                resultList.Add(m => m.V30);
                resultList.Add(m => m.V31);
                resultList.Add(m => m.V32);
                resultList.Add(m => m.V33);
                resultList.Add(m => m.V34);
                resultList.Add(m => m.V35);
                resultList.Add(m => m.V36);
                resultList.Add(m => m.V37);
                resultList.Add(m => m.V38);
                resultList.Add(m => m.V39);
                resultList.Add(m => m.V40);
                resultList.Add(m => m.V41);
                resultList.Add(m => m.V42);
                resultList.Add(m => m.V43);
                resultList.Add(m => m.V44);
                resultList.Add(m => m.V45);
                resultList.Add(m => m.V46);
                resultList.Add(m => m.V47);
                resultList.Add(m => m.V48);
                resultList.Add(m => m.V49);
                resultList.Add(m => m.V50);
                resultList.Add(m => m.V51);
                resultList.Add(m => m.V52);
                resultList.Add(m => m.V53);
                resultList.Add(m => m.V54);
                resultList.Add(m => m.V55);
                resultList.Add(m => m.V56);
                resultList.Add(m => m.V57);
                resultList.Add(m => m.V58);
                resultList.Add(m => m.V59);
                resultList.Add(m => m.V60);
                resultList.Add(m => m.V61);
                resultList.Add(m => m.V62);
                resultList.Add(m => m.V63);
                resultList.Add(m => m.V64);
                resultList.Add(m => m.V65);
                resultList.Add(m => m.V66);
                resultList.Add(m => m.V67);
                resultList.Add(m => m.V68);
                resultList.Add(m => m.V69);
                resultList.Add(m => m.V70);
                resultList.Add(m => m.V71);
                resultList.Add(m => m.V72);
                resultList.Add(m => m.V73);
                resultList.Add(m => m.V74);
                resultList.Add(m => m.V75);
                resultList.Add(m => m.V76);
                resultList.Add(m => m.V77);
                resultList.Add(m => m.V78);
                resultList.Add(m => m.V79);
                resultList.Add(m => m.V80);
                resultList.Add(m => m.V81);
                resultList.Add(m => m.V82);
                resultList.Add(m => m.V83);
                resultList.Add(m => m.V84);
                resultList.Add(m => m.V85);
                resultList.Add(m => m.V86);
                resultList.Add(m => m.V87);
                resultList.Add(m => m.V88);
                resultList.Add(m => m.V89);
                resultList.Add(m => m.V90);
                resultList.Add(m => m.V91);
                resultList.Add(m => m.V92);
                resultList.Add(m => m.V93);
                resultList.Add(m => m.V94);
                resultList.Add(m => m.V95);
                resultList.Add(m => m.V96);
                resultList.Add(m => m.V97);
                resultList.Add(m => m.V98);
                resultList.Add(m => m.V99);
                // The index of any slot is its numeric suffix minus one. For example, "V100" gives
                // 100 - 1 = 99, and resultList[99] selects V100. This holds only while every Add
                // stays in this strict ascending sequence with no gaps or repeats.
                resultList.Add(m => m.V100);
                resultList.Add(m => m.V101);
                resultList.Add(m => m.V102);
                resultList.Add(m => m.V103);
                resultList.Add(m => m.V104);
                resultList.Add(m => m.V105);
                resultList.Add(m => m.V106);
                resultList.Add(m => m.V107);
                resultList.Add(m => m.V108);
                resultList.Add(m => m.V109);
                resultList.Add(m => m.V110);
                resultList.Add(m => m.V111);
                resultList.Add(m => m.V112);
                resultList.Add(m => m.V113);
                resultList.Add(m => m.V114);
                resultList.Add(m => m.V115);
                resultList.Add(m => m.V116);
                resultList.Add(m => m.V117);
                resultList.Add(m => m.V118);
                resultList.Add(m => m.V119);
                resultList.Add(m => m.V120);
                resultList.Add(m => m.V121);
                resultList.Add(m => m.V122);
                resultList.Add(m => m.V123);
                resultList.Add(m => m.V124);
                resultList.Add(m => m.V125);
                resultList.Add(m => m.V126);
                resultList.Add(m => m.V127);
                resultList.Add(m => m.V128);
                resultList.Add(m => m.V129);
                resultList.Add(m => m.V130);
                resultList.Add(m => m.V131);
                resultList.Add(m => m.V132);
                resultList.Add(m => m.V133);
                resultList.Add(m => m.V134);
                resultList.Add(m => m.V135);
                resultList.Add(m => m.V136);
                resultList.Add(m => m.V137);
                resultList.Add(m => m.V138);
                resultList.Add(m => m.V139);
                resultList.Add(m => m.V140);
                resultList.Add(m => m.V141);
                resultList.Add(m => m.V142);
                resultList.Add(m => m.V143);
                resultList.Add(m => m.V144);
                resultList.Add(m => m.V145);
                resultList.Add(m => m.V146);
                resultList.Add(m => m.V147);
                resultList.Add(m => m.V148);
                resultList.Add(m => m.V149);
                resultList.Add(m => m.V150);
                resultList.Add(m => m.V151);
                resultList.Add(m => m.V152);
                resultList.Add(m => m.V153);
                resultList.Add(m => m.V154);
                resultList.Add(m => m.V155);
                resultList.Add(m => m.V156);
                resultList.Add(m => m.V157);
                resultList.Add(m => m.V158);
                resultList.Add(m => m.V159);
                resultList.Add(m => m.V160);
                resultList.Add(m => m.V161);
                resultList.Add(m => m.V162);
                resultList.Add(m => m.V163);
                resultList.Add(m => m.V164);
                resultList.Add(m => m.V165);
                resultList.Add(m => m.V166);
                resultList.Add(m => m.V167);
                resultList.Add(m => m.V168);
                resultList.Add(m => m.V169);
                resultList.Add(m => m.V170);
                resultList.Add(m => m.V171);
                resultList.Add(m => m.V172);
                resultList.Add(m => m.V173);
                resultList.Add(m => m.V174);
                resultList.Add(m => m.V175);
                resultList.Add(m => m.V176);
                resultList.Add(m => m.V177);
                resultList.Add(m => m.V178);
                resultList.Add(m => m.V179);
                resultList.Add(m => m.V180);
                resultList.Add(m => m.V181);
                resultList.Add(m => m.V182);
                resultList.Add(m => m.V183);
                resultList.Add(m => m.V184);
                resultList.Add(m => m.V185);
                resultList.Add(m => m.V186);
                resultList.Add(m => m.V187);
                resultList.Add(m => m.V188);
                resultList.Add(m => m.V189);
                resultList.Add(m => m.V190);
                resultList.Add(m => m.V191);
                resultList.Add(m => m.V192);
                resultList.Add(m => m.V193);
                resultList.Add(m => m.V194);
                resultList.Add(m => m.V195);
                resultList.Add(m => m.V196);
                resultList.Add(m => m.V197);
                resultList.Add(m => m.V198);
                resultList.Add(m => m.V199);
                resultList.Add(m => m.V200);
                resultList.Add(m => m.V201);
                resultList.Add(m => m.V202);
                resultList.Add(m => m.V203);
                resultList.Add(m => m.V204);
                resultList.Add(m => m.V205);
                resultList.Add(m => m.V206);
                resultList.Add(m => m.V207);
                resultList.Add(m => m.V208);
                resultList.Add(m => m.V209);
                resultList.Add(m => m.V210);
                resultList.Add(m => m.V211);
                resultList.Add(m => m.V212);
                resultList.Add(m => m.V213);
                resultList.Add(m => m.V214);
                resultList.Add(m => m.V215);
                resultList.Add(m => m.V216);
                resultList.Add(m => m.V217);
                resultList.Add(m => m.V218);
                resultList.Add(m => m.V219);
                resultList.Add(m => m.V220);
                resultList.Add(m => m.V221);
                resultList.Add(m => m.V222);
                resultList.Add(m => m.V223);
                resultList.Add(m => m.V224);
                resultList.Add(m => m.V225);
                resultList.Add(m => m.V226);
                resultList.Add(m => m.V227);
                resultList.Add(m => m.V228);
                resultList.Add(m => m.V229);
                resultList.Add(m => m.V230);
                resultList.Add(m => m.V231);
                resultList.Add(m => m.V232);
                resultList.Add(m => m.V233);
                resultList.Add(m => m.V234);
                resultList.Add(m => m.V235);
                resultList.Add(m => m.V236);
                resultList.Add(m => m.V237);
                resultList.Add(m => m.V238);
                resultList.Add(m => m.V239);
                resultList.Add(m => m.V240);
                resultList.Add(m => m.V241);
                resultList.Add(m => m.V242);
                resultList.Add(m => m.V243);
                resultList.Add(m => m.V244);
                resultList.Add(m => m.V245);
                resultList.Add(m => m.V246);
                resultList.Add(m => m.V247);
                resultList.Add(m => m.V248);
                resultList.Add(m => m.V249);
                resultList.Add(m => m.V250);
                resultList.Add(m => m.V251);
                resultList.Add(m => m.V252);
                resultList.Add(m => m.V253);
                resultList.Add(m => m.V254);
                resultList.Add(m => m.V255);
                resultList.Add(m => m.V256);
                resultList.Add(m => m.V257);
                resultList.Add(m => m.V258);
                resultList.Add(m => m.V259);
                resultList.Add(m => m.V260);
                resultList.Add(m => m.V261);
                resultList.Add(m => m.V262);
                resultList.Add(m => m.V263);
                resultList.Add(m => m.V264);
                resultList.Add(m => m.V265);
                resultList.Add(m => m.V266);
                resultList.Add(m => m.V267);
                resultList.Add(m => m.V268);
                resultList.Add(m => m.V269);
                resultList.Add(m => m.V270);
                resultList.Add(m => m.V271);
                resultList.Add(m => m.V272);
                resultList.Add(m => m.V273);
                resultList.Add(m => m.V274);
                resultList.Add(m => m.V275);
                resultList.Add(m => m.V276);
                resultList.Add(m => m.V277);
                resultList.Add(m => m.V278);
                resultList.Add(m => m.V279);
                resultList.Add(m => m.V280);
                resultList.Add(m => m.V281);
                resultList.Add(m => m.V282);
                resultList.Add(m => m.V283);
                resultList.Add(m => m.V284);
                resultList.Add(m => m.V285);
                resultList.Add(m => m.V286);
                resultList.Add(m => m.V287);
                resultList.Add(m => m.V288);
                resultList.Add(m => m.V289);
                resultList.Add(m => m.V290);
                resultList.Add(m => m.V291);
                resultList.Add(m => m.V292);
                resultList.Add(m => m.V293);
                resultList.Add(m => m.V294);
                resultList.Add(m => m.V295);
                resultList.Add(m => m.V296);
                resultList.Add(m => m.V297);
                resultList.Add(m => m.V298);
                resultList.Add(m => m.V299);
                resultList.Add(m => m.V300);
                resultList.Add(m => m.V301);
                resultList.Add(m => m.V302);
                resultList.Add(m => m.V303);
                resultList.Add(m => m.V304);
                resultList.Add(m => m.V305);
                resultList.Add(m => m.V306);
                resultList.Add(m => m.V307);
                resultList.Add(m => m.V308);
                resultList.Add(m => m.V309);
                resultList.Add(m => m.V310);
                resultList.Add(m => m.V311);
                resultList.Add(m => m.V312);
                resultList.Add(m => m.V313);
                resultList.Add(m => m.V314);
                resultList.Add(m => m.V315);
                resultList.Add(m => m.V316);
                resultList.Add(m => m.V317);
                resultList.Add(m => m.V318);
                resultList.Add(m => m.V319);
                resultList.Add(m => m.V320);
                resultList.Add(m => m.V321);
                resultList.Add(m => m.V322);
                resultList.Add(m => m.V323);
                resultList.Add(m => m.V324);
                resultList.Add(m => m.V325);
                resultList.Add(m => m.V326);
                resultList.Add(m => m.V327);
                resultList.Add(m => m.V328);
                resultList.Add(m => m.V329);
                resultList.Add(m => m.V330);
                resultList.Add(m => m.V331);
                resultList.Add(m => m.V332);
                resultList.Add(m => m.V333);
                resultList.Add(m => m.V334);
                resultList.Add(m => m.V335);
                resultList.Add(m => m.V336);
                resultList.Add(m => m.V337);
                resultList.Add(m => m.V338);
                resultList.Add(m => m.V339);
                resultList.Add(m => m.V340);
                resultList.Add(m => m.V341);
                resultList.Add(m => m.V342);
                resultList.Add(m => m.V343);
                resultList.Add(m => m.V344);
                resultList.Add(m => m.V345);
                resultList.Add(m => m.V346);
                resultList.Add(m => m.V347);
                resultList.Add(m => m.V348);
                resultList.Add(m => m.V349);
                resultList.Add(m => m.V350);
                resultList.Add(m => m.V351);
                resultList.Add(m => m.V352);
                resultList.Add(m => m.V353);
                resultList.Add(m => m.V354);
                resultList.Add(m => m.V355);
                resultList.Add(m => m.V356);
                resultList.Add(m => m.V357);
                resultList.Add(m => m.V358);
                resultList.Add(m => m.V359);
                resultList.Add(m => m.V360);
                resultList.Add(m => m.V361);
                resultList.Add(m => m.V362);
                resultList.Add(m => m.V363);
                resultList.Add(m => m.V364);
                resultList.Add(m => m.V365);
                resultList.Add(m => m.V366);
                resultList.Add(m => m.V367);
                resultList.Add(m => m.V368);
                resultList.Add(m => m.V369);
                resultList.Add(m => m.V370);
                resultList.Add(m => m.V371);
                resultList.Add(m => m.V372);
                resultList.Add(m => m.V373);
                resultList.Add(m => m.V374);
                resultList.Add(m => m.V375);
                resultList.Add(m => m.V376);
                resultList.Add(m => m.V377);
                resultList.Add(m => m.V378);
                resultList.Add(m => m.V379);
                resultList.Add(m => m.V380);
                resultList.Add(m => m.V381);
                resultList.Add(m => m.V382);
                resultList.Add(m => m.V383);
                resultList.Add(m => m.V384);
                resultList.Add(m => m.V385);
                resultList.Add(m => m.V386);
                resultList.Add(m => m.V387);
                resultList.Add(m => m.V388);
                resultList.Add(m => m.V389);
                resultList.Add(m => m.V390);
                resultList.Add(m => m.V391);
                resultList.Add(m => m.V392);
                resultList.Add(m => m.V393);
                resultList.Add(m => m.V394);
                resultList.Add(m => m.V395);
                resultList.Add(m => m.V396);
                resultList.Add(m => m.V397);
                resultList.Add(m => m.V398);
                resultList.Add(m => m.V399);
                resultList.Add(m => m.V400);
                resultList.Add(m => m.V401);
                resultList.Add(m => m.V402);
                resultList.Add(m => m.V403);
                resultList.Add(m => m.V404);
                resultList.Add(m => m.V405);
                resultList.Add(m => m.V406);
                resultList.Add(m => m.V407);
                resultList.Add(m => m.V408);
                resultList.Add(m => m.V409);
                resultList.Add(m => m.V410);
                resultList.Add(m => m.V411);
                resultList.Add(m => m.V412);
                resultList.Add(m => m.V413);
                resultList.Add(m => m.V414);
                resultList.Add(m => m.V415);
                resultList.Add(m => m.V416);
                resultList.Add(m => m.V417);
                resultList.Add(m => m.V418);
                resultList.Add(m => m.V419);
                resultList.Add(m => m.V420);
                resultList.Add(m => m.V421);
                resultList.Add(m => m.V422);
                resultList.Add(m => m.V423);
                resultList.Add(m => m.V424);
                resultList.Add(m => m.V425);
                resultList.Add(m => m.V426);
                resultList.Add(m => m.V427);
                resultList.Add(m => m.V428);
                resultList.Add(m => m.V429);
                resultList.Add(m => m.V430);
                resultList.Add(m => m.V431);
                resultList.Add(m => m.V432);
                resultList.Add(m => m.V433);
                resultList.Add(m => m.V434);
                resultList.Add(m => m.V435);
                resultList.Add(m => m.V436);
                resultList.Add(m => m.V437);
                resultList.Add(m => m.V438);
                resultList.Add(m => m.V439);
                resultList.Add(m => m.V440);
                resultList.Add(m => m.V441);
                resultList.Add(m => m.V442);
                resultList.Add(m => m.V443);
                resultList.Add(m => m.V444);
                resultList.Add(m => m.V445);
                resultList.Add(m => m.V446);
                resultList.Add(m => m.V447);
                resultList.Add(m => m.V448);
                resultList.Add(m => m.V449);
                resultList.Add(m => m.V450);
                resultList.Add(m => m.V451);
                resultList.Add(m => m.V452);
                resultList.Add(m => m.V453);
                resultList.Add(m => m.V454);
                resultList.Add(m => m.V455);
                resultList.Add(m => m.V456);
                resultList.Add(m => m.V457);
                resultList.Add(m => m.V458);
                resultList.Add(m => m.V459);
                resultList.Add(m => m.V460);
                resultList.Add(m => m.V461);
                resultList.Add(m => m.V462);
                resultList.Add(m => m.V463);
                resultList.Add(m => m.V464);
                resultList.Add(m => m.V465);
                resultList.Add(m => m.V466);
                resultList.Add(m => m.V467);
                resultList.Add(m => m.V468);
                resultList.Add(m => m.V469);
                resultList.Add(m => m.V470);
                resultList.Add(m => m.V471);
                resultList.Add(m => m.V472);
                resultList.Add(m => m.V473);
                resultList.Add(m => m.V474);
                resultList.Add(m => m.V475);
                resultList.Add(m => m.V476);
                resultList.Add(m => m.V477);
                resultList.Add(m => m.V478);
                resultList.Add(m => m.V479);
                resultList.Add(m => m.V480);
                resultList.Add(m => m.V481);
                resultList.Add(m => m.V482);
                resultList.Add(m => m.V483);
                resultList.Add(m => m.V484);
                resultList.Add(m => m.V485);
                resultList.Add(m => m.V486);
                resultList.Add(m => m.V487);
                resultList.Add(m => m.V488);
                resultList.Add(m => m.V489);
                resultList.Add(m => m.V490);
                resultList.Add(m => m.V491);
                resultList.Add(m => m.V492);
                resultList.Add(m => m.V493);
                resultList.Add(m => m.V494);
                resultList.Add(m => m.V495);
                resultList.Add(m => m.V496);
                resultList.Add(m => m.V497);
                resultList.Add(m => m.V498);
                resultList.Add(m => m.V499);
                // Each lambda brings its own ParameterExpression named m, so the m in this entry
                // is a different object from the m in any other entry. Merging the bodies of
                // several selectors into one tree requires rewriting them onto a single shared
                // parameter first. Otherwise the combined lambda refers to parameters that are not
                // in scope.
                resultList.Add(m => m.V500);
                resultList.Add(m => m.V501);
                resultList.Add(m => m.V502);
                resultList.Add(m => m.V503);
                resultList.Add(m => m.V504);
                resultList.Add(m => m.V505);
                resultList.Add(m => m.V506);
                resultList.Add(m => m.V507);
                resultList.Add(m => m.V508);
                resultList.Add(m => m.V509);
                resultList.Add(m => m.V510);
                resultList.Add(m => m.V511);
                resultList.Add(m => m.V512);
                resultList.Add(m => m.V513);
                resultList.Add(m => m.V514);
                resultList.Add(m => m.V515);
                resultList.Add(m => m.V516);
                resultList.Add(m => m.V517);
                resultList.Add(m => m.V518);
                resultList.Add(m => m.V519);
                resultList.Add(m => m.V520);
                resultList.Add(m => m.V521);
                resultList.Add(m => m.V522);
                resultList.Add(m => m.V523);
                resultList.Add(m => m.V524);
                resultList.Add(m => m.V525);
                resultList.Add(m => m.V526);
                resultList.Add(m => m.V527);
                resultList.Add(m => m.V528);
                resultList.Add(m => m.V529);
                resultList.Add(m => m.V530);
                resultList.Add(m => m.V531);
                resultList.Add(m => m.V532);
                resultList.Add(m => m.V533);
                resultList.Add(m => m.V534);
                resultList.Add(m => m.V535);
                resultList.Add(m => m.V536);
                resultList.Add(m => m.V537);
                resultList.Add(m => m.V538);
                resultList.Add(m => m.V539);
                resultList.Add(m => m.V540);
                resultList.Add(m => m.V541);
                resultList.Add(m => m.V542);
                resultList.Add(m => m.V543);
                resultList.Add(m => m.V544);
                resultList.Add(m => m.V545);
                resultList.Add(m => m.V546);
                resultList.Add(m => m.V547);
                resultList.Add(m => m.V548);
                resultList.Add(m => m.V549);
                resultList.Add(m => m.V550);
                resultList.Add(m => m.V551);
                resultList.Add(m => m.V552);
                resultList.Add(m => m.V553);
                resultList.Add(m => m.V554);
                resultList.Add(m => m.V555);
                resultList.Add(m => m.V556);
                resultList.Add(m => m.V557);
                resultList.Add(m => m.V558);
                resultList.Add(m => m.V559);
                resultList.Add(m => m.V560);
                resultList.Add(m => m.V561);
                resultList.Add(m => m.V562);
                resultList.Add(m => m.V563);
                resultList.Add(m => m.V564);
                resultList.Add(m => m.V565);
                resultList.Add(m => m.V566);
                resultList.Add(m => m.V567);
                resultList.Add(m => m.V568);
                resultList.Add(m => m.V569);
                resultList.Add(m => m.V570);
                resultList.Add(m => m.V571);
                resultList.Add(m => m.V572);
                resultList.Add(m => m.V573);
                resultList.Add(m => m.V574);
                resultList.Add(m => m.V575);
                resultList.Add(m => m.V576);
                resultList.Add(m => m.V577);
                resultList.Add(m => m.V578);
                resultList.Add(m => m.V579);
                resultList.Add(m => m.V580);
                resultList.Add(m => m.V581);
                resultList.Add(m => m.V582);
                resultList.Add(m => m.V583);
                resultList.Add(m => m.V584);
                resultList.Add(m => m.V585);
                resultList.Add(m => m.V586);
                resultList.Add(m => m.V587);
                resultList.Add(m => m.V588);
                resultList.Add(m => m.V589);
                resultList.Add(m => m.V590);
                resultList.Add(m => m.V591);
                resultList.Add(m => m.V592);
                resultList.Add(m => m.V593);
                resultList.Add(m => m.V594);
                resultList.Add(m => m.V595);
                resultList.Add(m => m.V596);
                resultList.Add(m => m.V597);
                resultList.Add(m => m.V598);
                resultList.Add(m => m.V599);
                resultList.Add(m => m.V600);
                resultList.Add(m => m.V601);
                resultList.Add(m => m.V602);
                resultList.Add(m => m.V603);
                resultList.Add(m => m.V604);
                resultList.Add(m => m.V605);
                resultList.Add(m => m.V606);
                resultList.Add(m => m.V607);
                resultList.Add(m => m.V608);
                resultList.Add(m => m.V609);
                resultList.Add(m => m.V610);
                resultList.Add(m => m.V611);
                resultList.Add(m => m.V612);
                resultList.Add(m => m.V613);
                resultList.Add(m => m.V614);
                resultList.Add(m => m.V615);
                resultList.Add(m => m.V616);
                resultList.Add(m => m.V617);
                resultList.Add(m => m.V618);
                resultList.Add(m => m.V619);
                resultList.Add(m => m.V620);
                resultList.Add(m => m.V621);
                resultList.Add(m => m.V622);
                resultList.Add(m => m.V623);
                resultList.Add(m => m.V624);
                resultList.Add(m => m.V625);
                resultList.Add(m => m.V626);
                resultList.Add(m => m.V627);
                resultList.Add(m => m.V628);
                resultList.Add(m => m.V629);
                resultList.Add(m => m.V630);
                resultList.Add(m => m.V631);
                resultList.Add(m => m.V632);
                resultList.Add(m => m.V633);
                resultList.Add(m => m.V634);
                resultList.Add(m => m.V635);
                resultList.Add(m => m.V636);
                resultList.Add(m => m.V637);
                resultList.Add(m => m.V638);
                resultList.Add(m => m.V639);
                resultList.Add(m => m.V640);
                resultList.Add(m => m.V641);
                resultList.Add(m => m.V642);
                resultList.Add(m => m.V643);
                resultList.Add(m => m.V644);
                resultList.Add(m => m.V645);
                resultList.Add(m => m.V646);
                resultList.Add(m => m.V647);
                resultList.Add(m => m.V648);
                resultList.Add(m => m.V649);
                resultList.Add(m => m.V650);
                resultList.Add(m => m.V651);
                resultList.Add(m => m.V652);
                resultList.Add(m => m.V653);
                resultList.Add(m => m.V654);
                resultList.Add(m => m.V655);
                resultList.Add(m => m.V656);
                resultList.Add(m => m.V657);
                resultList.Add(m => m.V658);
                resultList.Add(m => m.V659);
                resultList.Add(m => m.V660);
                resultList.Add(m => m.V661);
                resultList.Add(m => m.V662);
                resultList.Add(m => m.V663);
                resultList.Add(m => m.V664);
                resultList.Add(m => m.V665);
                resultList.Add(m => m.V666);
                resultList.Add(m => m.V667);
                resultList.Add(m => m.V668);
                resultList.Add(m => m.V669);
                resultList.Add(m => m.V670);
                resultList.Add(m => m.V671);
                resultList.Add(m => m.V672);
                resultList.Add(m => m.V673);
                resultList.Add(m => m.V674);
                resultList.Add(m => m.V675);
                resultList.Add(m => m.V676);
                resultList.Add(m => m.V677);
                resultList.Add(m => m.V678);
                resultList.Add(m => m.V679);
                resultList.Add(m => m.V680);
                resultList.Add(m => m.V681);
                resultList.Add(m => m.V682);
                resultList.Add(m => m.V683);
                resultList.Add(m => m.V684);
                resultList.Add(m => m.V685);
                resultList.Add(m => m.V686);
                resultList.Add(m => m.V687);
                resultList.Add(m => m.V688);
                resultList.Add(m => m.V689);
                resultList.Add(m => m.V690);
                resultList.Add(m => m.V691);
                resultList.Add(m => m.V692);
                resultList.Add(m => m.V693);
                resultList.Add(m => m.V694);
                resultList.Add(m => m.V695);
                resultList.Add(m => m.V696);
                resultList.Add(m => m.V697);
                resultList.Add(m => m.V698);
                resultList.Add(m => m.V699);
                resultList.Add(m => m.V700);
                resultList.Add(m => m.V701);
                resultList.Add(m => m.V702);
                resultList.Add(m => m.V703);
                resultList.Add(m => m.V704);
                resultList.Add(m => m.V705);
                resultList.Add(m => m.V706);
                resultList.Add(m => m.V707);
                resultList.Add(m => m.V708);
                resultList.Add(m => m.V709);
                resultList.Add(m => m.V710);
                resultList.Add(m => m.V711);
                resultList.Add(m => m.V712);
                resultList.Add(m => m.V713);
                resultList.Add(m => m.V714);
                resultList.Add(m => m.V715);
                resultList.Add(m => m.V716);
                resultList.Add(m => m.V717);
                resultList.Add(m => m.V718);
                resultList.Add(m => m.V719);
                resultList.Add(m => m.V720);
                resultList.Add(m => m.V721);
                resultList.Add(m => m.V722);
                resultList.Add(m => m.V723);
                resultList.Add(m => m.V724);
                resultList.Add(m => m.V725);
                resultList.Add(m => m.V726);
                resultList.Add(m => m.V727);
                resultList.Add(m => m.V728);
                resultList.Add(m => m.V729);
                resultList.Add(m => m.V730);
                resultList.Add(m => m.V731);
                resultList.Add(m => m.V732);
                resultList.Add(m => m.V733);
                resultList.Add(m => m.V734);
                resultList.Add(m => m.V735);
                resultList.Add(m => m.V736);
                resultList.Add(m => m.V737);
                resultList.Add(m => m.V738);
                resultList.Add(m => m.V739);
                resultList.Add(m => m.V740);
                resultList.Add(m => m.V741);
                resultList.Add(m => m.V742);
                resultList.Add(m => m.V743);
                resultList.Add(m => m.V744);
                resultList.Add(m => m.V745);
                resultList.Add(m => m.V746);
                resultList.Add(m => m.V747);
                resultList.Add(m => m.V748);
                resultList.Add(m => m.V749);
                resultList.Add(m => m.V750);
                resultList.Add(m => m.V751);
                resultList.Add(m => m.V752);
                resultList.Add(m => m.V753);
                resultList.Add(m => m.V754);
                resultList.Add(m => m.V755);
                resultList.Add(m => m.V756);
                resultList.Add(m => m.V757);
                resultList.Add(m => m.V758);
                resultList.Add(m => m.V759);
                resultList.Add(m => m.V760);
                resultList.Add(m => m.V761);
                resultList.Add(m => m.V762);
                resultList.Add(m => m.V763);
                resultList.Add(m => m.V764);
                resultList.Add(m => m.V765);
                resultList.Add(m => m.V766);
                resultList.Add(m => m.V767);
                resultList.Add(m => m.V768);
                resultList.Add(m => m.V769);
                resultList.Add(m => m.V770);
                resultList.Add(m => m.V771);
                resultList.Add(m => m.V772);
                resultList.Add(m => m.V773);
                resultList.Add(m => m.V774);
                resultList.Add(m => m.V775);
                resultList.Add(m => m.V776);
                resultList.Add(m => m.V777);
                resultList.Add(m => m.V778);
                resultList.Add(m => m.V779);
                resultList.Add(m => m.V780);
                resultList.Add(m => m.V781);
                resultList.Add(m => m.V782);
                resultList.Add(m => m.V783);
                resultList.Add(m => m.V784);
                resultList.Add(m => m.V785);
                resultList.Add(m => m.V786);
                resultList.Add(m => m.V787);
                resultList.Add(m => m.V788);
                resultList.Add(m => m.V789);
                // This is the final entry, V790 at index 789. It matches the last property
                // declared above, so the list and the declarations cover the same 790 slots.
                resultList.Add(m => m.V790);
                // The returned list has Count 790, and the caller owns it outright. An index
                // outside 0 to 789 throws ArgumentOutOfRangeException, as List<T> does for any
                // out-of-range index.
                return resultList;
            }
        }
    }
}
