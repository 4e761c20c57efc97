/*
 * Lists access levels numbered 0 to 3, with several alias names per level. Helpers give a level's
 * display name and turn a raw number into a level.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum ParamAccessType
    {
        FORBIDDEN = 0,FACTORY_DEBUG_USER = 1, FACTORY_DEBUG = 2, FACTORY = 3,
        // Names used by the programs for the same levels.
        USER = FORBIDDEN, DEBUG_USER = FACTORY_DEBUG_USER, DEBUG = FACTORY_DEBUG,
        /// <summary>
        /// Casing matters here: USER is level 0, but User is level 1.
        /// </summary>
        User = FACTORY_DEBUG_USER, Installer = FACTORY_DEBUG, Debug = FACTORY_DEBUG, Service = FACTORY_DEBUG, Factory = FACTORY
    }

    public static class ParamAccessTypeMethods
    {
        /// <summary>
        /// Compares by value, so every alias returns its level's name. For example, Installer,
        /// Debug and Service all yield the FACTORY_DEBUG name, and undefined values give an empty
        /// string.
        /// </summary>
        public static string GetName(this ParamAccessType s1)
        {
            if(s1 == ParamAccessType.FACTORY_DEBUG_USER)
            {
                return "Пользователь";
            }
            if (s1 == ParamAccessType.FACTORY_DEBUG)
            {
                return "Наладчик";
            }
            if (s1 == ParamAccessType.FACTORY)
            {
                return "Заводской доступ";
            }
            if (s1 == ParamAccessType.FORBIDDEN)
            {
                return "Запрещено";
            }
            return "";
        }

        public static ParamAccessType? GetFromValue(int value)
        {
            switch (value)
            {
                case 0: return ParamAccessType.FORBIDDEN;
                case 1: return ParamAccessType.FACTORY_DEBUG_USER;
                case 2: return ParamAccessType.FACTORY_DEBUG;
                case 3: return ParamAccessType.FACTORY;
                // Any number outside 0–3 gives null, where a plain cast would give an undefined
                // enum value.
                default: return null;
            }
        }
    }


}
