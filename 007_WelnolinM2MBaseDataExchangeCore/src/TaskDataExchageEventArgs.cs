/*
 * Event argument types for exchange notifications: a log message, a progress value, and the
 * outcome of an executed data exchange task with a success flag and a message. Each type only
 * stores its constructor values in settable properties. No range is enforced, so
 * ProgressPercentage accepts any double.
 */
using System;
using Welnolin.M2M.Base.ArchiveProtocols.Base;

namespace Welnolin.M2M.Base.DataExchangeCore
{
    public class LogExchangeEventArgs : EventArgs
    {
        public LogExchangeEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; set; }
    }

    public class ProgressBarUpdateEventsArgs : EventArgs
    {
        public double ProgressPercentage { get; set; }

        public ProgressBarUpdateEventsArgs(double progressPercentage)
        {
            this.ProgressPercentage = progressPercentage;
        }
    }

    public class TaskDataExchangeExecutedEventArgs : EventArgs
    {
        public TaskDataExchangeExecutedEventArgs(DataExchangeTask task, bool success, string message)
        {
            this.Task = task;
            this.Success = success;
            this.Message = message;
        }

        public DataExchangeTask Task { get; set; }

        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
