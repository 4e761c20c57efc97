/*
 * Contract for building an ArchiveProtocolDevice bound to one meter and the data transfer it reads
 * through.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Base.DataTransfers;

namespace Welnolin.M2M.Base.ArchiveProtocols.Base
{
    public interface IProtocolDeviceFactory
    {
        ArchiveProtocolDevice Create(Meter meter, IDataTransfer dataTransfer);
    }
}
