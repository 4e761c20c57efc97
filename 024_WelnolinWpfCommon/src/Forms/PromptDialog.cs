using System.Windows;
using System.Windows.Controls;

namespace Welnolin.WpfCommon.Forms
{
    /// <summary>
    /// Modal window asking for one line of text.
    /// </summary>
    public class PromptDialog : Window
    {
        private readonly TextBox _textBox;

        private PromptDialog(string text, string caption, string defaultValue)
        {
            Title = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = text, Margin = new Thickness(0, 0, 0, 5) });
            _textBox = new TextBox { Text = defaultValue, MinWidth = 250 };
            panel.Children.Add(_textBox);
            var okButton = new Button { Content = "OK", IsDefault = true, Width = 75, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            okButton.Click += (sender, args) => DialogResult = true;
            panel.Children.Add(okButton);
            Content = panel;
        }

        /// <summary>
        /// Returns the entered text, or null when the window is closed without OK.
        /// </summary>
        public static string Prompt(string text, string caption, string defaultValue)
        {
            var dialog = new PromptDialog(text, caption, defaultValue);
            return dialog.ShowDialog() == true ? dialog._textBox.Text : null;
        }
    }
}
