// Stand-in for the sign-in server of the factory access level (not available here).
// It refuses every login, token and factory password, so factory access stays closed
// in the program. Compiled into 035 Welnolin.Programs.Tbk.TbkService.Configuration.
using System;

namespace Welnolin.Programs.Tbk.TbkService.Configuration.Security
{
    public class RemoteSecurityService : ISecurityService
    {
        private static RemoteSecurityService _instance;

        public static RemoteSecurityService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new RemoteSecurityService();
            }
            return _instance;
        }

        public bool CheckUser(string login, string password)
        {
            return false;
        }

        public bool CheckToken(string login, string token)
        {
            return false;
        }

        public bool AuthenticationStepFactor1(string login, string password)
        {
            return false;
        }

        public string AuthenticationStepFactor2(string login, string smsCode)
        {
            return null;
        }

        public byte[] GetFactoryPassword(string login, string token, DateTime deviceDateTime, byte[] vendor)
        {
            return null;
        }

        public void DeactivateToken(string login, string token)
        {
        }
    }
}
