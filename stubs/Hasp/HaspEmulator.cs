// Stand-in for the HASP key driver (no key here). It finds no key and gives no password.
// Compiled into 035 Welnolin.Programs.Tbk.TbkService.Configuration.
using System;

namespace Welnolin.Programs.Tbk.TbkService.Configuration.HASP
{
    public class HaspEmulator : IHasp
    {
        public bool CheckHASPConnection()
        {
            return false;
        }

        public byte[] GetPassword(DateTime deviceDateTime, byte[] vendor)
        {
            return null;
        }
    }
}
