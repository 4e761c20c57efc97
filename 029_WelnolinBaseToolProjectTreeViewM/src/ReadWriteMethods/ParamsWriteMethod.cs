using System.Collections;
using System.Linq;
using System.Threading;
using Welnolin.Base.Tool.DeviceContext.TemplateMethods;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.M2M.Base.Protocols.Base.Exceptions;

namespace Welnolin.Base.Tool.ProjectTree.ViewModels.ReadWriteMethods
{
    /// <summary>
    /// Writes the given parameters in SortIndex order, each checked by reading it back into its
    /// ReadedValue. A parameter the device refuses stops the write with the context's
    /// ParamWriteException.
    /// </summary>
    public class ParamsWriteMethod : WriteTemplateMethod
    {
        private readonly IList _valueParams;

        public ParamsWriteMethod(IProject project, DeviceContext.DeviceContext deviceContext, IList valueParams)
            : base(project, deviceContext)
        {
            _valueParams = valueParams;
        }

        public override void Write(CancellationTokenSource stopWriteTokenSource = null)
        {
            var writeMethod = new OneParamWriteMethod(_protocolDevice);
            foreach (IValueParam valueParam in _valueParams.Cast<IValueParam>().OrderBy(p => p.SortIndex).ToList())
            {
                stopWriteTokenSource?.Token.ThrowIfCancellationRequested();
                try
                {
                    writeMethod.WriteAndCheck(valueParam, valueParam, stopWriteTokenSource);
                }
                catch (ProtocolDeviceAccessException)
                {
                    _deviceContext.ThrowParamWriteException(valueParam);
                }
            }
        }
    }
}
