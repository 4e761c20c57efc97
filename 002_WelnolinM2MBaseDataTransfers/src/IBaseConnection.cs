/*
 * Contract for a device connection that is set up through Init, opened with TryOpen and closed
 * with Close. It exposes identity and timeout properties and raises events for data traffic,
 * status changes and blocking operations.
 */
using System;
using Welnolin.Base.Dispatcher.Entities;

namespace Welnolin.M2M.Base.DataTransfers
{
	public interface IBaseConnection
	{
		ComCurrentStatus CurrentStatus { get; set; }
		
		string Name1 { get; set; }
		int Name2 { get; set; }

		int Timeout { get; set; }

		void Init(Device device, Meter meter);

		bool TryOpen();
		
		void Close();

		event EventHandler DataReceivedEventHandler;

		event EventHandler DataSendEventHandler;

		event EventHandler CurrentStatusEventHandler;

		event EventHandler AdditionalStatusEventHandler;

		event EventHandler<BlockEventHandlerArgs> BlockEventHandler;
	}
}
