/*
 * Holds the device parameter addresses used by the protocol as named four-character hexadecimal
 * strings. The fields are public static and not read-only, so any code can reassign them at run
 * time, and every reader sees the change.
 */
using System;

namespace Welnolin.M2M.Tbk.TbkProtocol.Configuration
{
    public class Tbk100Consts
    {
        public static String ModuleNameAddress = "F000";
        public static String SerialNumberAddress = "F001";
        public static String SeriesNumberAddress = "F040";
        public static String DateAddress = "F017";
        public static String TimeAddress = "F018";
        public static String PauseWorkModeAddress = "F01A";
        /// <summary>
        /// Each summer address is the matching winter address plus 0x0A: 090C and 0916, 090D and
        /// 0917, through 0910 and 091A.
        /// </summary>
        public static String WinterEmergencyDeep = "090C";
        public static String SummerEmergencyDeep = "0916";
        public static String WinterEmergencyEventDate = "090D";
        public static String WinterEmergencyEventTime = "090E";
        public static String WinterEmergencyEvent1 = "090F";
        public static String WinterEmergencyEvent2 = "0910";
        public static String SummerEmergencyEventDate = "0917";
        public static String SummerEmergencyEventTime = "0918";
        public static String SummerEmergencyEvent1 = "0919";
        public static String SummerEmergencyEvent2 = "091A";
        public static String CheckoutDayAddress = "F022";
        public static String CheckoutHourAddress = "F023";
        /// <summary>
        /// CodeWord and OldCodeWord sit at neighbouring addresses, F02F and F02E.
        /// </summary>
        public static String CodeWord = "F02F";
        public static String OldCodeWord = "F02E";
        public static String NetworkAddress = "0005";
        public static String SpeedAddress = "0007";
        public static String Interval = "F020";
        public static String DifferenceBetweenVersions = "F01D";
        public static String VersionOfPO = "F002";

    }
}
