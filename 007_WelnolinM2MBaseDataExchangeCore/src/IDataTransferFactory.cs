/*
 * Contract for handing out and configuring data transfer channels for devices, placing GSM calls,
 * and registering or closing GSM connections. DataTransferFactory implements it with static shared
 * caches.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.M2M.Base.DataTransfers;

namespace Welnolin.M2M.Base.DataExchangeCore
{
    public interface IDataTransferFactory
    {
        IDataTransfer GetExistByConnectionName(string name);
        IDataTransfer GetExistOrCreateNew(Device device);
        IDataTransfer Configurate(IDataTransfer dataTransfer, Device device, Meter meter, bool open);
        bool MakeGSMCallToGetTcpConnection(IDataTransfer dataTransfer, Device device, Meter meter, bool open);
        void AddGsmConnectionToConnectionMap(IBaseConnection connection, Device device);
        void CheckClosingOfGsmConnections();
    }
}
