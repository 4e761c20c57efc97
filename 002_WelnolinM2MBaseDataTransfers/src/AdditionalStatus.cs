/*
 * Carries a short connection message with two flags, plus the event data that delivers it;
 * TcpConnection builds a new one for each change, and its setter raises the event with it.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;

    // ReSharper disable InconsistentNaming
    public class AdditionalStatus
    {
        public bool IsLoader = false;

        public new bool Connect = false;

        public string Status = "";

        public AdditionalStatus(string status, bool isLoader, bool connect)
        {
            this.Status = status;
            this.IsLoader = isLoader;
            this.Connect = connect;
        }
    }

    public class AdditionalStatusChangedEventArgs : EventArgs
    {
        public AdditionalStatusChangedEventArgs(AdditionalStatus newValue)
        {
            this.NewValue = newValue;
        }

        public new AdditionalStatus NewValue { get; set; }
    }
}
