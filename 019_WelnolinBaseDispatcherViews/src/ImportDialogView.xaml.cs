using System.Windows;
using Welnolin.Base.Dispatcher.Views.Import;

namespace Welnolin.Base.Dispatcher.Views
{
    /// <summary>
    /// Asks what to do with a project whose meter is not in the database.
    /// </summary>
    public partial class ImportDialogView : Window
    {
        public ImportDialogView(string defaultAddressName, string serial)
        {
            InitializeComponent();
            TbMessage.Text = $"Счётчик с серийным номером {serial} не найден.\nАдрес по умолчанию: {defaultAddressName}";
        }

        public ImportDialogResult Result { get; private set; }

        public bool IsApplyToAll => CbApplyToAll.IsChecked == true;

        private void Choose(ImportDialogResult result)
        {
            Result = result;
            DialogResult = true;
        }

        private void BtDefaultAddress_Click(object sender, RoutedEventArgs e) => Choose(ImportDialogResult.CREATE_DEFAULT_ADDRESS);

        private void BtManualAddress_Click(object sender, RoutedEventArgs e) => Choose(ImportDialogResult.CREATE_MANUAL_ADDRESS);

        private void BtSkip_Click(object sender, RoutedEventArgs e) => Choose(ImportDialogResult.SKIP_PROJECT);
    }
}
