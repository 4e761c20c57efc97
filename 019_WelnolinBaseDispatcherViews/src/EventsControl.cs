using System.Windows.Controls;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
	/// Interaction logic for EventsControl.xaml
	/// </summary>
	public partial class EventsControl : UserControl
	{
		public EventsControl()
		{
			// Loads the XAML layout; no data context is set here.
			InitializeComponent();
		}
	}
}
