/*
 * Base for a whole write operation over a project. Execute runs a fixed sequence of pre-checks
 * against the device, then calls the abstract Write that subclasses implement. Starting is raised
 * first, and Finished is raised after the device state is refreshed, whether the run succeeded,
 * was cancelled or failed. Unexpected exceptions are logged before being rethrown; cancellation,
 * pre-communication and parameter-write exceptions are rethrown without logging.
 */
using Welnolin.M2M.Base.DataTransfers.ViewModels;
using Welnolin.M2M.Base.DataTransfers.Exceptions;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.Common;
using System;
using System.Threading;
using Welnolin.WpfCommon.MVVM;
using Welnolin.Base.Tool.DeviceContext.Exceptions;
using IProject = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IProject;

namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods
{
    public abstract class WriteTemplateMethod
    {
        protected IDataExchangeConfigurationViewModel _dataExchangeConfigurationViewModel;
        protected DeviceContext _deviceContext;
        protected IProject _project;
        protected ProtocolDevice _protocolDevice;

        public abstract void Write(CancellationTokenSource stopWriteTokenSource = null);

        public event EventHandler<EventArgs> Starting;
        protected virtual void OnStarting()
        {
            Starting?.Invoke(this, new EventArgs());
        }
        public event EventHandler<EventArgs> Finished;
        protected virtual void OnFinished()
        {
            Finished?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Takes the view model and a protocol device from the device context once, so every
        /// Execute on this instance uses the same device object.
        /// </summary>
        public WriteTemplateMethod(IProject project, DeviceContext deviceContext)
        {
            _dataExchangeConfigurationViewModel = deviceContext.GetDataExchangeConfigurationViewModel();
            _protocolDevice = deviceContext.createProtocolDevice();
            _project = project;
            _deviceContext = deviceContext;
        }

        public void Execute(CancellationTokenSource stopWriteTokenSource = null)
        {
            try
            {
                OnStarting();

                // The order runs from configuration to link test, then device identity, serial
                // change and access refresh. CheckSerialNumberChange may show a dialog and call
                // SetAccessLevel before accessRefresh runs.
                _dataExchangeConfigurationViewModel.ThrowIfDataTransferInvalid();
                _protocolDevice.ThrowIfCommunicationTestFailed();
                _protocolDevice.ThrowIfDeviceMismatch(_project.GetCheckDeviceKey());
                DeviceUtilsService.CheckSerialNumberChange(_deviceContext, _protocolDevice);
                _deviceContext.accessRefresh();

                // Cancellation is checked once here; any further checks happen inside Write.
                if (stopWriteTokenSource != null)
                {
                    stopWriteTokenSource.Token.ThrowIfCancellationRequested();
                }

                Write(stopWriteTokenSource);
            }
            catch (OperationCanceledException e)
            {
                throw e;
            }
            catch (PreCommunicationException e)
            {
                throw e;
            }
            catch (ParamWriteException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Only exceptions not caught above reach the log, with their type, message and
                // stack trace.
                NLogDebug.WriteLine("Error " + e.GetType() + e.Message);
                NLogDebug.WriteLine(e.StackTrace);
                throw;
            }
            finally
            {
                // Runs on every outcome, so the device state is refreshed and Finished raised even
                // when a pre-check or a Starting handler throws.
                _protocolDevice.RefreshDeviceState(_deviceContext.GetDeviceState());
                OnFinished();
            }
        }

        /// <summary>
        /// Execute does not call this itself; it passes the current device state to the protocol
        /// device's write-state check.
        /// </summary>
        public virtual void ThrowIfDeviceUnsuitableStateForWriting()
        {
            _protocolDevice.ThrowIfDeviceUnsuitableStateForWriting(_deviceContext.GetDeviceState());
        }
    }
}
