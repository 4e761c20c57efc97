/*
 * Window bound to a ServerViewModel that limits how many characters can be typed into the port
 * box.
 */
using System.Windows;
using System.Windows.Input;
using Welnolin.Base.Dispatcher.ViewModels.ViewModels;

namespace Welnolin.Base.Dispatcher.Views
{
    public partial class ServerView : Window
    {
        public ServerView(ServerViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void TextBoxPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // At length 4 a fifth character is still accepted; once the box holds 5 characters,
            // further typing is blocked.
            e.Handled = TbPort.Text.Length > 4;
        }
    }
}
