using System;

namespace Welnolin.Programs.Tbk.TbkService.Configuration.Security
{
    /// <summary>
    /// The sign-in server that grants factory access: the user's login and password, a second
    /// factor by SMS giving a token, and the device's factory password for its serial and clock.
    /// </summary>
    public interface ISecurityService
    {
        bool CheckUser(string login, string password);
        bool CheckToken(string login, string token);
        bool AuthenticationStepFactor1(string login, string password);
        string AuthenticationStepFactor2(string login, string smsCode);
        byte[] GetFactoryPassword(string login, string token, DateTime deviceDateTime, byte[] vendor);
        void DeactivateToken(string login, string token);
    }
}
