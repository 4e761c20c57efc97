/*
 * Defines a fixed set of named integer codes with Russian text labels: event codes whose labels
 * pair a channel (G, dT, T, P, вода, поток, Tвоздуха, K inputs) with a condition, plus codes whose
 * labels are the bare channel tokens. Each code is a static instance built through the
 * constructor, which hands its value and label to the EnumIntEntry base. GetSimpleArchiveType
 * reduces a free-text event label to its channel token by trying two regular expressions in a
 * fixed order. When neither pattern finds a token, it returns the input unchanged.
 */
namespace Welnolin.M2M.Tbk.ArchiveStatus.Converter
{
    using Welnolin.Common;
    using Welnolin.Common.Enums;
    using System.Text.RegularExpressions;

    public class EmergencyAndWarningArchType : EnumIntEntry
    {
        /// <summary>
        /// Event codes 0 to 39 follow declaration order here, starting with the G min/max pairs.
        /// The even value of each pair carries the min label and the odd value the max label, so
        /// G3_MIN is 4 and G3_MAX is 5.
        /// </summary>
        public static EmergencyAndWarningArchType G1_MIN = new EmergencyAndWarningArchType(0, "Выход G1 за min");
        public static EmergencyAndWarningArchType G1_MAX = new EmergencyAndWarningArchType(1, "Выход G1 за max");
        public static EmergencyAndWarningArchType G2_MIN = new EmergencyAndWarningArchType(2, "Выход G2 за min");
        public static EmergencyAndWarningArchType G2_MAX = new EmergencyAndWarningArchType(3, "Выход G2 за max");
        public static EmergencyAndWarningArchType G3_MIN = new EmergencyAndWarningArchType(4, "Выход G3 за min");
        public static EmergencyAndWarningArchType G3_MAX = new EmergencyAndWarningArchType(5, "Выход G3 за max");
        public static EmergencyAndWarningArchType G4_MIN = new EmergencyAndWarningArchType(6, "Выход G4 за min");
        public static EmergencyAndWarningArchType G4_MAX = new EmergencyAndWarningArchType(7, "Выход G4 за max");
        public static EmergencyAndWarningArchType G5_MIN = new EmergencyAndWarningArchType(8, "Выход G5 за min");
        public static EmergencyAndWarningArchType G5_MAX = new EmergencyAndWarningArchType(9, "Выход G5 за max");
        public static EmergencyAndWarningArchType G6_MIN = new EmergencyAndWarningArchType(10, "Выход G6 за min");
        public static EmergencyAndWarningArchType G6_MAX = new EmergencyAndWarningArchType(11, "Выход G6 за max");
        public static EmergencyAndWarningArchType dT1_BEYOND_NPI = new EmergencyAndWarningArchType(12, "Выход dT1 за min");
        public static EmergencyAndWarningArchType dT2_BEYOND_NPI = new EmergencyAndWarningArchType(13, "Выход dT2 за min");
        public static EmergencyAndWarningArchType dT3_BEYOND_NPI = new EmergencyAndWarningArchType(14, "Выход dT3 за min");
        public static EmergencyAndWarningArchType NO_POWER = new EmergencyAndWarningArchType(15, "Выключение питания");
        public static EmergencyAndWarningArchType NO_WATER_1 = new EmergencyAndWarningArchType(16, "Нет воды в вода1");
        public static EmergencyAndWarningArchType NO_WATER_2 = new EmergencyAndWarningArchType(17, "Нет воды в вода2");
        public static EmergencyAndWarningArchType NO_WATER_3 = new EmergencyAndWarningArchType(18, "Нет воды в вода3");
        public static EmergencyAndWarningArchType FLOW_REVERSE_1 = new EmergencyAndWarningArchType(19, "Реверс в поток1");
        public static EmergencyAndWarningArchType FLOW_REVERSE_2 = new EmergencyAndWarningArchType(20, "Реверс в поток2");
        /// <summary>
        /// From here on, values do not follow declaration order. FLOW_REVERSE_3 takes 77 while its
        /// neighbours take 20 and 21, and codes 77 to 90 are spread among the events. Across the
        /// whole class every value from 0 to 92 appears exactly once, so the next unused value is
        /// 93.
        /// </summary>
        public static EmergencyAndWarningArchType FLOW_REVERSE_3 = new EmergencyAndWarningArchType(77, "Реверс в поток3");
        public static EmergencyAndWarningArchType dT4_BEYOND_NPI = new EmergencyAndWarningArchType(21, "Выход dT4 за min");
        public static EmergencyAndWarningArchType dT5_BEYOND_NPI = new EmergencyAndWarningArchType(22, "Выход dT5 за min");
        public static EmergencyAndWarningArchType FLOW_REVERSE_6 = new EmergencyAndWarningArchType(23, "Реверс в поток6");
        public static EmergencyAndWarningArchType CALCULATOR_FAILURE = new EmergencyAndWarningArchType(24, "Отказ вычислителя");
        public static EmergencyAndWarningArchType PAUSE_MODE = new EmergencyAndWarningArchType(25, "Перевод в паузу");
        public static EmergencyAndWarningArchType NO_WATER_4 = new EmergencyAndWarningArchType(78, "Нет воды в вода4");
        public static EmergencyAndWarningArchType NO_WATER_5 = new EmergencyAndWarningArchType(79, "Нет воды в вода5");
        public static EmergencyAndWarningArchType NO_WATER_6 = new EmergencyAndWarningArchType(80, "Нет воды в вода6");
        public static EmergencyAndWarningArchType FLOW_REVERSE_4 = new EmergencyAndWarningArchType(81, "Реверс в поток4");
        public static EmergencyAndWarningArchType FLOW_REVERSE_5 = new EmergencyAndWarningArchType(82, "Реверс в поток5");
        public static EmergencyAndWarningArchType T1_BEYOND_LIMITS = new EmergencyAndWarningArchType(26, "Выход T1 за пределы");
        public static EmergencyAndWarningArchType T2_BEYOND_LIMITS = new EmergencyAndWarningArchType(27, "Выход T2 за пределы");
        public static EmergencyAndWarningArchType T3_BEYOND_LIMITS = new EmergencyAndWarningArchType(28, "Выход T3 за пределы");
        public static EmergencyAndWarningArchType T4_BEYOND_LIMITS = new EmergencyAndWarningArchType(29, "Выход T4 за пределы");
        public static EmergencyAndWarningArchType T5_BEYOND_LIMITS = new EmergencyAndWarningArchType(30, "Выход T5 за пределы");
        public static EmergencyAndWarningArchType T6_BEYOND_LIMITS = new EmergencyAndWarningArchType(31, "Выход T6 за пределы");
        public static EmergencyAndWarningArchType T7_BEYOND_LIMITS = new EmergencyAndWarningArchType(32, "Выход T7 за пределы");
        public static EmergencyAndWarningArchType P1_BEYOND_LIMITS = new EmergencyAndWarningArchType(33, "Выход P1 за пределы");
        public static EmergencyAndWarningArchType P2_BEYOND_LIMITS = new EmergencyAndWarningArchType(34, "Выход P2 за пределы");
        public static EmergencyAndWarningArchType P3_BEYOND_LIMITS = new EmergencyAndWarningArchType(35, "Выход P3 за пределы");
        public static EmergencyAndWarningArchType P4_BEYOND_LIMITS = new EmergencyAndWarningArchType(36, "Выход P4 за пределы");
        public static EmergencyAndWarningArchType P5_BEYOND_LIMITS = new EmergencyAndWarningArchType(37, "Выход P5 за пределы");
        public static EmergencyAndWarningArchType P6_BEYOND_LIMITS = new EmergencyAndWarningArchType(38, "Выход P6 за пределы");
        public static EmergencyAndWarningArchType P7_BEYOND_LIMITS = new EmergencyAndWarningArchType(39, "Выход P7 за пределы");
        /// <summary>
        /// dT6_BEYOND_NPI, T_AIR_BEYOND_LIMITS and the two stop codes use 83 to 86, not the run
        /// after the P limit codes that ends at 39.
        /// </summary>
        public static EmergencyAndWarningArchType dT6_BEYOND_NPI = new EmergencyAndWarningArchType(83, "Выход dT6 за min");
        public static EmergencyAndWarningArchType T_AIR_BEYOND_LIMITS = new EmergencyAndWarningArchType(84, "Выход Tвоздуха за пределы");
        public static EmergencyAndWarningArchType STOP_OPEN = new EmergencyAndWarningArchType(85, "Упор на открытие");
        public static EmergencyAndWarningArchType STOP_CLOSE = new EmergencyAndWarningArchType(86, "Упор на закрытие");

