using System.ComponentModel;
using Welnolin.Base.Dispatcher.ViewModels.DTO;

namespace Welnolin.Base.Dispatcher.ViewModels.ViewModels
{
    /// <summary>
    /// State of the main window that its triggers bind to: the selected meter and the auto-read
    /// schedule (running, exchanging, the button's tool tip).
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private TreeMeterDto _selectedMeter;
        private bool _isCurrentScheduleExectuted;
        private bool _isCurrentScheduleExchanging;
        private string _autoReadToolTipText;

        public TreeMeterDto SelectedMeter
        {
            get => _selectedMeter;
            set
            {
                _selectedMeter = value;
                OnPropertyChanged(nameof(SelectedMeter));
            }
        }

        public bool IsCurrentScheduleExectuted
        {
            get => _isCurrentScheduleExectuted;
            set
            {
                _isCurrentScheduleExectuted = value;
                OnPropertyChanged(nameof(IsCurrentScheduleExectuted));
            }
        }

        public bool IsCurrentScheduleExchanging
        {
            get => _isCurrentScheduleExchanging;
            set
            {
                _isCurrentScheduleExchanging = value;
                OnPropertyChanged(nameof(IsCurrentScheduleExchanging));
            }
        }

        public string AutoReadToolTipText
        {
            get => _autoReadToolTipText;
            set
            {
                _autoReadToolTipText = value;
                OnPropertyChanged(nameof(AutoReadToolTipText));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
