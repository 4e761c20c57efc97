/*
 * Describes a move from one connection state to another and classifies it. TcpConnection raises it
 * on every status assignment, even when the old and new states are equal.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System;

    public class ComCurrentStatusChangedEventArgs : EventArgs
    {
        public ComCurrentStatusChangedEventArgs(ComCurrentStatus oldStatus, ComCurrentStatus newStatus)
        {
            this.OldStatus = oldStatus;
            this.NewStatus = newStatus;
        }

        public new ComCurrentStatus OldStatus { get; set; }

        public new ComCurrentStatus NewStatus { get; set; }

        /// <summary>
        /// Compares Text, not references, and needs both statuses non-null; Open to Open gives
        /// false.
        /// </summary>
        public bool IsChanged => this.OldStatus.Text != this.NewStatus.Text;

        /// <summary>
        /// True only for a move from a working state (Open, AnswerOk, NoAnswer) to a closed or
        /// unavailable one: AnswerOk to Closed is true, Error to Closed is false, and a null
        /// OldStatus gives false.
        /// </summary>
        public bool IsStopped => (this.NewStatus == ComCurrentStatus.Closed
                                 || this.NewStatus == ComCurrentStatus.ClosedByUser
                                 || this.NewStatus == ComCurrentStatus.ComPortNotExist
                                 || this.NewStatus == ComCurrentStatus.AlreadyOpen
                                 || this.NewStatus == ComCurrentStatus.AlreadyOpen2)
                                 && (this.OldStatus == ComCurrentStatus.AnswerOk
                                 || this.OldStatus == ComCurrentStatus.Open
                                 || this.OldStatus == ComCurrentStatus.NoAnswer);

        /// <summary>
        /// Mirror of IsStopped: Closed to Open is true. Error and Error2 are in neither group, so
        /// moves to or from them are false for both.
        /// </summary>
        public bool IsRunned => (this.NewStatus == ComCurrentStatus.AnswerOk
                                || this.NewStatus == ComCurrentStatus.Open
                                || this.NewStatus == ComCurrentStatus.NoAnswer)
                                && (this.OldStatus == ComCurrentStatus.Closed
                                || this.OldStatus == ComCurrentStatus.ClosedByUser
                                || this.OldStatus == ComCurrentStatus.ComPortNotExist
                                || this.OldStatus == ComCurrentStatus.AlreadyOpen
                                || this.OldStatus == ComCurrentStatus.AlreadyOpen2);
    }
}
