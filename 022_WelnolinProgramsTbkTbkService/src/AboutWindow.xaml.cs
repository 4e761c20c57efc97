/*
 * Shows an About window: the label gets the running assembly's version, two buttons open web pages
 * in the default browser, and OK closes the window.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkService
{
    /// <summary>
    /// Логика взаимодействия для AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // If the assembly carries no version, the null-conditional yields null and the label
            // reads just "v ".
            lblVersion.Content = "v " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }

        private void btnGoToTBSite_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute hands the URL to the shell's default browser.
            Process.Start(new ProcessStartInfo("https://product-site.example/") { UseShellExecute = true });
        }

        private void btnGoToWelnolinSite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://vendor-site.example/") { UseShellExecute = true });
        }

        private void ОК_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
