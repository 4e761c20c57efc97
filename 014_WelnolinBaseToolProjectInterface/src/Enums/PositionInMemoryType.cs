/*
 * Lists where a value sits in memory, numbered 0 to 4, with a helper that turns a raw number into
 * a position.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Enums
{
    public enum PositionInMemoryType
    {
        INTERNAL_RAM = 0, EXTERNAL_RAM = 1, INTERNAL_ROM = 2, EXTERNAL_ROM = 3, EXTERNAL_DEVICE = 4
    }

    public static class PositionInMemoryTypeMethods
    {
        public static PositionInMemoryType? GetFromValue(int value)
        {
            switch (value)
            {
                case 0: return PositionInMemoryType.INTERNAL_RAM;
                case 1: return PositionInMemoryType.EXTERNAL_RAM;
                case 2: return PositionInMemoryType.INTERNAL_ROM;
                case 3: return PositionInMemoryType.EXTERNAL_ROM;
                case 4: return PositionInMemoryType.EXTERNAL_DEVICE;
                // Any number outside 0–4 gives null, where a plain cast would give an undefined
                // value.
                default: return null;
            }
        }
    }


}
