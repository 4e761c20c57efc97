/*
 * Settings window whose XAML bindings read and write the configuration object, with handlers that
 * drop non-digit keystrokes or a second comma in numeric boxes, and a button that closes it.
 */
using Welnolin.Programs.Tbk.TbkService.Configuration;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationUI.Forms
{
    // <summary>
    // Calibration settings window
    // <summary>
    public partial class CalibrationSettingsForm : Window
    {
        private readonly TbkServiceConfiguration tbkServiceConfiguration = TbkServiceConfiguration.GetInstance();

        // <summary>
        // Constructor
        // <summary>
        public CalibrationSettingsForm()
        {
            InitializeComponent();

            // Set after InitializeComponent so the bindings resolve against the configuration
            // object.
            this.DataContext = tbkServiceConfiguration;
        }

        // <summary>
        // Event for the number fields
        // <summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Handled set to true drops the typed text: "5a" is rejected, "57" passes.
            e.Handled = regex.IsMatch(e.Text);
        }
        
        // <summary>
        // Event for the double fields
        // <summary>
        private void DoubleValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]*(?:,[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                // A comma is accepted only while the box has none, so "1,5" can be typed but a
                // further comma is dropped; digits always pass.
                if (e.Text != "," || (sender as TextBox).Text.Contains(e.Text) == false)
                {
                    e.Handled = false;
                    return;
                }
            }
            // Reached for text failing the pattern, such as a letter or a dot, and for a repeated
            // comma.
            e.Handled = true;
        }

        // <summary>
        // Click event for close button
        // <summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
