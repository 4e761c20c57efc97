/*
 * Bit flags, each a distinct power of two, that are combined into RequiredCharacteristics and
 * tested with a bitwise AND by IsAvailableAndRequiredCharacteristic.
 */
namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public class DeviceCharacteristics
    {
        public static int CURRENT = 1;
        public static int ARCHIVE_DAY = 2;
        public static int ARCHIVE_HOUR = 4;
        public static int ARCHIVE_MONTH = 8;
        public static int EVENTS = 16;
        public static int ARCHIVE_INTERVAL = 32;
        public static int SETTINGS = 64;
    }
}
