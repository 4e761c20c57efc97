/*
 * Catalogues the supported data-transfer device models as shared static entries of an
 * integer-coded enumeration class, each with a display description. Callers turn a stored integer
 * back into an entry through the switch-based lookup, and can test a raw integer for the two CSD
 * and Ethernet-converter models without looking it up first. The lookup's case numbers are written
 * out by hand. It does not read the field values, so the two must be kept in step when a model is
 * added or renumbered.
 */
using Welnolin.Common.Enums;
using System;

namespace Welnolin.Base.Dispatcher.Entities.Enums
{
    [Serializable()]
    public class DataTransferDeviceModelType : EnumIntEntry
    {
        public DataTransferDeviceModelType(int value, string description) : base(value, description)
        {

        }


        /// <summary>
        /// Compares the raw integer directly against the Value of the CSD and ETHERNET_CONVERTER
        /// entries, so no lookup is needed. For example, 9 and 1 give true, while 18 (the
        /// client-mode Ethernet converter) gives false.
        /// </summary>
        public static bool IsCsdOrEthernet(int value)
        {
            return value == CSD.Value || value == ETHERNET_CONVERTER.Value;
        }

        /// <summary>
        /// Maps a stored integer back to its shared entry, so callers get the same instance that
        /// the static fields hold. Any number without a case, such as 2 or 22, gives null, so
        /// callers must check the result before using it.
        /// </summary>
        public static DataTransferDeviceModelType GetDataTransferDeviceModelTypeByValue(int value)
        {
            switch (value)
            {
                case 1: return ETHERNET_CONVERTER;
                case 3: return TELEOFIS;
                case 4: return KSPD5_VER2;
                case 5: return KSPD5_VER3;
                case 6: return USPD_RESOURCE;
                case 7: return IRZ_ATM2;
                case 8: return INTELECON;
                case 9: return CSD;
                case 10: return ROBUSTEL;
                case 11: return KARAT_902;
                case 12: return MPD_1;
                case 13: return NOKIA_IMPACT;
                case 14: return FTP;
                case 15: return WEB_HTTP;
                case 16: return TELEOFIS_WRX70X_R4;
                case 17: return SPRUTNET_PRO_BGS2;
                case 18: return ETHERNET_CONVERTER_CLIENT;
                case 19: return WAVIOT_API;
                case 20: return MQTT;
                case 21: return DIRECT_S;
                // The two serial and GSM-modem models use values from 1000000 upward, kept apart
                // from the small consecutive numbers of the network and API models above.
                case 1000000: return SERIAL;
                case 1000001: return GSM_MODEM;
                default: return null;
            }
        }

        /// <summary>
        /// These entries are the only instances the lookup returns. Each constructor value must
        /// match its case in GetDataTransferDeviceModelTypeByValue, and no entry uses the number 2.
        /// </summary>
        public static DataTransferDeviceModelType ETHERNET_CONVERTER = new DataTransferDeviceModelType(1, "Ethernet converter/GSM-модем со статическим адресом");
        public static DataTransferDeviceModelType TELEOFIS = new DataTransferDeviceModelType(3, "Teleofis");
        public static DataTransferDeviceModelType KSPD5_VER2 = new DataTransferDeviceModelType(4, "KSPD-5 VER2");
        public static DataTransferDeviceModelType KSPD5_VER3 = new DataTransferDeviceModelType(5, "KSPD-5 VER3");
        public static DataTransferDeviceModelType USPD_RESOURCE = new DataTransferDeviceModelType(6, "УСПД Ресурс");
        public static DataTransferDeviceModelType IRZ_ATM2 = new DataTransferDeviceModelType(7, "IRZ ATM2");
        public static DataTransferDeviceModelType INTELECON = new DataTransferDeviceModelType(8, "Intelecon");
        public static DataTransferDeviceModelType CSD = new DataTransferDeviceModelType(9, "CSD");
        public static DataTransferDeviceModelType ROBUSTEL = new DataTransferDeviceModelType(10, "Robustel");
        public static DataTransferDeviceModelType KARAT_902 = new DataTransferDeviceModelType(11, "Karat902");
        public static DataTransferDeviceModelType MPD_1 = new DataTransferDeviceModelType(12, "MPD-1");
        public static DataTransferDeviceModelType NOKIA_IMPACT = new DataTransferDeviceModelType(13, "Nokia Impact");
        public static DataTransferDeviceModelType FTP = new DataTransferDeviceModelType(14, "FTP");
        public static DataTransferDeviceModelType WEB_HTTP = new DataTransferDeviceModelType(15, "Web HTTP");
        public static DataTransferDeviceModelType TELEOFIS_WRX70X_R4 = new DataTransferDeviceModelType(16, "TELEOFIS WRX70x-R4");
        public static DataTransferDeviceModelType SPRUTNET_PRO_BGS2 = new DataTransferDeviceModelType(17, "SprutNet PRO BGS2");
        public static DataTransferDeviceModelType ETHERNET_CONVERTER_CLIENT = new DataTransferDeviceModelType(18, "Ethernet converter(режим client)");
        public static DataTransferDeviceModelType WAVIOT_API = new DataTransferDeviceModelType(19, "WaviotApi");
        public static DataTransferDeviceModelType MQTT = new DataTransferDeviceModelType(20, "MQTT");
        public static DataTransferDeviceModelType DIRECT_S = new DataTransferDeviceModelType(21, "Direct S");
        public static DataTransferDeviceModelType SERIAL = new DataTransferDeviceModelType(1000000, "COM порт");
        public static DataTransferDeviceModelType GSM_MODEM = new DataTransferDeviceModelType(1000001, "GSM-модем с динамическим адресом");
    }
}