        /// <summary>
        /// The four input trigger codes are contiguous, 87 to 90, in K1 to K4 order.
        /// </summary>
        public static EmergencyAndWarningArchType TRIGGER_INPUT_K1 = new EmergencyAndWarningArchType(87, "Сработка входа К1");
        public static EmergencyAndWarningArchType TRIGGER_INPUT_K2 = new EmergencyAndWarningArchType(88, "Сработка входа К2");
        public static EmergencyAndWarningArchType TRIGGER_INPUT_K3 = new EmergencyAndWarningArchType(89, "Сработка входа К3");
        public static EmergencyAndWarningArchType TRIGGER_INPUT_K4 = new EmergencyAndWarningArchType(90, "Сработка входа К4");
        
        // Arch types:
        public static EmergencyAndWarningArchType G1 = new EmergencyAndWarningArchType(40, "G1");
        /// <summary>
        /// Channel-name codes start at 40, right after the last event code in the 0 to 39 run.
        /// Their labels are the bare tokens that GetSimpleArchiveType pulls out of event labels,
        /// for example "G2" from "Выход G2 за min".
        /// </summary>
        public static EmergencyAndWarningArchType G2 = new EmergencyAndWarningArchType(41, "G2");
        public static EmergencyAndWarningArchType G3 = new EmergencyAndWarningArchType(42, "G3");
        public static EmergencyAndWarningArchType G4 = new EmergencyAndWarningArchType(43, "G4");
        public static EmergencyAndWarningArchType G5 = new EmergencyAndWarningArchType(44, "G5");
        public static EmergencyAndWarningArchType G6 = new EmergencyAndWarningArchType(45, "G6");
        public static EmergencyAndWarningArchType dT1 = new EmergencyAndWarningArchType(46, "dT1");
        public static EmergencyAndWarningArchType dT2 = new EmergencyAndWarningArchType(47, "dT2");
        public static EmergencyAndWarningArchType dT3 = new EmergencyAndWarningArchType(48, "dT3");
        public static EmergencyAndWarningArchType dT4 = new EmergencyAndWarningArchType(49, "dT4");
        public static EmergencyAndWarningArchType dT5 = new EmergencyAndWarningArchType(50, "dT5");
        public static EmergencyAndWarningArchType dT6 = new EmergencyAndWarningArchType(51, "dT6");
        public static EmergencyAndWarningArchType T1 = new EmergencyAndWarningArchType(52, "T1");
        public static EmergencyAndWarningArchType T2 = new EmergencyAndWarningArchType(53, "T2");
        public static EmergencyAndWarningArchType T3 = new EmergencyAndWarningArchType(54, "T3");
        public static EmergencyAndWarningArchType T4 = new EmergencyAndWarningArchType(55, "T4");
        public static EmergencyAndWarningArchType T5 = new EmergencyAndWarningArchType(56, "T5");
        public static EmergencyAndWarningArchType T6 = new EmergencyAndWarningArchType(57, "T6");
        public static EmergencyAndWarningArchType T7 = new EmergencyAndWarningArchType(58, "T7");
        public static EmergencyAndWarningArchType P1 = new EmergencyAndWarningArchType(59, "P1");
        public static EmergencyAndWarningArchType P2 = new EmergencyAndWarningArchType(60, "P2");
        public static EmergencyAndWarningArchType P3 = new EmergencyAndWarningArchType(61, "P3");
        public static EmergencyAndWarningArchType P4 = new EmergencyAndWarningArchType(62, "P4");
        public static EmergencyAndWarningArchType P5 = new EmergencyAndWarningArchType(63, "P5");
        public static EmergencyAndWarningArchType P6 = new EmergencyAndWarningArchType(64, "P6");
        public static EmergencyAndWarningArchType P7 = new EmergencyAndWarningArchType(65, "P7");
        /// <summary>
        /// Water codes are not contiguous. WATER_1 is 66, WATER_2 jumps to 91, and WATER_3 to
        /// WATER_6 take 67 to 70.
        /// </summary>
        public static EmergencyAndWarningArchType WATER_1 = new EmergencyAndWarningArchType(66, "вода1");
        public static EmergencyAndWarningArchType WATER_2 = new EmergencyAndWarningArchType(91, "вода2");
        public static EmergencyAndWarningArchType WATER_3 = new EmergencyAndWarningArchType(67, "вода3");
        public static EmergencyAndWarningArchType WATER_4 = new EmergencyAndWarningArchType(68, "вода4");
        public static EmergencyAndWarningArchType WATER_5 = new EmergencyAndWarningArchType(69, "вода5");
        public static EmergencyAndWarningArchType WATER_6 = new EmergencyAndWarningArchType(70, "вода6");
        public static EmergencyAndWarningArchType FLOW_1 = new EmergencyAndWarningArchType(71, "поток1");
        public static EmergencyAndWarningArchType FLOW_2 = new EmergencyAndWarningArchType(72, "поток2");
        public static EmergencyAndWarningArchType FLOW_3 = new EmergencyAndWarningArchType(73, "поток3");
        public static EmergencyAndWarningArchType FLOW_4 = new EmergencyAndWarningArchType(74, "поток4");
        public static EmergencyAndWarningArchType FLOW_5 = new EmergencyAndWarningArchType(75, "поток5");
        public static EmergencyAndWarningArchType FLOW_6 = new EmergencyAndWarningArchType(76, "поток6");
        /// <summary>
        /// T_AIR holds 92, the highest value in the class.
        /// </summary>
        public static EmergencyAndWarningArchType T_AIR = new EmergencyAndWarningArchType(92, "Tвоздуха");
        
