/*
 * Holds the current module name; GetEmpty returns a new instance with the name left null.
 */
namespace Welnolin.Common
{
    public class TbkServiceInfo
    {
        public string CurrentModuleName { get; set; }

        public static TbkServiceInfo GetEmpty()
        {
            return new TbkServiceInfo();
        }
    }
}
