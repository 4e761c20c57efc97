/*
 * Rewrites the generic channel names inside warning and emergency archive messages into
 * module-specific labels, and builds the "back to normal" counterpart of an item. A module number
 * whose first character is "8" or "9" selects one of the static replacement tables. Each table
 * maps an EmergencyAndWarningArchType entry's Description to a label, and DecodeParamName applies
 * its pairs as successive plain-text substitutions. For "8" modules the shared
 * DecodingDictionaryAll pass always runs after the module-specific one, while "9" modules get only
 * their own table. The tables are public static fields, built when the class is first used and
 * read again on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnolin.Common.Enums;
using Welnolin.Common;

namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    /// <summary>
    /// Holds no per-call state; the only shared data are the static tables below, which no method
    /// here writes to.
    /// </summary>
    public static class EmergencyAndWarningDecodingDictionary
    {
        /// <summary>
        /// Decodes each message with the private overload and returns the results in the same
        /// order, one output per input. The input list is left unchanged. A null list fails at
        /// messages.Count. An empty list returns an empty list without ever reading moduleNumber,
        /// so even a null or empty moduleNumber passes in that case.
        /// </summary>
        public static List<string> DecodeWarningAndEmergencyParams(List<string> messages, string moduleNumber)
        {
            // The capacity is preset to the input size only to avoid regrowth; the list still
            // starts empty.
            List<string> result = new List<string>(messages.Count);
            foreach (var item in messages)
            {
                result.Add(DecodeWarningAndEmergencyParams(item, moduleNumber));
            }
            return result;
        }
        /// <summary>
        /// Chooses the replacement tables from moduleNumber and returns the rewritten text; a
        /// paramName that contains no key comes back unchanged.
        /// </summary>
        private static string DecodeWarningAndEmergencyParams(string paramName, string moduleNumber)
        {
            // Only the first character picks the family. An empty moduleNumber makes Substring
            // throw, and a null one throws before Substring runs.
            var moduleType = moduleNumber.Substring(0, 1);
            // The comparison is exact and ordinal, so a module number starting with any other
            // character, such as "7001", skips both branches and is returned untouched.
            if (moduleType.Equals("8"))
            {
                // The whole string, not just its prefix, must equal a case label. For example,
                // "800A" selects DecodingDictionary8009_800A, whose G3 entry replaces that
                // Description with "G подпитка". The shared pass below then handles the
                // heating-circuit entries such as G1 and T1.
                switch (moduleNumber)
                {
                    case "8003":
                        paramName = DecodeParamName(DecodingDictionary8003, paramName);
                        break;
                    case "8004":
                    case "8011":
                    case "8012":
                        paramName = DecodeParamName(DecodingDictionary8004_8011_8012, paramName);
                        break;
                    case "8005":
                    case "8006":
                        paramName = DecodeParamName(DecodingDictionary8005_8006, paramName);
                        break;
                    case "8007":
                    case "8008":
                        paramName = DecodeParamName(DecodingDictionary8007_8008, paramName);
                        break;
                    case "8009":
                    // Labels are case-sensitive: "800a" matches no case here and receives only the
                    // shared pass.
                    case "800A":
                        paramName = DecodeParamName(DecodingDictionary8009_800A, paramName);
                        break;
                    case "800B":
                    case "800C":
                        paramName = DecodeParamName(DecodingDictionary800B_800C, paramName);
                        break;
                    case "800D":
                    case "800E":
                        paramName = DecodeParamName(DecodingDictionary800D_800E, paramName);
                        break;
                    case "800F":
                    case "8010":
                        paramName = DecodeParamName(DecodingDictionary800F_8010, paramName);
                        break;
                    case "8013":
                    case "8014":
                        paramName = DecodeParamName(DecodingDictionary8013_8014, paramName);
                        break;
                    case "8015":
                    case "8016":
                        paramName = DecodeParamName(DecodingDictionary8015_8016, paramName);
                        break;
                    case "8017":
                    case "8018":
                    case "8019":
                    case "801A":
                        paramName = DecodeParamName(DecodingDictionary8017_8018_8019_801A, paramName);
                        break;
                    case "801B":
                    case "801C":
                        paramName = DecodeParamName(DecodingDictionary801B_801C, paramName);
                        break;
                    case "801D":
                    case "801E":
                        paramName = DecodeParamName(DecodingDictionary801D_801E, paramName);
                        break;
                    // The order of labels in a shared case does not matter; both "8022" and "801F"
                    // reach the same table.
                    case "8022":
                    case "801F":
                        paramName = DecodeParamName(DecodingDictionary801F_8022, paramName);
                        break;
                    case "8020":
                        paramName = DecodeParamName(DecodingDictionary8020, paramName);
                        break;
                    case "8021":
                        paramName = DecodeParamName(DecodingDictionary8021, paramName);
                        break;
                    case "8023":
                        paramName = DecodeParamName(DecodingDictionary8023, paramName);
                        break;
                    case "8024":
                        paramName = DecodeParamName(DecodingDictionary8024, paramName);
                        break;
                    // An "8" number with no case of its own, such as "8025", skips the specific
                    // step but still gets the shared pass below.
                    default:
                        break;
                }
                // Because the specific table has already been applied, this pass works on its
                // output and only rewrites shared keys still present. If a specific label itself
                // contained a shared key, that part would be rewritten a second time here.
                paramName = DecodeParamName(DecodingDictionaryAll, paramName);
            }
            else if (moduleType.Equals("9"))
            {
                // Family "9" has its own tables and never uses DecodingDictionaryAll. Keys absent
                // from these two tables, and any other "9" number such as "9005", leave the text
                // as it was.
                switch (moduleNumber)
                {
                    case "9001":
                    case "9002":
                        paramName = DecodeParamName(DecodingDictionary9001_9002, paramName);
                        break;
                    case "9003":
                    case "9004":
                        paramName = DecodeParamName(DecodingDictionary9003_9004, paramName);
                        break;
                    default:
                        break;
                }
            }

            // Reassigning the parameter above only changed the local reference; the caller's
            // string and list are not affected.
            return paramName;
        }
        
        /// <summary>
        /// Applies every pair of the table in the dictionary's enumeration order, and each Replace
        /// sees the output of the one before. Replace is ordinal and rewrites all occurrences, so a
        /// key that appears twice is replaced twice. A key that is a substring of a longer key can
        /// cut into the longer one if its pair comes first.
        /// </summary>
        private static string DecodeParamName(Dictionary<string, string> decodingDictionary, string paramName)
        {
            // Strings are immutable, so the caller's paramName never changes; result holds the
            // growing rewrite.
            string result = paramName;
            foreach (KeyValuePair<string, string> item in decodingDictionary)
            {
                // When the key does not occur, result stays as it is.
                result = result.Replace(item.Key, item.Value);
            }

            return result;
        }


        /// <summary>
        /// Shared heating-circuit labels: supply and return for channels 1 and 2, the cold source
        /// for channel 3, and the first temperature difference. They are used for every "8" module
        /// after its specific table. The collection initializer adds keys one at a time, so two
        /// entries with equal Descriptions would make the type initializer throw the first time the
        /// class is used. The field is public and not readonly, so any caller can edit or replace
        /// the table, and the change applies to every later decode.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionaryAll = new Dictionary<string, string>()
        {
            {EmergencyAndWarningArchType.dT1.Description, "∆t отопления" },
            {EmergencyAndWarningArchType.G1.Description, "G подачи" },
            {EmergencyAndWarningArchType.G2.Description, "G обратки" },
            {EmergencyAndWarningArchType.T1.Description, "t подачи" },
            {EmergencyAndWarningArchType.T2.Description, "t обратки" },
            {EmergencyAndWarningArchType.T3.Description, "t холодного источника" },
            {EmergencyAndWarningArchType.P1.Description, "P подачи" },
            {EmergencyAndWarningArchType.P2.Description, "P обратки" },
            {EmergencyAndWarningArchType.P3.Description, "Р холодного источника" },
            {EmergencyAndWarningArchType.FLOW_1.Description, "подаче" },
            {EmergencyAndWarningArchType.FLOW_2.Description, "обратке" },
            {EmergencyAndWarningArchType.WATER_1.Description, "подаче" },
            {EmergencyAndWarningArchType.WATER_2.Description, "обратке" }
        };


        /// <summary>
        /// Module 8003 turns channels 3 and 4 into two hot-water lines (гвс1, гвс2) for the G, t
        /// and P entries and the FLOW/WATER texts.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8003 = new Dictionary<string, string>()
        {              //8003
            {EmergencyAndWarningArchType.G3.Description, "G гвс1" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс2" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс1" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс2" },
            {EmergencyAndWarningArchType.P4.Description, "P гвс1" },
            {EmergencyAndWarningArchType.P5.Description, "P гвс2" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс1" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс2" },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс1" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс2" }
        };


        /// <summary>
        /// This table is shared by three modules. Channel 3 becomes hot water, channel 4 becomes
        /// circulation, and dT2 gets a hot-water difference label. Several values start with a
        /// space, and that space is kept in the output.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8004_8011_8012 = new Dictionary<string, string>()
        {              //8004 8011 8012
            {EmergencyAndWarningArchType.G3.Description, " G гвс" },
            {EmergencyAndWarningArchType.G4.Description, " G циркуляция" },
            {EmergencyAndWarningArchType.T4.Description, " t гвс" },
            {EmergencyAndWarningArchType.T5.Description, " t циркуляция" },
            {EmergencyAndWarningArchType.P4.Description, " P гвс" },
            {EmergencyAndWarningArchType.P5.Description, " P циркуляция" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " гвс" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "циркуляции" },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс" },
            {EmergencyAndWarningArchType.WATER_4.Description, "циркуляции" },
            {EmergencyAndWarningArchType.dT2.Description, " ∆tгвс" }
        };

        /// <summary>
        /// For 8005 and 8006, channel 3 becomes make-up (подпитка) and channel 4 becomes summer hot
        /// water.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8005_8006 = new Dictionary<string, string>()
        {              //8005 8006
            {EmergencyAndWarningArchType.G3.Description, "G подпитка" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс лето" },
            {EmergencyAndWarningArchType.T4.Description, "t подпитка" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс лето" },
            {EmergencyAndWarningArchType.P4.Description, "P подпитка" },
            {EmergencyAndWarningArchType.P5.Description, "P гвс лето" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "подпитке" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс лето " },
            {EmergencyAndWarningArchType.WATER_3.Description, "подпитке" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс лето" }
        };

        /// <summary>
        /// Only channel 3 is relabelled, as summer hot water. The shared table has no channel 4
        /// keys either, so channel 4 names pass through unchanged for these modules.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8007_8008 = new Dictionary<string, string>()
        {
            {EmergencyAndWarningArchType.G3.Description, "G гвс лето" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс лето" },
            {EmergencyAndWarningArchType.P4.Description, "P гвс лето" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс лето " },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс лето" }
        };

        /// <summary>
        /// Only channel 3 is relabelled, as make-up; the FLOW and WATER values end with a space
        /// that stays in the output.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8009_800A = new Dictionary<string, string>()
        {              //8009 800A
            {EmergencyAndWarningArchType.G3.Description, "G подпитка" },
            {EmergencyAndWarningArchType.T4.Description, "t подпитка" },
            {EmergencyAndWarningArchType.P4.Description, "P подпитка" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "подпитке " },
            {EmergencyAndWarningArchType.WATER_3.Description, "подпитке " }
        };

        /// <summary>
        /// Only channel 3 is relabelled, as hot water.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary800B_800C = new Dictionary<string, string>()
        {              //800B 800C
            {EmergencyAndWarningArchType.G3.Description, "G гвс" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс" },
            {EmergencyAndWarningArchType.P4.Description, "P гвс" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс " },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс" }
        };

        /// <summary>
        /// Channel 3 becomes make-up and channel 4 becomes hot water.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary800D_800E = new Dictionary<string, string>()
        {              //800D 800E
            {EmergencyAndWarningArchType.G3.Description, "Gподпитка" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс" },
            {EmergencyAndWarningArchType.T4.Description, "t подпитка" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс" },
            {EmergencyAndWarningArchType.P4.Description, "Pподпитка" },
            {EmergencyAndWarningArchType.P5.Description, "P гвс" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "подпитке" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс" },
            {EmergencyAndWarningArchType.WATER_3.Description, "подпитке" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс" }
        };

        /// <summary>
        /// Channels 3 and 4 become two hot-water lines, as in the 8003 table.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary800F_8010 = new Dictionary<string, string>()
        {              //800F 8010
            {EmergencyAndWarningArchType.G3.Description, "Gгвс1" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс2" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс1" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс2" },
            {EmergencyAndWarningArchType.P4.Description, "Pгвс1" },
            {EmergencyAndWarningArchType.P5.Description, "P гвс2" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс1" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс2" },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс1" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс2" }
        };

        /// <summary>
        /// Channel 3 is winter hot water, channel 4 summer hot water and channel 5 circulation,
        /// with dT2 as the hot-water difference.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8013_8014 = new Dictionary<string, string>()
        {              //8013 8014
            {EmergencyAndWarningArchType.G3.Description, "Gгвс зима" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс лето" },
            {EmergencyAndWarningArchType.G5.Description, "G циркуляция" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс зима" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс лето" },
            {EmergencyAndWarningArchType.T6.Description, "t циркуляция" },
            {EmergencyAndWarningArchType.P4.Description, "P гвс зима" },
            {EmergencyAndWarningArchType.P5.Description, "Р гвс лето" },
            {EmergencyAndWarningArchType.P6.Description, "P циркуляция" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс зима" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс лето" },
            {EmergencyAndWarningArchType.FLOW_5.Description, "циркуляции" },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс зима" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс лето" },
            {EmergencyAndWarningArchType.WATER_5.Description, "циркуляции" },
            {EmergencyAndWarningArchType.dT2.Description, "∆t гвс" }
        };

        /// <summary>
        /// Extends the 8013/8014 layout with channel 6 as make-up, including T7 and P7.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8015_8016 = new Dictionary<string, string>()
        {              //8015 8016
            {EmergencyAndWarningArchType.G3.Description, "Gгвс зима" },
            {EmergencyAndWarningArchType.G4.Description, "G гвс лето" },
            {EmergencyAndWarningArchType.G5.Description, "G циркуляция" },
            {EmergencyAndWarningArchType.G6.Description, "G подпитка" },
            {EmergencyAndWarningArchType.T4.Description, "t гвс зима" },
            {EmergencyAndWarningArchType.T5.Description, "t гвс лето" },
            {EmergencyAndWarningArchType.T6.Description, "t циркуляция" },
            {EmergencyAndWarningArchType.T7.Description, "t подпитка" },
            {EmergencyAndWarningArchType.P4.Description, "Pгвс зима" },
            {EmergencyAndWarningArchType.P5.Description, "Р гвс лето" },
            {EmergencyAndWarningArchType.P6.Description, "P циркуляция" },
            {EmergencyAndWarningArchType.P7.Description, "P подпитка" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "гвс зима" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс лето" },
            {EmergencyAndWarningArchType.FLOW_5.Description, "циркуляции" },
            {EmergencyAndWarningArchType.FLOW_6.Description, "подпитке" },
            {EmergencyAndWarningArchType.WATER_3.Description, "гвс зима" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс лето" },
            {EmergencyAndWarningArchType.WATER_5.Description, "циркуляции" },
            {EmergencyAndWarningArchType.WATER_6.Description, "подпитке" },
            {EmergencyAndWarningArchType.dT2.Description, "∆t гвс" }
        };

        /// <summary>
        /// Here the difference labels move: dT2 is ventilation, dT3 hot water and dT4 summer hot
        /// water. Channels 3 to 5 are ventilation, hot water and circulation.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8017_8018_8019_801A = new Dictionary<string, string>()
        {              //8017 8018 8019 801A
            {EmergencyAndWarningArchType.dT2.Description, " ∆t вент" },
            {EmergencyAndWarningArchType.dT3.Description, " ∆t гвс" },
            {EmergencyAndWarningArchType.dT4.Description, " ∆t гвс лето" },
            {EmergencyAndWarningArchType.G3.Description, " G вентиляция" },
            {EmergencyAndWarningArchType.G4.Description, " G гвс" },
            {EmergencyAndWarningArchType.G5.Description, " G циркуляция" },
            {EmergencyAndWarningArchType.T4.Description, " t вентиляция" },
            {EmergencyAndWarningArchType.T5.Description, " t гвс" },
            {EmergencyAndWarningArchType.T6.Description, " t циркуляция" },
            {EmergencyAndWarningArchType.P4.Description, " P вентиляция" },
            {EmergencyAndWarningArchType.P5.Description, " Р гвс" },
            {EmergencyAndWarningArchType.P6.Description, " P циркуляция" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "вентиляции" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "гвс" },
            {EmergencyAndWarningArchType.FLOW_5.Description, "циркуляции" },
            {EmergencyAndWarningArchType.WATER_3.Description, "вентиляции" },
            {EmergencyAndWarningArchType.WATER_4.Description, "гвс" },
            {EmergencyAndWarningArchType.WATER_5.Description, "циркуляции" }
        };

        /// <summary>
        /// Channels 3 and 4 are the ventilation supply and return, channel 5 is hot water, and dT2
        /// is the ventilation difference.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary801B_801C = new Dictionary<string, string>()
        {              //801B 801C
            {EmergencyAndWarningArchType.G3.Description, " G подача вентиляции" },
            {EmergencyAndWarningArchType.G4.Description, " G обратка вентиляции" },
            {EmergencyAndWarningArchType.G5.Description, " G гвс" },
            {EmergencyAndWarningArchType.T4.Description, " T подача вентиляции" },
            {EmergencyAndWarningArchType.T5.Description, " T обратка вентиляции" },
            {EmergencyAndWarningArchType.T6.Description, " T гвс" },
            {EmergencyAndWarningArchType.P4.Description, " P подача вентиляции" },
            {EmergencyAndWarningArchType.P5.Description, " P обработка вентиляции" },
            {EmergencyAndWarningArchType.P6.Description, " P гвс" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " подача вентиляции" },
            {EmergencyAndWarningArchType.FLOW_4.Description, " обратка вентиляции" },
            {EmergencyAndWarningArchType.FLOW_5.Description, " гвс" },
            {EmergencyAndWarningArchType.WATER_3.Description, " подача вентиляции" },
            {EmergencyAndWarningArchType.WATER_4.Description, " обратка вентиляции" },
            {EmergencyAndWarningArchType.WATER_5.Description, " гвс" },
            {EmergencyAndWarningArchType.dT2.Description, " ∆t вентиляции" }
        };

        /// <summary>
        /// Same as the 801B/801C layout, plus channel 6 as make-up.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary801D_801E = new Dictionary<string, string>()
        {              //801D 801E
            {EmergencyAndWarningArchType.G3.Description, " G подача вентиляции" },
            {EmergencyAndWarningArchType.G4.Description, " G обратка вентиляции" },
            {EmergencyAndWarningArchType.G5.Description, " G гвс" },
            {EmergencyAndWarningArchType.G6.Description, " G подпитка" },
            {EmergencyAndWarningArchType.T4.Description, " T подача вентиляции" },
            {EmergencyAndWarningArchType.T5.Description, " T обратка вентиляции" },
            {EmergencyAndWarningArchType.T6.Description, " T гвс" },
            {EmergencyAndWarningArchType.T7.Description, " T подпитка" },
            {EmergencyAndWarningArchType.P4.Description, " P подача вентиляции" },
            {EmergencyAndWarningArchType.P5.Description, " P обработка вентиляции" },
            {EmergencyAndWarningArchType.P6.Description, " P гвс" },
            {EmergencyAndWarningArchType.P7.Description, " P подпитка" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " подача вентиляции" },
            {EmergencyAndWarningArchType.FLOW_4.Description, " обратка вентиляции" },
            {EmergencyAndWarningArchType.FLOW_5.Description, " гвс" },
            {EmergencyAndWarningArchType.FLOW_6.Description, " подпитке" },
            {EmergencyAndWarningArchType.WATER_3.Description, " подача вентиляции" },
            {EmergencyAndWarningArchType.WATER_4.Description, " обратка вентиляции" },
            {EmergencyAndWarningArchType.WATER_5.Description, " гвс" },
            {EmergencyAndWarningArchType.WATER_6.Description, " подпитке" },
            {EmergencyAndWarningArchType.dT2.Description, " ∆t вентиляции" }
        };

        /// <summary>
        /// Channels 3 and 4 are hot water and circulation. G5 and G6 become two cold-water flows,
        /// and P6 gets a single cold-water pressure label. There are no FLOW or WATER entries
        /// beyond channel 4.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary801F_8022 = new Dictionary<string, string>()
        {              //801F 8022
            {EmergencyAndWarningArchType.G3.Description, " G гвс" },
            {EmergencyAndWarningArchType.G4.Description, " G циркуляция" },
            {EmergencyAndWarningArchType.G5.Description, " Gхвс1" },
            {EmergencyAndWarningArchType.G6.Description, " Gхвс2" },
            {EmergencyAndWarningArchType.T4.Description, " T гвс" },
            {EmergencyAndWarningArchType.T5.Description, " T циркуляция" },
            {EmergencyAndWarningArchType.P4.Description, " Pгвс" },
            {EmergencyAndWarningArchType.P5.Description, " P циркуляция" },
            {EmergencyAndWarningArchType.P6.Description, " Pхвс" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " гвс" },
            {EmergencyAndWarningArchType.FLOW_4.Description, " циркуляции" },
            {EmergencyAndWarningArchType.WATER_3.Description, " гвс" },
            {EmergencyAndWarningArchType.WATER_4.Description, " циркуляции" },
            {EmergencyAndWarningArchType.dT2.Description, " ∆t гвс" }
        };

        public static Dictionary<string, string> DecodingDictionary8020 = new Dictionary<string, string>()
        {              //8020
            {EmergencyAndWarningArchType.G3.Description, " G подпитка" },
            {EmergencyAndWarningArchType.G4.Description, " Gхвс1" },
            {EmergencyAndWarningArchType.G5.Description, " Gхвс2" },
            {EmergencyAndWarningArchType.T4.Description, " T подпитка" },
            {EmergencyAndWarningArchType.P4.Description, " P подпитка" },
            {EmergencyAndWarningArchType.P5.Description, " Pхвс1" },
            {EmergencyAndWarningArchType.P6.Description, " Pхвс2" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " подпитке" },
            {EmergencyAndWarningArchType.WATER_3.Description, " подпитке" }
        };

        /// <summary>
        /// Same layout as 8020, except that channel 3 is hot water instead of make-up.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8021 = new Dictionary<string, string>() 
        {              //8021
            {EmergencyAndWarningArchType.G3.Description, " G гвс" },
            {EmergencyAndWarningArchType.G4.Description, " Gхвс1" },
            {EmergencyAndWarningArchType.G5.Description, " Gхвс2" },
            {EmergencyAndWarningArchType.T4.Description, " T гвс" },
            {EmergencyAndWarningArchType.P4.Description, " P гвс" },
            {EmergencyAndWarningArchType.P5.Description, " Pхвс1" },
            {EmergencyAndWarningArchType.P6.Description, " Pхвс2" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " гвс" },
            {EmergencyAndWarningArchType.WATER_3.Description, " гвс" }
        };

        /// <summary>
        /// Channels 3 to 5 are winter hot water, summer hot water and circulation, with a single
        /// cold-water flow on G6; dT2 again labels the hot-water difference.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8023 = new Dictionary<string, string>()
        {              //8023
            {EmergencyAndWarningArchType.G3.Description, " Gгвс зима" },
            {EmergencyAndWarningArchType.G4.Description, " Gгвс лето" },
            {EmergencyAndWarningArchType.G5.Description, " G циркуляция" },
            {EmergencyAndWarningArchType.G6.Description, " Gхвс" },
            {EmergencyAndWarningArchType.T4.Description, " T гвс зима" },
            {EmergencyAndWarningArchType.T5.Description, " T гвс лето" },
            {EmergencyAndWarningArchType.T6.Description, " T циркуляция" },
            {EmergencyAndWarningArchType.P4.Description, " P гвс зима" },
            {EmergencyAndWarningArchType.P5.Description, " P гвс лето" },
            {EmergencyAndWarningArchType.P6.Description, " P циркуляция" },
            {EmergencyAndWarningArchType.FLOW_3.Description, " гвс зима" },
            {EmergencyAndWarningArchType.FLOW_4.Description, " гвс лето" },
            {EmergencyAndWarningArchType.FLOW_5.Description, " циркуляции" },
            {EmergencyAndWarningArchType.WATER_3.Description, " гвс зима" },
            {EmergencyAndWarningArchType.WATER_4.Description, " гвс лето" },
            {EmergencyAndWarningArchType.WATER_5.Description, " циркуляции" },
            {EmergencyAndWarningArchType.dT2.Description, "∆t гвc" }
        };

        /// <summary>
        /// Generic module: channels keep numbered labels (G1–G6, T1–T6, P1–P6, pipelines 1–5),
        /// except that T3 and P3 name the cold source. dT1–dT5 become explicit pairs such as "
        /// t1-t2". This table runs before the shared one, so its labels take the place of the
        /// shared labels for the same keys, unless a new label itself contains a shared key.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary8024 = new Dictionary<string, string>()
        {              //8024
            {EmergencyAndWarningArchType.G1.Description, " G1" },
            {EmergencyAndWarningArchType.G2.Description, " G2" },
            {EmergencyAndWarningArchType.G3.Description, " G3" },
            {EmergencyAndWarningArchType.G4.Description, " G4" },
            {EmergencyAndWarningArchType.G5.Description, " G5" },
            {EmergencyAndWarningArchType.G6.Description, " G6" },
            {EmergencyAndWarningArchType.T1.Description, " T1" },
            {EmergencyAndWarningArchType.T2.Description, " T2" },
            {EmergencyAndWarningArchType.T3.Description, " T холодного источника" },
            {EmergencyAndWarningArchType.T4.Description, " T4" },
            {EmergencyAndWarningArchType.T5.Description, " T5" },
            {EmergencyAndWarningArchType.T6.Description, " T6" },
            {EmergencyAndWarningArchType.P1.Description, " P1" },
            {EmergencyAndWarningArchType.P2.Description, " P2" },
            {EmergencyAndWarningArchType.P3.Description, " P холодного источника" },
            {EmergencyAndWarningArchType.P4.Description, " P4" },
            {EmergencyAndWarningArchType.P5.Description, " P5" },
            {EmergencyAndWarningArchType.P6.Description, " P6" },
            {EmergencyAndWarningArchType.dT1.Description, " t1-t2" },
            {EmergencyAndWarningArchType.dT2.Description, " t2-t3" },
            {EmergencyAndWarningArchType.dT3.Description, " t3-t4" },
            {EmergencyAndWarningArchType.dT4.Description, " t4-t5" },
            {EmergencyAndWarningArchType.dT5.Description, " t1-t5" },
            {EmergencyAndWarningArchType.FLOW_1.Description, "трубопровод 1" },
            {EmergencyAndWarningArchType.FLOW_2.Description, "трубопровод 2" },
            {EmergencyAndWarningArchType.FLOW_3.Description, "трубопровод 3" },
            {EmergencyAndWarningArchType.FLOW_4.Description, "трубопровод 4" },
            {EmergencyAndWarningArchType.FLOW_5.Description, "трубопровод 5" },
            {EmergencyAndWarningArchType.WATER_1.Description, "трубопровод 1" },
            {EmergencyAndWarningArchType.WATER_2.Description, "трубопровод 2" },
            {EmergencyAndWarningArchType.WATER_3.Description, "трубопровод 3" },
            {EmergencyAndWarningArchType.WATER_4.Description, "трубопровод 4" },
            {EmergencyAndWarningArchType.WATER_5.Description, "трубопровод 5" }
        };

        /// <summary>
        /// Family "9" table: T1 to T4 become the heating-network, supply, return and additional
        /// temperatures, and P1 becomes a bare " P".
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary9001_9002 = new Dictionary<string, string>()
        {              //9001 9002
            {EmergencyAndWarningArchType.T1.Description, " T теплосети" },
            {EmergencyAndWarningArchType.T2.Description, " T подача" },
            {EmergencyAndWarningArchType.T3.Description, " T обратка" },
            {EmergencyAndWarningArchType.T4.Description, " T дополнительная" },
            {EmergencyAndWarningArchType.P1.Description, " P" }
        };

        /// <summary>
        /// Like the 9001/9002 table, but T1 is hot water and the other temperatures move down by
        /// one, so T4 is not relabelled.
        /// </summary>
        public static Dictionary<string, string> DecodingDictionary9003_9004 = new Dictionary<string, string>()
        {              //9003 9004
            {EmergencyAndWarningArchType.T1.Description, " T гвс" },
            {EmergencyAndWarningArchType.T2.Description, " T обратка" },
            {EmergencyAndWarningArchType.T3.Description, " T дополнительная" },
            {EmergencyAndWarningArchType.P1.Description, " P" }
        };

        /// <summary>
        /// Builds the text for the end of a condition. GetSimpleArchiveType shortens the incoming
        /// item, and the result is phrased as its normal counterpart. The checks run in order and
        /// the first substring match wins, so a short form containing both "вода" and "поток" takes
        /// the water branch. Matching is ordinal and case-sensitive.
        /// </summary>
        public static string ConvertToNormalItem(string itemToBeConverted)
        {
            string makeShortResult = EmergencyAndWarningArchType.GetSimpleArchiveType(itemToBeConverted);
            // The input and its shortened form are logged before any branch, so every call writes
            // both to the debug log.
            NLogDebug.WriteLine("GetSimpleArchiveType Item to be converted" + itemToBeConverted);
            NLogDebug.WriteLine("GetSimpleArchiveType result " + makeShortResult);
            if (makeShortResult.Contains("вода"))
            {
                // The whole short form is embedded after the fixed prefix.
                return "Есть вода в " + makeShortResult;
            }else if (makeShortResult.Contains("поток"))
            {
                // The short form is placed between "Реверса в " and "нет", with nothing added
                // between them.
                return "Реверса в " + makeShortResult + "нет";
            }else if (makeShortResult.Contains("Выключение питания"))
            {
                // Power-off maps to the fixed power-on text, and the rest of the short form is
                // dropped.
                return "Включение питания";
            }else if (makeShortResult.Contains("Перевод в паузу"))
            {
                // Pause maps to the fixed back-to-work text, again dropping the rest of the short
                // form.
                return "Перевод в работу";
            }
            else
            {
                // Any other short form gets " в норме" appended; for example, "G1" becomes "G1 в
                // норме".
                return makeShortResult + " в норме";
            } 
        }
    }
}
