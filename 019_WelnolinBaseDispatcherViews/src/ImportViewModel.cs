using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Welnolin.Base.Dispatcher.IRepositories;
using Welnolin.Base.Dispatcher.Views.Import;
using Welnolin.WpfCommon.Controls.Logger;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Imports TBK project files (.prj) into the database through TbkImportService: the projects
    /// are read on the calling thread (it may ask about unknown meters), their values and events
    /// are stored on a worker thread.
    /// </summary>
    public class ImportViewModel : INotifyPropertyChanged
    {
        private readonly IAddressRepository _addressRepository;
        private readonly IMeterEventRepository _meterEventRepository;
        private readonly IMeterRepository _meterRepository;
        private readonly IMeterValueRepository _meterValueRepository;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IMeterSettingsValueRepository _meterSettingsValueRepository;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _isImportingProjects;

        public ImportViewModel(IAddressRepository addressRepository, IMeterEventRepository meterEventRepository,
            IMeterRepository meterRepository, IMeterValueRepository meterValueRepository,
            IDeviceRepository deviceRepository, IMeterSettingsValueRepository meterSettingsValueRepository)
        {
            _addressRepository = addressRepository;
            _meterEventRepository = meterEventRepository;
            _meterRepository = meterRepository;
            _meterValueRepository = meterValueRepository;
            _deviceRepository = deviceRepository;
            _meterSettingsValueRepository = meterSettingsValueRepository;
            SelectProjectsCommand = new RelayCommand(o => SelectProjects(), o => !IsImportingProjects);
            ImportProjectsCommand = new RelayCommand(async o => await ImportProjectsAsync(), o => !IsImportingProjects);
            StopImportProjectsCommand = new RelayCommand(o => _cancellationTokenSource?.Cancel());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Window View { get; set; }

        public LogViewerModel Logger { get; set; }

        public ObservableCollection<string> ProjectNames { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Only new values and events are stored; otherwise stored ones are updated too.
        /// </summary>
        public bool IsImportOnlyNewData { get; set; } = true;

        public RelayCommand SelectProjectsCommand { get; }

        public RelayCommand ImportProjectsCommand { get; }

        public RelayCommand StopImportProjectsCommand { get; }

        public bool IsImportingProjects
        {
            get => _isImportingProjects;
            private set
            {
                _isImportingProjects = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsImportingProjects)));
            }
        }

        private void SelectProjects()
        {
            var dialog = new OpenFileDialog { Filter = "Проекты ТБК (*.prj)|*.prj", Multiselect = true };
            if (dialog.ShowDialog(View) != true) return;
            ProjectNames.Clear();
            foreach (var fileName in dialog.FileNames)
            {
                ProjectNames.Add(fileName);
            }
        }

        public async Task ImportProjectsAsync()
        {
            IsImportingProjects = true;
            try
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var importService = new TbkImportService(Logger, _addressRepository, _meterEventRepository, _meterRepository,
                    _meterValueRepository, _deviceRepository, _meterSettingsValueRepository, _cancellationTokenSource.Token);
                var projects = importService.ReadProjectsWithMeterAndAddressCheck(ProjectNames);
                bool isImportOnlyNewData = IsImportOnlyNewData;
                await Task.Run(() => importService.ImportProjects(projects, isImportOnlyNewData));
            }
            finally
            {
                IsImportingProjects = false;
            }
        }
    }
}