        /// <summary>
        /// Passes value and label unchanged to EnumIntEntry; each static field above calls this
        /// once when the type is initialized.
        /// </summary>
        public EmergencyAndWarningArchType(int value, string description) : base(value, description) { }


        /// <summary>
        /// Returns the channel token found in the label, or the label itself when no token is
        /// found. A null argument makes Regex.Match throw ArgumentNullException. Matching is
        /// case-sensitive, so "t1" or "g2" are never extracted.
        /// </summary>
        public static string GetSimpleArchiveType(string itemToBeConverted)
        {

            // The greedy leading .* makes the match settle on the last T or P token in the string.
            // [^d] needs one character before the token that is not 'd', so dT tokens are not read
            // as T tokens. Digits run 1 to 7 because T and P codes go up to 7. For "Выход dT2 за
            // min" the only candidate, T2, follows a 'd', so this pattern fails and the second one
            // is tried.
            Regex confrontMatchRegex = new Regex(@".*[^d]((T|P)[1-7]).*");
            // Covers the prefixes whose codes stop at 6, so only digits 1 to 6 are accepted. It
            // also needs a non-'d' character before the token. Tracing "Реверс в поток3": the
            // space before поток3 satisfies [^d], and group 1 captures "поток3".
            Regex simpleMatchRegex = new Regex(@".*[^d]((dT|G|вода|поток|Tвоздуха)[1-6]).*");
            
            Match confrontMatch = confrontMatchRegex.Match(itemToBeConverted);
            
            // This pattern is tested first so T and P tokens win. "Выход P7 за пределы" gives
            // "P7", which the second pattern could not produce because it accepts only digits up
            // to 6.
            if (confrontMatch.Success){
                NLogDebug.WriteLine("GetSimpleArchiveType TPMatch" + confrontMatch.Groups.Count);
            
                // Groups.Count reflects the groups in the pattern, including group 0 for the whole
                // match. For this pattern it is 3: the whole match, the token, and the T/P letter
                // alone.
                if (confrontMatch.Groups.Count != 3){
                    return itemToBeConverted;
                }
            
                // Group 1 is the letter plus digit, for example "T1" from "Выход T1 за пределы",
                // which matches the label of the T1 channel code.
                return confrontMatch.Groups[1].Value;
            }


            // Reached only when no T or P followed by 1 to 7 appears after a non-'d' character,
            // which is the case for every dT label.
            Match simpleMatch = simpleMatchRegex.Match(itemToBeConverted);
            
            if (simpleMatch.Success){
                NLogDebug.WriteLine("GetSimpleArchiveType dtGWaterFlow_Match" + confrontMatch.Groups.Count);
            
                if (simpleMatch.Groups.Count != 3){
                    return itemToBeConverted;
                }
            
                // Group 1 is the full token. Group 2 would hold only the prefix, such as "dT" for
                // "dT1", so index 1 is the one that matches a channel-code label.
                return simpleMatch.Groups[1].Value;
            }
            
            // Labels with no channel token, such as "Выключение питания", come back as they are. A
            // bare "G1" also lands here, because nothing precedes it to satisfy [^d], and is
            // returned unchanged as "G1".
            return itemToBeConverted;
        }
    }
}
