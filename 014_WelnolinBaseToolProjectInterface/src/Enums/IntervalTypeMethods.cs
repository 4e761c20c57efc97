/*
 * Maps a two-character code string to an interval length. Any unknown code, including null, falls
 * into the default and gives 5, the same as "00".
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public static class IntervalTypeMethods
    {
        public static int GetIntervalByCode(string code)
        {
            switch (code)
            {
                case "00": return 5;
                case "01": return 15;
                case "02": return 30;
                case "03": return 60;
                case "04": return 300;
                case "05": return 900;
                case "06": return 1800;
                default: return 5;
            }
        }
    }
}
