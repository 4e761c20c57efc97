using System;
using System.Collections.Generic;
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Base.ArchiveProtocols.Base;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// Tasks that the meter info panel asks the main window to poll: the selected ones run,
    /// the others are offered unticked.
    /// </summary>
    public class CreatingDataExchangeTasksEventArgs : EventArgs
    {
        public List<DataExchangeTask> SelectedDataExchangeTasks { get; set; } = new List<DataExchangeTask>();

        public List<DataExchangeTask> AllDataExchangeTasks { get; set; } = new List<DataExchangeTask>();

        public Meter CurrentMeter { get; set; }
    }
}
