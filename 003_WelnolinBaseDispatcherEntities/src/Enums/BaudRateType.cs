/*
 * Defines the 9600 and 4800 baud rates as shared static integer enumeration entries, each
 * described by its own number.
 */
using System;
using Welnolin.Common.Enums;

namespace Welnolin.Base.Dispatcher.Entities.Enums
{
	[Serializable()]
	public class BaudRateType : EnumIntEntry
	{
        public BaudRateType(int value, string description) : base(value, description)
		{
        }

        public static BaudRateType RATE_9600 = new BaudRateType(9600, "9600");
        public static BaudRateType RATE_4800 = new BaudRateType(4800, "4800");
    }
}
