/*
 * Lets the user edit service settings. The window binds to the TbkServiceConfiguration singleton,
 * copies its password into the password box, and writes the password back when the close button is
 * pressed.
 */
using Welnolin.Programs.Tbk.TbkService.Configuration;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkService
{
    /// <summary>
    /// Логика взаимодействия для UserWindow.xaml
    /// </summary>
    public partial class UserWindow : Window
    {
        private readonly TbkServiceConfiguration tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();
        public UserWindow()
        {
            InitializeComponent();
            DataContext = tbkServiceConfiguration;
            tbPassword.Password = tbkServiceConfiguration.Password;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only a changed password is written back, so closing without edits leaves the stored
            // value untouched.
            if (tbPassword.Password != tbkServiceConfiguration.Password)
            {
                tbkServiceConfiguration.Password = tbPassword.Password;
            }
            this.Close();
        }

    }
}
