/*
 * Declares the per-device-type operations the write and read helpers depend on: creating a
 * protocol device, reading the device state and serial, building project readers and error
 * handlers, and checking or setting access levels. WriteTemplateMethod and DeviceUtilsService call
 * into a concrete subclass only through this abstract class.
 */
using System.Threading;
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.WpfCommon.MVVM;
using IProject = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IProject;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;
using IProjectManager = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IProjectManager;

namespace Welnolin.Base.Tool.DeviceContext
{
    public abstract class DeviceContext
    {
        /// <summary>
        /// WriteTemplateMethod's constructor calls this once and keeps the result for the whole run
        /// of Execute.
        /// </summary>
        public abstract ProtocolDevice createProtocolDevice();
        public abstract IDataExchangeConfigurationViewModel GetDataExchangeConfigurationViewModel();
        public abstract IErrorHandler createParamWriteErrorHandler();
        public abstract IProjectReader GetProjectReader(IProject project, CancellationTokenSource cancellationTokenSource);
        public abstract void ThrowParamWriteException(IValueParam valueParam);
        public abstract bool IsProgrammAccessEqualsTo(int deviceLevel);
        public abstract void accessRefresh();
        public abstract void SetAccessLevel(int level);
        public abstract bool isParamAccessLevelNotGreatProjectAccessLevel(IValueParam valueParam, IProject project);
        public abstract bool isByteArrayReading(IValueParam param);
        public abstract IServiceProgramConfiguration getProgramServiceConfiguration();
        public abstract IProjectManager GetProjectManager();
        /// <summary>
        /// Supplies the Serial compared by DeviceUtilsService, and the state object passed back to
        /// the protocol device for refreshing and for the write-state check.
        /// </summary>
        public abstract IDeviceState GetDeviceState();
    }
}
