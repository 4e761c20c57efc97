using System;

namespace Welnolin.Programs.Tbk.TbkService.Configuration.HASP
{
    /// <summary>
    /// A HASP key that gives the device's factory password for its serial and clock.
    /// </summary>
    public interface IHasp
    {
        bool CheckHASPConnection();
        byte[] GetPassword(DateTime deviceDateTime, byte[] vendor);
    }
}
