using System;
using System.ComponentModel;

namespace Welnolin.WpfCommon.Controls.Logger
{
    /// <summary>
    /// Text of a log that grows line by line; entries may come from a worker thread, so the
    /// log is one string property that the viewer binds to.
    /// </summary>
    public class LogViewerModel : INotifyPropertyChanged
    {
        private readonly object _lock = new object();

        public string Text { get; private set; } = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public void AddEntry(string message)
        {
            lock (_lock)
            {
                Text = Text + message + Environment.NewLine;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
        }
    }
}
