/*
 * Turns raw archive record bytes from metering modules into readable status text. Warning and
 * emergency records are decoded bit by bit from two 4-byte event arrays. The bit layout is chosen
 * by the first character of the module name, "8" or "9". When a previous record is supplied, its
 * messages are compared with the current ones, and conditions that have cleared are passed to the
 * decoding dictionary as returns to normal. Interruption and system archive records are decoded
 * from a numeric code plus a short byte payload into formatted descriptions, with
 * NOT_FOUND_MESSAGE for unmatched cases.
 */
using System.Collections.Generic;
using System.Linq;
using Welnolin.Common;

namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    /// <summary>
    /// Every member is static and reads only its arguments and constants, so calls need no set-up
    /// and may come in any order.
    /// </summary>
    public static class ArchiveStatusConverter
    {
        /// <summary>
        /// Returned when a code, or a code and payload combination, matches no handled case. It is
        /// also the fallback of the failure-message helpers for a byte number other than 0 or 1.
        /// </summary>
        public const string NOT_FOUND_MESSAGE = "Неизвестный код";

        /// <summary>
        /// Placed into the code 52 journal-parameter text when the payload is shorter than 4 bytes
        /// and so carries no index.
        /// </summary>
        public const string NOT_FOUND_INDEX = "индекс не указан";

        /// <summary>
        /// Tests bit pos counting from the least significant bit, so pos 0 is mask 0x01 and pos 7
        /// is mask 0x80. Example: b = 0x84 gives true for pos 2 and 7 and false for the rest. pos
        /// is expected in 0..7.
        /// </summary>
        private static bool IsBitSetBE(byte b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        /// <summary>
        /// Reports only what changed when a well-formed previous record is given: conditions new in
        /// this record, plus cleared ones in return-to-normal form. Returns null if either current
        /// array is not exactly 4 bytes. Null current arrays or an empty moduleName throw. Without
        /// a usable previous record, the result equals the three-argument overload.
        /// </summary>
        public static string GetWarningAndEmergencyStatus(byte[] event1, byte[] event2, byte[] prevEvent1, byte[] prevEvent2, string moduleName)
        {
            string currentModuleName = moduleName;

            // Проверка на некорректные входные данные
            if (event1.Length != 4 || event2.Length != 4)
                return null;

            // Computed before the previous-record check because both return paths use it. When a
            // power-loss or pause bit is set, this list holds only those special messages.
            List<string> endodedMessagesList = GetEncodedMessagesList(event1, event2, moduleName);
            //Если есть предыдущая запись, то проверяем её сообщения,
            //чтобы определить нужно ли отобразить в текущей записи "выход из Пауза" или "выход из Нет питания"
            if (prevEvent1 != null && prevEvent2 != null && prevEvent1.Length == 4 && prevEvent2.Length == 4)
            {
                // Previous arrays that are null or not 4 bytes skip the comparison rather than
                // failing the call.
                List<string> decodedConvertedMessages = GetDecodedConvertedMessages(event1, event2, prevEvent1, prevEvent2, endodedMessagesList, currentModuleName);
                // When the previous record's messages were loaded, conditions present in both
                // records appear in neither list. A record that repeats the previous one therefore
                // yields the normal-state text.
                return (decodedConvertedMessages.Count > 0 ? string.Join(", ", decodedConvertedMessages) : "Состояние в норме");
            }
            return endodedMessagesList.Count > 0 ? string.Join(", ", endodedMessagesList) : "Состояние в норме";
        }

        /// <summary>
        /// Builds the difference between the current and previous records. The previous record's
        /// messages become the baseline only when the checks below pass. Otherwise the baseline
        /// stays empty and every current message counts as new. The combined list goes to the
        /// decoding dictionary with the module name for the final wording.
        /// </summary>
        private static List<string> GetDecodedConvertedMessages(byte[] event1, byte[] event2, byte[] prevEvent1, byte[] prevEvent2, List<string> currentEventEncodedMessages, string currentModuleName)
        {
            // The empty default also covers module names starting with anything other than 8 or 9.
            List<string> initialMessagesList = new List<string>();

            // currentModuleName must have at least one character, or Substring throws.
            string initChar = currentModuleName.Substring(0, 1);

            // For the 8 series, power loss is event1[1] bit 7 and pause is event1[3] bit 2,
            // matching GetEncodedMessagesList. The baseline is skipped only when the current
            // record enters power loss or pause while the previous record had neither. In that
            // entry case the special messages are reported as new.
            if (initChar.Equals("8"))
            {
                // Если в текущей записи нет битов 'нет питания' и 'паузы' или в предыдущей записи
                // есть хотя бы одно из этих значений, то берём сообщения предыдущей записи,
                // чтобы вывести сигнал выхода в норму параметра.

                if ((!IsBitSetBE(event1[1], 7) && !IsBitSetBE(event1[3], 2)) ||
                    (IsBitSetBE(prevEvent1[1], 7) || IsBitSetBE(prevEvent1[3], 2)))
                {
                    initialMessagesList = GetEncodedMessagesList(prevEvent1, prevEvent2, currentModuleName);
                }
            }
            else if (initChar.Equals("9"))
            {
                // For the 9 series the same entry rule is applied twice: first to event1[0] bits 7
                // and 6, then to event2[1] bits 7 and 6. GetEncodedMessagesList maps all four of
                // these bits to power loss and pause. The baseline loads only if neither pair
                // shows a fresh entry into those states.
                if ((!IsBitSetBE(event1[0], 7) && !IsBitSetBE(event1[0], 6)) ||
                    (IsBitSetBE(prevEvent1[0], 7) || IsBitSetBE(prevEvent1[0], 6)))
                {
                    if ((!IsBitSetBE(event2[1], 7) && !IsBitSetBE(event2[1], 6)) ||
                        (IsBitSetBE(prevEvent2[1], 7) || IsBitSetBE(prevEvent2[1], 6)))
                    {
                        initialMessagesList = GetEncodedMessagesList(prevEvent1, prevEvent2, currentModuleName);
                    }
                }
            }

            // Collects previous messages that are absent from the current record, each converted
            // to its return-to-normal form. Example: previous [NO_POWER] with current [] gives one
            // converted NO_POWER item, while previous [] gives nothing.
            List<string> notConvertedToconvertedNormalItems = GetNormalConvertedMessages(currentEventEncodedMessages, initialMessagesList);

            // New messages come first and return-to-normal items are appended after them, so
            // active conditions precede cleared ones in the output.
            List<string> convertedNormalItems = GetNewConvertedMessages(currentEventEncodedMessages, initialMessagesList);
            convertedNormalItems.AddRange(notConvertedToconvertedNormalItems);

            // The dictionary receives both raw descriptions and converted normal items in one
            // list.
            return EmergencyAndWarningDecodingDictionary.DecodeWarningAndEmergencyParams(convertedNormalItems, currentModuleName);
        }

        /// <summary>
        /// Decodes a single record with no comparison. It uses the same 4-byte check and null
        /// return as the comparing overload, then joins the encoded messages with ", ", or returns
        /// the normal-state text when none are set.
        /// </summary>
        public static string GetWarningAndEmergencyStatus(byte[] event1, byte[] event2, string moduleName)
        {
            // Проверка на некорректные входные данные
            if (event1.Length != 4 || event2.Length != 4)
                return null;

            List<string> encodedMessagesList = GetEncodedMessagesList(event1, event2, moduleName);
            return encodedMessagesList.Count > 0 ? string.Join(", ", encodedMessagesList) : "Состояние в норме";
        }

        /// <summary>
        /// Maps each previous message through the given dictionary, keeping their order and
        /// dropping messages that have no entry.
        /// </summary>
        private static List<string> MergeInitialMessagesWithNormalMessages(List<string> prevEventMessages, Dictionary<string, string> notConvertedToConvertedNormalItems)
        {
            List<string> retVal = new List<string>(prevEventMessages.Count);
            foreach (string item in prevEventMessages)
                if (notConvertedToConvertedNormalItems.ContainsKey(item))
                    retVal.Add(notConvertedToConvertedNormalItems[item]);

            return retVal;
        }

        /// <summary>
        /// Gives the comparison code a single point for turning an active-condition description
        /// into its return-to-normal form.
        /// </summary>
        private static string ConvertNormalArchiveItem(string itemToBeConverted)
        {
            return EmergencyAndWarningDecodingDictionary.ConvertToNormalItem(itemToBeConverted);
        }

        /// <summary>
        /// Returns the converted form of every previous message that no longer appears in the
        /// current list. List.Contains compares strings by ordinal equality, so descriptions must
        /// match exactly. Duplicate converted items are dropped, keeping the first-seen order.
        /// </summary>
        private static List<string> GetNormalConvertedMessages(List<string> currentEventEncodedArchiveItems, List<string> prevEventEncodedArchiveItems)
        {
            List<string> retVal = new List<string>();
            foreach (string encodedItem in prevEventEncodedArchiveItems)
            {
                if (!currentEventEncodedArchiveItems.Contains(encodedItem))
                {
                    string converteditem = ConvertNormalArchiveItem(encodedItem);
                    if (!retVal.Contains(converteditem))
                        retVal.Add(converteditem);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns current messages missing from the previous list, without duplicates and in
        /// first-seen order. The 9-series decoding can add the same pause or power-loss description
        /// from both event1 and event2.
        /// </summary>
        private static List<string> GetNewConvertedMessages(List<string> currentEventEncodedArchiveItems, List<string> prevEventEncodedArchiveItems)
        {
            List<string> retVal = new List<string>();
            foreach (string encodedItem in currentEventEncodedArchiveItems)
            {
                if (!prevEventEncodedArchiveItems.Contains(encodedItem) && !retVal.Contains(encodedItem))
                    retVal.Add(encodedItem);
            }

            return retVal;
        }

        /// <summary>
        /// Decodes the set bits of event1 and event2 into descriptions, using the layout selected
        /// by the first character of ModulName. Any other first character yields an empty list.
        /// Power-loss and pause bits also go into a special list. If that list is non-empty it
        /// replaces the whole result, hiding every limit, flow and sensor message. Example: 8
        /// series with event1[0] = 0x01 and event1[1] = 0x80 returns [NO_POWER], not [G1_MIN,
        /// NO_POWER].
        /// </summary>
        private static List<string> GetEncodedMessagesList(byte[] event1, byte[] event2, string ModulName)
        {
            List<string> retVal = new List<string>();
            var specialCommandStrings = new List<string>();
            string initChar = ModulName.Substring(0, 1);

            // In the 8 series, event1[0] and event1[1] bits 0..3 hold min/max pairs for six
            // channels, with an even bit for MIN and an odd bit for MAX. Only event2[0] bits 0..6
            // and event2[1] are read, so event2[2], event2[3] and event2[0] bit 7 are ignored.
            if (initChar.Equals("8"))
            {

                // 8 серия
                // Предельные значения
                if (IsBitSetBE(event1[0], 0))
                    retVal.Add(EmergencyAndWarningArchType.G1_MIN.Description);

                if (IsBitSetBE(event1[0], 1))
                    retVal.Add(EmergencyAndWarningArchType.G1_MAX.Description);

                if (IsBitSetBE(event1[0], 2))
                    retVal.Add(EmergencyAndWarningArchType.G2_MIN.Description);

                if (IsBitSetBE(event1[0], 3))
                    retVal.Add(EmergencyAndWarningArchType.G2_MAX.Description);

                if (IsBitSetBE(event1[0], 4))
                    retVal.Add(EmergencyAndWarningArchType.G3_MIN.Description);

                if (IsBitSetBE(event1[0], 5))
                    retVal.Add(EmergencyAndWarningArchType.G3_MAX.Description);

                if (IsBitSetBE(event1[0], 6))
                    retVal.Add(EmergencyAndWarningArchType.G4_MIN.Description);

                if (IsBitSetBE(event1[0], 7))
                    retVal.Add(EmergencyAndWarningArchType.G4_MAX.Description);

                if (IsBitSetBE(event1[1], 0))
                    retVal.Add(EmergencyAndWarningArchType.G5_MIN.Description);

                if (IsBitSetBE(event1[1], 1))
                    retVal.Add(EmergencyAndWarningArchType.G5_MAX.Description);

                if (IsBitSetBE(event1[1], 2))
                    retVal.Add(EmergencyAndWarningArchType.G6_MIN.Description);

                if (IsBitSetBE(event1[1], 3))
                    retVal.Add(EmergencyAndWarningArchType.G6_MAX.Description);


                // Выход за НПИ
                // dT
                if (IsBitSetBE(event1[1], 4))
                    retVal.Add(EmergencyAndWarningArchType.dT1_BEYOND_NPI.Description);

                if (IsBitSetBE(event1[1], 5))
                    retVal.Add(EmergencyAndWarningArchType.dT2_BEYOND_NPI.Description);

                if (IsBitSetBE(event1[1], 6))
                    retVal.Add(EmergencyAndWarningArchType.dT3_BEYOND_NPI.Description);

                // Нет питания !!
                if (IsBitSetBE(event1[1], 7))
                {
                    // Added to both lists, but the special list is what the caller receives
                    // whenever this bit is set.
                    specialCommandStrings.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                    retVal.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                }

                // Нет расхода
                if (IsBitSetBE(event1[2], 0))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_1.Description);

                if (IsBitSetBE(event1[2], 1))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_2.Description);

                if (IsBitSetBE(event1[2], 2))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_3.Description);

                // Обратный поток
                if (IsBitSetBE(event1[2], 3))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_1.Description);

                if (IsBitSetBE(event1[2], 4))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_2.Description);

                if (IsBitSetBE(event1[2], 5))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_3.Description);

                // Выход за НПИ
                // dT
                if (IsBitSetBE(event1[2], 6))
                    retVal.Add(EmergencyAndWarningArchType.dT4_BEYOND_NPI.Description);

                if (IsBitSetBE(event1[2], 7))
                    retVal.Add(EmergencyAndWarningArchType.dT5_BEYOND_NPI.Description);

                // event1[3] bits 0 and 1 carry a flow-reverse flag and a calculator-failure flag;
                // bit 2 below is pause.
                if (IsBitSetBE(event1[3], 0))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_6.Description);

                if (IsBitSetBE(event1[3], 1))
                    retVal.Add(EmergencyAndWarningArchType.CALCULATOR_FAILURE.Description);

                // Пауза !!
                if (IsBitSetBE(event1[3], 2))
                {
                    // This is the same event1[3] bit 2 that GetDecodedConvertedMessages checks for
                    // the 8-series pause state.
                    specialCommandStrings.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                    retVal.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                }

                // Нет расхода
                if (IsBitSetBE(event1[3], 3))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_4.Description);

                if (IsBitSetBE(event1[3], 4))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_5.Description);

                if (IsBitSetBE(event1[3], 5))
                    retVal.Add(EmergencyAndWarningArchType.NO_WATER_6.Description);

                if (IsBitSetBE(event1[3], 6))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_4.Description);

                if (IsBitSetBE(event1[3], 7))
                    retVal.Add(EmergencyAndWarningArchType.FLOW_REVERSE_5.Description);

                // Выход за пределы
                if (IsBitSetBE(event2[0], 0))
                    retVal.Add(EmergencyAndWarningArchType.T1_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 1))
                    retVal.Add(EmergencyAndWarningArchType.T2_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 2))
                    retVal.Add(EmergencyAndWarningArchType.T3_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 3))
                    retVal.Add(EmergencyAndWarningArchType.T4_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 4))
                    retVal.Add(EmergencyAndWarningArchType.T5_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 5))
                    retVal.Add(EmergencyAndWarningArchType.T6_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 6))
                    retVal.Add(EmergencyAndWarningArchType.T7_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 0))
                    retVal.Add(EmergencyAndWarningArchType.P1_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 1))
                    retVal.Add(EmergencyAndWarningArchType.P2_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 2))
                    retVal.Add(EmergencyAndWarningArchType.P3_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 3))
                    retVal.Add(EmergencyAndWarningArchType.P4_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 4))
                    retVal.Add(EmergencyAndWarningArchType.P5_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 5))
                    retVal.Add(EmergencyAndWarningArchType.P6_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[1], 6))
                    retVal.Add(EmergencyAndWarningArchType.P7_BEYOND_LIMITS.Description);

                // In this series bit 7 of event2[1] is the air-temperature limit, while in the 9
                // series the same bit means power loss.
                if (IsBitSetBE(event2[1], 7))
                    retVal.Add(EmergencyAndWarningArchType.T_AIR_BEYOND_LIMITS.Description);

            }
            else if (initChar.Equals("9"))
            {
                // 9 серия

                // METROLOGY - сбой измерительной системы
                if (IsBitSetBE(event2[1], 5))
                    retVal.Add(EmergencyAndWarningArchType.CALCULATOR_FAILURE.Description);

                // PAUSE - Пауза !!
                if (IsBitSetBE(event2[1], 6))
                {
                    // In the 9 series, event2[1] bit 6 is pause and bit 7 is power loss. These are
                    // the same pair that is checked against the previous record in
                    // GetDecodedConvertedMessages.
                    specialCommandStrings.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                    retVal.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                }
                // NOPOWER - Нет питания !!
                if (IsBitSetBE(event2[1], 7))
                {
                    specialCommandStrings.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                    retVal.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                }

                // TEMPERATURE - выход одного из датчиков за границы
                if (IsBitSetBE(event2[0], 0))
                    retVal.Add(EmergencyAndWarningArchType.T1_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 1))
                    retVal.Add(EmergencyAndWarningArchType.T2_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 2))
                    retVal.Add(EmergencyAndWarningArchType.T3_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 3))
                    retVal.Add(EmergencyAndWarningArchType.T4_BEYOND_LIMITS.Description);

                if (IsBitSetBE(event2[0], 4))
                    retVal.Add(EmergencyAndWarningArchType.T_AIR_BEYOND_LIMITS.Description);

                // PRESSURE - выход одного из датчиков давления за границы
                if (IsBitSetBE(event2[1], 0))
                    retVal.Add(EmergencyAndWarningArchType.P1_BEYOND_LIMITS.Description);

                // event1[0] bits 6 and 7 are a second source of pause and power loss. If event1
                // and event2 both flag the same state, its description is added twice to each
                // list.
                if (IsBitSetBE(event1[0], 6))
                {
                    specialCommandStrings.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                    retVal.Add(EmergencyAndWarningArchType.PAUSE_MODE.Description);
                }
                if (IsBitSetBE(event1[0], 7))
                {
                    specialCommandStrings.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                    retVal.Add(EmergencyAndWarningArchType.NO_POWER.Description);
                }

                // TRIGGERS - Состояние дискретных входов контроллера
                if (IsBitSetBE(event1[0], 0))
                    retVal.Add(EmergencyAndWarningArchType.STOP_CLOSE.Description);
                // event1[0] bits 0..5 are discrete input states, and they are dropped from the
                // result whenever any pause or power-loss bit is set.
                if (IsBitSetBE(event1[0], 1))
                    retVal.Add(EmergencyAndWarningArchType.STOP_OPEN.Description);
                if (IsBitSetBE(event1[0], 2))
                    retVal.Add(EmergencyAndWarningArchType.TRIGGER_INPUT_K1.Description);
                if (IsBitSetBE(event1[0], 3))
                    retVal.Add(EmergencyAndWarningArchType.TRIGGER_INPUT_K2.Description);
                if (IsBitSetBE(event1[0], 4))
                    retVal.Add(EmergencyAndWarningArchType.TRIGGER_INPUT_K3.Description);
                if (IsBitSetBE(event1[0], 5))
                    retVal.Add(EmergencyAndWarningArchType.TRIGGER_INPUT_K4.Description);
            }

            // Checked after both series branches, so the replacement rule applies to every series.
            if (specialCommandStrings.Count > 0)
            {
                //При наличии одного ил более специального сообщения, убираем сообщения
                //всех аварийных и предупредительных сообщений из выходной записи
                return specialCommandStrings;
            }
                
            return retVal;
        }



        /// <summary>
        /// Passes an empty name, so the overload below substitutes the hex of the first two payload
        /// bytes.
        /// </summary>
        public static string GetInterruptionArchiveStatus(byte code, byte[] @event)
        {
            return GetInterruptionArchiveStatus(code, @event, string.Empty);
        }

        /// <summary>
        /// Decodes an interruption record from its code and payload. Codes 36, 52 and 100 read at
        /// least two payload bytes, and code 20 needs at least three. Code 20 with a shorter
        /// payload returns NOT_FOUND_MESSAGE, and so does any other code.
        /// </summary>
        public static string GetInterruptionArchiveStatus(byte code, byte[] @event, string paramName)
        {
            // This default reads event[0] and event[1] before any code is checked, so an empty
            // name requires at least a 2-byte payload.
            if (paramName == null || paramName == string.Empty)
                paramName = Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]);

            // Both format arguments come from event[0] and event[1], so with no parameter name
            // given, the same hex id appears twice.
            if (code == 36) // Изменение параметра
                return string.Format(InterruptionArchiveType.SIMPLE_PARAM_WRITE.Description, 
                    paramName, Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]));
            // Code 52 adds an index built from event[2] and event[3] through
            // Utils.BEBytesToUShort. Shorter payloads put NOT_FOUND_INDEX in its place.
            if (code == 52) // Изменение параметра журнала
                return string.Format(InterruptionArchiveType.INDEX_PARAM_WRITE.Description,
                    paramName, Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]),
                    @event.Length >= 4 ? Utils.BEBytesToUShort(new byte[] { @event[2], @event[3] }).ToString() : NOT_FOUND_INDEX);
            // Code 20 is recognized only for the payload bytes 255, 255, 2. The format argument is
            // the hex of event[1] followed by that of event[0].
            if (code == 20 && @event.Length >= 3)
            {
                if (@event[0] == 255 && @event[1] == 255 && @event[2] == 2)
                    return string.Format(InterruptionArchiveType.INTERRUPTION_ARCH_CLEANING.Description, 
                        Utils.ByteToHex(@event[1]) + Utils.ByteToHex(@event[0]));
                return NOT_FOUND_MESSAGE;
            } 
            if (code == 100)
            {
                // With 255, 255 and a third byte, that third byte selects the cleared archive: 1
                // for events, 3 for integrals, 0 for measurements. Any other third byte falls
                // through to NOT_FOUND_MESSAGE. A payload not starting with 255, 255, or with only
                // two bytes, is reported as a menu parameter write.
                if (@event[0] == 255 && @event[1] == 255 && @event.Length >= 3)
                {
                    if (@event[2] == 1) // Очистка журнала журнала событий
                        return InterruptionArchiveType.EVENT_ARCH_CLEANING.Description;
                    if (@event[2] == 3) // Очистка журнала интегральных параметров
                        return InterruptionArchiveType.INTEGRAL_CLEANING.Description;
                    if (@event[2] == 0) // Очистка журнала результирующих измерений
                        return InterruptionArchiveType.MEASURE_ARCH_CLEANING.Description;
                }
                else // Изменение непринято параметра
                    return string.Format(InterruptionArchiveType.MENU_PARAM_WRITE.Description, paramName, 
                        Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]));
            }
            // Reached by unhandled codes and by code 100 clearing payloads with an unmatched third
            // byte.
            return NOT_FOUND_MESSAGE;
        }


        /// <summary>
        /// 2 x         Изменились отказы 	Отказы изменились с «А» на «Б» 
        /// 3 x         Изменение метрологии или неправильная подпись 	Изменение метрологии или неправильная подпись Код 
        /// 4 0         Очистка журнала результирующих измерений 	Очистка журнала результирующих измерений 
        /// 4 1}        Очистка журнала событий 	Очистка журнала событий 
        /// 4 2}        Очистка журнала вмешательств 	Очистка журнала вмешательств 
        /// 4 3         Очистка журнала интегральных параметров 	Очистка журнала интегральных параметров 
        /// 40          Очистка, а параметра 	Очистка данных архива начислений для кассеты a 
        /// 32          Попытка записи RAM-параметра из фоновой задачи 	Попытка записи RAM- параметра a из фоновой задачи 
        /// 33          Запись недопустимого параметра 	Запись недопустимого параметра a 
        /// 48          Изменение параметра пауза на ручку 	Изменение параметра пауза на ручку с a на b 
        /// </summary>
        public static string GetSystemArchiveEventsStatus(byte code, byte[] @event)
        {
            // Payloads longer than 4 bytes return null, but shorter ones are not checked. Each
            // branch therefore relies on having the bytes it reads: four for codes 2 and 40, and
            // three for a firmware update.
            if (@event.Length > 4)
                return null;

            // For code 1, event[0] = 0 is shutdown, 1 is power-on, and 2 is firmware update,
            // formatted with event[2] then event[1]. Other values fall to NOT_FOUND_MESSAGE.
            if (code == 1) // Питание
            {
                if (@event[0] == 0)
                    return SystemArchiveEventType.SHUTDOWN.Description;
                if (@event[0] == 1)
                    return SystemArchiveEventType.TURN_ON.Description;
                if (@event[0] == 2) // Обновление ПО
                    return string.Format(SystemArchiveEventType.FIRMWARE_UPDATE.Description, 
                        Utils.ByteToHex(@event[2]), Utils.ByteToHex(@event[1]));
            }
            else if (code == 2) // Изменилось отказов и/или информационных сообщений
            {
                // b1 b2
                string field1Msg = string.Empty;
                string field2Msg = string.Empty;
                // Each field holds the old byte first and the new byte second. Through
                // GetFailureMessage2, only bits that differ are listed, each worded by its state
                // in that byte. Example: event[0] = 0x01 and event[1] = 0x00 give
                // POWER_ON.Description before and POWER_ON.AntiDescription after.
                if (@event[0] != @event[1]) // FAILURE_STATE_FIELD1
                    field1Msg = "с \"" + GetFailureMessage2(@event[0], @event[0], @event[1], 0) + "\" на \"" +
                        GetFailureMessage2(@event[1], @event[0], @event[1], 0) + "\"";
                // Field 2 also skips the pairs 0 to 128 and 128 to 0, in which only bit 7 differs.
                // GetFailureMessage2 has no text for that bit.
                if (@event[2] != @event[3]) // FAILURE_STATE_FIELD2
                    if (@event[2] != 0 || @event[3] != 128)
                        if (@event[2] != 128 || @event[3] != 0)
                            field2Msg = "с \"" + GetFailureMessage2(@event[2], @event[2], @event[3], 1) + "\" на \"" +
                                GetFailureMessage2(@event[3], @event[2], @event[3], 1) + "\"";
                // The joiner appears only when both fields produced text. If neither did, an empty
                // string is returned rather than NOT_FOUND_MESSAGE.
                string sep = field1Msg != string.Empty && field2Msg != string.Empty ? " и " : string.Empty;
                string resultMsg = field1Msg + sep + field2Msg;
                return resultMsg == string.Empty ? string.Empty : string.Format(SystemArchiveEventType.FAULURE_CHANGE.Description, resultMsg);
            } 
            else if (code == 3) // Изменилась метрологии, подпись или заводской номер прибора
                return SystemArchiveEventType.METROLOGY_OR_INVALID_NUMBER.Description;
            else if (code == 40) // Очистка счётчика кассеты
            {
                // The cassette number takes event[2] as the low byte and event[3] as the high
                // byte. Example: event[2] = 5 and event[3] = 1 give 5 + 256 = 261.
                int cassNum = @event[2] + @event[3] * 256;
                return string.Format(SystemArchiveEventType.INDEX_PARAM_CLEARING.Description, Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]), cassNum);

            }
            else if (code == 33) // Попытка записи недопустимого
                return string.Format(SystemArchiveEventType.INVALID_PARAM.Description, Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]));
            else if (code == 32) // Попытка записи RAM в фоновом режиме
                return string.Format(SystemArchiveEventType.ATTEMPT_TO_WRITE_RPMD_PARAM_FROM_BCKGRND_TSK.Description, Utils.ByteToHex(@event[0]) + Utils.ByteToHex(@event[1]));
            else if (code == 4) // Очистка журнала
            {
                // For code 4, event[0] values 0 to 3 select the measurement, event, intervention
                // or integrals archive. Other values fall through to NOT_FOUND_MESSAGE.
                if (@event[0] == 2)
                    return SystemArchiveEventType.INTERVENTION_ARCH_CLEANING.Description;
                if (@event[0] == 1)
                    return SystemArchiveEventType.EVENT_ARCH_CLEANING.Description;
                if (@event[0] == 3)
                    return SystemArchiveEventType.INTEGRALS_CLEANING.Description;
                if (@event[0] == 0)
                    return SystemArchiveEventType.MEASUREMENT_ARCH_CLEANING.Description;
            }
            else if (code == 48) // Изменение параметра работа/пауза
            {
                // event[0] and event[1] fill the first and second format slots, matching the from
                // a to b order in the summary above.
                string pause0 = GetWorkPauseStatus(@event[0]);
                string pause1 = GetWorkPauseStatus(@event[1]);
                return string.Format(SystemArchiveEventType.WORK_PAUSE_PARAM_CHANGE.Description, pause0, pause1);
            }
            return NOT_FOUND_MESSAGE;
        }

        /// <summary>
        /// Lists descriptions for the set bits of one failure byte without comparing states.
        /// byteNum 0 reads bits 0, 1, 2, 4 and 5, and byteNum 1 reads bits 1, 2, 4, 5 and 6; other
        /// bits are ignored. Items are joined with a bare comma, and no set bits gives an empty
        /// string.
        /// </summary>
        private static string GetFailureMessage(byte b, int byteNum)
        {
            List<string> lst = new List<string>();
            if (byteNum == 0)
            {
                if (IsBitSetBE(b, 0))
                    lst.Add(FailureType.POWER_ON.Description);
                if (IsBitSetBE(b, 1))
                    lst.Add(FailureType.FAILURE_FACTORY_SETTINGS.Description);
                if (IsBitSetBE(b, 2))
                    lst.Add(FailureType.FAILURE_USER_SETTINGS.Description);
                if (IsBitSetBE(b, 4))
                    lst.Add(FailureType.ADC_FAILURE.Description);
                if (IsBitSetBE(b, 5))
                    lst.Add(FailureType.FLASH_WRITE_FAILURE.Description);
                return lst.Count > 1 ? string.Join(",", lst) : string.Join("", lst);
            }
            
            if (byteNum == 1)
            {
                if (IsBitSetBE(b, 1))
                    lst.Add(FailureType.METROLOGIC_FAILURE.Description);
                if (IsBitSetBE(b, 2))
                    lst.Add(FailureType.PAUSE_MARK.Description);
                if (IsBitSetBE(b, 4))
                    lst.Add(FailureType.UNACCEPTABLE_INTEGRAL.Description);
                if (IsBitSetBE(b, 5))
                    lst.Add(FailureType.UNACCEPTABLE_INCREMENT.Description);
                if (IsBitSetBE(b, 6))
                    lst.Add(FailureType.ARCHIVING_ERROR.Description);
                return lst.Count > 1 ? string.Join(",", lst) : string.Join("", lst);
            }
            return NOT_FOUND_MESSAGE;
        }

        /// <summary>
        /// Reports only bits that differ between bOld and bNew, wording each by its state in b:
        /// Description if set, AntiDescription if clear. It is called once with b = bOld and once
        /// with b = bNew to build the before and after texts. Example: bOld = 0x12, bNew = 0x02,
        /// byteNum 1: bit 4 changed, bit 1 did not and is omitted.
        /// </summary>
        private static string GetFailureMessage2(byte b, byte bOld, byte bNew, int byteNum)
        {
            List<string> lst = new List<string>();
            if (byteNum == 0)
            {
                if (IsBitChanged(bOld, bNew, 0))
                    lst.Add(IsBitSetBE(b, 0) ? FailureType.POWER_ON.Description : FailureType.POWER_ON.AntiDescription);
                if (IsBitChanged(bOld, bNew, 1))
                    lst.Add(IsBitSetBE(b, 1) ? FailureType.FAILURE_FACTORY_SETTINGS.Description : FailureType.FAILURE_FACTORY_SETTINGS.AntiDescription);
                if (IsBitChanged(bOld, bNew, 2))
                    lst.Add(IsBitSetBE(b, 2) ? FailureType.FAILURE_USER_SETTINGS.Description : FailureType.FAILURE_USER_SETTINGS.AntiDescription);
                if (IsBitChanged(bOld, bNew, 4))
                    lst.Add(IsBitSetBE(b, 4) ? FailureType.ADC_FAILURE.Description : FailureType.ADC_FAILURE.AntiDescription);
                if (IsBitChanged(bOld, bNew, 5))
                    lst.Add(IsBitSetBE(b, 5) ? FailureType.FLASH_WRITE_FAILURE.Description : FailureType.FLASH_WRITE_FAILURE.AntiDescription);
                return lst.Count > 1 ? string.Join(",", lst) : string.Join("", lst);
            }

            if (byteNum == 1)
            {
                if (IsBitChanged(bOld, bNew, 1))
                    lst.Add(IsBitSetBE(b, 1) ? FailureType.METROLOGIC_FAILURE.Description : FailureType.METROLOGIC_FAILURE.AntiDescription);
                if (IsBitChanged(bOld, bNew, 2))
                    lst.Add(IsBitSetBE(b, 2) ? FailureType.PAUSE_MARK.Description : FailureType.PAUSE_MARK.AntiDescription);
                if (IsBitChanged(bOld, bNew, 4))
                    lst.Add(IsBitSetBE(b, 4) ? FailureType.UNACCEPTABLE_INTEGRAL.Description : FailureType.UNACCEPTABLE_INTEGRAL.AntiDescription);
                if (IsBitChanged(bOld, bNew, 5))
                    lst.Add(IsBitSetBE(b, 5) ? FailureType.UNACCEPTABLE_INCREMENT.Description : FailureType.UNACCEPTABLE_INCREMENT.AntiDescription);
                if (IsBitChanged(bOld, bNew, 6))
                    lst.Add(IsBitSetBE(b, 6) ? FailureType.ARCHIVING_ERROR.Description : FailureType.ARCHIVING_ERROR.AntiDescription);
                return lst.Count > 1 ? string.Join(",", lst) : string.Join("", lst);
            }
            return NOT_FOUND_MESSAGE;
        }

        /// <summary>
        /// True when the bit differs between the two bytes, which works as an exclusive-or of the
        /// two tests. Example: 0x04 and 0x00 at bit 2 give true, and 0x04 with 0x04 gives false.
        /// </summary>
        private static bool IsBitChanged(byte bOld, byte bNew, int bitIndex)
        {
            return (IsBitSetBE(bOld, bitIndex) && !IsBitSetBE(bNew, bitIndex)) ||
                (!IsBitSetBE(bOld, bitIndex) && IsBitSetBE(bNew, bitIndex));
        }

        /// <summary>
        /// Only 0 and 129 are recognized. Every other byte value, including 1 and 128, yields the
        /// unknown-state text.
        /// </summary>
        private static string GetWorkPauseStatus(byte b)
        {
            if (b == 0)
                return "РАБОТА";
            if (b == 129)
                return "ПАУЗА";
            return "НЕИЗВЕСТНО";
        }
    }
}
