using System.Reflection;
using System.Windows;

namespace Welnolin.Programs.Tbk.TbkDispatcher
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            TbVersion.Text = $"Версия {Assembly.GetExecutingAssembly().GetName().Version}";
        }
    }
}
