/*
 * Code-behind for the parameter details view that connects XAML events to a
 * ParamsDetailsViewModel, which it expects as DataContext. Typed input is checked against each
 * parameter's format before it reaches a text box, and parameters edited in ParamsList are added
 * to that list's selection. A right-button press on ParamsList starts a copy drag; dropping onto
 * one of the four chart lists adds the parameter to the matching view-model list and sets its
 * PositionInGraph from 0 to 3. A right click on a chart list offers deletion, and the buttons
 * forward to view-model commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Welnolin.Base.Tool.ProjectInterfaces.ViewModels;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;

namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    public partial class ParamsDetailsControl : UserControl
    {
        public ParamsDetailsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before typed text reaches a parameter text box and decides from the parameter's
        /// format whether the input may be kept.
        /// </summary>
        private void ComplexValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var valueParam = ((TextBox)e.Source).DataContext as IValueParam;
            var taget = (TextBox)sender;
            // Builds the text as it would look after the input: the selected span is removed, then
            // the typed text is inserted at the caret; for "12" with the caret at 1 and no
            // selection, typing "5" gives "152".
            var textAfterChange = taget.Text.Remove(taget.SelectionStart, taget.SelectionLength).Insert(taget.CaretIndex, e.Text);
            // Setting Handled to true stops the typed text from entering the box, so input is
            // rejected exactly when CheckFormat returns false.
            e.Handled = !valueParam.ParamFormat.CheckFormat(taget.Text, e.Text, textAfterChange);
        }

        /// <summary>
        /// When a parameter text box loses focus, a parameter whose value IsChanged reports as
        /// edited is added to ParamsList's selection.
        /// </summary>
        private void ComplexTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (((TextBox)e.Source).DataContext is IValueParam)
            {
                var param = ((TextBox)e.Source).DataContext as IValueParam;
                if (((ValueParam)param).IsChanged())
                    ParamsList.SelectedItems.Add(param);
            };
        }
        /// <summary>
        /// Same rule as the text box handler, for parameters edited through a date picker.
        /// </summary>
        private void DatePickerLostFocus(object sender, RoutedEventArgs e)
        {
            if (((DatePicker)e.Source).DataContext is IValueParam)
            {
                var param = ((DatePicker)e.Source).DataContext as IValueParam;
                if (((ValueParam)param).IsChanged())
                    ParamsList.SelectedItems.Add(param);
            }
        }

        /// <summary>
        /// Receives a ValueParam dragged from ParamsList onto one of the four chart lists.
        /// </summary>
        private void ValueParamTarget_Drop(object sender, DragEventArgs e)
        {

            var data = (ValueParam)e.Data.GetData(typeof(ValueParam));
            if (data == null)
                return;
            var target = sender as ListView;
            // A parameter already shown in the target list is ignored, so a list never gets the
            // same item twice through dropping.
            if (target.Items.Contains(data))
                return;
            else
            {
               // The target list's name chooses both the view-model collection and the chart
               // position: first list 0, second 1, third 2, fourth 3.
               if (target.Name == nameof(FirstCycleReadingParamsList))
                {
                    ((ParamsDetailsViewModel)DataContext).FirstListSelectedParameters.Add(data);
                
                    data.PositionInGraph = 0;
                }
               else if (target.Name == nameof(SecondCycleReadingParamsList))
                {
                    ((ParamsDetailsViewModel)DataContext).SecondListSelectedParameters.Add(data);
                    data.PositionInGraph = 1;
                }
                else if (target.Name == nameof(ThirdCycleReadingParamsList))
                {
                    ((ParamsDetailsViewModel)DataContext).ThirdListSelectedParameters.Add(data);
                    data.PositionInGraph = 2;
                }
                else if(target.Name==nameof(ForthCycleReadingParamsList))
                {
                    ((ParamsDetailsViewModel)DataContext).ForthListSelectedParameters.Add(data);
                    data.PositionInGraph = 3;
                }

                // Selects every item in the target list after the drop.
                target.SelectAll();
            }    
            }

        /// <summary>
        /// A right-button press on a ParamsList item starts a copy drag carrying that item; a press
        /// on empty space starts nothing.
        /// </summary>
        private void ParamsList_PreviewMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            var source = sender as ListView;
            object data = GetDataFromListView(source, e.GetPosition(source));

            if (data != null)
            {
                DragDrop.DoDragDrop(source, data, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Maps a point in a ListView to the bound item under it by walking up the visual tree from
        /// the hit element until the item container generator recognises a container; for a click
        /// on text inside a row, the text element is unknown to the generator, so parents are tried
        /// until the row's container yields its item.
        /// </summary>
        private object GetDataFromListView(ListView source, Point point)
        {
            if (source.InputHitTest(point) is UIElement element)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);

                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    // Reaching the ListView itself means the point was not over any item, so null
                    // is returned.
                    if (element == source)
                    {
                        return null;
                    }
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// A right click on a chart-list item asks for confirmation, then has the view model remove
        /// that parameter, giving its index within this list.
        /// </summary>
        private void CycleReadingParamsList_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var source = sender as ListView;
            object data = GetDataFromListView(source, e.GetPosition(source));

            if (data != null)
            {
                if (MessageBox.Show("Удалить параметр?", "Удаление", MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.Yes))
                    ((ParamsDetailsViewModel)DataContext).DeleteParamFromGraph((IValueParam)data, source.Items.IndexOf(data));
            }
        }

        /// <summary>
        /// A double click on an index-array parameter opens its element editor.
        /// </summary>
        private void ParamsList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Clicks on elements whose DataContext is not an IValueParam, or on parameters that
            // are not index arrays, do nothing.
            if ((e.OriginalSource as FrameworkElement)?.DataContext is IValueParam param && param.IsIndexArray)
                ((ParamsDetailsViewModel)DataContext).OpenEditIndexParamCommand.Execute(param);
        }

        /// <summary>
        /// Polls the four chart lists; the command takes their selections under the keys 0 to 3.
        /// </summary>
        private void btnReadCycleSelectedSpecifiv_Click(object sender, RoutedEventArgs e)
        {
            ((ICommand)((ParamsDetailsViewModel)DataContext).ReadCycleSelectedGraphValuesCommand).Execute(new Dictionary<int, object>
            {
                { 0, FirstCycleReadingParamsList.SelectedItems },
                { 1, SecondCycleReadingParamsList.SelectedItems },
                { 2, ThirdCycleReadingParamsList.SelectedItems },
                { 3, ForthCycleReadingParamsList.SelectedItems }
            });
        }

        /// <summary>
        /// Forwards the load-workspace button to the view model.
        /// </summary>
        private void btnLoadWorkspace_Click(object sender, RoutedEventArgs e)
        {
            ((ParamsDetailsViewModel)DataContext).ExecuteLoadWorkspaceCommand();
        }

        /// <summary>
        /// Forwards the save-workspace button to the view model.
        /// </summary>
        private void btnSaveWorkspace_Click(object sender, RoutedEventArgs e)
        {
            ((ParamsDetailsViewModel)DataContext).ExecuteSaveWorkspaceCommand();
        }
    }
}
