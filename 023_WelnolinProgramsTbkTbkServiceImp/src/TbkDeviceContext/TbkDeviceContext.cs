using System.Threading;
using Welnolin.Base.Tool.DeviceContext;
using Welnolin.Base.Tool.DeviceContext.Exceptions;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.M2M.Base.ComStatus.ViewModels;
using Welnolin.M2M.Base.DataTransfers;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.M2M.Tbk.TbkProtocol;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Programs.Tbk.TbkService.TbkProjectIO;
using Welnolin.Programs.Tbk.TbkService.WpfTbkCommon.ErrorHandlers;
using Welnolin.WpfCommon.MVVM;

namespace Welnolin.Programs.Tbk.TbkService.TbkDeviceContext
{
    /// <summary>
    /// The TBK device for the project tree and the import and export: a TbkDevice over the
    /// current data transfer, the program's connection settings, device state, access levels
    /// (TbkDeviceAccessManager) and configuration.
    /// </summary>
    public class TbkDeviceContext : DeviceContext
    {
        private IDataTransfer _dataTransfer;
        private readonly TbkSerialConfigurationViewModel _tbkSerialConfigurationViewModel;
        private readonly TbkDeviceState _deviceState;
        private readonly ProjectManager _projectManager = new ProjectManager();

        public TbkDeviceContext(IDataTransfer dataTransfer, TbkSerialConfigurationViewModel tbkSerialConfigurationViewModel, TbkDeviceState deviceState)
        {
            _dataTransfer = dataTransfer;
            _tbkSerialConfigurationViewModel = tbkSerialConfigurationViewModel;
            _deviceState = deviceState;
        }

        /// <summary>
        /// Devices created from now on talk over this transfer.
        /// </summary>
        public void ChangeDataTransfer(IDataTransfer dataTransfer)
        {
            _dataTransfer = dataTransfer;
        }

        public override ProtocolDevice createProtocolDevice()
        {
            return new TbkDevice(_dataTransfer);
        }

        public override IDataExchangeConfigurationViewModel GetDataExchangeConfigurationViewModel()
        {
            return _tbkSerialConfigurationViewModel;
        }

        public override IErrorHandler createParamWriteErrorHandler()
        {
            return new ParamWriteErrorHandler();
        }

        public override IProjectReader GetProjectReader(IProject project, CancellationTokenSource cancellationTokenSource)
        {
            return new ProjectReader((TbkDevice)createProtocolDevice(), (Project)project, cancellationTokenSource);
        }

        public override void ThrowParamWriteException(IValueParam valueParam)
        {
            throw new ParamWriteException(valueParam, TbkDeviceAccessManager.GetInstance().CurrentAccessType);
        }

        public override bool IsProgrammAccessEqualsTo(int deviceLevel)
        {
            return TbkDeviceAccessManager.GetInstance().IsProgrammAccessEqualsTo((ParamAccessType)deviceLevel);
        }

        /// <summary>
        /// Asks the device again for the program's access level, which it drops after a pause.
        /// </summary>
        public override void accessRefresh()
        {
            TbkDeviceAccessManager.GetInstance().Refresh((TbkDevice)createProtocolDevice());
        }

        public override void SetAccessLevel(int level)
        {
            TbkDeviceAccessManager.GetInstance().SetAccessLevel((ParamAccessType)level);
        }

        /// <summary>
        /// A parameter is shown and read when it may be read at all and its level is not above the
        /// project's filter.
        /// </summary>
        public override bool isParamAccessLevelNotGreatProjectAccessLevel(IValueParam valueParam, IProject project)
        {
            return valueParam.ReadAccessType != ParamAccessType.FORBIDDEN
                   && valueParam.ReadAccessType <= ((Project)project).ParamAccessFilter;
        }

        public override bool isByteArrayReading(IValueParam param)
        {
            return param.IsSymbolArray;
        }

        public override IServiceProgramConfiguration getProgramServiceConfiguration()
        {
            return TbkServiceConfiguration.GetInstance();
        }

        public override Base.Tool.ProjectInterfaces.Interfaces.IProjectManager GetProjectManager()
        {
            return _projectManager;
        }

        public override IDeviceState GetDeviceState()
        {
            return _deviceState;
        }
    }
}
