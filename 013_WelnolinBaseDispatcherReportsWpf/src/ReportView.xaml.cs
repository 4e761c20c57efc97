using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Shows a ReportViewModel's rows in the columns of its ReportColumnsConfig.
    /// </summary>
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            InitializeComponent();
        }

        private void ReportView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ReportGrid.Columns.Clear();
            if (!(DataContext is ReportViewModel viewModel))
            {
                return;
            }

            foreach (var column in viewModel.ReportColumnsConfig.Columns)
            {
                var gridColumn = new DataGridTextColumn { Header = column.Header, Binding = new Binding(column.DataField) };
                if (column.Width > 0)
                {
                    gridColumn.Width = column.Width;
                }
                ReportGrid.Columns.Add(gridColumn);
            }
        }
    }
}
