/*
 * View model contract with status text, an isOk check and a throw-if-invalid check, plus property
 * change notifications.
 */
using System.ComponentModel;

namespace Welnolin.M2M.Base.DataTransfers.ViewModels
{
	public interface IDataExchangeConfigurationViewModel : INotifyPropertyChanged
	{
		string CurrentStatusText { get; }
		bool isOk();

		void ThrowIfDataTransferInvalid();
	}
}
