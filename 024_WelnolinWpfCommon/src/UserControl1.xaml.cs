using System.Windows.Controls;

namespace Welnolin.WpfCommon
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            // InitializeComponent loads the markup from UserControl1.xaml; without it the control
            // stays empty.
            InitializeComponent();
        }
    }
}
