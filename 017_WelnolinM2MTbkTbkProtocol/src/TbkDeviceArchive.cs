/*
 * Holds one archive record: its time stamp, its raw bytes, and a nullable numeric value converted
 * from those bytes on every read.
 */
using System;

namespace Welnolin.M2M.Tbk.TbkProtocol
{
	public class TbkDeviceArchive
	{
        public DateTime DateTime
		{
            get;
            set;
        }

        public byte[] Data
		{
            get;
            set;
        }
		public double? Value
		{
			get
			{
				// Nothing is cached; each read converts the current Data again.
				return Welnolin.Common.Utils.ByteArrayToDouble(this.Data);
			}
		}
    }
}
