/*
 * A WPF user control whose only code-behind loads its XAML layout through InitializeComponent in
 * the constructor.
 */
using OxyPlot;
using OxyPlot.Axes;
using System.Windows.Controls;
using OxyPlot.Series;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Логика взаимодействия для GraphView.xaml
    /// </summary>
    public partial class GraphView : UserControl
    {
        public GraphView()
        {
            InitializeComponent();
        }
    }
}
