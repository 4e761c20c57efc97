/*
 * Code-behind for a window that shows meter readings in one list and a period-type combobox per
 * reading in a second list, with the two lists scrolling together. On load it links the two lists'
 * inner ScrollViewers and adds the reading columns. A combobox choice is acted on only after a
 * mouse press. It goes to MeterPeriodViewModel.ExecuteOnPeriodComboboxSelect, and then every
 * combobox is reset from its model by a walk of the visual tree. On closing, the window offers to
 * save when the view model reports changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Welnolin.Base.Dispatcher.Reports.WpfUI;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    /// <summary>
    /// Interaction logic for MeterPeriodView.xaml
    /// </summary>
    public partial class MeterPeriodView
    {
        /// <summary>
        /// Both stay null until Window_Loaded runs, so the scroll handlers rely on it having run
        /// first.
        /// </summary>
        ScrollViewer sv1;
        ScrollViewer sv2;

        public MeterPeriodView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The code expects each list's ScrollViewer to be the first child of the list's first
            // visual child in the control template; if it is not there, the cast yields null and
            // subscribing fails.
            sv1 = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(PeriodCheckboxList, 0), 0) as ScrollViewer;
            sv2 = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(ReportList, 0), 0) as ScrollViewer;

            sv1.ScrollChanged += sv1_ScrollChanged;
            sv2.ScrollChanged += sv2_ScrollChanged;

            // The readings' columns come from the view model's ReportColumnsConfig, as ReportView
            // builds the table tab's.
            foreach (var column in ((MeterPeriodViewModel)DataContext).ReportColumnsConfig.Columns)
                ((GridView)ReportList.View).Columns.Add(new GridViewColumn { Header = column.Header, DisplayMemberBinding = new Binding(column.DataField), Width = column.Width });
        }

        /// <summary>
        /// Copies this list's vertical offset to the other list, whose handler copies it back; the
        /// exchange stops once the two offsets are equal, because setting an unchanged offset
        /// changes nothing.
        /// </summary>
        void sv1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            sv2.ScrollToVerticalOffset(sv1.VerticalOffset);
        }

        void sv2_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            sv1.ScrollToVerticalOffset(sv2.VerticalOffset);
        }

        private void UIElement_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            UserInteraction = true;
        }

        /// <summary>
        /// Set by a preview mouse press and cleared by the next handled selection change, so
        /// selections made from code, such as the SelectedValue writes in UpdateElementUI, are
        /// ignored.
        /// </summary>
        private bool UserInteraction { get; set; }

        /// <summary>
        /// Walks the tree depth first and sets each combobox's SelectedValue back to the
        /// CurrentPeriodType of its MeterPeriodCheckboxModel, matching only elements of exactly
        /// typeElement. A leaf returns null, and so does every call above it, so the break never
        /// fires and the whole subtree is visited.
        /// </summary>
        public static Visual UpdateElementUI(Visual visualElement, Type typeElement)
        {
            if (visualElement == null)
                return null;

            if (visualElement.GetType() == typeElement)
            {
                if (visualElement is FrameworkElement feControl)
                {
                    if (feControl.DataContext is MeterPeriodCheckboxModel comboModel)
                    {
                        var combobox = (ComboBox) feControl;

                        combobox.SelectedValue = comboModel.CurrentPeriodType;

                        feControl.UpdateLayout();
                        feControl.InvalidateVisual();
                    }
                }
            }

            Visual child = null;

            if (visualElement is FrameworkElement fe)
                fe.ApplyTemplate();

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(visualElement); i++)
            {
                child = VisualTreeHelper.GetChild(visualElement, i) as Visual;
                child = UpdateElementUI(child, typeElement);
                if (child != null)
                    break;
            }

            return child;
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flag is consumed here, so only the first selection change after a press is
            // handled.
            if (!UserInteraction)
                return;

            UserInteraction = false;

            if (!((sender as ComboBox)?.SelectedItem is Common.Enums.ValueDescription selectedValueDescription))
                return;

            Enum enumValue = selectedValueDescription.Value;

            switch (enumValue)
            {
                case Entities.Enums.MeterPeriodType _:
                    break;
                default:
                    throw new ArgumentException("Ожидался MeterPeriodType");

            }

            Entities.Enums.MeterPeriodType selectedPeriod = (Entities.Enums.MeterPeriodType) enumValue;

            // Only the two types offered in PeriodTypeStrings reach the view model.
            if (selectedPeriod != Entities.Enums.MeterPeriodType.MORE90
                && selectedPeriod != Entities.Enums.MeterPeriodType.LESSOREQUAL90)
                return;

            (DataContext as MeterPeriodViewModel)?.ExecuteOnPeriodComboboxSelect(((ComboBox) sender).DataContext, selectedPeriod);

            // The view model has just refilled every checkbox model, so every combobox is set back
            // from its model.
            UpdateElementUI(PeriodCheckboxList, typeof(ComboBox));
        }

        /// <summary>
        /// The window closes unless the user chooses to save and SaveObjects leaves IsFormValid
        /// false; with no view model or no unsaved change it closes without asking.
        /// </summary>
        private void MeterPeriodView_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(DataContext is MeterPeriodViewModel context))
            {
                e.Cancel = false;
                return;
            }

            if (!context.IsFormChanged())
            {
                e.Cancel = false;
                return;
            }

            var buttonResult = MessageBox.Show("Вы хотите сохранить изменения перед закрытием?", "Предупреждение",
                MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (buttonResult == MessageBoxResult.No)
            {
                e.Cancel = false;
                return;
            }

            context.SaveObjects();
            e.Cancel = !context.IsFormValid;
        }

        /// <summary>
        /// Each header line gets 17.3 minus 0.1 per line, so 3 lines give 3 × 17.0 = 51 and 2 lines
        /// give 34.2; a value of 1 keeps the default header style.
        /// </summary>
        public void UpdatePeriodHeaderHeight(int maxLineBreaks)
        {
            if (maxLineBreaks == 1)
                return;

            double height = maxLineBreaks * (17.3 - maxLineBreaks * 0.1);

            Style columnHeaderStyle = new Style();
            columnHeaderStyle.TargetType = typeof(GridViewColumnHeader);
            columnHeaderStyle.Setters.Add(new Setter(HeightProperty, height));

            GridViewPeriod.ColumnHeaderContainerStyle = columnHeaderStyle;
        }

        /// <summary>
        /// Arrow keys are swallowed so they cannot change a combobox's period type; all other keys
        /// go to the window's base preview handler.
        /// </summary>
        private void Combobox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                case Key.Up:
                case Key.Left:
                case Key.Right:
                    e.Handled = true;
                    break;
                default:
                    base.OnPreviewKeyDown(e);
                    break;
            }
        }
    }
}
