/*
 * Extends the archive record with a parameter address string.
 */
namespace Welnolin.M2M.Tbk.TbkProtocol
{
	public class TbkDeviceArchive2 : TbkDeviceArchive
	{
		public string Address
		{
			get;
			set;
		}
	}
}
