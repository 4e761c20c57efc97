using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Interaction logic for DataExchangeView.xaml
    /// </summary>
    public partial class DataExchangeView : Window
    {
        /// <summary>
        /// Событие закрытия окна.
        /// </summary>
        public EventHandler OnClose;

        /// <summary>
        /// Конструктор представления.
        /// </summary>
        public DataExchangeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Обработчик события изменения текстового поля с логом.
        /// </summary>
        private void tbLog_TextChanged(object sender, TextChangedEventArgs e)
        {
            tbLog.CaretIndex = tbLog.Text.Length;
            // Caret and view move to the end on every change, keeping the newest log line visible.
            tbLog.ScrollToEnd();
        }

        /// <summary>
        /// Обработчик события закрытия окна программы.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The CancelEventArgs is passed on, so a subscriber can set Cancel to keep the window
            // open.
            OnClose?.Invoke(this, e);
        }
    }
}
