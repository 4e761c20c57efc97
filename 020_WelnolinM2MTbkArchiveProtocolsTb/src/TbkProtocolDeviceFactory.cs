/*
 * Creates a TBK archive device for a meter over the given transport, copying the meter's timeout
 * and its network address cast to a byte.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Base.ArchiveProtocols.Base;
using Welnolin.M2M.Base.DataTransfers;

namespace Welnolin.M2M.Tbk.ArchiveProtocols.Tbk;

public class TbkProtocolDeviceFactory : IProtocolDeviceFactory
{
    public ArchiveProtocolDevice Create(Meter meter, IDataTransfer dataTransfer)
    {
        return new TbkArchiveProtocolDevice(dataTransfer, meter)
        {
            DeviceAddress = (byte)meter.NetworkAddress,
            Timeout = meter.Timeout
        };
    }
}
